using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    /// <summary>
    /// Full game snapshot in one message, built from other GC messages plus lists. Each nested
    /// message is a length-prefixed submessage, and each list is a repeated field.
    /// </summary>
    [ProtoContract(Name = @"GCSyncAllGameInfo")]
    [System.Serializable]
    public class GCSyncAllGameInfo : IExtensible
    {
        public GCSyncAllGameInfo() { }

        private GCQuitGameAllow _gcQuitGameAllow;
        /// <summary>
        /// IsRequired on a nested message only forces writing. A null one still cannot be sent as
        /// null, so the receiver can see any of these absent.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"gcQuitGameAllow", DataFormat = DataFormat.Default)]
        public GCQuitGameAllow gcQuitGameAllow
        {
            get { return _gcQuitGameAllow; }
            set { _gcQuitGameAllow = value; }
        }
        private int _selfSeatIndex;
        [ProtoMember(2, IsRequired = true, Name = @"selfSeatIndex", DataFormat = DataFormat.TwosComplement)]
        public int selfSeatIndex
        {
            get { return _selfSeatIndex; }
            set { _selfSeatIndex = value; }
        }
        private GCCurTargetPlayer _gcCurTargetPlayer;
        [ProtoMember(3, IsRequired = true, Name = @"gcCurTargetPlayer", DataFormat = DataFormat.Default)]
        public GCCurTargetPlayer gcCurTargetPlayer
        {
            get { return _gcCurTargetPlayer; }
            set { _gcCurTargetPlayer = value; }
        }
        private GCCurPlayer _gcCurPlayer;
        [ProtoMember(4, IsRequired = true, Name = @"gcCurPlayer", DataFormat = DataFormat.Default)]
        public GCCurPlayer gcCurPlayer
        {
            get { return _gcCurPlayer; }
            set { _gcCurPlayer = value; }
        }
        private GCRoundNumber _gcRoundNumber;
        [ProtoMember(5, IsRequired = true, Name = @"gcRoundNumber", DataFormat = DataFormat.Default)]
        public GCRoundNumber gcRoundNumber
        {
            get { return _gcRoundNumber; }
            set { _gcRoundNumber = value; }
        }
        private int _remainInDealer;
        /// <summary>
        /// The same meaning as remainInDealer in GCMoveCards, but here it is tag 6, not 5.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"remainInDealer", DataFormat = DataFormat.TwosComplement)]
        public int remainInDealer
        {
            get { return _remainInDealer; }
            set { _remainInDealer = value; }
        }
        private GCAllowSelectOpponentCaptures _gcAllowSelectOpponentCaptures;
        [ProtoMember(7, IsRequired = true, Name = @"gcAllowSelectOpponentCaptures", DataFormat = DataFormat.Default)]
        public GCAllowSelectOpponentCaptures gcAllowSelectOpponentCaptures
        {
            get { return _gcAllowSelectOpponentCaptures; }
            set { _gcAllowSelectOpponentCaptures = value; }
        }
        private GCAllowActionsForSelectCards _gcAllowActionsForSelectCards;
        [ProtoMember(8, IsRequired = true, Name = @"gcAllowActionsForSelectCards", DataFormat = DataFormat.Default)]
        public GCAllowActionsForSelectCards gcAllowActionsForSelectCards
        {
            get { return _gcAllowActionsForSelectCards; }
            set { _gcAllowActionsForSelectCards = value; }
        }
        private GCAsk _lastGCAsk;
        [ProtoMember(9, IsRequired = true, Name = @"lastGCAsk", DataFormat = DataFormat.Default)]
        public GCAsk lastGCAsk
        {
            get { return _lastGCAsk; }
            set { _lastGCAsk = value; }
        }
        private GCShowSelectCampPanel _lastGCShowSelectCampPanel;
        [ProtoMember(10, IsRequired = true, Name = @"lastGCShowSelectCampPanel", DataFormat = DataFormat.Default)]
        public GCShowSelectCampPanel lastGCShowSelectCampPanel
        {
            get { return _lastGCShowSelectCampPanel; }
            set { _lastGCShowSelectCampPanel = value; }
        }
        private GCPromptBox _lastGCPromptBox;
        [ProtoMember(11, IsRequired = true, Name = @"lastGCPromptBox", DataFormat = DataFormat.Default)]
        public GCPromptBox lastGCPromptBox
        {
            get { return _lastGCPromptBox; }
            set { _lastGCPromptBox = value; }
        }
        private readonly List<GCShowButton> _gcShowButtonList = new List<GCShowButton>();
        /// <summary>
        /// Every list here is appended to on decode, so deserializing into an existing instance
        /// instead of a new one duplicates entries.
        /// </summary>
        [ProtoMember(12, Name = @"gcShowButtonList", DataFormat = DataFormat.Default)]
        public List<GCShowButton> gcShowButtonList
        {
            get { return _gcShowButtonList; }
        }
        private GCGameDealerComplete _gcGameDealerComplete;
        [ProtoMember(13, IsRequired = true, Name = @"gcGameDealerComplete", DataFormat = DataFormat.Default)]
        public GCGameDealerComplete gcGameDealerComplete
        {
            get { return _gcGameDealerComplete; }
            set { _gcGameDealerComplete = value; }
        }
        private readonly List<GCPutCardTimes> _gcPutCardTimeList = new List<GCPutCardTimes>();
        [ProtoMember(14, Name = @"gcPutCardTimeList", DataFormat = DataFormat.Default)]
        public List<GCPutCardTimes> gcPutCardTimeList
        {
            get { return _gcPutCardTimeList; }
        }
        private readonly List<GCSyncCardsInfo> _allCardsInfoList = new List<GCSyncCardsInfo>();
        [ProtoMember(15, Name = @"allCardsInfoList", DataFormat = DataFormat.Default)]
        public List<GCSyncCardsInfo> allCardsInfoList
        {
            get { return _allCardsInfoList; }
        }
        private readonly List<GCHeadIconId> _gcHeadIconIdList = new List<GCHeadIconId>();
        /// <summary>
        /// Tags from 16 up need a two-byte field key. Tag 16 as a submessage is (16 &lt;&lt; 3) | 2
        /// = 130, which is above 127 and so takes two varint bytes, while tags 1 to 15 take one.
        /// </summary>
        [ProtoMember(16, Name = @"gcHeadIconIdList", DataFormat = DataFormat.Default)]
        public List<GCHeadIconId> gcHeadIconIdList
        {
            get { return _gcHeadIconIdList; }
        }
        private readonly List<GCNickName> _gcNickNameList = new List<GCNickName>();
        [ProtoMember(17, Name = @"gcNickNameList", DataFormat = DataFormat.Default)]
        public List<GCNickName> gcNickNameList
        {
            get { return _gcNickNameList; }
        }
        private readonly List<GCAttributeSync> _gcAttributeSyncList = new List<GCAttributeSync>();
        [ProtoMember(18, Name = @"gcAttributeSyncList", DataFormat = DataFormat.Default)]
        public List<GCAttributeSync> gcAttributeSyncList
        {
            get { return _gcAttributeSyncList; }
        }
        private readonly List<GCSyncCountdownTime> _gcSyncCountdownTimeList = new List<GCSyncCountdownTime>();
        [ProtoMember(19, Name = @"gcSyncCountdownTimeList", DataFormat = DataFormat.Default)]
        public List<GCSyncCountdownTime> gcSyncCountdownTimeList
        {
            get { return _gcSyncCountdownTimeList; }
        }
        private readonly List<GCTrustAi> _gcTrustAiList = new List<GCTrustAi>();
        [ProtoMember(20, Name = @"gcTrustAiList", DataFormat = DataFormat.Default)]
        public List<GCTrustAi> gcTrustAiList
        {
            get { return _gcTrustAiList; }
        }
        private GCNormalAttackStart _lastGCNormalAttackStart;
        /// <summary>
        /// Every tag from 1 to 22 is taken, so a new field needs 23 or higher.
        /// </summary>
        [ProtoMember(21, IsRequired = true, Name = @"lastGCNormalAttackStart", DataFormat = DataFormat.Default)]
        public GCNormalAttackStart lastGCNormalAttackStart
        {
            get { return _lastGCNormalAttackStart; }
            set { _lastGCNormalAttackStart = value; }
        }
        private GCTotalBetting _gcTotalBetting;
        [ProtoMember(22, IsRequired = true, Name = @"gcTotalBetting", DataFormat = DataFormat.Default)]
        public GCTotalBetting gcTotalBetting
        {
            get { return _gcTotalBetting; }
            set { _gcTotalBetting = value; }
        }
        /// <summary>
        /// Keeps fields this build does not know, so they survive a decode and re-encode.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
