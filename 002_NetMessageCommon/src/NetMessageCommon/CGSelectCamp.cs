using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Single required field. campSelected is written even when it equals the enum's zero value, so
    /// the receiver always sees it.
    /// </summary>
    [ProtoContract(Name        = @"CGSelectCamp")]
    [System.Serializable]
	public class CGSelectCamp : IExtensible
	{
		public CGSelectCamp() {}
		
		private CampType _campSelected;
        [ProtoMember(1, IsRequired = true, Name = @"campSelected", DataFormat = DataFormat.TwosComplement)]
		public CampType campSelected
		{
			get { return _campSelected; }
			set { _campSelected = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
