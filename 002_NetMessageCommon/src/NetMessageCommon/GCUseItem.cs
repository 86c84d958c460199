/*
 * Protobuf-net message GCUseItem that extends the CGUseItem layout: fields 1 and 2 are the same
 * user name and ItemInfo list, followed by a required success flag at field 3 and a required
 * failReason string at field 4.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{

    [ProtoContract(Name        = @"GCUseItem")]
    [System.Serializable]
	public class GCUseItem : IExtensible
	{
		public GCUseItem() {}
		
		private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		/// <summary>
		/// Get-only list filled in place; entries are appended on deserialization, one
		/// length-prefixed ItemInfo per tag 2.
		/// </summary>
		private readonly List<ItemInfo> _itemInfos = new List<ItemInfo>();
        [ProtoMember(2, Name = @"itemInfos", DataFormat = DataFormat.Default)]
        public List<ItemInfo> itemInfos
		{
			get { return _itemInfos; }
		}

		private bool _success;
        /// <summary>
        /// success is field 3 here, not field 4 as in GCBuyItem, so the two messages cannot share a
        /// reader.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"success", DataFormat = DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		private string _failReason;
        [ProtoMember(4, IsRequired = true, Name = @"failReason", DataFormat = DataFormat.Default)]
		public string failReason
		{
			get { return _failReason; }
			set { _failReason = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
