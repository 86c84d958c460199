using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// No fields. Receiving the message type is the whole signal, and its body is empty.
    /// </summary>
    [ProtoContract(Name = @"GCActionDecided")]
    [System.Serializable]
    public class GCActionDecided : IExtensible
    {
        public GCActionDecided() { }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
