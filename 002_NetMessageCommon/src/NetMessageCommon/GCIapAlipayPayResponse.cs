using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Reply to an Alipay payment request. result at tag 1 and failReason at tag 2 match the other
    /// reply messages.
    /// </summary>
    [ProtoContract(Name = @"GCIapAlipayPayResponse")]
    [System.Serializable]
    public class GCIapAlipayPayResponse : IExtensible
    {
        public GCIapAlipayPayResponse() { }

        private bool _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private string _failReason;
        [ProtoMember(2, IsRequired = true, Name = @"failReason", DataFormat = DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        private string _payWebPageContextUrl;
        /// <summary>
        /// Tag 3 string. Changing its number or type breaks decoding on any peer built against the
        /// old layout.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"payWebPageContextUrl", DataFormat = DataFormat.Default)]
        public string payWebPageContextUrl
        {
            get { return _payWebPageContextUrl; }
            set { _payWebPageContextUrl = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
