using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Result of a CD-key exchange. Peers match fields by tag number, not property name, so
    /// changing a tag breaks older clients.
    /// </summary>
    [ProtoContract(Name = @"GCExchangeCdKey")]
    [System.Serializable]
    public class GCExchangeCdKey : IExtensible
    {
        public GCExchangeCdKey() { }

        private bool _result;
        /// <summary>
        /// IsRequired makes protobuf-net write a false result explicitly instead of dropping it as
        /// the default.
        /// </summary>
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
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
