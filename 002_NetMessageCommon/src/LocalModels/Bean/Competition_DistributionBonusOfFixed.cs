namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    /// <summary>
    /// Fixed prize split of a competition: per needed player count, the share of the pool for
    /// each place (first place first).
    /// </summary>
    public class Competition_DistributionBonusOfFixed : LocalBean
    {
        
        public static readonly string data_file = "Competition_DistributionBonusOfFixed";
        
        public Competition_DistributionBonusOfFixed()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public int CompetitionNeedPlayerCount
        {
            get;
            private set;
        }
        
        public float[] AwardRates
        {
            get;
            private set;
        }
        
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.CompetitionNeedPlayerCount = readInt();
            // The rates are ',' separated like other arrays; LocalBean has no float array reader.
            this.AwardRates = System.Array.ConvertAll(readStringArray(","),
                p => float.Parse(p, System.Globalization.CultureInfo.InvariantCulture));
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new Competition_DistributionBonusOfFixed();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
