/*
 * Protobuf-net message GCSystemErrorInfo wrapping a user name and one SystemErrorInfo sub-message,
 * both required, at fields 1 and 2.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"GCSystemErrorInfo")]
    [System.Serializable]
	public class GCSystemErrorInfo : IExtensible
	{
		public GCSystemErrorInfo() {}
		
		private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		/// <summary>
		/// The nested message is written length-prefixed under tag 0x12; its own layout comes from
		/// the SystemErrorInfo contract.
		/// </summary>
		private SystemErrorInfo _systemErrorInfo;
        [ProtoMember(2, IsRequired = true, Name = @"systemErrorInfo", DataFormat = DataFormat.Default)]
		public SystemErrorInfo systemErrorInfo
		{
			get { return _systemErrorInfo; }
			set { _systemErrorInfo = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
