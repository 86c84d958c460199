/*
 * Protobuf-net message CGRequestShopItems with no members of its own, so its encoded body is empty
 * unless extension fields were kept.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGRequestShopItems")]
    [System.Serializable]
	public class CGRequestShopItems : IExtensible
	{
		public CGRequestShopItems() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
