using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// This is a wire contract shared with the server. Field numbers identify fields, not property
    /// names, so renumbering or reusing a number breaks decoding on the other side.
    /// </summary>
    [ProtoContract(Name = @"AccountInfoForPublish")]
    [System.Serializable]
    public class AccountInfoForPublish : IExtensible
    {
        public AccountInfoForPublish() { }

        private long _userId;
        /// <summary>
        /// IsRequired makes protobuf-net write every field even at zero or empty. TwosComplement is
        /// a plain varint, so a negative long such as -1 takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"userId", DataFormat = DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private string _nickName;
        [ProtoMember(2, IsRequired = true, Name = @"nickName", DataFormat = DataFormat.Default)]
        public string nickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }
        private long _score;
        [ProtoMember(3, IsRequired = true, Name = @"score", DataFormat = DataFormat.TwosComplement)]
        public long score
        {
            get { return _score; }
            set { _score = value; }
        }
        private long _gold;
        [ProtoMember(4, IsRequired = true, Name = @"gold", DataFormat = DataFormat.TwosComplement)]
        public long gold
        {
            get { return _gold; }
            set { _gold = value; }
        }
        private long _diamond;
        [ProtoMember(5, IsRequired = true, Name = @"diamond", DataFormat = DataFormat.TwosComplement)]
        public long diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }
        private long _goldVocher;
        [ProtoMember(6, IsRequired = true, Name = @"goldVocher", DataFormat = DataFormat.TwosComplement)]
        public long goldVocher
        {
            get { return _goldVocher; }
            set { _goldVocher = value; }
        }
        private long _winCount;
        [ProtoMember(7, IsRequired = true, Name = @"winCount", DataFormat = DataFormat.TwosComplement)]
        public long winCount
        {
            get { return _winCount; }
            set { _winCount = value; }
        }
        private long _lostCount;
        [ProtoMember(8, IsRequired = true, Name = @"lostCount", DataFormat = DataFormat.TwosComplement)]
        public long lostCount
        {
            get { return _lostCount; }
            set { _lostCount = value; }
        }
        private long _drawCount;
        [ProtoMember(9, IsRequired = true, Name = @"drawCount", DataFormat = DataFormat.TwosComplement)]
        public long drawCount
        {
            get { return _drawCount; }
            set { _drawCount = value; }
        }
        /// <summary>
        /// Holds fields this build does not know, so they are written back out when the object is
        /// re-serialized.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
