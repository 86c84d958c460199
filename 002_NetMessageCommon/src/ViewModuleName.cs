/// <summary>
/// Holds a table of string names as public static fields, each with a value spelled exactly as its
/// field's name. Code can therefore refer to a name through a compiled member instead of repeating
/// a literal.
/// </summary>
public class ViewModuleName
{
    /// <summary>
    /// These are plain static fields rather than `const` or `readonly`. Any assignment at runtime
    /// changes the value seen by every later reader.
    /// </summary>
    public static string TestPanelViewModule = "TestPanelViewModule";
    public static string UIEffectDemoPanelViewModule = "UIEffectDemoPanelViewModule";
    public static string LoginPanelViewModule = "LoginPanelViewModule";
    public static string RegisterPanelViewModule = "RegisterPanelViewModule";
    public static string HallPanelViewModule = "HallPanelViewModule";
    public static string RoomPanelViewModule = "RoomPanelViewModule";
    public static string TablePanelViewModule = "TablePanelViewModule";
    public static string GamePanelViewModule = "GamePanelViewModule";
    /// <summary>
    /// This entry and `PromptViewModule` below are two separate keys, despite their similar names.
    /// </summary>
    public static string PromptBoxPanelViewModule = "PromptBoxPanelViewModule";
    public static string PromptViewModule = "PromptViewModule";
    public static string SystemInfoPanelViewModule = "SystemInfoPanelViewModule";
    public static string GCExceptionPanelViewModule = "GCExceptionPanelViewModule";
    public static string SystemNotificationPanelViewModule = "SystemNotificationPanelViewModule";
    public static string SuggestionPanelViewModule = "SuggestionPanelViewModule";
    public static string TipsPanelViewModule = "TipsPanelViewModule";
    public static string ConfirmBoxViewModule = "ConfirmBoxViewModule";
    public static string SelectActionPanelViewModule = "SelectActionPanelViewModule";
    public static string SelectCampPanelViewModule = "SelectCampPanelViewModule";
    public static string GuideTalkPanelViewModule = "GuideTalkPanelViewModule";
    public static string GuideDialogPanelViewModule = "GuideDialogPanelViewModule";
    public static string GuideMaskPanelViewModule = "GuideMaskPanelViewModule";
    public static string GuideHintPanelViewModule = "GuideHintPanelViewModule";
    public static string GameControlPanelViewModule = "GameControlPanelViewModule";
    public static string RubbishCardPanelViewModule = "RubbishCardPanelViewModule";
    public static string DiscardCapturePanelViewModule = "DiscardCapturePanelViewModule";
    public static string ReportPanelViewModule = "ReportPanelViewModule";
    public static string CardDetailPanelViewModule = "CardDetailPanelViewModule";
    public static string SettlePanelViewModule = "SettlePanelViewModule";
    public static string LoadingPanelViewModule = "LoadingPanelViewModule";
    public static string MatchGamePanelViewModule = "MatchGamePanelViewModule";
    public static string SettingPanelViewModule = "SettingPanelViewModule";
    public static string InBattleSettingViewModule = "InBattleSettingViewModule";
    public static string CardInfoViewModule = "CardInfoViewModule";
    public static string QuickChatViewModule = "QuickChatViewModule";
    public static string GuideAwardViewModule = "GuideAwardViewModule";
    /// <summary>
    /// Unlike most entries, this one and several below lack the "ViewModule" suffix. Lookups must
    /// use the value exactly as written.
    /// </summary>
    public static string AccountInfoPanel = "AccountInfoPanel";
    public static string RankingPanelViewModule = "RankingPanelViewModule";
    public static string ShopViewModule = "ShopViewModule";
    public static string GuideClickPreventViewModule = "GuideClickPreventViewModule";
    public static string GuideLeadPanelViewModule = "GuideLeadPanelViewModule";
    public static string HappyGameAwardPanelViewModule = "HappyGameAwardPanelViewModule";
    public static string CompetitionReportPanelViewModule = "CompetitionReportPanelViewModule";
    public static string StreakWinReportPanelViewModule = "StreakWinReportPanelViewModule";
    /// <summary>
    /// Ends in "ViewPanel", a suffix no other entry here uses.
    /// </summary>
    public static string ExchangeCdKeyViewPanel = "ExchangeCdKeyViewPanel";
    /// <summary>
    /// A bare "Panel" suffix, like `AccountInfoPanel` and `InviteIdInputPanel`.
    /// </summary>
    public static string MissionPanel = "MissionPanel";
    public static string ActivityPanelViewModule = "ActivityPanelViewModule";
    public static string DownloadClientPanelViewModule = "DownloadClientPanelViewModule";
    public static string MailPanelViewModule = "MailPanelViewModule";
    public static string BattleStatusPanelViewModule = "BattleStatusPanelViewModule";
    public static string ChatGroupsPanelViewModule = "ChatGroupsPanelViewModule";
    public static string ChatRecordsPanelViewModule = "ChatRecordsPanelViewModule";
    public static string ChatRecordTipsPanelViewModule = "ChatRecordTipsPanelViewModule";
    public static string InviteIdInputPanel = "InviteIdInputPanel";
    public static string RelationShipPanelViewModule = "RelationShipPanelViewModule";
    public static string OtherAccountInfoViewModule = "OtherAccountInfoViewModule";
    public static string GiftMoneyInputPanelViewModule = "GiftMoneyInputPanelViewModule";
    public static string GiftDetailPanelViewModule = "GiftDetailPanelViewModule";
    public static string HallGuidePanelViewModule = "HallGuidePanelViewModule";
}
