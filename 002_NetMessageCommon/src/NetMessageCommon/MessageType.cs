namespace NetMessageCommon
{
    /// <summary>
    /// One numbering for all events: a network message's event id is its MessageType value, so a
    /// received message is dispatched under (int)MessageType. CG codes are those the CG register
    /// writes; a GC reply takes its request's code + 1 where there is one; ids that views subscribe
    /// by number keep them. In-game messages use 1..99, all others 500..699. Local (non-network)
    /// events use 32768 and up. The aliases below name the same ids under other spellings.
    /// </summary>
    public enum MessageType
    {
        // in-game
        GCAsk = 16,
        /// <summary>
        /// Here the server asks and the client answers, so the + 1 reply goes from client to
        /// server: GCAsk 16, CGAskReply 17.
        /// </summary>
        CGAskReply = 17,
        GCPrompt = 18,
        GCGameStart = 19,
        GCPromptBox = 20,
        CGPromptBoxConfirm = 21,
        GCMoveCards = 22,
        GCCurPlayer = 23,
        GCAttributeChange = 24,
        GCAllowActionsForSelectCards = 25,
        CGDecideSelectCardsAndAction = 26,
        CGSelectAttackPlayer = 27,
        GCCurTargetPlayer = 28,
        CGEndTurn = 29,
        CGCancel = 30,
        GCShowSelectCampPanel = 31,
        CGSelectCamp = 32,
        GCSyncCardsInfo = 33,
        GCShowButton = 34,
        GCAllowSelectOpponentCaptures = 35,
        CGDecideSelectOpponentCapture = 36,
        GCAttributeSync = 37,
        GCTrigger = 38,
        CGTrustAi = 39,
        GCTrustAi = 40,
        GCException = 41,
        GCGameDealerComplete = 42,
        GCRoundNumber = 43,
        GCActionDecided = 44,
        GCPutCardTimes = 45,
        GCTotalBetting = 46,
        GCSyncCountdownTime = 47,
        CGTimeOut = 48,
        GCTrimCard = 49,
        GCShowDiscardCaptureView = 50,
        GCNormalAttackStart = 51,
        GCNormalAttackEnd = 52,
        GCPlayCardEffect = 53,
        GCPlaySound = 54,
        GCPlayFangShouSound = 55,
        GCPlayDiscardSound = 56,
        GCHeadIconId = 57,
        GCNickName = 58,
        GCAttackSkillId = 59,
        GCSyncAllGameInfo = 60,
        GCQueryGlobalGameInfo = 61,
        GCQueryServiceInfo = 62,
        /// <summary>
        /// The in-game numbers leave gaps (63–70, 73–78). Existing values must never be shifted or
        /// reused, since both ends dispatch by the number.
        /// </summary>
        CGQuickChat = 71,
        GCShowQuickChatMsg = 72,
        CGRequestQuitGame = 79,
        GCQuitGameAllow = 80,

        // account, room, shop, mail, chat, social
        CGTest = 501,
        GCTest = 502,
        CGRegister = 503,
        GCRegister = 504,
        CGLogin = 505,
        GCLogin = 506,
        CGRoomList = 507,
        GCRoomList = 508,
        CGEnterRoom = 509,
        GCEnterRoom = 510,
        CGSelectTable = 511,
        GCTableDetailInfo = 512,
        CGSitDown = 513,
        GCSitDown = 514,
        GCAccountInfo = 515,
        /// <summary>
        /// 537 and the other scattered values are fixed ids, so new messages take free numbers
        /// inside 500..699 and leave existing ones alone.
        /// </summary>
        CGGM = 537,
        GCGameServerReady = 543,
        CGGameClientReady = 544,
        GCSyncCachedMessage = 546,
        CGTokenLogin = 551,
        GCTokenLogin = 552,
        CGCurPosition = 553,
        GCCurPosition = 554,
        CGLeaveRoom = 556,
        CGMatchGame = 558,
        GCMatchGameInfo = 559,
        GCGameEnd = 560,
        GCCompetitionResult = 561,
        CGCancelMatchGame = 568,
        GCCancelMatchGame = 569,
        /// <summary>
        /// An exception to the + 1 rule: the reply to CGSubmitClientInfo (578) is
        /// GCSubmitClientInfo at 581.
        /// </summary>
        CGSubmitClientInfo = 578,
        CGRequestShopItems = 579,
        GCShopItemIds = 580,
        GCSubmitClientInfo = 581,
        /// <summary>
        /// An exception to the + 1 rule: the answer to CGQueryMatchGameProgressing (583) is
        /// GCMatchGameProgressing at 586.
        /// </summary>
        CGQueryMatchGameProgressing = 583,
        GCSystemErrorInfo = 584,
        GCSystemNotification = 585,
        GCMatchGameProgressing = 586,
        CGBuyItem = 587,
        GCBuyItem = 588,
        CGUseItem = 589,
        GCUseItem = 590,
        GCSyncItemInfo = 591,
        CGUsePrivateCard = 593,
        GCUsePrivateCard = 594,
        CGExchangeCdKey = 595,
        GCExchangeCdKey = 596,
        CGGetMissionReward = 597,
        GCGetMissionReward = 598,
        /// <summary>
        /// Both mail requests are answered by GCSyncMailInfo (603), not by a + 1 reply each.
        /// </summary>
        CGSendMail = 601,
        CGReadMail = 602,
        GCSyncMailInfo = 603,
        CGRequestRankingInfos = 606,
        GCSortedAccountList = 607,
        CGIapRequest = 608,
        GCIapResponse = 609,
        CGNewChatGroup = 610,
        GCNewChatGroup = 611,
        GCUpdateChatGroup = 612,
        CGGetChatGroup = 613,
        CGGetBackwardChatRecordHistory = 614,
        GCUpdateChatRecord = 615,
        CGSendChatRecord = 616,
        CGRequestAccountInfos = 617,
        GCAccountInfos = 618,
        CGAddRelationInfoRequest = 619,
        GCSyncRelationInfo = 620,
        /// <summary>
        /// The answer to a friend request is a client message (621) that follows GCSyncRelationInfo
        /// (620).
        /// </summary>
        CGAddRelationInfoResponse = 621,
        CGDelRelationInfo = 622,
        CGJoinChatGroup = 623,
        CGQuitChatGroup = 624,
        CGGameMatchInviteIdRequest = 625,
        CGGetGiftRequest = 626,
        GCIapAlipayPayResponse = 627,
        /// <summary>
        /// The heartbeat pair closes the 500..699 range at 698/699.
        /// </summary>
        NET_HEART_BEAT = 698,
        NET_HEART_BEAT_FEEDBACK = 699,

        // local
        LocalLoadDataSuccess = 33000,
    }

    /// <summary>Ids of the table's network events under their upper-case names.</summary>
    public static class ProtoMessageType
    {
        /// <summary>
        /// The constants equal MessageType values, so subscribing by either name gets the same
        /// event. Some aliases read differently from their target, for example
        /// GC_NORMAL_ATTACK_RESULT is GCNormalAttackStart (51).
        /// </summary>
        public const int GC_INIT_GAME_STATE = (int)MessageType.GCGameStart;
        public const int GC_SYNC_CACHED_MESSAGE = (int)MessageType.GCSyncCachedMessage;
        public const int GC_GAME_DEALER_COMPLETE = (int)MessageType.GCGameDealerComplete;
        public const int GC_MOVE_CARDS = (int)MessageType.GCMoveCards;
        public const int GCSyncCardsInfo = (int)MessageType.GCSyncCardsInfo;
        public const int GC_TRIm_CARD = (int)MessageType.GCTrimCard;
        public const int GC_NORMAL_ATTACK_RESULT = (int)MessageType.GCNormalAttackStart;
        public const int GC_NORMAL_ATTACK_END = (int)MessageType.GCNormalAttackEnd;
        public const int GC_PLAY_CARD_EFFECT = (int)MessageType.GCPlayCardEffect;
    }


    /// <summary>
    /// Same id as MessageType.GCGameEnd (560) under a second enum.
    /// </summary>
    public enum NetMessageEventID
    {
        GCGameEnd = (int)MessageType.GCGameEnd,
    }

    /// <summary>
    /// Game panel event ids. Those naming a message take its id; the rest are local events that
    /// nothing in the code dispatches.
    /// </summary>
    public enum MessageTagCommand
    {
        /// <summary>
        /// The first seven take message ids, so a subscriber to START_GAME gets GCGameStart (19)
        /// events.
        /// </summary>
        START_GAME = (int)MessageType.GCGameStart,
        SELECT_CARD_END = (int)MessageType.GCActionDecided,
        PlayerAttributeChange = (int)MessageType.GCAttributeChange,
        UpdateShowButton = (int)MessageType.GCShowButton,
        SHOW_CONTEND_STRATEGY_PLAYER_SELECT_CAMP = (int)MessageType.GCShowSelectCampPanel,
        GAME_END = (int)MessageType.GCGameEnd,
        SHOW_QUICK_CHAT = (int)MessageType.GCShowQuickChatMsg,
        /// <summary>
        /// 33001–33004 are in the local range and share one numbering with MessageType. They must
        /// not overlap LocalLoadDataSuccess (33000).
        /// </summary>
        UpdateGame = 33001,
        UpdateGameStatus = 33002,
        GameStatusChange = 33003,
        SHOW_CONTEND_STRATEGY_PLAYER_PROGRESS = 33004,
    }

    /// <summary>
    /// MSG_MOVECARDS is GCMoveCards (22).
    /// </summary>
    public enum MessageCommand
    {
        MSG_MOVECARDS = (int)MessageType.GCMoveCards,
    }

    public enum SubPacketID
    {
        /// <summary>
        /// This packet id is CGLeaveRoom (556).
        /// </summary>
        PACKET_CG_LEAVE_GAME = (int)MessageType.CGLeaveRoom,
    }
}
