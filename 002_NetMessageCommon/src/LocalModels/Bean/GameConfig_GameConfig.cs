/*
 * Holds one game configuration row from the "GameConfig_GameConfig" data file: twenty-eight values
 * of int, float, bool, int array and string types. readImpl assigns them in a fixed order through
 * the inherited reader calls, and the private setters leave no other way to change them.
 * createBean and GetFilename let code holding a LocalBean obtain a new instance and the file name.
 * Fields such as PreCompletedGameConfigId hold plain ints that this class never resolves to other
 * records.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class GameConfig_GameConfig : LocalBean
    {
        
        public static readonly string data_file = "GameConfig_GameConfig";
        
        public GameConfig_GameConfig()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Stored as a raw int. This class does not look up or check the referenced configuration.
        /// </summary>
        public int PreCompletedGameConfigId
        {
            get;
            private set;
        }
        
        public int GameType
        {
            get;
            private set;
        }
        
        public int NpcTrustAiLevel
        {
            get;
            private set;
        }
        
        public int EntryConditionGold
        {
            get;
            private set;
        }
        
        public int EntryConditionDiamond
        {
            get;
            private set;
        }
        
        public int EntryConditionConversionScore
        {
            get;
            private set;
        }
        
        public int PlayerAttributeKeyUseInGame
        {
            get;
            private set;
        }
        
        public float TaxRate
        {
            get;
            private set;
        }
        
        /// <summary>
        /// A true bool read with readBool, unlike GameMatchInviteIdEnable below, which is an int.
        /// </summary>
        public bool PrivateCard
        {
            get;
            private set;
        }
        
        public int FirstCompleteReward
        {
            get;
            private set;
        }
        
        /// <summary>
        /// The only array property here. It is filled by readIntArray with no argument, and its
        /// length comes entirely from the data.
        /// </summary>
        public int[] WinStreakRewards
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Declared int, not bool. Callers test its numeric value rather than a flag.
        /// </summary>
        public int GameMatchInviteIdEnable
        {
            get;
            private set;
        }
        
        public int GameMatchInvitedIdCostGold
        {
            get;
            private set;
        }
        
        public int GameMatchInvitedIdExpiredTime
        {
            get;
            private set;
        }
        
        public int CompetitionType
        {
            get;
            private set;
        }
        
        public int CompetitionNeedPlayerCount
        {
            get;
            private set;
        }
        
        public int CompetitionSignUpCostGold
        {
            get;
            private set;
        }
        
        public int CompetitionSignUpCostDiamond
        {
            get;
            private set;
        }
        
        public int CompetitionTotalTime
        {
            get;
            private set;
        }
        
        public float ServerTimerDelay
        {
            get;
            private set;
        }
        
        /// <summary>
        /// DebugDealer, EnableTimer and HideOtherCardTemplateId are three consecutive readBool
        /// calls, so their relative order in readImpl must match the row.
        /// </summary>
        public bool DebugDealer
        {
            get;
            private set;
        }
        
        public bool EnableTimer
        {
            get;
            private set;
        }
        
        public bool HideOtherCardTemplateId
        {
            get;
            private set;
        }
        
        public float DelayTimeForAutoMatchNpc
        {
            get;
            private set;
        }
        
        public float DelayTimeForAutoMatchNpcRandomOffset
        {
            get;
            private set;
        }
        
        public float PauseAiTimeBeginTurn
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Read last with readLocalString. Until readImpl runs it is null, like every string
        /// property in these beans.
        /// </summary>
        public string Comment
        {
            get;
            private set;
        }
        
        /// <summary>
        /// The assignments are positional: each reader call takes the next value, so inserting or
        /// moving a line shifts every property after it. Returns true without validating any value.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.PreCompletedGameConfigId = readInt();
            this.GameType = readInt();
            this.NpcTrustAiLevel = readInt();
            this.EntryConditionGold = readInt();
            this.EntryConditionDiamond = readInt();
            this.EntryConditionConversionScore = readInt();
            this.PlayerAttributeKeyUseInGame = readInt();
            // Float read between int reads. Its neighbours above and below use readInt and
            // readBool.
            this.TaxRate = readFloat();
            this.PrivateCard = readBool();
            this.FirstCompleteReward = readInt();
            this.WinStreakRewards = readIntArray();
            this.GameMatchInviteIdEnable = readInt();
            this.GameMatchInvitedIdCostGold = readInt();
            this.GameMatchInvitedIdExpiredTime = readInt();
            this.CompetitionType = readInt();
            this.CompetitionNeedPlayerCount = readInt();
            this.CompetitionSignUpCostGold = readInt();
            this.CompetitionSignUpCostDiamond = readInt();
            this.CompetitionTotalTime = readInt();
            this.ServerTimerDelay = readFloat();
            this.DebugDealer = readBool();
            this.EnableTimer = readBool();
            this.HideOtherCardTemplateId = readBool();
            this.DelayTimeForAutoMatchNpc = readFloat();
            this.DelayTimeForAutoMatchNpcRandomOffset = readFloat();
            this.PauseAiTimeBeginTurn = readFloat();
            this.Comment = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new GameConfig_GameConfig();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
