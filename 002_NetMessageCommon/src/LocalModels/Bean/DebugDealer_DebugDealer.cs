/*
 * Holds one record of the "DebugDealer_DebugDealer" data file: five integers followed by four
 * strings, read in that order by readImpl through the inherited reader calls. createBean gives a
 * fresh empty instance and GetFilename names the file, so both work through a LocalBean reference.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class DebugDealer_DebugDealer : LocalBean
    {
        
        public static readonly string data_file = "DebugDealer_DebugDealer";
        
        public DebugDealer_DebugDealer()
        {
        }
        
        public int Id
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
        /// X_Name, X_Camp, X_Strategy and X_Class are all read with readLocalString, after the five
        /// integers. They stay null until readImpl has run.
        /// </summary>
        public string X_Name
        {
            get;
            private set;
        }
        
        public string X_Camp
        {
            get;
            private set;
        }
        
        public string X_Strategy
        {
            get;
            private set;
        }
        
        public string X_Class
        {
            get;
            private set;
        }
        
        /// <summary>
        /// The reads are positional: Id, Position, SeatIndex, CardTemplateId and CardTransferId
        /// take the first five values and the X_ strings the next four. Returns true with no
        /// checks.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.Position = readInt();
            this.SeatIndex = readInt();
            this.CardTemplateId = readInt();
            this.CardTransferId = readInt();
            this.X_Name = readLocalString();
            this.X_Camp = readLocalString();
            this.X_Strategy = readLocalString();
            this.X_Class = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new DebugDealer_DebugDealer();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
