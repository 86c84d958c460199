using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGGetChatGroup")]
    [System.Serializable]
	public class CGGetChatGroup : IExtensible
	{
		/// <summary>
		/// A marker message with no fields and an empty body.
		/// </summary>
		public CGGetChatGroup() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
