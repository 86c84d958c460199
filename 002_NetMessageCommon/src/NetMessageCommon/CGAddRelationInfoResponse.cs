using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGAddRelationInfoResponse")]
    [System.Serializable]
	public class CGAddRelationInfoResponse : IExtensible
	{
		public CGAddRelationInfoResponse() {}
		
		private long _requestUserId;
        /// <summary>
        /// Both fields are required, so an agree value of false is written explicitly rather than
        /// left out.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"requestUserId", DataFormat = DataFormat.TwosComplement)]
		public long requestUserId
		{
			get { return _requestUserId; }
			set { _requestUserId = value; }
		}
		private bool _agree;
        [ProtoMember(2, IsRequired = true, Name = @"agree", DataFormat = DataFormat.Default)]
		public bool agree
		{
			get { return _agree; }
			set { _agree = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
