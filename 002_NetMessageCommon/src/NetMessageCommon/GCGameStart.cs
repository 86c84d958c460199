using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Start-of-game notice. Tags 1 to 3 fix the wire layout, so any new field needs a new tag.
    /// </summary>
    [ProtoContract(Name = @"GCGameStart")]
    [System.Serializable]
    public class GCGameStart : IExtensible
    {
        public GCGameStart() { }

        private GameType _gameType;
        [ProtoMember(1, IsRequired = true, Name = @"gameType", DataFormat = DataFormat.TwosComplement)]
        public GameType gameType
        {
            get { return _gameType; }
            set { _gameType = value; }
        }
        private string _gameGuid;
        /// <summary>
        /// Required only forces writing. Protobuf has no null string, so a null gameGuid cannot be
        /// sent as null.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"gameGuid", DataFormat = DataFormat.Default)]
        public string gameGuid
        {
            get { return _gameGuid; }
            set { _gameGuid = value; }
        }
        private int _gameConfigId;
        [ProtoMember(3, IsRequired = true, Name = @"gameConfigId", DataFormat = DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
