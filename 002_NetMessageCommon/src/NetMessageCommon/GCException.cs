using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Both strings are required fields, written on each send as length-prefixed UTF-8. Tags 1 and
    /// 2 fix their identity.
    /// </summary>
    [ProtoContract(Name = @"GCException")]
    [System.Serializable]
    public class GCException : IExtensible
    {
        public GCException() { }

        /// <summary>
        /// Renaming a property changes only the schema name, because peers match fields by tag
        /// number.
        /// </summary>
        private string _messageForUserStringId;
        [ProtoMember(1, IsRequired = true, Name = @"messageForUserStringId", DataFormat = DataFormat.Default)]
        public string messageForUserStringId
        {
            get { return _messageForUserStringId; }
            set { _messageForUserStringId = value; }
        }
        private string _messageForTech;
        [ProtoMember(2, IsRequired = true, Name = @"messageForTech", DataFormat = DataFormat.Default)]
        public string messageForTech
        {
            get { return _messageForTech; }
            set { _messageForTech = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
