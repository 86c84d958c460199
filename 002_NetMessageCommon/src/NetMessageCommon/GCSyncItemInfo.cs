/*
 * Protobuf-net message GCSyncItemInfo with a required user name and a repeated ItemInfo list,
 * using the same tags and types as CGUseItem.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{

    [ProtoContract(Name        = @"GCSyncItemInfo")]
    [System.Serializable]
	public class GCSyncItemInfo : IExtensible
	{
		public GCSyncItemInfo() {}
		
		private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		/// <summary>
		/// Created once and never replaced; deserializing into a reused instance appends to the
		/// entries it already holds.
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
