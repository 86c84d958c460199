/*
 * Protobuf-net message GCPlayFangShouSound holding a seat index, a card template id and a block
 * flag, all required, at fields 1 to 3; for the same values its bytes are identical to
 * GCPlayDiscardSound.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"GCPlayFangShouSound")]
    [System.Serializable]
	public class GCPlayFangShouSound : IExtensible
	{
		public GCPlayFangShouSound() {}
		
		private int _seatIndex;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
		public int seatIndex
		{
			get { return _seatIndex; }
			set { _seatIndex = value; }
		}
		private int _cardTemplateId;
        /// <summary>
        /// Varint field: template id 200 is written as tag 0x10 then 0xC8 0x01.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"cardTemplateId", DataFormat = DataFormat.TwosComplement)]
		public int cardTemplateId
		{
			get { return _cardTemplateId; }
			set { _cardTemplateId = value; }
		}
		private bool _block;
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
