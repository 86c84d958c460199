using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Card state as sent between peers. All five fields are required, so done goes out even when
    /// false and ATK even when 0.
    /// </summary>
    [ProtoContract(Name = @"CommonCardInfo")]
    [System.Serializable]
    public class CommonCardInfo : IExtensible
    {
        public CommonCardInfo() { }

        private int _cardTemplateId;
        [ProtoMember(1, IsRequired = true, Name = @"cardTemplateId", DataFormat = DataFormat.TwosComplement)]
        public int cardTemplateId
        {
            get { return _cardTemplateId; }
            set { _cardTemplateId = value; }
        }
        private int _cardTransferId;
        [ProtoMember(2, IsRequired = true, Name = @"cardTransferId", DataFormat = DataFormat.TwosComplement)]
        public int cardTransferId
        {
            get { return _cardTransferId; }
            set { _cardTransferId = value; }
        }
        /// <summary>
        /// Sent as a plain int rather than an enum, so no enum type constrains which values are
        /// carried.
        /// </summary>
        private int _canActiveTypes;
        [ProtoMember(3, IsRequired = true, Name = @"canActiveTypes", DataFormat = DataFormat.TwosComplement)]
        public int canActiveTypes
        {
            get { return _canActiveTypes; }
            set { _canActiveTypes = value; }
        }
        /// <summary>
        /// A negative ATK costs ten bytes on the wire.
        /// </summary>
        private int _ATK;
        [ProtoMember(4, IsRequired = true, Name = @"ATK", DataFormat = DataFormat.TwosComplement)]
        public int ATK
        {
            get { return _ATK; }
            set { _ATK = value; }
        }
        private bool _done;
        [ProtoMember(5, IsRequired = true, Name = @"done", DataFormat = DataFormat.Default)]
        public bool done
        {
            get { return _done; }
            set { _done = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
