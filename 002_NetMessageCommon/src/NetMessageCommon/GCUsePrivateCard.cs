/*
 * Protobuf-net message GCUsePrivateCard with required userName, privateCardId and isRemove at
 * fields 1 to 3. It matches CGUsePrivateCard tag for tag, so an instance can be rebuilt from the
 * other message's bytes.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"GCUsePrivateCard")]
    [System.Serializable]
	public class GCUsePrivateCard : IExtensible
	{
		public GCUsePrivateCard() {}
		
		private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private int _privateCardId;
        /// <summary>
        /// Plain varint: card id 42 encodes as tag 0x10 then 0x2A.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"privateCardId", DataFormat = DataFormat.TwosComplement)]
		public int privateCardId
		{
			get { return _privateCardId; }
			set { _privateCardId = value; }
		}
		private bool _isRemove;
        [ProtoMember(3, IsRequired = true, Name = @"isRemove", DataFormat = DataFormat.Default)]
		public bool isRemove
		{
			get { return _isRemove; }
			set { _isRemove = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
