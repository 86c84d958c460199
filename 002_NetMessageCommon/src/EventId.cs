using NetMessageCommon;

/// <summary>
/// Event ids, one numbering: a network event's id is its MessageType value, local events run from
/// 32768 up. Where files name one event under two names, both names hold the same id.
/// </summary>
public static class EventId
{
    // ---- network events: the received message itself ----
    public const int GCNetHeartBeatFeedback = (int)MessageType.NET_HEART_BEAT_FEEDBACK;
    /// <summary>
    /// Every value is a compile-time constant copied into each assembly that uses it; after
    /// changing one, rebuild them all. Network ids are the MessageType values, which keeps them
    /// apart from the local range only while MessageType stays below 32768.
    /// </summary>
    public const int GCLogin = (int)MessageType.GCLogin;
    public const int ID_GC_LOGIN = GCLogin;
    public const int GCTokenLogin = (int)MessageType.GCTokenLogin;
    public const int GCAccountInfo = (int)MessageType.GCAccountInfo;
    public const int GC_ACCOUNT_INFO = GCAccountInfo;
    /// <summary>
    /// Three names, one event: a listener under any of them gets every account info message.
    /// </summary>
    public const int ID_GC_UPDATE_ACCOUNT_INFO = GCAccountInfo;
    public const int GCAccountInfos = (int)MessageType.GCAccountInfos;
    public const int GCSortedAccountList = (int)MessageType.GCSortedAccountList;
    public const int GCCurPosition = (int)MessageType.GCCurPosition;
    public const int GC_CUR_POSITION = GCCurPosition;
    public const int ID_GC_CURRENT_LOCATION = GCCurPosition;
    public const int GCSubmitClientInfo = (int)MessageType.GCSubmitClientInfo;
    public const int GC_SUBMIT_CLIENT_INFO = GCSubmitClientInfo;
    public const int GCRoomList = (int)MessageType.GCRoomList;
    public const int GC_ROOM_LIST = GCRoomList;
    /// <summary>
    /// Game config listeners fire on every room list.
    /// </summary>
    public const int ID_GC_GAME_CONFIG_INFO = GCRoomList;
    public const int GCEnterRoom = (int)MessageType.GCEnterRoom;
    public const int GC_ENTER_ROOM = GCEnterRoom;
    public const int GCTableDetailInfo = (int)MessageType.GCTableDetailInfo;
    public const int GC_TABLE_DETAIL_INFO = GCTableDetailInfo;
    public const int GCSitDown = (int)MessageType.GCSitDown;
    public const int GC_SIT_DOWN = GCSitDown;
    public const int GCMatchGameInfo = (int)MessageType.GCMatchGameInfo;
    public const int ID_GC_MATCH_GAME = GCMatchGameInfo;
    public const int GCMatchGameProgressing = (int)MessageType.GCMatchGameProgressing;
    public const int ID_GC_MATCH_GAME_PROGRESSING = GCMatchGameProgressing;
    public const int GCCompetitionResult = (int)MessageType.GCCompetitionResult;
    public const int ID_GC_COMPETITION_RESULT = GCCompetitionResult;
    public const int GCGameEnd = (int)MessageType.GCGameEnd;
    /// <summary>
    /// Win streak and self-end listeners fire on every game end.
    /// </summary>
    public const int GCWinStreakReport = GCGameEnd;
    public const int ID_GC_HAPPYGAME_SELFEND = GCGameEnd;
    public const int GCException = (int)MessageType.GCException;
    public const int GCExceptionPanelUpdate = GCException;
    public const int GCSyncMailInfo = (int)MessageType.GCSyncMailInfo;
    public const int GCSyncRelationInfo = (int)MessageType.GCSyncRelationInfo;
    public const int GCIapResponse = (int)MessageType.GCIapResponse;
    public const int GCIapAlipayPayResponse = (int)MessageType.GCIapAlipayPayResponse;
    public const int GCShopItemIds = (int)MessageType.GCShopItemIds;
    public const int GC_SHOP_ITEM_IDS = GCShopItemIds;
    /// <summary>
    /// Shop price listeners fire on every item id list.
    /// </summary>
    public const int NotifyShopProductPrice = GCShopItemIds;
    public const int GCBuyItem = (int)MessageType.GCBuyItem;
    public const int GC_BUY_ITEM = GCBuyItem;
    public const int GCUseItem = (int)MessageType.GCUseItem;
    public const int GC_USE_ITEM = GCUseItem;
    public const int GCGetMissionReward = (int)MessageType.GCGetMissionReward;
    public const int GC_GET_MISSION_REWARD = GCGetMissionReward;
    public const int GCExchangeCdKey = (int)MessageType.GCExchangeCdKey;
    public const int GCQueryGlobalGameInfo = (int)MessageType.GCQueryGlobalGameInfo;
    public const int GCQueryServiceInfo = (int)MessageType.GCQueryServiceInfo;
    public const int GCHeadIconId = (int)MessageType.GCHeadIconId;
    public const int GCNickName = (int)MessageType.GCNickName;
    public const int GCNewChatGroup = (int)MessageType.GCNewChatGroup;
    public const int GCUpdateChatGroup = (int)MessageType.GCUpdateChatGroup;
    public const int GCUpdateChatRecord = (int)MessageType.GCUpdateChatRecord;
    /// <summary>
    /// Three names for the chat record update.
    /// </summary>
    public const int ReturnChatRecord = GCUpdateChatRecord;
    public const int LC_ON_CHAT_RECORD_UPDATE = GCUpdateChatRecord;
    public const int RefreshChatRecordInfo = GCUpdateChatRecord;
    /// <summary>
    /// Tied to the group update, not to the record update above.
    /// </summary>
    public const int LC_CHAT_GROUP_INFO_RTN = GCUpdateChatGroup;
    // in game
    public const int GCGameServerReady = (int)MessageType.GCGameServerReady;
    public const int GCGameStart = (int)MessageType.GCGameStart;
    /// <summary>
    /// Initial game state comes from the game start message.
    /// </summary>
    public const int GC_INIT_GAME_STATE = GCGameStart;
    public const int GCSyncAllGameInfo = (int)MessageType.GCSyncAllGameInfo;
    public const int GCSyncCachedMessage = (int)MessageType.GCSyncCachedMessage;
    public const int GC_SYNC_CACHED_MESSAGE = GCSyncCachedMessage;
    public const int GCGameDealerComplete = (int)MessageType.GCGameDealerComplete;
    public const int GC_GAME_DEALER_COMPLETE = GCGameDealerComplete;
    public const int GCSyncCardsInfo = (int)MessageType.GCSyncCardsInfo;
    public const int GCMoveCards = (int)MessageType.GCMoveCards;
    public const int GC_MOVE_CARDS = GCMoveCards;
    public const int GCTrimCard = (int)MessageType.GCTrimCard;
    public const int GC_TRIm_CARD = GCTrimCard;
    public const int GCPlayCardEffect = (int)MessageType.GCPlayCardEffect;
    public const int GC_PLAY_CARD_EFFECT = GCPlayCardEffect;
    public const int GCNormalAttackStart = (int)MessageType.GCNormalAttackStart;
    /// <summary>
    /// Tied to the start of the normal attack, not to its end.
    /// </summary>
    public const int GC_NORMAL_ATTACK_RESULT = GCNormalAttackStart;
    public const int GCNormalAttackEnd = (int)MessageType.GCNormalAttackEnd;
    public const int GC_NORMAL_ATTACK_END = GCNormalAttackEnd;
    public const int GCAttackSkillId = (int)MessageType.GCAttackSkillId;
    public const int GCCurPlayer = (int)MessageType.GCCurPlayer;
    public const int GCCurTargetPlayer = (int)MessageType.GCCurTargetPlayer;
    public const int GCRoundNumber = (int)MessageType.GCRoundNumber;
    public const int GCPutCardTimes = (int)MessageType.GCPutCardTimes;
    public const int GCShowButton = (int)MessageType.GCShowButton;
    public const int GCAllowActionsForSelectCards = (int)MessageType.GCAllowActionsForSelectCards;
    public const int GCAllowSelectOpponentCaptures = (int)MessageType.GCAllowSelectOpponentCaptures;
    public const int GCShowSelectCampPanel = (int)MessageType.GCShowSelectCampPanel;
    /// <summary>
    /// Takes the value of GCShowDiscardCaptureView under another name.
    /// </summary>
    public const int GCShowDiscardCapturePanel = (int)MessageType.GCShowDiscardCaptureView;
    public const int GCAsk = (int)MessageType.GCAsk;
    public const int GCPromptBox = (int)MessageType.GCPromptBox;
    public const int GCAttributeChange = (int)MessageType.GCAttributeChange;
    public const int GCAttributeSync = (int)MessageType.GCAttributeSync;
    public const int GCSyncCountdownTime = (int)MessageType.GCSyncCountdownTime;
    public const int GCTrustAi = (int)MessageType.GCTrustAi;
    public const int GCTrigger = (int)MessageType.GCTrigger;
    public const int GCQuitGameAllow = (int)MessageType.GCQuitGameAllow;
    public const int GCTotalBetting = (int)MessageType.GCTotalBetting;
    public const int GCPlaySound = (int)MessageType.GCPlaySound;
    public const int GCPlayDiscardSound = (int)MessageType.GCPlayDiscardSound;
    public const int GCPlayFangShouSound = (int)MessageType.GCPlayFangShouSound;

    // ---- local events (32768 up; 32768 and 32770 are written as numbers by their views) ----
    public const int SocketClosedUnexpectedly = 32769;
    public const int ServerListConfigLoadSuccess = 32771;
    public const int ID_UI_REFRESH_CONFIG = ServerListConfigLoadSuccess;
    /// <summary>
    /// Its id comes from MessageType, not from the local range.
    /// </summary>
    public const int LocalFIleLoaderServiceLoadFileFromLocalSuccess = (int)MessageType.LocalLoadDataSuccess;
    public const int ID_UI_LOADINGPANEL_FINISH = 32772;
    public const int ID_UI_NEWOLD_PANEL_EXIT = 32773;
    public const int ID_UI_REQUEST_NORMAL = 32774;
    public const int ID_LOCAL_SHOW_HALL_UI = 32775;
    public const int ID_LOCAL_ENTER_GAME = 32776;
    public const int ID_LOCAL_OPEN_COMPETITION_PROMOTION = 32777;
    public const int ID_LOCAL_OPEN_COMPETITION_PROMOTION_NEWER = 32778;
    public const int RefreshEndTurnButtonVisibleInFightPanel = 32780;
    public const int RECOMMEND_STATE = 32781;
    public const int REQUEST_SHOP_ITEMS = 32782;
    public const int OpenShopView = 32783;
    /// <summary>
    /// Three names, one local id, though one is named like a request.
    /// </summary>
    public const int LC_SHOW_SHOP_VIEW = OpenShopView;
    public const int ID_CG_ASK_FOR_CHARGE_INFO = OpenShopView;
    public const int RefreshChatGroupList = 32784;
    public const int ChatChatGroupInfoChanged = RefreshChatGroupList;
    public const int LC_TOGGLE_TIPS_EVENT = 32785;
    public const int LC_RELATIONSHIP_GIFT_STATUS_CHANGED = 32786;
    public const int OpenedGiftsUpdate = LC_RELATIONSHIP_GIFT_STATUS_CHANGED;
    public const int SelectedFriendList = 32787;
    public const int DisconnectToServerOk = 32788;
    public const int ReturnPhoneBind = 32789;
    public const int VerifyPhoneResult = 32790;
    public const int REQUEST_SIT_DOWN_TABLE = 32791;
    /// <summary>
    /// Local ids despite their prefixes; neither is a MessageType value.
    /// </summary>
    public const int CG_SWAP_MONTON_CARD = 32792;
    public const int GC_SWAP_MONTON_CARD = 32793;
    public const int GC_TABLE_LOAD_FINISHED = 32794;
    public const int CLOSE_BATTLE_STATUS_PANEL = 32795;
    // The competition report caches the game's end and the competition's result as they come.
    public const int GowithGameEnd = GCGameEnd;
    public const int GowithCompetitionResult = GCCompetitionResult;
    /// <summary>
    /// 32796 and 32797 have no name; the competition report uses the network ids above.
    /// </summary>
    public const int EnableAllButton = 32798;
    public const int SelectCardEnable = 32799;
    public const int AllowActionsForSelectCardsEnd = 32800;
    public const int AiRunning = 32801;
    public const int DiscardTurnOver = 32802;
    public const int DiscardCapture_Close = 32803;
    // A capture chosen in the discard-capture panel is selected as a card on the table is.
    public const int HistoryReCaptureCard = SelectCard;
    public const int UICardTableEvent_PlayerSelectCard_FalseAllow = 32805;
    public const int EventId_DoAction = 32806;
    public const int EventId_GameOver = 32807;
    public const int EventId_ResetRound = 32808;
    public const int HttpFileLoaderServiceLoadFileFromServerSuccess = 32809;
    public const int EventId_StrategyUsed = 32810;
    public const int SHOW_PROMPT = 32811;
    public const int KEYPAD_CLICK = 32812;
    public const int UI_DESTORYCARD = 32813;
    // 32814: a chat nickname or a friend clicked (UIEvent.ViewEvent.Notify_GameInfo, OtherAccountInfoViewModule)
    public const int SelectCard = 32815;
    public const int SelectOneCardWithAllowedAction = 32816;
    // 32817: pay for a game invite id, written as a number by HallRepeatButton
    public const int GC_GAME_CONFIG_PAY_INVITED_ID = 32817;
    // 32818: a config download failed, written as a number by HttpFileLoaderModule
    public const int ID_UI_REFRESH_CONFIG_FAILD = 32818;
    public const int RefreshCheckPanel = 32819;
    public const int GetSelfStartGameInfo = 32820;
    public const int CaptureCardSelected = 32821;
    public const int ShowActionPanel = 32822;
    public const int GC_REMAIN_CARD_REFRESH = 32824;
    public const int PLAY_CARD_ANIMATION_DEALER_MOVED_OVER = 32826;
    public const int STRATEGY_CARD_MASK_EVENT = 32827;
    public const int Card_IsSelectedChange = 32828;
    public const int ANIMATION_NORMAL_ATTACK_CARD_BACK_TO_CARD_FACE_OVER = 32829;
    public const int ANIMATION_PASSIVE_SKILL_START_COMPLITE = 32830;
    public const int ANIMATION_ATTACK_START = 32831;
    public const int ANIMATION_NORMAL_ATTACK_SKILL_START = 32832;
    public const int ANIMATION_NORMAL_ATTACK_PASSIVE_SKILL_START = 32833;
    public const int ANIMATION_ATTACK_SUCCESSFUL = 32834;
    public const int ANIMATION_PASSIVE_SKILL_START = 32835;
    public const int ANIMATION_PASSIVE_SKILL_END = 32836;
}

/// <summary>
/// View events under their UI names; both are the received message.
/// </summary>
public static class EventDef
{
    public const int UI_EVENT_SHOW_CHAT = (int)MessageType.GCShowQuickChatMsg;
    public const int UI_EVENT_ROOM_SELECT_LISTDATA_OK = (int)MessageType.GCSortedAccountList;
}

/// <summary>
/// Local events sent by card avatars and animation clips (by member name); same numbering as EventId.
/// A card avatar's click selects the card, its long click shows the card's detail and the release fades it.
/// </summary>
public enum LocalMessageType
{
    /// <summary>
    /// These values are tied to EventId; changing SelectCard, SHOW_PROMPT or UI_DESTORYCARD changes
    /// the card avatar events too. New local ids must also avoid 32843 and 32844 here, 32850 to
    /// 32857 in GameEvent and 32861 to 32864 in ViewEvent.
    /// </summary>
    ClickCardAvatar = EventId.SelectCard,
    LongClickCardAvatar = EventId.SHOW_PROMPT,
    LongClickReleaseCardAvatar = EventId.UI_DESTORYCARD,
    NormalAttackByMove = 32843,
    PassiveSkillAttackByMove = 32844,
}

namespace NetMessageCommon
{
    /// <summary>
    /// Guide step events, carrying the guide template id; same numbering as EventId.
    /// </summary>
    public static class GameEvent
    {
        /// <summary>
        /// Shares the one numbering; a new local id in EventId must not take 32850 to 32857.
        /// </summary>
        public const int OnGuideTalkStart = 32850;
        public const int OnGuideTalkEnd = 32851;
        public const int OnGuideMaskStart = 32852;
        public const int OnGuideMaskEnd = 32853;
        public const int OnGuideHintStart = 32854;
        public const int OnGuideHintEnd = 32855;
        public const int OnGuideDialogContentStart = 32856;
        public const int OnGuideDialogContentEnd = 32857;
    }
}

namespace GameLogic
{
    public class UIEvent
    {
        /// <summary>
        /// View events; the network ones are the received message, the rest local.
        /// </summary>
        public static class ViewEvent
        {
            public const int Notify_Register = (int)MessageType.GCRegister;
            public const int Notify_EnterRoom = (int)MessageType.GCEnterRoom;
            public const int Notify_GameEnd = (int)MessageType.GCGameEnd;
            public const int Notify_CompetitionResult = (int)MessageType.GCCompetitionResult;
            public const int Notify_RelationList = (int)MessageType.GCSyncRelationInfo;
            /// <summary>
            /// Written as a number because EventId has no name for 32814; keep the two in step.
            /// </summary>
            public const int Notify_GameInfo = 32814;
            /// <summary>
            /// Same event as EventId.SelectedFriendList.
            /// </summary>
            public const int Notify_SelectRelationShip = EventId.SelectedFriendList;
            public const int Notify_ResetBakcGround = 32861;
            public const int Notify_IsInGame = 32862;
            // A competitor with a next round waits for it in the Hall's promotion panel.
            public const int Notify_CompetitionNextRound = EventId.ID_LOCAL_OPEN_COMPETITION_PROMOTION;
            public const int Notify_GuideAwardClosed = 32864;
        }
    }
}
