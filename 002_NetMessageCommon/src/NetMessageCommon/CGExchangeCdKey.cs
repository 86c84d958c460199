using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGExchangeCdKey")]
    [System.Serializable]
	public class CGExchangeCdKey : IExtensible
	{
		public CGExchangeCdKey() {}
		
		private string _userName;
        /// <summary>
        /// Both strings are required and go as length-prefixed UTF-8. Nothing in this class checks
        /// their content.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private string _cdKeyPwd;
        [ProtoMember(2, IsRequired = true, Name = @"cdKeyPwd", DataFormat = DataFormat.Default)]
		public string cdKeyPwd
		{
			get { return _cdKeyPwd; }
			set { _cdKeyPwd = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
