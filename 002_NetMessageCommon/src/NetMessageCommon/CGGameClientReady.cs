using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGGameClientReady")]
    [System.Serializable]
	public class CGGameClientReady : IExtensible
	{
		/// <summary>
		/// A marker message with no fields. The type alone is the signal.
		/// </summary>
		public CGGameClientReady() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
