/*
 * Protobuf-net message GCQueryServiceInfo with three required strings, userName, serviceInfo and
 * gameVersion, at fields 1 to 3. Nothing constrains their content, and each is written as a
 * length-prefixed UTF-8 string.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"GCQueryServiceInfo")]
    [System.Serializable]
	public class GCQueryServiceInfo : IExtensible
	{
		public GCQueryServiceInfo() {}
		
		private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private string _serviceInfo;
        [ProtoMember(2, IsRequired = true, Name = @"serviceInfo", DataFormat = DataFormat.Default)]
		public string serviceInfo
		{
			get { return _serviceInfo; }
			set { _serviceInfo = value; }
		}
		private string _gameVersion;
        /// <summary>
        /// gameVersion is field 3 here but field 1 in CGSubmitClientInfo, so readers must pick the
        /// message by type, not by position.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"gameVersion", DataFormat = DataFormat.Default)]
		public string gameVersion
		{
			get { return _gameVersion; }
			set { _gameVersion = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
