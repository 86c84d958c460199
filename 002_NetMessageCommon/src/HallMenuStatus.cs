/// <summary>
/// Which set of panels the hall shows (HallPanelViewModule.OnRefresh switches on it).
/// </summary>
public enum HallMenuStatus
{
    Main,
    Newer,
    Practice,
    Free,
    CompetitionType,
    Competition,
    CompetitionDetail,
    CompetitionRuleInfo,
    PromotionWait,
}
