/*
 * A round-and-seat match against the trigger template makes the check pass, after which triggering
 * hands the template's GuideId to the GuideHandlerManager singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LocalModels.Bean;

public class ForceEndTurnTriggerHandler:ITriggerHandler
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
