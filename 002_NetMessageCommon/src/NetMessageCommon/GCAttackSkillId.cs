/*
 * Protobuf-net message GCAttackSkillId holding two required ints, cardTransferId at field 1 and
 * captureCardTransferId at field 2, with extensionObject keeping any unknown fields.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"GCAttackSkillId")]
    [System.Serializable]
	public class GCAttackSkillId : IExtensible
	{
		public GCAttackSkillId() {}
		
		private int _cardTransferId;
        /// <summary>
        /// TwosComplement means a plain varint: a negative id such as -1 takes ten bytes after the
        /// tag, while 5 takes one.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"cardTransferId", DataFormat = DataFormat.TwosComplement)]
		public int cardTransferId
		{
			get { return _cardTransferId; }
			set { _cardTransferId = value; }
		}
		private int _captureCardTransferId;
        [ProtoMember(2, IsRequired = true, Name = @"captureCardTransferId", DataFormat = DataFormat.TwosComplement)]
		public int captureCardTransferId
		{
			get { return _captureCardTransferId; }
			set { _captureCardTransferId = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
