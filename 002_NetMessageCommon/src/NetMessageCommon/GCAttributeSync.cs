using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Same first three tags and types as GCAttributeChange, without changeValue or showEffect.
    /// </summary>
    [ProtoContract(Name = @"GCAttributeSync")]
    [System.Serializable]
    public class GCAttributeSync : IExtensible
    {
        public GCAttributeSync() { }

        private int _seatIndex;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private PlayerAttributeKey _key;
        [ProtoMember(2, IsRequired = true, Name = @"key", DataFormat = DataFormat.TwosComplement)]
        public PlayerAttributeKey key
        {
            get { return _key; }
            set { _key = value; }
        }
        /// <summary>
        /// Long varint: 100 takes one byte, 1000 takes two, and any negative value takes ten.
        /// </summary>
        private long _value;
        [ProtoMember(3, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public long value
        {
            get { return _value; }
            set { _value = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
