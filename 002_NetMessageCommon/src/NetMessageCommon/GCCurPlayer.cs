using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Both fields are required, so turnNextPlayer false and seat index 0 are written explicitly
    /// and never read as absent.
    /// </summary>
    [ProtoContract(Name = @"GCCurPlayer")]
    [System.Serializable]
    public class GCCurPlayer : IExtensible
    {
        public GCCurPlayer() { }

        /// <summary>
        /// As a signed varint, a negative seat index costs ten bytes.
        /// </summary>
        private int _curSeatIndex;
        [ProtoMember(1, IsRequired = true, Name = @"curSeatIndex", DataFormat = DataFormat.TwosComplement)]
        public int curSeatIndex
        {
            get { return _curSeatIndex; }
            set { _curSeatIndex = value; }
        }
        private bool _turnNextPlayer;
        [ProtoMember(2, IsRequired = true, Name = @"turnNextPlayer", DataFormat = DataFormat.Default)]
        public bool turnNextPlayer
        {
            get { return _turnNextPlayer; }
            set { _turnNextPlayer = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
