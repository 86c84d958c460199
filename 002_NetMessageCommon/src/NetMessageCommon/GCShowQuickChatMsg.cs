/*
 * Protobuf-net message GCShowQuickChatMsg with required ints seatIndex and selectIndex at fields 1
 * and 2. These are the same tags and types as CGQuickChat, so copying the two values across gives
 * exactly the same bytes.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"GCShowQuickChatMsg")]
    [System.Serializable]
	public class GCShowQuickChatMsg : IExtensible
	{
		public GCShowQuickChatMsg() {}
		
		private int _seatIndex;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
		public int seatIndex
		{
			get { return _seatIndex; }
			set { _seatIndex = value; }
		}
		private int _selectIndex;
        /// <summary>
        /// A selectIndex of 0 is still sent, as tag 0x10 then 0x00.
        /// </summary>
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
