using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// The table index is a signed varint. Small non-negative indexes take one byte; negative ones
    /// take ten.
    /// </summary>
    [ProtoContract(Name        = @"CGSelectTable")]
    [System.Serializable]
	public class CGSelectTable : IExtensible
	{
		public CGSelectTable() {}
		
		private int _tableIndex;
        [ProtoMember(1, IsRequired = true, Name = @"tableIndex", DataFormat = DataFormat.TwosComplement)]
		public int tableIndex
		{
			get { return _tableIndex; }
			set { _tableIndex = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
