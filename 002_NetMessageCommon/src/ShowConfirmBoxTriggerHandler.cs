/*
 * Starts the template's guide only when the confirm box is visible, the game's round and current
 * seat match the template, and the box's message equals the template's dialog text exactly. The
 * checks run in that order, and the first failure returns false.
 */
using LocalModels.Bean;

public class ShowConfirmBoxTriggerHandler : ITriggerHandler
{
    public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
    {
        if (!Singleton<ViewModuleManager>.getSingleton().isVisible(ViewModuleName.ConfirmBoxViewModule))
        {
            return false;
        }
        if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
        {
            return false;
        }
        string message = Singleton<ViewModuleManager>.getSingleton().getViewModule<ConfirmBoxViewModule>(ViewModuleName.ConfirmBoxViewModule).Message;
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
