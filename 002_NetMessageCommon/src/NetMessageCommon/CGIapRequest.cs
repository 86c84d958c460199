using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGIapRequest")]
    [System.Serializable]
	public class CGIapRequest : IExtensible
	{
		public CGIapRequest() {}
		
		private string _userName;
        /// <summary>
        /// All seven fields are required and written on every send. shopChannelType goes as its
        /// integer value, so renumbering ShopChannelType changes what the receiver reads.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private ShopChannelType _shopChannelType;
        [ProtoMember(2, IsRequired = true, Name = @"shopChannelType", DataFormat = DataFormat.TwosComplement)]
		public ShopChannelType shopChannelType
		{
			get { return _shopChannelType; }
			set { _shopChannelType = value; }
		}
		private int _shopPackageId;
        [ProtoMember(3, IsRequired = true, Name = @"shopPackageId", DataFormat = DataFormat.TwosComplement)]
		public int shopPackageId
		{
			get { return _shopPackageId; }
			set { _shopPackageId = value; }
		}
		private int _retryCount;
        [ProtoMember(4, IsRequired = true, Name = @"retryCount", DataFormat = DataFormat.TwosComplement)]
		public int retryCount
		{
			get { return _retryCount; }
			set { _retryCount = value; }
		}
		private string _productId;
        /// <summary>
        /// productId, transactionId and receiptData are plain strings, with no length or format
        /// check in this class.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"productId", DataFormat = DataFormat.Default)]
		public string productId
		{
			get { return _productId; }
			set { _productId = value; }
		}
		private string _transactionId;
        [ProtoMember(6, IsRequired = true, Name = @"transactionId", DataFormat = DataFormat.Default)]
		public string transactionId
		{
			get { return _transactionId; }
			set { _transactionId = value; }
		}
		private string _receiptData;
        [ProtoMember(7, IsRequired = true, Name = @"receiptData", DataFormat = DataFormat.Default)]
		public string receiptData
		{
			get { return _receiptData; }
			set { _receiptData = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
