using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"GCUpdateChatRecord")]
    [System.Serializable]
    public class GCUpdateChatRecord : IExtensible
    {
        public GCUpdateChatRecord() { }

        /// <summary>
        /// Readonly and created here, so decoding appends into this list. An absent field leaves it
        /// empty, never null.
        /// </summary>
        private readonly List<ChatRecordInfo> _chatRecordInfos = new List<ChatRecordInfo>();
        [ProtoMember(1, Name = @"chatRecordInfos", DataFormat = DataFormat.Default)]
        public List<ChatRecordInfo> chatRecordInfos
        {
            get { return _chatRecordInfos; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
