/*
 * Protobuf-net message GCSystemNotification whose only required member is a SystemNotification
 * sub-message at field 1, written length-prefixed under tag 0x0A; unknown fields are kept in
 * extensionObject.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"GCSystemNotification")]
    [System.Serializable]
	public class GCSystemNotification : IExtensible
	{
		public GCSystemNotification() {}
		
		private SystemNotification _systemNotification;
        [ProtoMember(1, IsRequired = true, Name = @"systemNotification", DataFormat = DataFormat.Default)]
		public SystemNotification systemNotification
		{
			get { return _systemNotification; }
			set { _systemNotification = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
