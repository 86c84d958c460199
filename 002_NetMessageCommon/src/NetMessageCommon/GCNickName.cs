/*
 * Protobuf-net message GCNickName pairing a required int seatIndex at field 1 with a required
 * string nickName at field 2; any unknown wire fields are kept in extensionObject.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"GCNickName")]
    [System.Serializable]
	public class GCNickName : IExtensible
	{
		public GCNickName() {}
		
		private int _seatIndex;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
		public int seatIndex
		{
			get { return _seatIndex; }
			set { _seatIndex = value; }
		}
		private string _nickName;
        /// <summary>
        /// Strings go out as UTF-8 bytes with a length prefix under tag 0x12.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"nickName", DataFormat = DataFormat.Default)]
		public string nickName
		{
			get { return _nickName; }
			set { _nickName = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
