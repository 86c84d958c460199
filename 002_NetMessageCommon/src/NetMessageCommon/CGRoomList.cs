using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// No fields: the message type itself is the request.
    /// </summary>
    [ProtoContract(Name        = @"CGRoomList")]
    [System.Serializable]
	public class CGRoomList : IExtensible
	{
		public CGRoomList() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
