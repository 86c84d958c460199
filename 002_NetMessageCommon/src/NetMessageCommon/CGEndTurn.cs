using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGEndTurn")]
    [System.Serializable]
	public class CGEndTurn : IExtensible
	{
		/// <summary>
		/// A marker message with no fields and an empty body.
		/// </summary>
		public CGEndTurn() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
