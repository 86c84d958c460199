/*
 * Protobuf-net message GCSubmitClientInfo carrying a gameServerVersion string, a clientDownloadUrl
 * string, a serverIsOpen flag and a disscusUrl string at fields 1 to 4, all required. Field 1 is
 * gameServerVersion here, while CGSubmitClientInfo puts gameVersion at that tag. Unknown fields
 * are kept in extensionObject.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"GCSubmitClientInfo")]
    [System.Serializable]
	public class GCSubmitClientInfo : IExtensible
	{
		public GCSubmitClientInfo() {}
		
		private string _gameServerVersion;
        [ProtoMember(1, IsRequired = true, Name = @"gameServerVersion", DataFormat = DataFormat.Default)]
		public string gameServerVersion
		{
			get { return _gameServerVersion; }
			set { _gameServerVersion = value; }
		}
		private string _clientDownloadUrl;
        [ProtoMember(2, IsRequired = true, Name = @"clientDownloadUrl", DataFormat = DataFormat.Default)]
		public string clientDownloadUrl
		{
			get { return _clientDownloadUrl; }
			set { _clientDownloadUrl = value; }
		}
		private bool _serverIsOpen;
        /// <summary>
        /// Required bool, so serverIsOpen = false is written explicitly as tag 0x18 then 0x00.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"serverIsOpen", DataFormat = DataFormat.Default)]
		public bool serverIsOpen
		{
			get { return _serverIsOpen; }
			set { _serverIsOpen = value; }
		}
		private string _disscusUrl;
        [ProtoMember(4, IsRequired = true, Name = @"disscusUrl", DataFormat = DataFormat.Default)]
		public string disscusUrl
		{
			get { return _disscusUrl; }
			set { _disscusUrl = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
