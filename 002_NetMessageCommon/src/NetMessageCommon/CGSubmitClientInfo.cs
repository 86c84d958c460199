/*
 * Protobuf-net message CGSubmitClientInfo carrying one required string, gameVersion, at field 1;
 * unknown fields on the wire survive in extensionObject.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGSubmitClientInfo")]
    [System.Serializable]
	public class CGSubmitClientInfo : IExtensible
	{
		public CGSubmitClientInfo() {}
		
		private string _gameVersion;
        /// <summary>
        /// Written as a length-prefixed string under tag 0x0A.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"gameVersion", DataFormat = DataFormat.Default)]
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
