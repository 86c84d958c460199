/*
 * Fires when the round number and current player index both match the trigger template, and then
 * starts that template's GuideId through GuideHandlerManager.
 */
using LocalModels.Bean;

public class TurnStartTriggerHandler : ITriggerHandler
{
    public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
    {
        return ((GameUtil.getGameDataModule().Game.RoundNumber == triggerTemplate.RoundNumber) && (GameUtil.getGameDataModule().Game.CurPlayerIndex == triggerTemplate.CurPlayerSeatIndex));
    }

    public void OnTrigger(Trigger_Trigger triggerTemplate)
    {
        Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
    }
}
