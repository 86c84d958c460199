using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// One relation entry of a player's list. The nickname travels with the id, so the entry can be
    /// shown without a separate account lookup.
    /// </summary>
    [ProtoContract(Name = @"RelationInfo")]
    [System.Serializable]
    public class RelationInfo : IExtensible
    {
        public RelationInfo() { }

        private long _RelationUserId;
        [ProtoMember(1, IsRequired = true, Name = @"RelationUserId", DataFormat = DataFormat.TwosComplement)]
        public long RelationUserId
        {
            get { return _RelationUserId; }
            set { _RelationUserId = value; }
        }
        private string _RelationUserNickName;
        [ProtoMember(2, IsRequired = true, Name = @"RelationUserNickName", DataFormat = DataFormat.Default)]
        public string RelationUserNickName
        {
            get { return _RelationUserNickName; }
            set { _RelationUserNickName = value; }
        }
        /// <summary>
        /// The enum travels as its integer value, so RelationType members must keep their numbers.
        /// </summary>
        private RelationType _RelationType;
        [ProtoMember(3, IsRequired = true, Name = @"RelationType", DataFormat = DataFormat.TwosComplement)]
        public RelationType RelationType
        {
            get { return _RelationType; }
            set { _RelationType = value; }
        }
        /// <summary>
        /// StartTime is a string whose format is set by the sender.
        /// </summary>
        private string _StartTime;
        [ProtoMember(4, IsRequired = true, Name = @"StartTime", DataFormat = DataFormat.Default)]
        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }
        /// <summary>
        /// Enable is sent apart from RelationType, so an entry can exist while disabled.
        /// </summary>
        private bool _Enable;
        [ProtoMember(5, IsRequired = true, Name = @"Enable", DataFormat = DataFormat.Default)]
        public bool Enable
        {
            get { return _Enable; }
            set { _Enable = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
