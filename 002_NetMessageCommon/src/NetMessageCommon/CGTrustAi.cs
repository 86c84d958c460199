using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGTrustAi")]
    [System.Serializable]
	public class CGTrustAi : IExtensible
	{
		public CGTrustAi() {}
		
		/// <summary>
		/// Required, so false is written explicitly rather than omitted. The receiver always gets a
		/// definite true or false.
		/// </summary>
		private bool _trust;
        [ProtoMember(1, IsRequired = true, Name = @"trust", DataFormat = DataFormat.Default)]
		public bool trust
		{
			get { return _trust; }
			set { _trust = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
