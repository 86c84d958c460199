using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Login by name and token. All three fields are required, so isClientReconnect goes out even
    /// when false.
    /// </summary>
    [ProtoContract(Name        = @"CGTokenLogin")]
    [System.Serializable]
	public class CGTokenLogin : IExtensible
	{
		public CGTokenLogin() {}
		
		private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private string _token;
        [ProtoMember(2, IsRequired = true, Name = @"token", DataFormat = DataFormat.Default)]
		public string token
		{
			get { return _token; }
			set { _token = value; }
		}
		/// <summary>
		/// Tag 3 follows the two strings. Reusing tags 1 to 3 for other data breaks existing peers.
		/// </summary>
		private bool _isClientReconnect;
        [ProtoMember(3, IsRequired = true, Name = @"isClientReconnect", DataFormat = DataFormat.Default)]
		public bool isClientReconnect
		{
			get { return _isClientReconnect; }
			set { _isClientReconnect = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
