using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Live figures for one game configuration, keyed by gameConfigId. All five fields are
    /// required, so a config with no players still sends each count as zero.
    /// </summary>
    [ProtoContract(Name = @"GameConfigRunTimeInfo")]
    [System.Serializable]
    public class GameConfigRunTimeInfo : IExtensible
    {
        public GameConfigRunTimeInfo() { }

        private int _gameConfigId;
        [ProtoMember(1, IsRequired = true, Name = @"gameConfigId", DataFormat = DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        private int _playingPlayerCount;
        [ProtoMember(2, IsRequired = true, Name = @"playingPlayerCount", DataFormat = DataFormat.TwosComplement)]
        public int playingPlayerCount
        {
            get { return _playingPlayerCount; }
            set { _playingPlayerCount = value; }
        }
        private int _wantToMatchPlayerCount;
        [ProtoMember(3, IsRequired = true, Name = @"wantToMatchPlayerCount", DataFormat = DataFormat.TwosComplement)]
        public int wantToMatchPlayerCount
        {
            get { return _wantToMatchPlayerCount; }
            set { _wantToMatchPlayerCount = value; }
        }
        /// <summary>
        /// enableEnter travels as its own flag. Nothing here derives it from the counts, so the
        /// receiver must not recompute it from them.
        /// </summary>
        private bool _enableEnter;
        [ProtoMember(4, IsRequired = true, Name = @"enableEnter", DataFormat = DataFormat.Default)]
        public bool enableEnter
        {
            get { return _enableEnter; }
            set { _enableEnter = value; }
        }
        private int _gameCompletedCount;
        [ProtoMember(5, IsRequired = true, Name = @"gameCompletedCount", DataFormat = DataFormat.TwosComplement)]
        public int gameCompletedCount
        {
            get { return _gameCompletedCount; }
            set { _gameCompletedCount = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
