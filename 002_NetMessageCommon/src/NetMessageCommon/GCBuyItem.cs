/*
 * Protobuf-net message GCBuyItem carrying a user name, an item id, a repeated ItemInfo list, a
 * success flag, a failReason string and a shelf id at fields 1 to 6. All members except the list
 * are required. The list is get-only, so it is filled in place.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{

    [ProtoContract(Name = "GCBuyItem")]
    [System.Serializable]
    public class GCBuyItem : IExtensible
    {
        public GCBuyItem() { }

        private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private int _itemId;
        [ProtoMember(2, IsRequired = true, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        /// <summary>
        /// Created with the object and never replaced; deserializing into an existing instance
        /// appends to it, so a reused instance keeps its old entries alongside the new ones.
        /// </summary>
        private readonly List<ItemInfo> _buyItemInfos = new List<ItemInfo>();
        [ProtoMember(3, Name = @"buyItemInfos", DataFormat = DataFormat.Default)]
        public List<ItemInfo> buyItemInfos
        {
            get { return _buyItemInfos; }
        }

        private bool _success;
        /// <summary>
        /// Required, so success is written even when false, as tag 0x20 then 0x00.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"success", DataFormat = DataFormat.Default)]
        public bool success
        {
            get { return _success; }
            set { _success = value; }
        }
        private string _failReason;
        [ProtoMember(5, IsRequired = true, Name = @"failReason", DataFormat = DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        private int _shopShelfId;
        /// <summary>
        /// This is field 6 here but field 2 in CGBuyItem; readers match by tag, not by name, so the
        /// two messages cannot be swapped.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"shopShelfId", DataFormat = DataFormat.TwosComplement)]
        public int shopShelfId
        {
            get { return _shopShelfId; }
            set { _shopShelfId = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
