namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    /// <summary>
    /// Trigger row: for a game config and trigger type, the round, active seat, card, put-card
    /// count and dialog text to match, and the guide to start.
    /// </summary>
    public class Trigger_Trigger : LocalBean
    {
        
        public static readonly string data_file = "Trigger_Trigger";
        
        public Trigger_Trigger()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public int GameConfigId
        {
            get;
            private set;
        }
        
        public int TriggerType
        {
            get;
            private set;
        }
        
        public int RoundNumber
        {
            get;
            private set;
        }
        
        public int CurPlayerSeatIndex
        {
            get;
            private set;
        }
        
        public int CardId
        {
            get;
            private set;
        }
        
        public int PutCardTimes
        {
            get;
            private set;
        }
        
        public string DialogBoxContext
        {
            get;
            private set;
        }
        
        public int GuideId
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Reads in the table's column order. The one string column sits before GuideId, so moving
        /// it misreads GuideId.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.GameConfigId = readInt();
            this.TriggerType = readInt();
            this.RoundNumber = readInt();
            this.CurPlayerSeatIndex = readInt();
            this.CardId = readInt();
            this.PutCardTimes = readInt();
            this.DialogBoxContext = readLocalString();
            this.GuideId = readInt();
            return true;
        }
        
        public override LocalBean createBean()
        {
            // Returns a new empty row, not a copy of this one.
            return new Trigger_Trigger();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
