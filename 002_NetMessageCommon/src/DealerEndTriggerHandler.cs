/*
 * Passes when the game's round number and current player seat both equal the trigger template's,
 * then starts the guide named by its GuideId.
 */
using LocalModels.Bean;

public class DealerEndTriggerHandler : ITriggerHandler
{
    public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
    {
        return GameUtil.getGameDataModule().Game.RoundNumber == triggerTemplate.RoundNumber
               && GameUtil.getGameDataModule().Game.CurPlayerIndex == triggerTemplate.CurPlayerSeatIndex;
    }

    public void OnTrigger(Trigger_Trigger triggerTemplate)
    {
        Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
    }
}
