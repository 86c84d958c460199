using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"GCAllowSelectOpponentCaptures")]
    [System.Serializable]
    public class GCAllowSelectOpponentCaptures : IExtensible
    {
        public GCAllowSelectOpponentCaptures() { }

        /// <summary>
        /// Required, so false is sent explicitly. The receiver always gets a definite answer rather
        /// than a missing field.
        /// </summary>
        private bool _isAllow;
        [ProtoMember(1, IsRequired = true, Name = @"isAllow", DataFormat = DataFormat.Default)]
        public bool isAllow
        {
            get { return _isAllow; }
            set { _isAllow = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
