using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGSelectTable")]
    [System.Serializable]
	public class CGSelectTable : IExtensible
	{
		public CGSelectTable() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
