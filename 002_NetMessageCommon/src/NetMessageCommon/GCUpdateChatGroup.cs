using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"GCUpdateChatGroup")]
    [System.Serializable]
    public class GCUpdateChatGroup : IExtensible
    {
        public GCUpdateChatGroup() { }

        /// <summary>
        /// Readonly and created here, so decoding appends into this list. An absent field leaves it
        /// empty, never null.
        /// </summary>
        private readonly List<ChatGroupInfo> _chatGroupInfos = new List<ChatGroupInfo>();
        [ProtoMember(1, Name = @"chatGroupInfos", DataFormat = DataFormat.Default)]
        public List<ChatGroupInfo> chatGroupInfos
        {
            get { return _chatGroupInfos; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
