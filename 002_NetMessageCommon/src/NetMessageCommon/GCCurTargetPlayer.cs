using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"GCCurTargetPlayer")]
    [System.Serializable]
    public class GCCurTargetPlayer : IExtensible
    {
        public GCCurTargetPlayer() { }

        /// <summary>
        /// Required seat index, written even when it is 0. A negative value serializes as a
        /// ten-byte varint.
        /// </summary>
        private int _targetPlayerSeatIndex;
        [ProtoMember(1, IsRequired = true, Name = @"targetPlayerSeatIndex", DataFormat = DataFormat.TwosComplement)]
        public int targetPlayerSeatIndex
        {
            get { return _targetPlayerSeatIndex; }
            set { _targetPlayerSeatIndex = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
