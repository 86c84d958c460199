using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGNewChatGroup")]
    [System.Serializable]
	public class CGNewChatGroup : IExtensible
	{
		public CGNewChatGroup() {}
		
		private ChatGroupType _chatGroupType;
        /// <summary>
        /// The enum is sent as its integer value.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"chatGroupType", DataFormat = DataFormat.TwosComplement)]
		public ChatGroupType chatGroupType
		{
			get { return _chatGroupType; }
			set { _chatGroupType = value; }
		}
		/// <summary>
		/// This get-only list is appended to in place. Not being packed, each id is a separate
		/// tagged entry, and an empty list writes no bytes.
		/// </summary>
		private readonly List<long> _userIds = new List<long>();
        [ProtoMember(2, Name = @"userIds", DataFormat = DataFormat.TwosComplement)]
		public List<long> userIds
		{
			get { return _userIds; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
