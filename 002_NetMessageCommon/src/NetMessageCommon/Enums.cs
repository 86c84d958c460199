namespace NetMessageCommon
{
    // Shared enums of the protocol and its callers. Values travel as ints on the wire and in the
    // data tables (GameConfig.GameType, Sound.AudioEffectType, Trigger.TriggerType, Card camp ...).

    /// <summary>Ordered for filtering: a message passes when the setting is at or below its level.</summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        ErrorWithoutStack,
        Error,
    }

    public enum PlayerAttributeKey
    {
        Gold = 1,
        Diamond = 2,
        Score = 3,
        CurScore = 4,
        Experience = 5,
        Energy = 6,
        Coupon = 7,
        RMB = 8,
        HUDOU = 9,
        GOLDVOCHER = 10,
        WINCOUNT = 11,
        FAILCOUNT = 12,
        DRAWCOUNT = 13,
        HonoraryTitleId = 14,
        GuideIsFirstTimeFinished = 15,
        ACCOUNT_ADD = 16,
        SOUL_NUM_1 = 17,
        SOUL_NUM_2 = 18,
        SOUL_NUM_3 = 19,
        PlayerAttributeKeyMetal = 20,
    }

    public enum PeriodType
    {
        Minute,
        Hour,
        Daily,
        Weekly,
        Monthly,
        Year,
        Forever,
    }

    public enum GameType
    {
        SingleGame = 1,
        Pvp = 2,
        Goldmode_Happy = 3,
        Guidemode = 4,
        RaceMatch = 5,
        GameType_FreeCompetition = 6,
        GameType_NewOldState = 7,
        GameType_3v3 = 8,
    }

    /// <summary>Unknown comes first: win composition takes the last main camp missing in enum order.</summary>
    public enum CampType
    {
        CampTypeUnknown = 0,
        Wei = 1,
        Shu = 2,
        Wu = 3,
        Han = 4,
    }

    /// <summary>Contiguous from 0: the debug panel casts a grid index to it.</summary>
    public enum CardPositionType
    {
        InHand,
        Dealer,
        Rubbish,
        Capture,
        WaitRecruit,
        BattleFieldAttacker,
        BattleFieldOpponent,
        BattleFieldStrategy,
    }

    /// <summary>Bit flags, combined in the action masks of cards and of the allowed selection.</summary>
    public enum ActionType
    {
        NotGiven = 0,
        Selected = 1,
        Attack = 2,
        Strategy = 4,
        Discard = 8,
        Done = 16,
    }

    public enum CardActiveTypeBitFlag
    {
        CAN_ACTIVE = 1,
        CAN_PASSIVE_ACTIVE = 2,
    }

    public enum AudioEffectType
    {
        NONE = 0,
        DEFAULTAUDIOEFFECT = 1,
        BACKGROUNDMUSIC = 2,
        SCENEEFFECT = 3,
        GUIDETALK = 4,
    }

    public enum CardClass
    {
        Finance = 1,
        Champion = 2,
    }

    public enum StrategyType
    {
        ShiPo = 1,
        ShiRen = 2,
        YouDi = 3,
    }

    public enum PlayerType
    {
        Human,
    }

    public enum AILevel
    {
        AILevelTrusteeNoviate = 1,
    }

    /// <summary>Indexed by value into the show-button array, so values run from 0 without gaps.</summary>
    /// <summary>The game view's buttons, by index into the shown-button lists (BtnNone: all of them).</summary>
    public enum ButtonType
    {
        BtnNone = 0,
        BtnAttack = 1,
        BtnCancel = 2,
        BtnEndTurn = 3,
    }

    public enum TriggerType
    {
        TriggerTypeGameStart = 1,
        TriggerTypeDealerEnd,
        TriggerTypeShowPromptBox,
        TriggerTypeShowPrompt,
        TriggerTypeShowConfirmBox,
        TriggerTypeTurnStart,
        TriggerTypeTurnEnd,
        TriggerTypeCaptureCard,
        TriggerTypeAttacked,
        TriggerTypeAttacking,
        TriggerTypeShowSelectActionPanel,
        TriggerTypeBeforeRecruit,
        TriggerTypeAfterRecruit,
        TriggerTypeAttackComplete,
        TriggerTypeSelectOneCard,
        TriggerTypeAskToRecruit,
        TriggerTypeAfterNeihongRandom2Cards,
        TriggerTypeBeforeWinSelect,
        TriggerTypeAfterEndTurnDiscard,
        TriggerTypeSelectCamp,
        TriggerTypeFanjianOK,
        TriggerTypeForceEndTurn,
    }

    /// <summary>Hall room config CompetitionType column.</summary>
    public enum CompetitionType
    {
        Normal = 1,
        Gold = 2,
        Affection = 3,
        BigWar = 4,
        Comprehensive = 5,
    }

    public enum CompetitionOption
    {
        ImmediatelySignUp = (int)CompetitionType.Normal,
    }

    public enum MissionStatusType
    {
        MCT_UnComplete = 0,
        MCT_Complete = 1,
        MCT_UnFetchRewards = 2,
    }

    public enum ActionRecordKey
    {
        CURGameActionRecord = 1,
        CurMatchNeedGold = 2,
        NumberOfGamesHaveCompleted = 3,
    }

    public enum RankingSortType
    {
        SCORE,
        GOLD_TO_PAY,
        WINNING_RATE,
        RunGuanQuan,
    }

    public enum SystemNotificationType
    {
        SIMPLE,
        GlobalSystemNotification,
        MaintainAnnouncementType,
    }

    /// <summary>Custom groups (0) are sent like private ones.</summary>
    public enum ChatGroupType
    {
        CustomChatGroup = 0,
        WorldChatGroup = 1,
        WorldGroupTypeForTime = 2,
        PrivateChatGroup = 3,
    }

    public enum ChatMessageType
    {
        TextMessageType,
    }

    public enum ChatMessageStatus
    {
        SendingMessageStatus,
    }

    public enum ChatGiftGiveMethodType
    {
        DiamondForSend,
    }

    public enum RelationType
    {
        Friends,
        Referee,
        Mentees,
        Applicative,
    }

    public enum ShopChannelType
    {
        Android,
    }

    /// <summary>0 is the plain account; every type but YouKe has an entry in GmAuthorityUtil.</summary>
    public enum UserAuthorType
    {
        SNS_Formal = 0,
        SNS_Demo = 1,
        CSR = 2,
        GameMaster = 3,
        LocalDebugMode = 4,
        YouKe = 5,
    }

    public enum GmAuthorFunctionType
    {
        LocalDebug,
        Debug,
        GameMaster,
        LauncherEditor,
        HiddenGmCommand,
    }
}
