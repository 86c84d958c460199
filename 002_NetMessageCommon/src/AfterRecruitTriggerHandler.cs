/*
 * OnConditionCheck is true only when the live round number and current player seat equal the
 * template's values; OnTrigger then starts the template's guide through the GuideHandlerManager
 * singleton.
 */
using GameLogic;
using UnityEngine;
using UnityEngine.UI;
using LocalModels.Bean;
using NetMessageCommon;

class AfterRecruitTriggerHandler: ITriggerHandler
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
