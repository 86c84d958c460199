using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    /// <summary>
    /// Moves cards for one seat from one position to another. Tags 1 to 5 fix the layout, and
    /// renumbering breaks peers.
    /// </summary>
    [ProtoContract(Name = @"GCMoveCards")]
    [System.Serializable]
    public class GCMoveCards : IExtensible
    {
        public GCMoveCards() { }

        private int _seatIndex;
        /// <summary>
        /// seatIndex is a plain varint: 3 takes one byte, while -1 takes ten.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private CardPositionType _positionFrom;
        [ProtoMember(2, IsRequired = true, Name = @"positionFrom", DataFormat = DataFormat.TwosComplement)]
        public CardPositionType positionFrom
        {
            get { return _positionFrom; }
            set { _positionFrom = value; }
        }
        private CardPositionType _positionTo;
        [ProtoMember(3, IsRequired = true, Name = @"positionTo", DataFormat = DataFormat.TwosComplement)]
        public CardPositionType positionTo
        {
            get { return _positionTo; }
            set { _positionTo = value; }
        }
        /// <summary>
        /// Getter-only list. protobuf-net adds decoded cards to this instance, so it is never null,
        /// and an empty list sends nothing.
        /// </summary>
        private readonly List<CommonCardInfo> _cardInfoList = new List<CommonCardInfo>();
        [ProtoMember(4, Name = @"cardInfoList", DataFormat = DataFormat.Default)]
        public List<CommonCardInfo> cardInfoList
        {
            get { return _cardInfoList; }
        }
        private int _remainInDealer;
        [ProtoMember(5, IsRequired = true, Name = @"remainInDealer", DataFormat = DataFormat.TwosComplement)]
        public int remainInDealer
        {
            get { return _remainInDealer; }
            set { _remainInDealer = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
