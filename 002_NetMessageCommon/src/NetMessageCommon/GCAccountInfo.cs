using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    /// <summary>
    /// Account snapshot. Fields 1 to 6 are required and always written. Fields 7 to 13 are lists
    /// that may be empty, and then nothing is written for them.
    /// </summary>
    [ProtoContract(Name = @"GCAccountInfo")]
    [System.Serializable]
    public class GCAccountInfo : IExtensible
    {
        public GCAccountInfo() { }

        private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private UserAuthorType _userAuthorType;
        [ProtoMember(2, IsRequired = true, Name = @"userAuthorType", DataFormat = DataFormat.TwosComplement)]
        public UserAuthorType userAuthorType
        {
            get { return _userAuthorType; }
            set { _userAuthorType = value; }
        }
        private long _userId;
        [ProtoMember(3, IsRequired = true, Name = @"userId", DataFormat = DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private string _nickName;
        [ProtoMember(4, IsRequired = true, Name = @"nickName", DataFormat = DataFormat.Default)]
        public string nickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }
        private int _headIconId;
        [ProtoMember(5, IsRequired = true, Name = @"headIconId", DataFormat = DataFormat.TwosComplement)]
        public int headIconId
        {
            get { return _headIconId; }
            set { _headIconId = value; }
        }
        /// <summary>
        /// Required, so false is sent explicitly and a receiver never has to guess whether the flag
        /// was left out.
        /// </summary>
        private bool _chatForbidden;
        [ProtoMember(6, IsRequired = true, Name = @"chatForbidden", DataFormat = DataFormat.Default)]
        public bool chatForbidden
        {
            get { return _chatForbidden; }
            set { _chatForbidden = value; }
        }
        /// <summary>
        /// The lists are get-only and created with the object, so callers fill them with Add and
        /// never see null. Deserializing appends to the existing list rather than replacing it.
        /// </summary>
        private readonly List<PlayerAttributeKeyValue> _playerAttributeKeyValues = new List<PlayerAttributeKeyValue>();
        [ProtoMember(7, Name = @"playerAttributeKeyValues", DataFormat = DataFormat.Default)]
        public List<PlayerAttributeKeyValue> playerAttributeKeyValues
        {
            get { return _playerAttributeKeyValues; }
        }
        private readonly List<ActionRecordKeyValue> _actionRecordKeyValues = new List<ActionRecordKeyValue>();
        [ProtoMember(8, Name = @"actionRecordKeyValues", DataFormat = DataFormat.Default)]
        public List<ActionRecordKeyValue> actionRecordKeyValues
        {
            get { return _actionRecordKeyValues; }
        }
        /// <summary>
        /// Key-value pairs are sent as repeated submessages, not as a map, and this type does not
        /// reject duplicate keys.
        /// </summary>
        private readonly List<IntIntKeyValue> _gameConfigIdCompletedCountKeyValues = new List<IntIntKeyValue>();
        [ProtoMember(9, Name = @"gameConfigIdCompletedCountKeyValues", DataFormat = DataFormat.Default)]
        public List<IntIntKeyValue> gameConfigIdCompletedCountKeyValues
        {
            get { return _gameConfigIdCompletedCountKeyValues; }
        }
        private readonly List<IntIntKeyValue> _gameTypeWinStreakCountKeyValues = new List<IntIntKeyValue>();
        [ProtoMember(10, Name = @"gameTypeWinStreakCountKeyValues", DataFormat = DataFormat.Default)]
        public List<IntIntKeyValue> gameTypeWinStreakCountKeyValues
        {
            get { return _gameTypeWinStreakCountKeyValues; }
        }
        /// <summary>
        /// Repeated ints without packing, so each id carries its own tag: 3 ids with 1-byte values
        /// take 6 bytes.
        /// </summary>
        private readonly List<int> _usePrivateCardTemplateIds = new List<int>();
        [ProtoMember(11, Name = @"usePrivateCardTemplateIds", DataFormat = DataFormat.TwosComplement)]
        public List<int> usePrivateCardTemplateIds
        {
            get { return _usePrivateCardTemplateIds; }
        }
        private readonly List<ItemInfo> _itemInfos = new List<ItemInfo>();
        [ProtoMember(12, Name = @"itemInfos", DataFormat = DataFormat.Default)]
        public List<ItemInfo> itemInfos
        {
            get { return _itemInfos; }
        }
        private readonly List<MissionInfo> _missionInfos = new List<MissionInfo>();
        [ProtoMember(13, Name = @"missionInfos", DataFormat = DataFormat.Default)]
        public List<MissionInfo> missionInfos
        {
            get { return _missionInfos; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
