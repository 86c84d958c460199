using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// One mail as sent to a client. Both user ids are 64-bit, matching the long user ids used
    /// elsewhere, such as OtherAccountInfoViewModule.
    /// </summary>
    [ProtoContract(Name = @"MailInfo")]
    [System.Serializable]
    public class MailInfo : IExtensible
    {
        public MailInfo() { }

        /// <summary>
        /// Index of the mail, sent as a signed varint; a negative index would cost ten bytes.
        /// </summary>
        private int _MailIndex;
        [ProtoMember(1, IsRequired = true, Name = @"MailIndex", DataFormat = DataFormat.TwosComplement)]
        public int MailIndex
        {
            get { return _MailIndex; }
            set { _MailIndex = value; }
        }
        private long _SenderUserId;
        [ProtoMember(2, IsRequired = true, Name = @"SenderUserId", DataFormat = DataFormat.TwosComplement)]
        public long SenderUserId
        {
            get { return _SenderUserId; }
            set { _SenderUserId = value; }
        }
        private long _ReceiverUserId;
        [ProtoMember(3, IsRequired = true, Name = @"ReceiverUserId", DataFormat = DataFormat.TwosComplement)]
        public long ReceiverUserId
        {
            get { return _ReceiverUserId; }
            set { _ReceiverUserId = value; }
        }
        /// <summary>
        /// Text fields are plain strings with no length limit set here.
        /// </summary>
        private string _SenderNickName;
        [ProtoMember(4, IsRequired = true, Name = @"SenderNickName", DataFormat = DataFormat.Default)]
        public string SenderNickName
        {
            get { return _SenderNickName; }
            set { _SenderNickName = value; }
        }
        private string _Subject;
        [ProtoMember(5, IsRequired = true, Name = @"Subject", DataFormat = DataFormat.Default)]
        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }
        private string _Context;
        [ProtoMember(6, IsRequired = true, Name = @"Context", DataFormat = DataFormat.Default)]
        public string Context
        {
            get { return _Context; }
            set { _Context = value; }
        }
        /// <summary>
        /// The send time is a string, not a timestamp. Its format is whatever the sender writes, so
        /// parse it only against that format.
        /// </summary>
        private string _SendTime;
        [ProtoMember(7, IsRequired = true, Name = @"SendTime", DataFormat = DataFormat.Default)]
        public string SendTime
        {
            get { return _SendTime; }
            set { _SendTime = value; }
        }
        /// <summary>
        /// Read state and system flag are separate booleans, both always written because they are
        /// required.
        /// </summary>
        private bool _HasRead;
        [ProtoMember(8, IsRequired = true, Name = @"HasRead", DataFormat = DataFormat.Default)]
        public bool HasRead
        {
            get { return _HasRead; }
            set { _HasRead = value; }
        }
        private bool _IsSystemMail;
        [ProtoMember(9, IsRequired = true, Name = @"IsSystemMail", DataFormat = DataFormat.Default)]
        public bool IsSystemMail
        {
            get { return _IsSystemMail; }
            set { _IsSystemMail = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
