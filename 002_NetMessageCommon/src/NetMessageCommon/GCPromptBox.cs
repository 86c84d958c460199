using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"GCPromptBox")]
    [System.Serializable]
    public class GCPromptBox : IExtensible
    {
        public GCPromptBox() { }

        private StringTF _message;
        /// <summary>
        /// StringTF is sent as a length-prefixed nested message. It cannot be sent as null.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"message", DataFormat = DataFormat.Default)]
        public StringTF message
        {
            get { return _message; }
            set { _message = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
