using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGLogin")]
    [System.Serializable]
	public class CGLogin : IExtensible
	{
		public CGLogin() {}
		
		private string _userName;
        /// <summary>
        /// All three strings are required and written as UTF-8 even when empty. This class does no
        /// validation, so whatever is set is sent.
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
		private string _platform;
        [ProtoMember(3, IsRequired = true, Name = @"platform", DataFormat = DataFormat.Default)]
		public string platform
		{
			get { return _platform; }
			set { _platform = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
