using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGSendMail")]
    [System.Serializable]
	public class CGSendMail : IExtensible
	{
		public CGSendMail() {}
		
		private MailInfo _mailInfo;
        /// <summary>
        /// MailInfo is embedded as a length-prefixed submessage. Changing tag 1 breaks readers
        /// built against this contract.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"mailInfo", DataFormat = DataFormat.Default)]
		public MailInfo mailInfo
		{
			get { return _mailInfo; }
			set { _mailInfo = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
