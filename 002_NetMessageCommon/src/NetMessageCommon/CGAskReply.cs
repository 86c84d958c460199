using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGAskReply")]
    [System.Serializable]
	public class CGAskReply : IExtensible
	{
		/// <summary>
		/// There are no fields, so the message type alone carries the meaning and the body is
		/// empty.
		/// </summary>
		public CGAskReply() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
