using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGDelRelationInfo")]
    [System.Serializable]
	public class CGDelRelationInfo : IExtensible
	{
		public CGDelRelationInfo() {}
		
		private long _targetUserId;
        /// <summary>
        /// The single required field, written even when zero.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"targetUserId", DataFormat = DataFormat.TwosComplement)]
		public long targetUserId
		{
			get { return _targetUserId; }
			set { _targetUserId = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
