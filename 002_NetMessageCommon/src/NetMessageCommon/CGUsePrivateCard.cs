/*
 * Protobuf-net message CGUsePrivateCard holding a user name, a card id and an isRemove flag at
 * fields 1 to 3, all required; GCUsePrivateCard has the same layout, so the two share one wire
 * format.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGUsePrivateCard")]
    [System.Serializable]
	public class CGUsePrivateCard : IExtensible
	{
		public CGUsePrivateCard() {}
		
		private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private int _privateCardId;
        [ProtoMember(2, IsRequired = true, Name = @"privateCardId", DataFormat = DataFormat.TwosComplement)]
		public int privateCardId
		{
			get { return _privateCardId; }
			set { _privateCardId = value; }
		}
		private bool _isRemove;
        /// <summary>
        /// Required bool, so false is still sent as tag 0x18 then 0x00 rather than omitted.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"isRemove", DataFormat = DataFormat.Default)]
		public bool isRemove
		{
			get { return _isRemove; }
			set { _isRemove = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
