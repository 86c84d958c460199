using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"GCTableDetailInfo")]
    [System.Serializable]
    public class GCTableDetailInfo : IExtensible
    {
        public GCTableDetailInfo() { }

        private readonly List<string> _userNameList = new List<string>();
        /// <summary>
        /// Repeated strings keep their order. An empty list sends nothing and decodes as an empty
        /// list.
        /// </summary>
        [ProtoMember(1, Name = @"userNameList", DataFormat = DataFormat.Default)]
        public List<string> userNameList
        {
            get { return _userNameList; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
