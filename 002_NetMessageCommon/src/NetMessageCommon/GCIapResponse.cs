using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// In-app purchase reply. Unlike the other replies, tag 1 here is the transaction id string and
    /// the bool sits at tag 2.
    /// </summary>
    [ProtoContract(Name = @"GCIapResponse")]
    [System.Serializable]
    public class GCIapResponse : IExtensible
    {
        public GCIapResponse() { }

        private string _requestTransactionId;
        [ProtoMember(1, IsRequired = true, Name = @"requestTransactionId", DataFormat = DataFormat.Default)]
        public string requestTransactionId
        {
            get { return _requestTransactionId; }
            set { _requestTransactionId = value; }
        }
        private bool _appStoreVerifyResult;
        /// <summary>
        /// Required, so false is written explicitly. Its wire key is (2 &lt;&lt; 3) | 0 = 16.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"appStoreVerifyResult", DataFormat = DataFormat.Default)]
        public bool appStoreVerifyResult
        {
            get { return _appStoreVerifyResult; }
            set { _appStoreVerifyResult = value; }
        }
        private string _failReason;
        [ProtoMember(3, IsRequired = true, Name = @"failReason", DataFormat = DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
