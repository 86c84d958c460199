/*
 * Fires a guide when the current round and seat match the template and the first attacker card's
 * template id equals the template's CardId.
 */
using GameLogic;
using LocalModels.Bean;
using UnityEngine;

public class AttackedTriggerHandler : ITriggerHandler
{
	public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
	{
		// Tested first so that AttackerCard[0] below is never read from an empty list.
		if (GameUtil.getGameDataModule().Game.AttackerCard.Count == 0)
		{
			return false;
		}

		if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber
		    || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
		{
			return false;
		}

		return GameUtil.getGameDataModule().Game.AttackerCard[0].TemplateId == triggerTemplate.CardId;
	}

	public void OnTrigger(Trigger_Trigger triggerTemplate)
	{
		Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
        }
}
