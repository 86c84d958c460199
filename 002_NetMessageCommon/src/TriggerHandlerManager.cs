/*
 * Routes game events to guide starts. Init registers one handler per listed trigger type and sets
 * every TriggerType value to off in m_turnOnOffDict, so Trigger does nothing until
 * TurnOnOffAll(true) is called. Trigger then picks the trigger templates that match both the type
 * and the current GameConfigId. For each of them, it starts the handler's guide when its condition
 * check passes. Init has to run before Trigger, since a type missing from the table makes the
 * dictionary lookup throw.
 */
using GameLogic;
using LocalModels.Bean;
using NetMessageCommon;
using System;
using System.Collections.Generic;

public class TriggerHandlerManager : RegisterAble<TriggerType, ITriggerHandler>
{
    /// <summary>
    /// On/off flag per trigger type, filled with false for every enum value in Init; TurnOnOffAll
    /// is the only public switch, and it sets all types at once.
    /// </summary>
    private Dictionary<TriggerType, bool> m_turnOnOffDict = new Dictionary<TriggerType, bool>();

    public void Init()
    {
        register(TriggerType.TriggerTypeGameStart, new GameStartTriggerHandler());
        register(TriggerType.TriggerTypeDealerEnd, new DealerEndTriggerHandler());
        register(TriggerType.TriggerTypeShowPromptBox, new ShowPromptBoxTriggerHandler());
        register(TriggerType.TriggerTypeShowPrompt, new ShowPromptTriggerHandler());
        register(TriggerType.TriggerTypeShowConfirmBox, new ShowConfirmBoxTriggerHandler());
        register(TriggerType.TriggerTypeTurnStart, new TurnStartTriggerHandler());
        register(TriggerType.TriggerTypeTurnEnd, new TurnEndTriggerHandler());
        register(TriggerType.TriggerTypeCaptureCard, new CaptureCardTriggerHandler());
        register(TriggerType.TriggerTypeAttacked, new AttackedTriggerHandler());
        register(TriggerType.TriggerTypeAttacking, new AttackingTriggerHandler());
        register(TriggerType.TriggerTypeShowSelectActionPanel, new ShowSelectActionPanelTriggerHandler());
        register(TriggerType.TriggerTypeBeforeRecruit, new BeforeRecruitTriggerHandler());
        register(TriggerType.TriggerTypeAfterRecruit, new AfterRecruitTriggerHandler());
        register(TriggerType.TriggerTypeAttackComplete, new AttackCompleteTriggerHandler());
        // SelectOneCard and AskToRecruit use the same handler class, each with its own instance.
        register(TriggerType.TriggerTypeSelectOneCard, new SelectOneCardTriggerHandler());
        register(TriggerType.TriggerTypeAskToRecruit, new SelectOneCardTriggerHandler());
        register(TriggerType.TriggerTypeAfterNeihongRandom2Cards, new AfterNeihongRandom2CardsHandler());
        register(TriggerType.TriggerTypeBeforeWinSelect, new BeforeWinSelectHandler());
        register(TriggerType.TriggerTypeAfterEndTurnDiscard, new AfterEndTurnDiscardTriggerHandler());
        register(TriggerType.TriggerTypeSelectCamp, new ShowSelectCampPanelTriggerHandler());
        register(TriggerType.TriggerTypeFanjianOK, new StrategyFanjianOKTriggerHandler());
        register(TriggerType.TriggerTypeForceEndTurn, new ForceEndTurnTriggerHandler());
        // Every enum value gets a flag, including types with no handler registered above.
        foreach (TriggerType type in System.Enum.GetValues(typeof(TriggerType)))
        {
            m_turnOnOffDict.Add(type, false);
        }
    }

    private void TurnOnOff(TriggerType triggerType, bool on)
    {
        m_turnOnOffDict[triggerType] = on;
    }

    public void TurnOnOffAll(bool on)
    {
        foreach (TriggerType type in System.Enum.GetValues(typeof(TriggerType)))
        {
            TurnOnOff(type, on);
        }
    }

    public void Trigger(TriggerType triggerType)
    {
        if (m_turnOnOffDict[triggerType] == false)
            return;
        int id = GameUtil.getGameDataModule().GameConfigId;
        // Several templates can match one type and config; when none match, the list is empty and
        // the loop below does nothing.
        List<Trigger_Trigger> triggerTemplates = LocalModels.LocalModelManager.Instance.GetTrigger_TriggerModelInstance().GetAllElements().FindAll(
            (p) => { return p.TriggerType == (int)triggerType && p.GameConfigId == id; });

        if (triggerTemplates == null)
        {
            LogUtil.Error("TriggerType can't find in TriggerTemplate. TriggerType = " + triggerType);
            return;
        }
    
        foreach (Trigger_Trigger triggerTemplate in triggerTemplates)
        {
            ITriggerHandler handler = this.getByKey(triggerType);
            // A missing handler logs once and returns, which skips the remaining templates.
            if (handler == null)
            {
                LogUtil.Error("ITriggerHandler can't find. TriggerType = " + triggerType);
                return;
            }
            // A failed check skips only this template, so one call can start several guides.
            if (handler.OnConditionCheck(triggerTemplate) == false)
                continue;
            LogUtil.Info("Trigger : type = " + triggerType);
            handler.OnTrigger(triggerTemplate);
        }
    }
}
