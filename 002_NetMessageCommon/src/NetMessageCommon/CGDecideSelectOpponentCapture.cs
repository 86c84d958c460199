using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGDecideSelectOpponentCapture")]
    [System.Serializable]
	public class CGDecideSelectOpponentCapture : IExtensible
	{
		public CGDecideSelectOpponentCapture() {}

		private int _seatIndex;
        /// <summary>
        /// Both fields are required, so seat 0 and card id 0 are sent explicitly rather than
        /// omitted.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
		public int seatIndex
		{
			get { return _seatIndex; }
			set { _seatIndex = value; }
		}
		private int _cardTransferId;
        [ProtoMember(2, IsRequired = true, Name = @"cardTransferId", DataFormat = DataFormat.TwosComplement)]
		public int cardTransferId
		{
			get { return _cardTransferId; }
			set { _cardTransferId = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
