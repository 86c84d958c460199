using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGGetBackwardChatRecordHistory")]
    [System.Serializable]
	public class CGGetBackwardChatRecordHistory : IExtensible
	{
		public CGGetBackwardChatRecordHistory() {}
		
		private int _chatGroupIndex;
        /// <summary>
        /// Three required ints: a group index, a record index and a count. This class puts no range
        /// on any of them, and zeros are still written.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"chatGroupIndex", DataFormat = DataFormat.TwosComplement)]
		public int chatGroupIndex
		{
			get { return _chatGroupIndex; }
			set { _chatGroupIndex = value; }
		}
		private int _currentRecordIndex;
        [ProtoMember(2, IsRequired = true, Name = @"currentRecordIndex", DataFormat = DataFormat.TwosComplement)]
		public int currentRecordIndex
		{
			get { return _currentRecordIndex; }
			set { _currentRecordIndex = value; }
		}
		private int _backwardCount;
        [ProtoMember(3, IsRequired = true, Name = @"backwardCount", DataFormat = DataFormat.TwosComplement)]
		public int backwardCount
		{
			get { return _backwardCount; }
			set { _backwardCount = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
