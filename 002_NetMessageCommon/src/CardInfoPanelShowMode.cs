/// <summary>
/// Which page the card catalogue shows.
/// </summary>
public enum CardInfoPanelShowMode
{
    ShowCardList,
    ShowCardStruct,
    ShowWinCondition,
}
