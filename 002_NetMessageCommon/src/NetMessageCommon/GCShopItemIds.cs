/*
 * Protobuf-net message GCShopItemIds holding two unpacked int lists, shopItemIdList and
 * shopIdList, at fields 1 and 2. Both lists are get-only and created with the object, so
 * deserialization appends to them.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{

    [ProtoContract(Name        = @"GCShopItemIds")]
    [System.Serializable]
	public class GCShopItemIds : IExtensible
	{
		public GCShopItemIds() {}
		private readonly List<int> _shopItemIdList = new List<int>();
        [ProtoMember(1, Name = @"shopItemIdList", DataFormat = DataFormat.TwosComplement)]
        public List<int> shopItemIdList
		{
			get { return _shopItemIdList; }
		}

		/// <summary>
		/// Stored separately from shopItemIdList on the wire; nothing makes the two lists the same
		/// length.
		/// </summary>
		private readonly List<int> _shopIdList = new List<int>();
        [ProtoMember(2, Name = @"shopIdList", DataFormat = DataFormat.TwosComplement)]
        public List<int> shopIdList
		{
			get { return _shopIdList; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
