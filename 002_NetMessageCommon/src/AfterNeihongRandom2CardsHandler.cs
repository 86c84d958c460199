/*
 * Matches the game state against a trigger template by round number and current player seat only,
 * and on triggering starts the guide the template's GuideId names.
 */
using GameLogic;
using LocalModels.Bean;
using NetMessageCommon;

class AfterNeihongRandom2CardsHandler: ITriggerHandler
{
    public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
    {
        // Both values are read again from the game data module on each call, so the check reflects
        // the state at call time.
        return GameUtil.getGameDataModule().Game.RoundNumber == triggerTemplate.RoundNumber
               && GameUtil.getGameDataModule().Game.CurPlayerIndex == triggerTemplate.CurPlayerSeatIndex;
    }

    public void OnTrigger(Trigger_Trigger triggerTemplate)
    {
        Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
    }
}
