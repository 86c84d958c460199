using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Answer to NetHeartBeat: requestTimeStamp echoes the heartbeat, returnTimeStamp is written on receipt.
    /// </summary>
    [ProtoContract(Name        = @"NetHeartBeatFeedback")]
    [System.Serializable]
	public class NetHeartBeatFeedback : IExtensible
	{
		public NetHeartBeatFeedback() {}
		
		/// <summary>
		/// Both stamps are strings. The round-trip time is worked out by whoever parses them, and
		/// this class fixes no format.
		/// </summary>
		private string _requestTimeStamp;
        [ProtoMember(1, IsRequired = true, Name = @"requestTimeStamp", DataFormat = DataFormat.Default)]
		public string requestTimeStamp
		{
			get { return _requestTimeStamp; }
			set { _requestTimeStamp = value; }
		}
		/// <summary>
		/// Filled in by the side that answers. requestTimeStamp must be copied back unchanged for
		/// the sender to match it.
		/// </summary>
		private string _returnTimeStamp;
        [ProtoMember(2, IsRequired = true, Name = @"returnTimeStamp", DataFormat = DataFormat.Default)]
		public string returnTimeStamp
		{
			get { return _returnTimeStamp; }
			set { _returnTimeStamp = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
