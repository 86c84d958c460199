using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// One mission's state for a player. StartTime is a string whose format is set by the sender,
    /// and TriggerCount is sent even when zero.
    /// </summary>
    [ProtoContract(Name = @"MissionInfo")]
    [System.Serializable]
    public class MissionInfo : IExtensible
    {
        public MissionInfo() { }

        private int _MissionTemplateId;
        [ProtoMember(1, IsRequired = true, Name = @"MissionTemplateId", DataFormat = DataFormat.TwosComplement)]
        public int MissionTemplateId
        {
            get { return _MissionTemplateId; }
            set { _MissionTemplateId = value; }
        }
        /// <summary>
        /// The enum travels as its integer value, so reordering MissionStatusType members changes
        /// what the peer reads.
        /// </summary>
        private MissionStatusType _MissionStatusType;
        [ProtoMember(2, IsRequired = true, Name = @"MissionStatusType", DataFormat = DataFormat.TwosComplement)]
        public MissionStatusType MissionStatusType
        {
            get { return _MissionStatusType; }
            set { _MissionStatusType = value; }
        }
        private string _StartTime;
        [ProtoMember(3, IsRequired = true, Name = @"StartTime", DataFormat = DataFormat.Default)]
        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }
        private int _TriggerCount;
        [ProtoMember(4, IsRequired = true, Name = @"TriggerCount", DataFormat = DataFormat.TwosComplement)]
        public int TriggerCount
        {
            get { return _TriggerCount; }
            set { _TriggerCount = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
