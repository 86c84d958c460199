/*
 * Holds one row of the "GuideTrustAi_GuideTrustAi" data file as four integers read in fixed order
 * by readImpl. createBean and GetFilename let a LocalBean holder make a new instance and get the
 * file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class GuideTrustAi_GuideTrustAi : LocalBean
    {
        
        public static readonly string data_file = "GuideTrustAi_GuideTrustAi";
        
        public GuideTrustAi_GuideTrustAi()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public int SeatIndex
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Stored as read. This class does no sorting or ordering of records by it.
        /// </summary>
        public int Order
        {
            get;
            private set;
        }
        
        public int CardTemplateId
        {
            get;
            private set;
        }
        
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.SeatIndex = readInt();
            this.Order = readInt();
            this.CardTemplateId = readInt();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new GuideTrustAi_GuideTrustAi();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
