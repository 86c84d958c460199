using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGGetMissionReward")]
    [System.Serializable]
	public class CGGetMissionReward : IExtensible
	{
		public CGGetMissionReward() {}
		
		private int _missionTemplateId;
        /// <summary>
        /// Filled from the mission template id in MissionPanel, with the reply arriving as
        /// GC_GET_MISSION_REWARD.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"missionTemplateId", DataFormat = DataFormat.TwosComplement)]
		public int missionTemplateId
		{
			get { return _missionTemplateId; }
			set { _missionTemplateId = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
