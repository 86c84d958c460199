using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Plain int pair for repeated key/value lists. Nothing here keeps keys unique, so a list of
    /// these can hold the same key twice.
    /// </summary>
    [ProtoContract(Name = @"IntIntKeyValue")]
    [System.Serializable]
    public class IntIntKeyValue : IExtensible
    {
        public IntIntKeyValue() { }

        private int _key;
        [ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = DataFormat.TwosComplement)]
        public int key
        {
            get { return _key; }
            set { _key = value; }
        }
        private int _value;
        [ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
