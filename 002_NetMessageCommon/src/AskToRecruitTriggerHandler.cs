/*
 * The condition holds when both the current round number and the current player seat equal the
 * trigger template's; triggering starts the guide with the template's GuideId.
 */
using UnityEngine;
using LocalModels.Bean;
using GameLogic;

class AskToRecruitTriggerHandler: ITriggerHandler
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
