/*
 * Holds one mission row from the "Mission_Mission" data file: ten scalar values (ints and two
 * strings) followed by an int array. readImpl reads them in fixed order through the inherited
 * reader calls. Private setters leave readImpl as the only writer. createBean and GetFilename let
 * code holding a LocalBean create another instance and get the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class Mission_Mission : LocalBean
    {
        
        public static readonly string data_file = "Mission_Mission";
        
        public Mission_Mission()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public int PeriodStartType
        {
            get;
            private set;
        }
        
        public int ResetPeriodType
        {
            get;
            private set;
        }
        
        public string Title
        {
            get;
            private set;
        }
        
        public string Description
        {
            get;
            private set;
        }
        
        public int MissionActivityType
        {
            get;
            private set;
        }
        
        public int ActionRecordKey
        {
            get;
            private set;
        }
        
        public int TriggerConditionCount
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Declared int, not bool. Callers compare its numeric value.
        /// </summary>
        public int TriggerConditionNeedIntroducer
        {
            get;
            private set;
        }
        
        public int EffectExecutorType
        {
            get;
            private set;
        }
        
        /// <summary>
        /// The last value in the row, filled by readIntArray with no argument. Its length is set by
        /// the data alone.
        /// </summary>
        public int[] Params
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Positional reads: swapping the Title and Description lines, for example, would swap
        /// those two strings without any error, since both use readLocalString. Returns true.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.PeriodStartType = readInt();
            this.ResetPeriodType = readInt();
            this.Title = readLocalString();
            this.Description = readLocalString();
            this.MissionActivityType = readInt();
            this.ActionRecordKey = readInt();
            this.TriggerConditionCount = readInt();
            this.TriggerConditionNeedIntroducer = readInt();
            this.EffectExecutorType = readInt();
            this.Params = readIntArray();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new Mission_Mission();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
