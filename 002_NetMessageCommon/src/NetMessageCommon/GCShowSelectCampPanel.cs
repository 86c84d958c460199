using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Also embedded in GCSyncAllGameInfo at tag 10. StrategyId is tag 1 and is sent as a plain
    /// varint.
    /// </summary>
    [ProtoContract(Name = @"GCShowSelectCampPanel")]
    [System.Serializable]
    public class GCShowSelectCampPanel : IExtensible
    {
        public GCShowSelectCampPanel() { }

        private int _StrategyId;
        [ProtoMember(1, IsRequired = true, Name = @"StrategyId", DataFormat = DataFormat.TwosComplement)]
        public int StrategyId
        {
            get { return _StrategyId; }
            set { _StrategyId = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
