using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Carries the room server, table and seat indexes plus an in-use flag. All four are required
    /// and always written, even when zero or false.
    /// </summary>
    [ProtoContract(Name = @"AccountPosition")]
    [System.Serializable]
    public class AccountPosition : IExtensible
    {
        public AccountPosition() { }

        private bool _inUse;
        /// <summary>
        /// A bool goes over the wire as a 0 or 1 varint.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"inUse", DataFormat = DataFormat.Default)]
        public bool inUse
        {
            get { return _inUse; }
            set { _inUse = value; }
        }
        private int _roomServerId;
        [ProtoMember(2, IsRequired = true, Name = @"roomServerId", DataFormat = DataFormat.TwosComplement)]
        public int roomServerId
        {
            get { return _roomServerId; }
            set { _roomServerId = value; }
        }
        private int _tableIndex;
        [ProtoMember(3, IsRequired = true, Name = @"tableIndex", DataFormat = DataFormat.TwosComplement)]
        public int tableIndex
        {
            get { return _tableIndex; }
            set { _tableIndex = value; }
        }
        private int _seatIndex;
        [ProtoMember(4, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
