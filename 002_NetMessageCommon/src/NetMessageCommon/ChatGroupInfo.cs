using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    /// <summary>
    /// A chat group with its members and latest record. The scalar fields are required; the list
    /// members are optional and may be empty.
    /// </summary>
    [ProtoContract(Name = @"ChatGroupInfo")]
    [System.Serializable]
    public class ChatGroupInfo : IExtensible
    {
        public ChatGroupInfo() { }

        private int _GroupIndex;
        [ProtoMember(1, IsRequired = true, Name = @"GroupIndex", DataFormat = DataFormat.TwosComplement)]
        public int GroupIndex
        {
            get { return _GroupIndex; }
            set { _GroupIndex = value; }
        }
        private ChatGroupType _ChatGroupType;
        [ProtoMember(2, IsRequired = true, Name = @"ChatGroupType", DataFormat = DataFormat.TwosComplement)]
        public ChatGroupType ChatGroupType
        {
            get { return _ChatGroupType; }
            set { _ChatGroupType = value; }
        }
        /// <summary>
        /// Time is a plain string, and this type fixes no format.
        /// </summary>
        private string _CreateTime;
        [ProtoMember(3, IsRequired = true, Name = @"CreateTime", DataFormat = DataFormat.Default)]
        public string CreateTime
        {
            get { return _CreateTime; }
            set { _CreateTime = value; }
        }
        /// <summary>
        /// Get-only and created up front, so it is never null, and the deserializer appends into
        /// this instance. Nothing here keeps it the same length as NickNameList.
        /// </summary>
        private readonly List<long> _UserIdList = new List<long>();
        [ProtoMember(4, Name = @"UserIdList", DataFormat = DataFormat.TwosComplement)]
        public List<long> UserIdList
        {
            get { return _UserIdList; }
        }
        private readonly List<string> _NickNameList = new List<string>();
        [ProtoMember(5, Name = @"NickNameList", DataFormat = DataFormat.Default)]
        public List<string> NickNameList
        {
            get { return _NickNameList; }
        }
        private ChatRecordInfo _lastChatRecordInfo;
        [ProtoMember(6, IsRequired = true, Name = @"lastChatRecordInfo", DataFormat = DataFormat.Default)]
        public ChatRecordInfo lastChatRecordInfo
        {
            get { return _lastChatRecordInfo; }
            set { _lastChatRecordInfo = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
