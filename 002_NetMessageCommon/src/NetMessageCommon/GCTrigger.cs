using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Its event id is MessageType.GCTrigger (38). triggerType is sent even at its default, because
    /// the field is required.
    /// </summary>
    [ProtoContract(Name = @"GCTrigger")]
    [System.Serializable]
    public class GCTrigger : IExtensible
    {
        public GCTrigger() { }

        private TriggerType _triggerType;
        [ProtoMember(1, IsRequired = true, Name = @"triggerType", DataFormat = DataFormat.TwosComplement)]
        public TriggerType triggerType
        {
            get { return _triggerType; }
            set { _triggerType = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
