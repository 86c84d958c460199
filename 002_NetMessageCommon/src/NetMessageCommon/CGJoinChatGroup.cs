using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGJoinChatGroup")]
    [System.Serializable]
	public class CGJoinChatGroup : IExtensible
	{
		public CGJoinChatGroup() {}
		
		private int _chatGroupIndex;
        /// <summary>
        /// Both fields are required. The group index is an int, while the user id is a long like
        /// the other user ids here.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"chatGroupIndex", DataFormat = DataFormat.TwosComplement)]
		public int chatGroupIndex
		{
			get { return _chatGroupIndex; }
			set { _chatGroupIndex = value; }
		}
		private long _userId;
        [ProtoMember(2, IsRequired = true, Name = @"userId", DataFormat = DataFormat.TwosComplement)]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
