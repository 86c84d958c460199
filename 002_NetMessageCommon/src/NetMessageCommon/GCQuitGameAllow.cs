using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Answer to a quit request. It is also embedded in GCSyncAllGameInfo at tag 1, so a layout
    /// change affects both.
    /// </summary>
    [ProtoContract(Name = @"GCQuitGameAllow")]
    [System.Serializable]
    public class GCQuitGameAllow : IExtensible
    {
        public GCQuitGameAllow() { }

        private bool _allow;
        /// <summary>
        /// Required, so allow = false is still written, with key (1 &lt;&lt; 3) | 0 = 8.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"allow", DataFormat = DataFormat.Default)]
        public bool allow
        {
            get { return _allow; }
            set { _allow = value; }
        }
        private string _forbiddenReasonStringId;
        [ProtoMember(2, IsRequired = true, Name = @"forbiddenReasonStringId", DataFormat = DataFormat.Default)]
        public string forbiddenReasonStringId
        {
            get { return _forbiddenReasonStringId; }
            set { _forbiddenReasonStringId = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
