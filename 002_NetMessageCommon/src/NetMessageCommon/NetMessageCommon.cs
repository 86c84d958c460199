/*
 * Declares protobuf-net message contracts that hold data and contain no logic. protobuf-net
 * encodes and decodes each class through its numbered properties. Every scalar and string member
 * is marked IsRequired, so it is written even when it holds its default value. The only repeated
 * members are the seven get-only, pre-built lists in GCGameEnd, which deserialization fills
 * through their getters. Each class keeps a private extension object through IExtensible, so field
 * numbers the class does not declare are held rather than dropped and are written back on
 * re-encoding. Several classes share field layouts, notably the match, cancel and query group
 * keyed by userName and gameConfigId, and no call order is needed because only the serializer
 * drives them.
 */
namespace NetMessageCommon
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// Holds a single integer. For example, roundNumber 5 encodes as key byte 0x08 (field 1, varint
    /// wire type) followed by 0x05, two bytes in all. Because the member is required, 0 is still
    /// written, as 0x08 0x00, rather than omitted.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCRoundNumber")]
    public  class GCRoundNumber : IExtensible
    {
        /// <summary>
        /// The property is a plain pass-through with no validation, so any int, including a
        /// negative one, is stored and sent unchanged.
        /// </summary>
        private int _roundNumber;
        /// <summary>
        /// TwosComplement is the plain varint encoding. Non-negative values stay short, but a
        /// negative value such as -1 is sign-extended to 64 bits and takes ten bytes. Changing
        /// DataFormat changes the bytes on the wire, so both ends must use the same setting.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"roundNumber", DataFormat = DataFormat.TwosComplement)]
        public int roundNumber
        {
            get { return _roundNumber; }
            set { _roundNumber = value; }
        }
        /// <summary>
        /// Starts null. Extensible.GetExtensionObject creates it only when createIfMissing is true,
        /// for example when the deserializer meets an undeclared field number. From then on it
        /// holds those bytes so they survive a decode and re-encode round trip.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Implemented explicitly, so it stays off the public surface of the class and is reached
        /// only through an IExtensible reference, which is how protobuf-net calls it.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pairs a seat index with a count. Both are required varints at fields 1 and 2, and neither is
    /// range-checked here.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCPutCardTimes")]
    public  class GCPutCardTimes : IExtensible
    {
        private int _seatIndex;
        private int _putCardTimes;
        /// <summary>
        /// Field numbers, not property names, identify members on the wire. Renaming a property
        /// leaves the bytes unchanged, but renumbering it breaks decoding by any peer built with
        /// the old number.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"putCardTimes", DataFormat = DataFormat.TwosComplement)]
        public int putCardTimes
        {
            get { return _putCardTimes; }
            set { _putCardTimes = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries one bool, encoded as a varint 0 or 1. Because it is required, false is still sent as
    /// 0x08 0x00.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCSyncCachedMessage")]
    public  class GCSyncCachedMessage : IExtensible
    {
        private bool _flag;
        [ProtoMember(1, IsRequired = true, Name = @"flag", DataFormat = DataFormat.Default)]
        public bool flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries a seat, two time values, a running flag and a counter. Nothing here checks that
    /// remainTime stays within timeSetting, or that seatIndex is in range. Any such rule must be
    /// kept by whatever code fills the message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCSyncCountdownTime")]
    public  class GCSyncCountdownTime : IExtensible
    {
        private int _seatIndex;
        private double _timeSetting;
        private double _remainTime;
        private bool _isRunning;
        /// <summary>
        /// CGTimeOut declares a playCounter of the same name and type, but at field 2 instead of
        /// field 5, so the two messages are not interchangeable on the wire.
        /// </summary>
        private int _playCounter;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        /// <summary>
        /// Both time values are doubles with no unit or bounds fixed in this class.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"timeSetting", DataFormat = DataFormat.TwosComplement)]
        public double timeSetting
        {
            get { return _timeSetting; }
            set { _timeSetting = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"remainTime", DataFormat = DataFormat.TwosComplement)]
        public double remainTime
        {
            get { return _remainTime; }
            set { _remainTime = value; }
        }
        /// <summary>
        /// A required bool, so false is always sent rather than left to the default.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"isRunning", DataFormat = DataFormat.Default)]
        public bool isRunning
        {
            get { return _isRunning; }
            set { _isRunning = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"playCounter", DataFormat = DataFormat.TwosComplement)]
        public int playCounter
        {
            get { return _playCounter; }
            set { _playCounter = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds the same seatIndex and playCounter pair as GCSyncCountdownTime. Here playCounter sits
    /// at field 2, and the seat index is a plain varint, so a negative seat takes ten bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CGTimeOut")]
    public  class CGTimeOut : IExtensible
    {
        private int _seatIndex;
        private int _playCounter;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"playCounter", DataFormat = DataFormat.TwosComplement)]
        public int playCounter
        {
            get { return _playCounter; }
            set { _playCounter = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries only a user name. A string uses wire type 2: key 0x0A, then the length, then the
    /// UTF-8 bytes, so "abc" becomes 0A 03 61 62 63.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CGCurPosition")]
    public  class CGCurPosition : IExtensible
    {
        private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Answers with six required fields: the user name, a relogin flag, a target position, a
    /// room-change flag, and an address and port. All six are written regardless of the flags,
    /// because nothing in this class ties targetIp or targetPort to needChangeRoom.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCCurPosition")]
    public  class GCCurPosition : IExtensible
    {
        private string _userName;
        private bool _isReloginToGame;
        private AccountPosition _targetPosition;
        private bool _needChangeRoom;
        private string _targetIp;
        private int _targetPort;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"isReloginToGame", DataFormat = DataFormat.Default)]
        public bool isReloginToGame
        {
            get { return _isReloginToGame; }
            set { _isReloginToGame = value; }
        }
        /// <summary>
        /// AccountPosition is encoded by protobuf-net according to its own type, which is declared
        /// outside this file.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"targetPosition", DataFormat = DataFormat.Default)]
        public AccountPosition targetPosition
        {
            get { return _targetPosition; }
            set { _targetPosition = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"needChangeRoom", DataFormat = DataFormat.Default)]
        public bool needChangeRoom
        {
            get { return _needChangeRoom; }
            set { _needChangeRoom = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"targetIp", DataFormat = DataFormat.Default)]
        public string targetIp
        {
            get { return _targetIp; }
            set { _targetIp = value; }
        }
        /// <summary>
        /// The port is a plain int with no range check. A value above 65535, or a negative one,
        /// passes through unchanged, and a negative value takes ten bytes.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"targetPort", DataFormat = DataFormat.TwosComplement)]
        public int targetPort
        {
            get { return _targetPort; }
            set { _targetPort = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Has the same layout as CGCurPosition, a single string at field 1, so for the same name the
    /// two produce identical bytes. Protobuf bytes carry no type name, so the receiver must learn
    /// the message type from outside the payload.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CGLeaveRoom")]
    public  class CGLeaveRoom : IExtensible
    {
        private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Sends a user name, a config id and an invite id as fields 1 to 3. The same three values
    /// reappear in GCMatchGameInfo at fields 1, 2 and 5.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CGMatchGame")]
    public  class CGMatchGame : IExtensible
    {
        private string _userName;
        private int _gameConfigId;
        private int _inviteId;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"gameConfigId", DataFormat = DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"inviteId", DataFormat = DataFormat.TwosComplement)]
        public int inviteId
        {
            get { return _inviteId; }
            set { _inviteId = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Repeats the request's userName, gameConfigId and inviteId, and adds the matched flag and
    /// failReason at fields 3 and 4, which come before inviteId in the numbering.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCMatchGameInfo")]
    public  class GCMatchGameInfo : IExtensible
    {
        private string _userName;
        private int _gameConfigId;
        private bool _matched;
        private string _failReason;
        private int _inviteId;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"gameConfigId", DataFormat = DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"matched", DataFormat = DataFormat.Default)]
        public bool matched
        {
            get { return _matched; }
            set { _matched = value; }
        }
        /// <summary>
        /// failReason is required alongside matched, but nothing here forces it to be empty when
        /// matched is true, or filled when it is false.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"failReason", DataFormat = DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"inviteId", DataFormat = DataFormat.TwosComplement)]
        public int inviteId
        {
            get { return _inviteId; }
            set { _inviteId = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Its fields 1 and 2 match the first two fields of CGMatchGame. A CGMatchGame payload decoded
    /// as this type therefore yields userName and gameConfigId, while field 3, inviteId, is parked
    /// in the extension object.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CGCancelMatchGame")]
    public  class CGCancelMatchGame : IExtensible
    {
        private string _userName;
        private int _gameConfigId;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"gameConfigId", DataFormat = DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Mirrors the first four fields of GCMatchGameInfo, with cancelled in place of matched at
    /// field 3. It has no inviteId field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCCancelMatchGame")]
    public  class GCCancelMatchGame : IExtensible
    {
        private string _userName;
        private int _gameConfigId;
        private bool _cancelled;
        private string _failReason;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"gameConfigId", DataFormat = DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"cancelled", DataFormat = DataFormat.Default)]
        public bool cancelled
        {
            get { return _cancelled; }
            set { _cancelled = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"failReason", DataFormat = DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// signedUpPlayerCount is an unchecked int. Zero or a negative value is sent as given, and a
    /// negative value takes ten bytes as a varint.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCMatchGameProgressing")]
    public  class GCMatchGameProgressing : IExtensible
    {
        private string _userName;
        private int _gameConfigId;
        private int _signedUpPlayerCount;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"gameConfigId", DataFormat = DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"signedUpPlayerCount", DataFormat = DataFormat.TwosComplement)]
        public int signedUpPlayerCount
        {
            get { return _signedUpPlayerCount; }
            set { _signedUpPlayerCount = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Has the same two-field layout as CGCancelMatchGame, so the bytes alone cannot tell the two
    /// apart.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CGQueryMatchGameProgressing")]
    public  class CGQueryMatchGameProgressing : IExtensible
    {
        private string _userName;
        private int _gameConfigId;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"gameConfigId", DataFormat = DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The largest contract in the file. Its scalars are all required, while its seven lists are
    /// neither required nor settable. An empty list writes no bytes at all. Under protobuf merge
    /// semantics, decoding into an instance that already holds items appends to its lists instead
    /// of replacing them.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCGameEnd")]
    public  class GCGameEnd : IExtensible
    {
        private int _winnerSeatIndex;
        /// <summary>
        /// Readonly and initialized at construction, so each list reference is never null and is
        /// never swapped. Callers and the deserializer change only the contents.
        /// </summary>
        private readonly List<CommonCardInfo> _winCardInHandList = new List<CommonCardInfo>();
        private readonly List<CommonCardInfo> _winCardCaptureList = new List<CommonCardInfo>();
        private int _otherPlayer1SeatIndex;
        private readonly List<CommonCardInfo> _otherPlayer1HandCards = new List<CommonCardInfo>();
        private int _otherPlayer2SeatIndex;
        private readonly List<CommonCardInfo> _otherPlayer2HandCards = new List<CommonCardInfo>();
        private bool _showReport;
        private readonly List<PlayerAttributeKeyValue> _bounds = new List<PlayerAttributeKeyValue>();
        private readonly List<PlayerAttributeKeyValue> _boundsSum = new List<PlayerAttributeKeyValue>();
        private readonly List<PlayerAttributeKeyValue> _totalMaybe = new List<PlayerAttributeKeyValue>();
        private bool _abortGame;
        private string _abortGameReason;
        private string _hintMessage;
        private GameType _gameType;
        private int _gameConfigId;
        private int _gameTypeWinStreakCount;
        private int _gameTypeWinStreakRewardGold;
        [ProtoMember(1, IsRequired = true, Name = @"winnerSeatIndex", DataFormat = DataFormat.TwosComplement)]
        public int winnerSeatIndex
        {
            get { return _winnerSeatIndex; }
            set { _winnerSeatIndex = value; }
        }
        /// <summary>
        /// protobuf-net fills this list through the getter. Each element is written as its own
        /// field-2 entry, and CommonCardInfo is encoded according to its own contract.
        /// </summary>
        [ProtoMember(2, Name = @"winCardInHandList", DataFormat = DataFormat.Default)]
        public List<CommonCardInfo> winCardInHandList
        {
            get { return _winCardInHandList; }
        }
        [ProtoMember(3, Name = @"winCardCaptureList", DataFormat = DataFormat.Default)]
        public List<CommonCardInfo> winCardCaptureList
        {
            get { return _winCardCaptureList; }
        }
        /// <summary>
        /// The layout has slots for the winner plus exactly two other seats, as fields 4/5 and 6/7.
        /// Any other player count cannot be expressed without new field numbers.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"otherPlayer1SeatIndex", DataFormat = DataFormat.TwosComplement)]
        public int otherPlayer1SeatIndex
        {
            get { return _otherPlayer1SeatIndex; }
            set { _otherPlayer1SeatIndex = value; }
        }
        [ProtoMember(5, Name = @"otherPlayer1HandCards", DataFormat = DataFormat.Default)]
        public List<CommonCardInfo> otherPlayer1HandCards
        {
            get { return _otherPlayer1HandCards; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"otherPlayer2SeatIndex", DataFormat = DataFormat.TwosComplement)]
        public int otherPlayer2SeatIndex
        {
            get { return _otherPlayer2SeatIndex; }
            set { _otherPlayer2SeatIndex = value; }
        }
        [ProtoMember(7, Name = @"otherPlayer2HandCards", DataFormat = DataFormat.Default)]
        public List<CommonCardInfo> otherPlayer2HandCards
        {
            get { return _otherPlayer2HandCards; }
        }
        [ProtoMember(8, IsRequired = true, Name = @"showReport", DataFormat = DataFormat.Default)]
        public bool showReport
        {
            get { return _showReport; }
            set { _showReport = value; }
        }
        /// <summary>
        /// bounds, boundsSum and totalMaybe are three independent lists of PlayerAttributeKeyValue.
        /// Nothing here relates their lengths or the order of their elements.
        /// </summary>
        [ProtoMember(9, Name = @"bounds", DataFormat = DataFormat.Default)]
        public List<PlayerAttributeKeyValue> bounds
        {
            get { return _bounds; }
        }
        [ProtoMember(10, Name = @"boundsSum", DataFormat = DataFormat.Default)]
        public List<PlayerAttributeKeyValue> boundsSum
        {
            get { return _boundsSum; }
        }
        [ProtoMember(11, Name = @"totalMaybe", DataFormat = DataFormat.Default)]
        public List<PlayerAttributeKeyValue> totalMaybe
        {
            get { return _totalMaybe; }
        }
        /// <summary>
        /// abortGame and abortGameReason are both required, so the reason string is written even
        /// when abortGame is false.
        /// </summary>
        [ProtoMember(12, IsRequired = true, Name = @"abortGame", DataFormat = DataFormat.Default)]
        public bool abortGame
        {
            get { return _abortGame; }
            set { _abortGame = value; }
        }
        [ProtoMember(13, IsRequired = true, Name = @"abortGameReason", DataFormat = DataFormat.Default)]
        public string abortGameReason
        {
            get { return _abortGameReason; }
            set { _abortGameReason = value; }
        }
        [ProtoMember(14, IsRequired = true, Name = @"hintMessage", DataFormat = DataFormat.Default)]
        public string hintMessage
        {
            get { return _hintMessage; }
            set { _hintMessage = value; }
        }
        /// <summary>
        /// Field 15 is the last number whose key fits in one byte. The keys for fields 16 to 18
        /// need two bytes: for example, (16 &lt;&lt; 3) | 0 = 128, which is the varint 0x80 0x01.
        /// </summary>
        [ProtoMember(15, IsRequired = true, Name = @"gameType", DataFormat = DataFormat.TwosComplement)]
        public GameType gameType
        {
            get { return _gameType; }
            set { _gameType = value; }
        }
        [ProtoMember(16, IsRequired = true, Name = @"gameConfigId", DataFormat = DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        [ProtoMember(17, IsRequired = true, Name = @"gameTypeWinStreakCount", DataFormat = DataFormat.TwosComplement)]
        public int gameTypeWinStreakCount
        {
            get { return _gameTypeWinStreakCount; }
            set { _gameTypeWinStreakCount = value; }
        }
        /// <summary>
        /// The reward is a 32-bit int, capped at 2147483647, and no overflow handling happens in
        /// this class.
        /// </summary>
        [ProtoMember(18, IsRequired = true, Name = @"gameTypeWinStreakRewardGold", DataFormat = DataFormat.TwosComplement)]
        public int gameTypeWinStreakRewardGold
        {
            get { return _gameTypeWinStreakRewardGold; }
            set { _gameTypeWinStreakRewardGold = value; }
        }
        /// <summary>
        /// Keeps any undeclared field numbers from a decoded GCGameEnd, so re-encoding the message
        /// preserves them.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds only a seat index as a required varint at field 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCTrimCard")]
    public  class GCTrimCard : IExtensible
    {
        private int _seatIndex;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Declares no members, so its serialized body is empty unless extension data was captured. The
    /// message means something only because the receiver knows which type it decoded.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCShowDiscardCaptureView")]
    public  class GCShowDiscardCaptureView : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pairs a seat with a card transfer id. GCPlayCardEffect uses the same fields 1 and 2 and adds
    /// a string at field 3.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCNormalAttackStart")]
    public  class GCNormalAttackStart : IExtensible
    {
        private int _seatIndex;
        private int _cardTransferId;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"cardTransferId", DataFormat = DataFormat.TwosComplement)]
        public int cardTransferId
        {
            get { return _cardTransferId; }
            set { _cardTransferId = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A GCNormalAttackStart payload decoded as this type fills seatIndex and cardTransferId.
    /// effectname keeps whatever value the new instance starts with, because no field 3 is present.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCPlayCardEffect")]
    public  class GCPlayCardEffect : IExtensible
    {
        private int _seatIndex;
        private int _cardTransferId;
        private string _effectname;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"cardTransferId", DataFormat = DataFormat.TwosComplement)]
        public int cardTransferId
        {
            get { return _cardTransferId; }
            set { _cardTransferId = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"effectname", DataFormat = DataFormat.Default)]
        public string effectname
        {
            get { return _effectname; }
            set { _effectname = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Shares only field 1, seatIndex, with GCNormalAttackStart. Its field 2 is a bool rather than
    /// the int id.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCNormalAttackEnd")]
    public  class GCNormalAttackEnd : IExtensible
    {
        private int _seatIndex;
        private bool _hasCompleted;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"hasCompleted", DataFormat = DataFormat.Default)]
        public bool hasCompleted
        {
            get { return _hasCompleted; }
            set { _hasCompleted = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Sends a seat, a sound path and a block flag. The path is passed through as given, with no
    /// check on its format or whether it is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GCPlaySound")]
    public  class GCPlaySound : IExtensible
    {
        private int _seatIndex;
        private string _soundPath;
        private bool _block;
        [ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"soundPath", DataFormat = DataFormat.Default)]
        public string soundPath
        {
            get { return _soundPath; }
            set { _soundPath = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"block", DataFormat = DataFormat.Default)]
        public bool block
        {
            get { return _block; }
            set { _block = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
