using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGReadMail")]
    [System.Serializable]
	public class CGReadMail : IExtensible
	{
		public CGReadMail() {}
		
		private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private int _mailIndex;
        [ProtoMember(2, IsRequired = true, Name = @"mailIndex", DataFormat = DataFormat.TwosComplement)]
		public int mailIndex
		{
			get { return _mailIndex; }
			set { _mailIndex = value; }
		}
		private string _readTime;
        /// <summary>
        /// readTime is a string, so its format is whatever the sender puts in. Nothing here parses
        /// or checks it.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"readTime", DataFormat = DataFormat.Default)]
		public string readTime
		{
			get { return _readTime; }
			set { _readTime = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
