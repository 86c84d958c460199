using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    /// <summary>
    /// Cards at one position for one seat. GCSyncAllGameInfo carries a list of these at tag 15.
    /// </summary>
    [ProtoContract(Name = @"GCSyncCardsInfo")]
    [System.Serializable]
    public class GCSyncCardsInfo : IExtensible
    {
        public GCSyncCardsInfo() { }

        private int _seatIndex;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private CardPositionType _position;
        [ProtoMember(2, IsRequired = true, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        public CardPositionType position
        {
            get { return _position; }
            set { _position = value; }
        }
        private readonly List<CommonCardInfo> _cardList = new List<CommonCardInfo>();
        /// <summary>
        /// Getter-only and never null. An empty cardList sends nothing, so it decodes the same as a
        /// missing field.
        /// </summary>
        [ProtoMember(3, Name = @"cardList", DataFormat = DataFormat.Default)]
        public List<CommonCardInfo> cardList
        {
            get { return _cardList; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
