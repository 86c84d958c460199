using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGEnterRoom")]
    [System.Serializable]
	public class CGEnterRoom : IExtensible
	{
		public CGEnterRoom() {}
		
		private int _roomServerId;
        /// <summary>
        /// Required, so room server id 0 is still written.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"roomServerId", DataFormat = DataFormat.TwosComplement)]
		public int roomServerId
		{
			get { return _roomServerId; }
			set { _roomServerId = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
