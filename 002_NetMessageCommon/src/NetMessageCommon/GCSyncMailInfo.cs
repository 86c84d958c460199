using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    /// <summary>
    /// Mail list for userName.
    /// </summary>
    [ProtoContract(Name = @"GCSyncMailInfo")]
    [System.Serializable]
    public class GCSyncMailInfo : IExtensible
    {
        public GCSyncMailInfo() { }

        private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private readonly List<MailInfo> _mailInfos = new List<MailInfo>();
        /// <summary>
        /// Never null after construction. Decoded MailInfo entries are appended in wire order.
        /// </summary>
        [ProtoMember(2, Name = @"mailInfos", DataFormat = DataFormat.Default)]
        public List<MailInfo> mailInfos
        {
            get { return _mailInfos; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
