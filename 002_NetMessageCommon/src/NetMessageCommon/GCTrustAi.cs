using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Its id is 40, the CGTrustAi code (39) + 1. One seat's trust flag is sent per message, so
    /// several seats need several messages.
    /// </summary>
    [ProtoContract(Name = @"GCTrustAi")]
    [System.Serializable]
    public class GCTrustAi : IExtensible
    {
        public GCTrustAi() { }

        private int _seatIndex;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private bool _trust;
        [ProtoMember(2, IsRequired = true, Name = @"trust", DataFormat = DataFormat.Default)]
        public bool trust
        {
            get { return _trust; }
            set { _trust = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
