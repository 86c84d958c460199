/*
 * Starts the template's guide when the round and current seat match and the prompt view's m_text
 * equals the template's dialog text. Unlike the box handlers, it reads that text without first
 * checking that the view is visible.
 */
using LocalModels.Bean;

internal class ShowPromptTriggerHandler : ITriggerHandler
{
    public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
    {
        if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
        {
            return false;
        }
        string m_text = Singleton<ViewModuleManager>.getSingleton().getViewModule<PromptViewModule>(ViewModuleName.PromptViewModule).m_text;
        if (!m_text.Equals(triggerTemplate.DialogBoxContext))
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
