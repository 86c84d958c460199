using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"GCGameServerReady")]
    [System.Serializable]
    public class GCGameServerReady : IExtensible
    {
        public GCGameServerReady() { }

        private GameType _gameType;
        /// <summary>
        /// TwosComplement sends the enum as a plain varint: small values take one byte, and a
        /// negative value takes ten.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"gameType", DataFormat = DataFormat.TwosComplement)]
        public GameType gameType
        {
            get { return _gameType; }
            set { _gameType = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
