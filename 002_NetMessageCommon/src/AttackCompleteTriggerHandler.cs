/*
 * Compares the game's round number and current seat with the trigger template's and, when
 * triggered, starts the guide that the template's GuideId names.
 */
using LocalModels.Bean;

class AttackCompleteTriggerHandler: ITriggerHandler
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
