/*
 * Fires on a round and seat match alone, starting the guide named by the template's GuideId
 * through GuideHandlerManager.
 */
using GameLogic;
using LocalModels.Bean;
using NetMessageCommon;

public class StrategyFanjianOKTriggerHandler : ITriggerHandler
{
    public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
    {
        return ((GameUtil.getGameDataModule().Game.RoundNumber == triggerTemplate.RoundNumber) && (GameUtil.getGameDataModule().Game.CurPlayerIndex == triggerTemplate.CurPlayerSeatIndex));
    }

    public void OnTrigger(Trigger_Trigger triggerTemplate)
    {
        Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
    }
}
