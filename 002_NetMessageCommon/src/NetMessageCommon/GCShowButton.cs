using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Shows or hides one button. GCSyncAllGameInfo carries a list of these at tag 12.
    /// </summary>
    [ProtoContract(Name = @"GCShowButton")]
    [System.Serializable]
    public class GCShowButton : IExtensible
    {
        public GCShowButton() { }

        private ButtonType _type;
        /// <summary>
        /// ButtonType goes on the wire as a plain varint of its numeric value.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public ButtonType type
        {
            get { return _type; }
            set { _type = value; }
        }
        private bool _show;
        [ProtoMember(2, IsRequired = true, Name = @"show", DataFormat = DataFormat.Default)]
        public bool show
        {
            get { return _show; }
            set { _show = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
