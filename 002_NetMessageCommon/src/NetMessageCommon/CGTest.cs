using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Required string, sent as length-prefixed UTF-8. Peers match it by tag 1, not by the property
    /// name.
    /// </summary>
    [ProtoContract(Name        = @"CGTest")]
    [System.Serializable]
	public class CGTest : IExtensible
	{
		public CGTest() {}
		
		private string _request;
        [ProtoMember(1, IsRequired = true, Name = @"request", DataFormat = DataFormat.Default)]
		public string request
		{
			get { return _request; }
			set { _request = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
