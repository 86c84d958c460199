using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// With no fields and no extension data, its encoded body is zero bytes.
    /// </summary>
    [ProtoContract(Name = @"GCPrompt")]
    [System.Serializable]
    public class GCPrompt : IExtensible
    {
        public GCPrompt() { }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
