using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Required seat index, written even when it is 0, so seat 0 still arrives as a present field.
    /// </summary>
    [ProtoContract(Name        = @"CGSitDown")]
    [System.Serializable]
	public class CGSitDown : IExtensible
	{
		public CGSitDown() {}
		
		private int _seatIndex;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
		public int seatIndex
		{
			get { return _seatIndex; }
			set { _seatIndex = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
