using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Seat assignment for userName. Tags 1 to 3 fix the layout.
    /// </summary>
    [ProtoContract(Name = @"GCSitDown")]
    [System.Serializable]
    public class GCSitDown : IExtensible
    {
        public GCSitDown() { }

        private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private int _sitTableIndex;
        /// <summary>
        /// Table and seat indexes are plain varints: 5 takes one byte, 300 takes two, and any
        /// negative value takes ten.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"sitTableIndex", DataFormat = DataFormat.TwosComplement)]
        public int sitTableIndex
        {
            get { return _sitTableIndex; }
            set { _sitTableIndex = value; }
        }
        private int _sitSeatIndex;
        [ProtoMember(3, IsRequired = true, Name = @"sitSeatIndex", DataFormat = DataFormat.TwosComplement)]
        public int sitSeatIndex
        {
            get { return _sitSeatIndex; }
            set { _sitSeatIndex = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
