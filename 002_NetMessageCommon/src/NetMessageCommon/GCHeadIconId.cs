/*
 * Protobuf-net message GCHeadIconId pairing a seat index with a head icon id, both required ints
 * at fields 1 and 2. Its tags and types match CGQuickChat and GCShowQuickChatMsg even though the
 * second field has a different name.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"GCHeadIconId")]
    [System.Serializable]
	public class GCHeadIconId : IExtensible
	{
		public GCHeadIconId() {}
		
		private int _seatIndex;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
		public int seatIndex
		{
			get { return _seatIndex; }
			set { _seatIndex = value; }
		}
		private int _headIconId;
        [ProtoMember(2, IsRequired = true, Name = @"headIconId", DataFormat = DataFormat.TwosComplement)]
		public int headIconId
		{
			get { return _headIconId; }
			set { _headIconId = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
