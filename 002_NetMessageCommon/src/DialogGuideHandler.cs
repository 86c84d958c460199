/*
 * Turns the start and end of a dialog guide into game events that carry the guide template's id,
 * so other code can react to that guide.
 */
using NetMessageCommon;

public class DialogGuideHandler : IGuideHandler
{
    public void OnStart(LocalModels.Bean.Guide_Guide guideTemplate)
    {
        GameUtil.DispatchEvent(NetMessageCommon.GameEvent.OnGuideDialogContentStart, guideTemplate.Id);
    }

    public void OnEnd(LocalModels.Bean.Guide_Guide guideTemplate)
    {
        GameUtil.DispatchEvent(NetMessageCommon.GameEvent.OnGuideDialogContentEnd, guideTemplate.Id);
    }
}
