using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGPromptBoxConfirm")]
    [System.Serializable]
	public class CGPromptBoxConfirm : IExtensible
	{
		/// <summary>
		/// A marker message with no fields. The type alone is the signal.
		/// </summary>
		public CGPromptBoxConfirm() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
