/*
 * Lets the player choose what to do with one of their hand cards: attack with it or use its
 * strategy, or discard it when the allowed-actions bitmask holds the discard flag. ShowPanel
 * stores the card id, the bitmask and the server's failure reasons, then opens the view, and
 * OnRefresh picks the buttons and message from the card's state. A chosen action is sent to the
 * server with the card id and the view closes; pressing a disabled button shows a localized reason
 * from GetDisableReasonId instead. Delayed closes are scheduled with Invoke and cancelled at every
 * entry point, and game over, round reset and strategy-used events close the view.
 */
using System.Collections.Generic;
using GameLogic;
using LocalModels.LocalModel;
using NetMessageCommon;
using UnityEngine;
using ViewModules;
using UnityEngine.UI;

public class SelectActionPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot = null;
    protected Text m_textMessage = null;

    protected GameObject m_buttonAttack = null;
    protected GameObject m_buttonStrategy = null;
    protected GameObject m_buttonDiscard = null;

    public string Message
    {
        get
        {
            return m_textMessage.text;
        }
    }

    /// <summary>
    /// Bitmask of allowed ActionType flags; an action is enabled when its bit is set.
    /// </summary>
    protected int m_actionTypes = new int();
    /// <summary>
    /// Reason string ids per action, used by GetDisableReasonId when no local check explains a
    /// disabled button.
    /// </summary>
    protected Dictionary<ActionType, string> m_failReasons = null;
    protected int m_cardTransferId;

    //button事件
    public virtual void onButtonAttack()
    {
        // Cancels any pending delayed close so the outcome of this press decides whether the view
        // closes.
        CancelInvoke();
        if (false == IsButtonEnable(ActionType.Attack))
        {
            GameUtil.PlaySound("A04_jingshi");
            StringTF tip = new StringTF();
            tip.stringId = GetDisableReasonId(ActionType.Attack);
            GameUtil.showPrompt(tip);
            // When neither attack nor strategy is allowed, the view closes itself two seconds
            // after the prompt.
            DelayCloseWhenNoButtonEnable();
            return;
        }
        GameUtil.SelectOneCard2Server(m_cardTransferId, ActionType.Attack);

        this.CloseThisViewModule();

        return;
    }
    public virtual void onButtonStrategy()
    {
        CancelInvoke();
        if (false == IsButtonEnable(ActionType.Strategy))
        {
            GameUtil.PlaySound("A04_jingshi");
            StringTF tip = new StringTF();
            tip.stringId = GetDisableReasonId(ActionType.Strategy);
            GameUtil.showPrompt(tip);
            DelayCloseWhenNoButtonEnable();
            return;
        }
        GameUtil.SelectOneCard2Server(m_cardTransferId, ActionType.Strategy);

        this.CloseThisViewModule();

        return;
    }
    public virtual void onButtonDiscard()
    {
        CancelInvoke();
        // Discard has no prompt: without its flag the press does nothing and the view stays open.
        if(0 == (m_actionTypes & (int)ActionType.Discard))
        {
            return;
        }
        GameUtil.SelectOneCard2Server(m_cardTransferId, ActionType.Discard);

        this.CloseThisViewModule();

        return;
    }

    private void DelayCloseWhenNoButtonEnable()
    {
        if (false == IsButtonEnable(ActionType.Attack) && false == IsButtonEnable(ActionType.Strategy))
        {
            CancelInvoke();
            // The callback is found by method name, so renaming CallBackDelayCloseThisViewModule
            // stops this delayed close from firing.
            Invoke("CallBackDelayCloseThisViewModule", 2.0f);
        }
    }

    /// <summary>
    /// Schedules a close two seconds out when the hand card is marked Done, the same state in which
    /// OnRefresh shows the done message.
    /// </summary>
    private void DelayCloseWhenCardDone()
    {
        Card cardHandIn = GameUtil.getGameDataModule().getSelfCardHandIn(m_cardTransferId);
        if (cardHandIn.Done)
        {
            CancelInvoke();
            Invoke("CallBackDelayCloseThisViewModule", 2.0f);
        }
    }

    private void CallBackDelayCloseThisViewModule()
    {
        this.CloseThisViewModule();
    }

    public void ShowPanel(int cardTransforId, int actionTypes, Dictionary<ActionType, string> failReasons)
    {
        // Cancelling first keeps a close scheduled by an earlier showing from shutting this one.
        CancelInvoke();
        m_actionTypes = actionTypes;
        m_cardTransferId = cardTransforId;
        m_failReasons = failReasons;
        OpenThisViewModule();
        // Runs after the new card id is stored, so the Done check looks at this card.
        DelayCloseWhenCardDone();
    }

    //接口方法实现
    public override UnityEngine.GameObject OnCreate()
    {
        // Reuses an existing root; OnClose clears it, so each open after a close instantiates a
        // new panel.
        if (null == m_panelRoot)
        {
            m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/SelectActionPanel", typeof(GameObject)) as GameObject) as GameObject;
        }
        var allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);
        m_buttonAttack = allGameObjects["PG_AttackButton"];
        m_buttonStrategy = allGameObjects["PG_StrategyButton"];
        m_buttonDiscard = allGameObjects["PG_DiscardButton"];

        ViewTools.subscribeButtonEvent(m_buttonAttack, onButtonAttack);
        ViewTools.subscribeButtonEvent(m_buttonStrategy, onButtonStrategy);
        ViewTools.subscribeButtonEvent(m_buttonDiscard, onButtonDiscard);

        m_textMessage = allGameObjects["PG_Text"].GetComponent<Text>();
        
        return m_panelRoot;
    }

    public override void OnOpen()
    {
        this.Refresh();
    }

    public override void OnClose()
    {
        CancelInvoke();
        m_panelRoot = null;
        m_textMessage = null;
        m_buttonAttack = null;
        m_buttonStrategy = null;
        m_buttonDiscard = null;
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.SelectActionPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.EventId_GameOver, this);
        eventSystem.subscribeEvent(EventId.EventId_ResetRound, this);
        eventSystem.subscribeEvent(EventId.EventId_StrategyUsed, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.EventId_GameOver:
                // Game over closes the view only when the event data flag is true.
                var onlyClearStageRes = (bool)eventObject.m_eventData;
                if (onlyClearStageRes)
                {
                    CloseThisViewModule();
                }
                break;
            case EventId.EventId_ResetRound:
                CloseThisViewModule();
                break;
            case EventId.EventId_StrategyUsed:
                CloseThisViewModule();
                break;
        }
    }

    public override void OnRefresh()
    {
        Card cardHandIn = GameUtil.getGameDataModule().getSelfCardHandIn(m_cardTransferId);
        // The discard flag puts the panel in discard mode: only the discard button shows, whatever
        // other bits are set.
        bool actionIsAttackOrStrategy = (0 == (m_actionTypes & (int)ActionType.Discard));

        m_buttonAttack.SetActive(actionIsAttackOrStrategy);
        m_buttonStrategy.SetActive(actionIsAttackOrStrategy);
        m_buttonDiscard.SetActive(!actionIsAttackOrStrategy);

        if (actionIsAttackOrStrategy)//攻击或者策略
        {
            // A card marked Done hides both action buttons and only shows the done message.
            if(cardHandIn.Done)
            {
                m_buttonAttack.SetActive(false);
                m_buttonStrategy.SetActive(false);
                m_textMessage.text = GameLocalString.getStringWithoutFormat("SelectActionPanelThisCardDone");
            }
            else
            {
                var colorString = GameUtil.getGameDataModule().getSelf().GetColorStringFromCampType(cardHandIn.Template.Camp);
                StringTF message = GameLocalString.getStringTF("WhatDoYouWantCardToDo", cardHandIn.Template.Name, colorString);
                m_textMessage.text = GameLocalString.getStringFromStringTF(message);

                // Disabled actions stay visible but grayed, so pressing them still reaches the
                // handler and its reason prompt.
                GameUtil.setUIPanelGray(m_buttonAttack, !IsButtonEnable(ActionType.Attack));
                GameUtil.setUIPanelGray(m_buttonStrategy, !IsButtonEnable(ActionType.Strategy));
            }
        }
        else//弃牌
        {
            var colorString = GameUtil.getGameDataModule().getSelf().GetColorStringFromCampType(cardHandIn.Template.Camp);
            StringTF message = GameLocalString.getStringTF("DoYouWantDiscardThisCapture", cardHandIn.Template.Name, colorString);
            m_textMessage.text = GameLocalString.getStringFromStringTF(message);
        }
    }

    public override void ClearAll()
    {
        
    }

    private bool IsButtonEnable(ActionType actionType)
    { 
        // A mask holding only Attack's flag enables attack and leaves strategy grayed.
        return 0 != (m_actionTypes & (int)actionType);
    }

    private string GetDisableReasonString(ActionType actionType)
    {
        string disableReasonId = GetDisableReasonId(actionType);
        return GameLocalString.getStringWithoutFormat(disableReasonId);
    }
    
    private string GetDisableReasonId(ActionType actionType)
    {
        // Checks run in a fixed order: for attack, energy below the card's attack cost; for
        // strategy, the YouDi, ShiRen and ShiPo strategy types first, then a card with no
        // strategy, then energy below the strategy cost. Only when none of these match does it use
        // the server reason for that action, and the unknown id when that entry is missing or
        // null. m_failReasons must already have been set by ShowPanel.
        Card cardHandIn = GameUtil.getGameDataModule().getSelfCardHandIn(m_cardTransferId);
        if (actionType == ActionType.Attack)
        {
            if (GameUtil.getGameDataModule().getSelf().Energy < cardHandIn.Template.AttackCost)
            {
                return "DisableButtonPromptNoNeedEnergyForAttack";
            }
        }
        else if (actionType == ActionType.Strategy)
        {
            if (cardHandIn.IsStrategyType(NetMessageCommon.StrategyType.YouDi))
            {
                return "DisableButtonPromptYouDi";
            }
            else if (cardHandIn.IsStrategyType(NetMessageCommon.StrategyType.ShiRen))
            {
                return "DisableButtonPromptShiRen";
            }
            else if (cardHandIn.IsStrategyType(NetMessageCommon.StrategyType.ShiPo))
            {
                return "DisableButtonPromptShiPo";
            }
            else if(false == cardHandIn.HasStrategy())
            {
                return "DisableButtonPromptOnlyAttack";
            }
            else if (GameUtil.getGameDataModule().getSelf().Energy < cardHandIn.StrategyTemplate.StrategyCost)
            {
                return "DisableButtonPromptNoEnoughEnergyForStrategy";
            }
        }

        if (m_failReasons.ContainsKey(actionType))
        {
            var actionCheckType = m_failReasons[actionType];
            if (actionCheckType != null)
            {
                return actionCheckType;
            }
        }
        return "DisableButtonPromptUnknown";
    }
}
