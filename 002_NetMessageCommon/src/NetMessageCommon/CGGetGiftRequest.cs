using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGGetGiftRequest")]
    [System.Serializable]
	public class CGGetGiftRequest : IExtensible
	{
		public CGGetGiftRequest() {}
		
		private int _chatGroupIndex;
        /// <summary>
        /// Both indexes are required, so index 0 is sent explicitly rather than omitted.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"chatGroupIndex", DataFormat = DataFormat.TwosComplement)]
		public int chatGroupIndex
		{
			get { return _chatGroupIndex; }
			set { _chatGroupIndex = value; }
		}
		private int _chatRecordIndex;
        [ProtoMember(2, IsRequired = true, Name = @"chatRecordIndex", DataFormat = DataFormat.TwosComplement)]
		public int chatRecordIndex
		{
			get { return _chatRecordIndex; }
			set { _chatRecordIndex = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
