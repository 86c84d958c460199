using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGQuitChatGroup")]
    [System.Serializable]
	public class CGQuitChatGroup : IExtensible
	{
		public CGQuitChatGroup() {}
		
		private int _chatGroupIndex;
        /// <summary>
        /// Both fields are required, so a group index of 0 is still written.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"chatGroupIndex", DataFormat = DataFormat.TwosComplement)]
		public int chatGroupIndex
		{
			get { return _chatGroupIndex; }
			set { _chatGroupIndex = value; }
		}
		private long _requestUserId;
        [ProtoMember(2, IsRequired = true, Name = @"requestUserId", DataFormat = DataFormat.TwosComplement)]
		public long requestUserId
		{
			get { return _requestUserId; }
			set { _requestUserId = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
