/*
 * Starts a guide when the local player's capture list is non-empty, the round and seat match the
 * template, and the first captured card's template id equals CardId.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic;
using LocalModels.Bean;
using NetMessageCommon;

public class CaptureCardTriggerHandler : ITriggerHandler
{
	public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
	{
		List<GameLogic.Card> capturelList = GameUtil.getGameDataModule().getSelf().GetCardsList(CardPositionType.Capture);
		// Returning here keeps capturelList[0] from being read when nothing has been captured.
		if (capturelList.Count == 0)
		{
			return false;
		}

		if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber
		    || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
		{
			return false;
		}

		// Only the first card in the capture list is compared, so a match later in the list does
		// not count.
		return capturelList[0].TemplateId == triggerTemplate.CardId;
	}

	public void OnTrigger(Trigger_Trigger triggerTemplate)
	{
        Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);

        }
}
