/*
 * Protobuf-net message GCPlayDiscardSound with three required members, seatIndex, cardTemplateId
 * and the block flag, at fields 1 to 3. GCPlayFangShouSound uses the same layout, so only the
 * message type the reader chooses tells them apart.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"GCPlayDiscardSound")]
    [System.Serializable]
	public class GCPlayDiscardSound : IExtensible
	{
		public GCPlayDiscardSound() {}
		
		private int _seatIndex;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
		public int seatIndex
		{
			get { return _seatIndex; }
			set { _seatIndex = value; }
		}
		private int _cardTemplateId;
        [ProtoMember(2, IsRequired = true, Name = @"cardTemplateId", DataFormat = DataFormat.TwosComplement)]
		public int cardTemplateId
		{
			get { return _cardTemplateId; }
			set { _cardTemplateId = value; }
		}
		private bool _block;
        /// <summary>
        /// Required, so block = true encodes as tag 0x18 then 0x01, and false as 0x18 then 0x00.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"block", DataFormat = DataFormat.Default)]
		public bool block
		{
			get { return _block; }
			set { _block = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
