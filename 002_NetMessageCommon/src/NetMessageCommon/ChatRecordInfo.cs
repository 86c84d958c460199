using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    /// <summary>
    /// One chat message, which may also carry a gift. Fields 1 to 12 are required and always
    /// written; the two opened-gift lists are optional and may be empty.
    /// </summary>
    [ProtoContract(Name = @"ChatRecordInfo")]
    [System.Serializable]
    public class ChatRecordInfo : IExtensible
    {
        public ChatRecordInfo() { }

        private int _ChatGroupIndex;
        [ProtoMember(1, IsRequired = true, Name = @"ChatGroupIndex", DataFormat = DataFormat.TwosComplement)]
        public int ChatGroupIndex
        {
            get { return _ChatGroupIndex; }
            set { _ChatGroupIndex = value; }
        }
        private int _RecordIndex;
        [ProtoMember(2, IsRequired = true, Name = @"RecordIndex", DataFormat = DataFormat.TwosComplement)]
        public int RecordIndex
        {
            get { return _RecordIndex; }
            set { _RecordIndex = value; }
        }
        /// <summary>
        /// User ids are signed 64-bit varints: 1000 takes two bytes, a negative id takes ten.
        /// </summary>
        private long _SendUserId;
        [ProtoMember(3, IsRequired = true, Name = @"SendUserId", DataFormat = DataFormat.TwosComplement)]
        public long SendUserId
        {
            get { return _SendUserId; }
            set { _SendUserId = value; }
        }
        private string _SenderNickName;
        [ProtoMember(4, IsRequired = true, Name = @"SenderNickName", DataFormat = DataFormat.Default)]
        public string SenderNickName
        {
            get { return _SenderNickName; }
            set { _SenderNickName = value; }
        }
        private int _SenderHonorayTitleId;
        [ProtoMember(5, IsRequired = true, Name = @"SenderHonorayTitleId", DataFormat = DataFormat.TwosComplement)]
        public int SenderHonorayTitleId
        {
            get { return _SenderHonorayTitleId; }
            set { _SenderHonorayTitleId = value; }
        }
        private string _MessageText;
        [ProtoMember(6, IsRequired = true, Name = @"MessageText", DataFormat = DataFormat.Default)]
        public string MessageText
        {
            get { return _MessageText; }
            set { _MessageText = value; }
        }
        /// <summary>
        /// Sent as a string; this type does not parse or check the time format.
        /// </summary>
        private string _SendTime;
        [ProtoMember(7, IsRequired = true, Name = @"SendTime", DataFormat = DataFormat.Default)]
        public string SendTime
        {
            get { return _SendTime; }
            set { _SendTime = value; }
        }
        private ChatMessageType _ChatMessageType;
        [ProtoMember(8, IsRequired = true, Name = @"ChatMessageType", DataFormat = DataFormat.TwosComplement)]
        public ChatMessageType ChatMessageType
        {
            get { return _ChatMessageType; }
            set { _ChatMessageType = value; }
        }
        private ChatMessageStatus _ChatMessageStatus;
        [ProtoMember(9, IsRequired = true, Name = @"ChatMessageStatus", DataFormat = DataFormat.TwosComplement)]
        public ChatMessageStatus ChatMessageStatus
        {
            get { return _ChatMessageStatus; }
            set { _ChatMessageStatus = value; }
        }
        private ChatGiftGiveMethodType _ChatGiftGiveMethodType;
        [ProtoMember(10, IsRequired = true, Name = @"ChatGiftGiveMethodType", DataFormat = DataFormat.TwosComplement)]
        public ChatGiftGiveMethodType ChatGiftGiveMethodType
        {
            get { return _ChatGiftGiveMethodType; }
            set { _ChatGiftGiveMethodType = value; }
        }
        /// <summary>
        /// GiftTotalDiamond and GiftCount are plain ints with no range check here. Negative values
        /// serialize as ten-byte varints.
        /// </summary>
        private int _GiftTotalDiamond;
        [ProtoMember(11, IsRequired = true, Name = @"GiftTotalDiamond", DataFormat = DataFormat.TwosComplement)]
        public int GiftTotalDiamond
        {
            get { return _GiftTotalDiamond; }
            set { _GiftTotalDiamond = value; }
        }
        private int _GiftCount;
        [ProtoMember(12, IsRequired = true, Name = @"GiftCount", DataFormat = DataFormat.TwosComplement)]
        public int GiftCount
        {
            get { return _GiftCount; }
            set { _GiftCount = value; }
        }
        /// <summary>
        /// Get-only list created up front, so it is never null, and deserializing appends into it.
        /// It is kept separately from OpenedGiftCountList, and nothing here makes their lengths
        /// match.
        /// </summary>
        private readonly List<long> _OpenedGiftUserIdList = new List<long>();
        [ProtoMember(13, Name = @"OpenedGiftUserIdList", DataFormat = DataFormat.TwosComplement)]
        public List<long> OpenedGiftUserIdList
        {
            get { return _OpenedGiftUserIdList; }
        }
        /// <summary>
        /// Not packed, so every element is written with its own tag byte: 5 entries cost at least
        /// 10 bytes.
        /// </summary>
        private readonly List<int> _OpenedGiftCountList = new List<int>();
        [ProtoMember(14, Name = @"OpenedGiftCountList", DataFormat = DataFormat.TwosComplement)]
        public List<int> OpenedGiftCountList
        {
            get { return _OpenedGiftCountList; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
