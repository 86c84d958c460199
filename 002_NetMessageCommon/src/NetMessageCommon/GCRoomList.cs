using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"GCRoomList")]
    [System.Serializable]
    public class GCRoomList : IExtensible
    {
        public GCRoomList() { }

        private bool _boardcast;
        /// <summary>
        /// A required bool, so false is written explicitly.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"boardcast", DataFormat = DataFormat.Default)]
        public bool boardcast
        {
            get { return _boardcast; }
            set { _boardcast = value; }
        }
        /// <summary>
        /// Getter-only and never null. Decoded entries are appended, so deserializing into a reused
        /// instance keeps the old entries as well.
        /// </summary>
        private readonly List<GameConfigRunTimeInfo> _gameConfigRunTimeInfos = new List<GameConfigRunTimeInfo>();
        [ProtoMember(2, Name = @"gameConfigRunTimeInfos", DataFormat = DataFormat.Default)]
        public List<GameConfigRunTimeInfo> gameConfigRunTimeInfos
        {
            get { return _gameConfigRunTimeInfos; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
