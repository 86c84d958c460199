using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGEnterRoom")]
    [System.Serializable]
	public class CGEnterRoom : IExtensible
	{
		public CGEnterRoom() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
