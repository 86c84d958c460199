using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGGameMatchInviteIdRequest")]
    [System.Serializable]
	public class CGGameMatchInviteIdRequest : IExtensible
	{
		public CGGameMatchInviteIdRequest() {}
		
		private int _gameConfigId;
        /// <summary>
        /// The one required field, written even when zero.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"gameConfigId", DataFormat = DataFormat.TwosComplement)]
		public int gameConfigId
		{
			get { return _gameConfigId; }
			set { _gameConfigId = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
