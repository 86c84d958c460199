using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"GCGameDealerComplete")]
    [System.Serializable]
    public class GCGameDealerComplete : IExtensible
    {
        public GCGameDealerComplete() { }

        /// <summary>
        /// Readonly and filled at construction, so it is never null. protobuf-net appends decoded
        /// cards to it, and an empty list puts nothing on the wire.
        /// </summary>
        private readonly List<CommonCardInfo> _dealerCardList = new List<CommonCardInfo>();
        [ProtoMember(1, Name = @"dealerCardList", DataFormat = DataFormat.Default)]
        public List<CommonCardInfo> dealerCardList
        {
            get { return _dealerCardList; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
