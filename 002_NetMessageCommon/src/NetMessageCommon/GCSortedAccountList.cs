using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    /// <summary>
    /// Ranking list for the given sort type.
    /// </summary>
    [ProtoContract(Name = @"GCSortedAccountList")]
    [System.Serializable]
    public class GCSortedAccountList : IExtensible
    {
        public GCSortedAccountList() { }

        private RankingSortType _rankingType;
        [ProtoMember(1, IsRequired = true, Name = @"rankingType", DataFormat = DataFormat.TwosComplement)]
        public RankingSortType rankingType
        {
            get { return _rankingType; }
            set { _rankingType = value; }
        }
        /// <summary>
        /// Getter-only list that is never null. Repeated fields keep their order on the wire, so
        /// the receiver sees entries in the order the sender added them.
        /// </summary>
        private readonly List<AccountInfoForPublish> _accountInfos = new List<AccountInfoForPublish>();
        [ProtoMember(2, Name = @"accountInfos", DataFormat = DataFormat.Default)]
        public List<AccountInfoForPublish> accountInfos
        {
            get { return _accountInfos; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
