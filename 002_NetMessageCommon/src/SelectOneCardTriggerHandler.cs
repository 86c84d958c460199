/*
 * Starts a guide when the round and seat match the template and the current player's PutCardTimes
 * equals the template's PutCardTimes.
 */
using GameLogic;
using LocalModels.Bean;

class SelectOneCardTriggerHandler: ITriggerHandler
{
	public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
	{
		if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber
			|| GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
		{
			return false;
		}

		// The player is found in PlayerList at CurPlayerIndex, which the guard above has already
		// tied to the template's seat, so the count belongs to that seat.
		if (GameUtil.getGameDataModule().Game.PlayerList[GameUtil.getGameDataModule().Game.CurPlayerIndex].PutCardTimes
			== triggerTemplate.PutCardTimes)
		{
			return true;
		}

		return false;
	}

	public void OnTrigger(Trigger_Trigger triggerTemplate)
	{
		Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
	}
}
