using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"GCPromptBox")]
    [System.Serializable]
    public class GCPromptBox : IExtensible
    {
        public GCPromptBox() { }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
