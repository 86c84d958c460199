/*
 * Holds when the round number and current player seat equal the template's values, and then starts
 * the guide given by the template's GuideId.
 */
using LocalModels.Bean;

class BeforeRecruitTriggerHandler: ITriggerHandler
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
