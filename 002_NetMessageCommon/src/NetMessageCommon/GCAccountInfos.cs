using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"GCAccountInfos")]
    [System.Serializable]
    public class GCAccountInfos : IExtensible
    {
        public GCAccountInfos() { }

        /// <summary>
        /// Get-only and never null. An empty list writes no bytes, so an instance with no accounts
        /// serializes to an empty body.
        /// </summary>
        private readonly List<AccountInfoForPublish> _accountInfos = new List<AccountInfoForPublish>();
        [ProtoMember(1, Name = @"accountInfos", DataFormat = DataFormat.Default)]
        public List<AccountInfoForPublish> accountInfos
        {
            get { return _accountInfos; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
