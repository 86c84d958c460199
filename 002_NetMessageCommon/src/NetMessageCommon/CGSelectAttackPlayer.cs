using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Carries no fields. The message type alone is the signal, so its body is empty.
    /// </summary>
    [ProtoContract(Name        = @"CGSelectAttackPlayer")]
    [System.Serializable]
	public class CGSelectAttackPlayer : IExtensible
	{
		public CGSelectAttackPlayer() {}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
