using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGGM")]
    [System.Serializable]
	public class CGGM : IExtensible
	{
		public CGGM() {}
		
		private string _gmCommand;
        /// <summary>
        /// The command name and its parameters are separate required strings. This class does no
        /// splitting or checking of either.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"gmCommand", DataFormat = DataFormat.Default)]
		public string gmCommand
		{
			get { return _gmCommand; }
			set { _gmCommand = value; }
		}
		private string _gmParams;
        [ProtoMember(2, IsRequired = true, Name = @"gmParams", DataFormat = DataFormat.Default)]
		public string gmParams
		{
			get { return _gmParams; }
			set { _gmParams = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
