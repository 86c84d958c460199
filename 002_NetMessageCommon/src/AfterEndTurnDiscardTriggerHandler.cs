/*
 * Starts a guide once the game's round number and current player seat both equal the trigger
 * template's; OnTrigger passes the template's GuideId to the GuideHandlerManager singleton.
 */
using LocalModels.Bean;

class AfterEndTurnDiscardTriggerHandler: ITriggerHandler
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
