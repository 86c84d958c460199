/*
 * Starts the template's guide only when the prompt box panel is visible, the round number and
 * current player seat equal the template's values, and the panel's Message is exactly the
 * template's dialog text. Any failed check returns false at once.
 */
using LocalModels.Bean;

public class ShowPromptBoxTriggerHandler : ITriggerHandler
{
    public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
    {
        if (!Singleton<ViewModuleManager>.getSingleton().isVisible(ViewModuleName.PromptBoxPanelViewModule))
        {
            return false;
        }
        if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
        {
            return false;
        }
        string message = Singleton<ViewModuleManager>.getSingleton().getViewModule<PromptBoxPanelViewModule>(ViewModuleName.PromptBoxPanelViewModule).Message;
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
