/*
 * Protobuf-net contract named CGBuyItem holding a user name at field 1 and a shelf id at field 2,
 * with any unknown incoming fields stored in extensionObject.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGBuyItem")]
    [System.Serializable]
	public class CGBuyItem : IExtensible
	{
		public CGBuyItem() {}
		
		private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private int _shopShelfId;
        /// <summary>
        /// Required, so a zero id is still written as tag 0x10 then 0x00, two bytes in all.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"shopShelfId", DataFormat = DataFormat.TwosComplement)]
		public int shopShelfId
		{
			get { return _shopShelfId; }
			set { _shopShelfId = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
