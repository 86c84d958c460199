using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Carries only the template id: no count and no per-item instance id.
    /// </summary>
    [ProtoContract(Name = @"ItemInfo")]
    [System.Serializable]
    public class ItemInfo : IExtensible
    {
        public ItemInfo() { }

        private int _ItemTemplateId;
        [ProtoMember(1, IsRequired = true, Name = @"ItemTemplateId", DataFormat = DataFormat.TwosComplement)]
        public int ItemTemplateId
        {
            get { return _ItemTemplateId; }
            set { _ItemTemplateId = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
