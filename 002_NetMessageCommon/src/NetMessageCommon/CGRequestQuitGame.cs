using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGRequestQuitGame")]
    [System.Serializable]
	public class CGRequestQuitGame : IExtensible
	{
		/// <summary>
		/// A marker message with no fields and an empty body.
		/// </summary>
		public CGRequestQuitGame() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
