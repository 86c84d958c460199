using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"ActionRecordKeyValue")]
    [System.Serializable]
    public class ActionRecordKeyValue : IExtensible
    {
        public ActionRecordKeyValue() { }

        private ActionRecordKey _key;
        /// <summary>
        /// The enum is sent as its integer value, so renumbering ActionRecordKey members changes
        /// what a sent key means.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = DataFormat.TwosComplement)]
        public ActionRecordKey key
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
