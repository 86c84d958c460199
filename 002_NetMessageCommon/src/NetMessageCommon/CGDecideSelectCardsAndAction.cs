using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGDecideSelectCardsAndAction")]
    [System.Serializable]
	public class CGDecideSelectCardsAndAction : IExtensible
	{
		public CGDecideSelectCardsAndAction() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
