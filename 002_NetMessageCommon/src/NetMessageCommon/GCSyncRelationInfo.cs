using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    /// <summary>
    /// Relation list for userName.
    /// </summary>
    [ProtoContract(Name = @"GCSyncRelationInfo")]
    [System.Serializable]
    public class GCSyncRelationInfo : IExtensible
    {
        public GCSyncRelationInfo() { }

        private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private readonly List<RelationInfo> _relationInfos = new List<RelationInfo>();
        /// <summary>
        /// Getter-only, so protobuf-net fills this existing list. An empty list is not written and
        /// decodes as empty.
        /// </summary>
        [ProtoMember(2, Name = @"relationInfos", DataFormat = DataFormat.Default)]
        public List<RelationInfo> relationInfos
        {
            get { return _relationInfos; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
