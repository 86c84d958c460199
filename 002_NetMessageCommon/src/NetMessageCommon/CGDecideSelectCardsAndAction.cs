using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGDecideSelectCardsAndAction")]
    [System.Serializable]
	public class CGDecideSelectCardsAndAction : IExtensible
	{
		public CGDecideSelectCardsAndAction() {}

		private int _seatIndex;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
		public int seatIndex
		{
			get { return _seatIndex; }
			set { _seatIndex = value; }
		}
		/// <summary>
		/// This get-only list is filled in place by protobuf-net, so callers add to it rather than
		/// assign. It is neither required nor packed, so each id is its own tagged entry and an
		/// empty list writes nothing.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _cardTransferIds = new System.Collections.Generic.List<int>();
        [ProtoMember(2, Name = @"cardTransferIds", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> cardTransferIds
		{
			get { return _cardTransferIds; }
		}
		private ActionType _actionType;
        /// <summary>
        /// The enum is sent as its integer value.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"actionType", DataFormat = DataFormat.TwosComplement)]
		public ActionType actionType
		{
			get { return _actionType; }
			set { _actionType = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
