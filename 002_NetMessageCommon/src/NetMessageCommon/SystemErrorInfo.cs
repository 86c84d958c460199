using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Error report sent as GCSystemErrorInfo (584): message, source, stack trace and a free
    /// comment. All four fields are required plain strings.
    /// </summary>
    [ProtoContract(Name = @"SystemErrorInfo")]
    [System.Serializable]
    public class SystemErrorInfo : IExtensible
    {
        public SystemErrorInfo() { }

        private string _info;
        [ProtoMember(1, IsRequired = true, Name = @"info", DataFormat = DataFormat.Default)]
        public string info
        {
            get { return _info; }
            set { _info = value; }
        }
        private string _source;
        [ProtoMember(2, IsRequired = true, Name = @"source", DataFormat = DataFormat.Default)]
        public string source
        {
            get { return _source; }
            set { _source = value; }
        }
        /// <summary>
        /// The stack travels as one string, so its length is bounded only by the transport.
        /// </summary>
        private string _stack;
        [ProtoMember(3, IsRequired = true, Name = @"stack", DataFormat = DataFormat.Default)]
        public string stack
        {
            get { return _stack; }
            set { _stack = value; }
        }
        private string _comment;
        [ProtoMember(4, IsRequired = true, Name = @"comment", DataFormat = DataFormat.Default)]
        public string comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
