/// <summary>
/// Events of the guide views, in the EventId numbering; the guide ones are the guide handlers'
/// GameEvent ids under the views' names.
/// </summary>
public enum GameEventType
{
    GameGuide_ShowHint = NetMessageCommon.GameEvent.OnGuideHintStart,
    GameGuide_HideHint = NetMessageCommon.GameEvent.OnGuideHintEnd,
    GameGuide_ShowDialog = NetMessageCommon.GameEvent.OnGuideDialogContentStart,
    GameGuide_HideDialog = NetMessageCommon.GameEvent.OnGuideDialogContentEnd,
    Discard_Play_Card_HalfWay = 32870,
    GameMatch_GameCountDown = 32871,
    MatchPanel_BroadCastMatching = 32872,
}
