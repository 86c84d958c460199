/*
 * Holds one row of the "GuideDealer_GuideDealer" data file as six integers, read in fixed order by
 * readImpl using the inherited readInt. createBean and GetFilename let code with a LocalBean
 * reference obtain a new instance and the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class GuideDealer_GuideDealer : LocalBean
    {
        
        public static readonly string data_file = "GuideDealer_GuideDealer";
        
        public GuideDealer_GuideDealer()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        /// <summary>
        /// A plain int. This class does not resolve it to any configuration record or check that
        /// one exists.
        /// </summary>
        public int GameConfigId
        {
            get;
            private set;
        }
        
        public int Position
        {
            get;
            private set;
        }
        
        public int SeatIndex
        {
            get;
            private set;
        }
        
        public int CardTemplateId
        {
            get;
            private set;
        }
        
        public int CardTransferId
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Six positional readInt calls: moving a line would swap values between properties without
        /// any error. Returns true.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.GameConfigId = readInt();
            this.Position = readInt();
            this.SeatIndex = readInt();
            this.CardTemplateId = readInt();
            this.CardTransferId = readInt();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new GuideDealer_GuideDealer();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
