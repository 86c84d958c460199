/*
 * Starts the template's guide when the round and seat match and the first attacker card has the
 * template's CardId, with an opponent card also present.
 */
using UnityEngine;
using LocalModels.Bean;

public class AttackingTriggerHandler : ITriggerHandler
{
	public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
	{
		// Both lists must be non-empty, though only AttackerCard[0] is compared below; an empty
		// opponent list alone blocks the guide.
		if (GameUtil.getGameDataModule().Game.AttackerCard.Count == 0
			|| GameUtil.getGameDataModule().Game.OpponentCard.Count == 0)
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
