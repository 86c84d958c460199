using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Notification sent as GCSystemNotification (585). The type travels as its enum's integer
    /// value, so SystemNotificationType members must keep their numbers.
    /// </summary>
    [ProtoContract(Name = @"SystemNotification")]
    [System.Serializable]
    public class SystemNotification : IExtensible
    {
        public SystemNotification() { }

        private string _title;
        [ProtoMember(1, IsRequired = true, Name = @"title", DataFormat = DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _context;
        [ProtoMember(2, IsRequired = true, Name = @"context", DataFormat = DataFormat.Default)]
        public string context
        {
            get { return _context; }
            set { _context = value; }
        }
        private SystemNotificationType _systemNotificationType;
        [ProtoMember(3, IsRequired = true, Name = @"systemNotificationType", DataFormat = DataFormat.TwosComplement)]
        public SystemNotificationType systemNotificationType
        {
            get { return _systemNotificationType; }
            set { _systemNotificationType = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
