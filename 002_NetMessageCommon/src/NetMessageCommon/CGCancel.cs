using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGCancel")]
    [System.Serializable]
	public class CGCancel : IExtensible
	{
		/// <summary>
		/// The type alone is the signal. No fields means an empty body.
		/// </summary>
		public CGCancel() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
