using LocalModels.Bean;

/// <summary>
/// Starts the template's guide when the select camp panel is visible and the round and current seat
/// match the template. No message text is compared here.
/// </summary>
public class ShowSelectCampPanelTriggerHandler : ITriggerHandler
{
    public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
    {
        if (!Singleton<ViewModuleManager>.getSingleton().isVisible(ViewModuleName.SelectCampPanelViewModule))
        {
            return false;
        }
        if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
        {
            return false;
        }
        return true;
    }

    public void OnTrigger(Trigger_Trigger triggerTemplate)
    {
        Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
    }
}
