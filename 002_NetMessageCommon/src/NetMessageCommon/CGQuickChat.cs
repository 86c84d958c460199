/*
 * Protobuf-net message CGQuickChat with two required ints, seatIndex at field 1 and selectIndex at
 * field 2; its layout matches GCShowQuickChatMsg tag for tag, so bytes of one decode as the other.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGQuickChat")]
    [System.Serializable]
	public class CGQuickChat : IExtensible
	{
		public CGQuickChat() {}
		
		private int _seatIndex;
        /// <summary>
        /// Encoded as a plain varint: seat 3 becomes tag 0x08 then 0x03.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
		public int seatIndex
		{
			get { return _seatIndex; }
			set { _seatIndex = value; }
		}
		private int _selectIndex;
        [ProtoMember(2, IsRequired = true, Name = @"selectIndex", DataFormat = DataFormat.TwosComplement)]
		public int selectIndex
		{
			get { return _selectIndex; }
			set { _selectIndex = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
