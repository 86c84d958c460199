using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGDecideSelectOpponentCapture")]
    [System.Serializable]
	public class CGDecideSelectOpponentCapture : IExtensible
	{
		public CGDecideSelectOpponentCapture() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
