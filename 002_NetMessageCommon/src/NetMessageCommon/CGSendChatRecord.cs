using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGSendChatRecord")]
    [System.Serializable]
	public class CGSendChatRecord : IExtensible
	{
		public CGSendChatRecord() {}
		
		private ChatRecordInfo _chatRecordInfo;
        /// <summary>
        /// Nested message, written length-prefixed. Its own required fields apply to the record
        /// carried here, not to this wrapper.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"chatRecordInfo", DataFormat = DataFormat.Default)]
		public ChatRecordInfo chatRecordInfo
		{
			get { return _chatRecordInfo; }
			set { _chatRecordInfo = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
