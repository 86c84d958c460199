/*
 * Protobuf-net message CGUseItem pairing a required user name with a repeated list of ItemInfo
 * sub-messages; the list is created with the object and exposed get-only, so readers and callers
 * fill it in place.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{

    [ProtoContract(Name = "CGUseItem")]
    [System.Serializable]
    public class CGUseItem : IExtensible
    {
        public CGUseItem() { }

        private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        /// <summary>
        /// Each ItemInfo is written as its own length-prefixed entry under tag 2; an empty list
        /// writes nothing.
        /// </summary>
        private readonly List<ItemInfo> _itemInfos = new List<ItemInfo>();
        [ProtoMember(2, Name = @"itemInfos", DataFormat = DataFormat.Default)]
        public List<ItemInfo> itemInfos
        {
            get { return _itemInfos; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
