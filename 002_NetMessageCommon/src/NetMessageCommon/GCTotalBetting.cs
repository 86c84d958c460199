using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Wire contract for one attribute total. The peer decodes by the field numbers 1–4, so
    /// renumbering or reusing one breaks messages exchanged with other builds.
    /// </summary>
    [ProtoContract(Name = @"GCTotalBetting")]
    [System.Serializable]
    public class GCTotalBetting : IExtensible
    {
        public GCTotalBetting() { }

        private PlayerAttributeKey _key;
        /// <summary>
        /// IsRequired makes protobuf-net write the field even at its default, so a zero key or
        /// value is still sent. With TwosComplement, negative values encode as ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = DataFormat.TwosComplement)]
        public PlayerAttributeKey key
        {
            get { return _key; }
            set { _key = value; }
        }
        private long _value;
        [ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public long value
        {
            get { return _value; }
            set { _value = value; }
        }
        private long _changeValue;
        [ProtoMember(3, IsRequired = true, Name = @"changeValue", DataFormat = DataFormat.TwosComplement)]
        public long changeValue
        {
            get { return _changeValue; }
            set { _changeValue = value; }
        }
        private bool _showEffect;
        [ProtoMember(4, IsRequired = true, Name = @"showEffect", DataFormat = DataFormat.Default)]
        public bool showEffect
        {
            get { return _showEffect; }
            set { _showEffect = value; }
        }
        /// <summary>
        /// Holds fields this class does not know, so they survive a decode/encode round trip.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
