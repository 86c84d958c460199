/*
 * Round number and current seat must equal the template's for the check to pass; the trigger
 * starts the template's guide.
 */
using LocalModels.Bean;

class BeforeWinSelectHandler: ITriggerHandler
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
