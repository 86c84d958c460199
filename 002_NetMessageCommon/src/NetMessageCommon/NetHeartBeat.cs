using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Sent by a client socket every heartbeat interval; any heartbeat received refreshes the liveness time.
    /// </summary>
    [ProtoContract(Name        = @"NetHeartBeat")]
    [System.Serializable]
	public class NetHeartBeat : IExtensible
	{
		public NetHeartBeat() {}
		
		private string _timeStamp;
        [ProtoMember(1, IsRequired = true, Name = @"timeStamp", DataFormat = DataFormat.Default)]
		public string timeStamp
		{
			get { return _timeStamp; }
			set { _timeStamp = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
