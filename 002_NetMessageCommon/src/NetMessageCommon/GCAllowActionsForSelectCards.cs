using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Constraints for a card selection. All eight fields are required, so every limit is written
    /// even when it is 0 or false.
    /// </summary>
    [ProtoContract(Name = @"GCAllowActionsForSelectCards")]
    [System.Serializable]
    public class GCAllowActionsForSelectCards : IExtensible
    {
        public GCAllowActionsForSelectCards() { }

        private CardPositionType _cardPositionType;
        [ProtoMember(1, IsRequired = true, Name = @"cardPositionType", DataFormat = DataFormat.TwosComplement)]
        public CardPositionType cardPositionType
        {
            get { return _cardPositionType; }
            set { _cardPositionType = value; }
        }
        /// <summary>
        /// actionTypes, campTypes and classTypes are plain ints, not enums, so no enum type limits
        /// the values they carry.
        /// </summary>
        private int _actionTypes;
        [ProtoMember(2, IsRequired = true, Name = @"actionTypes", DataFormat = DataFormat.TwosComplement)]
        public int actionTypes
        {
            get { return _actionTypes; }
            set { _actionTypes = value; }
        }
        private int _campTypes;
        [ProtoMember(3, IsRequired = true, Name = @"campTypes", DataFormat = DataFormat.TwosComplement)]
        public int campTypes
        {
            get { return _campTypes; }
            set { _campTypes = value; }
        }
        private StrategyType _strategyType;
        [ProtoMember(4, IsRequired = true, Name = @"strategyType", DataFormat = DataFormat.TwosComplement)]
        public StrategyType strategyType
        {
            get { return _strategyType; }
            set { _strategyType = value; }
        }
        /// <summary>
        /// strategyTypeEnable is a separate flag; strategyType is still written when it is false.
        /// </summary>
        private bool _strategyTypeEnable;
        [ProtoMember(5, IsRequired = true, Name = @"strategyTypeEnable", DataFormat = DataFormat.Default)]
        public bool strategyTypeEnable
        {
            get { return _strategyTypeEnable; }
            set { _strategyTypeEnable = value; }
        }
        /// <summary>
        /// ATK_min and ATK_max are independent fields, and this type does not require min to be at
        /// most max.
        /// </summary>
        private int _ATK_min;
        [ProtoMember(6, IsRequired = true, Name = @"ATK_min", DataFormat = DataFormat.TwosComplement)]
        public int ATK_min
        {
            get { return _ATK_min; }
            set { _ATK_min = value; }
        }
        private int _ATK_max;
        [ProtoMember(7, IsRequired = true, Name = @"ATK_max", DataFormat = DataFormat.TwosComplement)]
        public int ATK_max
        {
            get { return _ATK_max; }
            set { _ATK_max = value; }
        }
        private int _classTypes;
        [ProtoMember(8, IsRequired = true, Name = @"classTypes", DataFormat = DataFormat.TwosComplement)]
        public int classTypes
        {
            get { return _classTypes; }
            set { _classTypes = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
