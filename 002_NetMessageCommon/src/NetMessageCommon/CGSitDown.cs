using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGSitDown")]
    [System.Serializable]
	public class CGSitDown : IExtensible
	{
		public CGSitDown() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
