using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGRegister")]
    [System.Serializable]
	public class CGRegister : IExtensible
	{
		public CGRegister() {}
		
		private string _userName;
        /// <summary>
        /// All five fields are required and always written. Empty strings go out as zero-length
        /// values.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private string _password;
        [ProtoMember(2, IsRequired = true, Name = @"password", DataFormat = DataFormat.Default)]
		public string password
		{
			get { return _password; }
			set { _password = value; }
		}
		private string _nickName;
        [ProtoMember(3, IsRequired = true, Name = @"nickName", DataFormat = DataFormat.Default)]
		public string nickName
		{
			get { return _nickName; }
			set { _nickName = value; }
		}
		private string _source;
        [ProtoMember(4, IsRequired = true, Name = @"source", DataFormat = DataFormat.Default)]
		public string source
		{
			get { return _source; }
			set { _source = value; }
		}
		private int _refereeUserId;
        /// <summary>
        /// This user id is an int varint, unlike the long user ids in the other messages, and a
        /// value of zero is still written.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"refereeUserId", DataFormat = DataFormat.TwosComplement)]
		public int refereeUserId
		{
			get { return _refereeUserId; }
			set { _refereeUserId = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
