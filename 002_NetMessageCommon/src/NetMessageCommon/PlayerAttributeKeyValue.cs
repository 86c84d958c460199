using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// The same key and value as GCTotalBetting, without changeValue and showEffect. value is a
    /// long, whereas IntIntKeyValue holds only an int.
    /// </summary>
    [ProtoContract(Name = @"PlayerAttributeKeyValue")]
    [System.Serializable]
    public class PlayerAttributeKeyValue : IExtensible
    {
        public PlayerAttributeKeyValue() { }

        private PlayerAttributeKey _key;
        [ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = DataFormat.TwosComplement)]
        public PlayerAttributeKey key
        {
            get { return _key; }
            set { _key = value; }
        }
        private long _value;
        [ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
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
