using LocalModels.Bean;

/// <summary>
/// Starts the template's guide when three checks pass in this order: the round and current seat
/// match the template, the select action panel is visible, and its Message equals the template's
/// dialog text. This order differs from the box handlers, which test visibility first.
/// </summary>
public class ShowSelectActionPanelTriggerHandler : ITriggerHandler
{
    public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
    {
        if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
        {
            return false;
        }
        if (!Singleton<ViewModuleManager>.getSingleton().isVisible(ViewModuleName.SelectActionPanelViewModule))
        {
            return false;
        }
        string message = Singleton<ViewModuleManager>.getSingleton().getViewModule<SelectActionPanelViewModule>(ViewModuleName.SelectActionPanelViewModule).Message;
        if (!message.Equals(triggerTemplate.DialogBoxContext))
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
