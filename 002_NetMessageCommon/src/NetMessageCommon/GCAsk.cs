using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Carries no fields. The message type itself is the request, so the body is empty.
    /// </summary>
    [ProtoContract(Name = @"GCAsk")]
    [System.Serializable]
    public class GCAsk : IExtensible
    {
        public GCAsk() { }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
