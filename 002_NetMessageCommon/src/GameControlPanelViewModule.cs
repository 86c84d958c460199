/*
 * Drives the in-battle control panel, which has three end-turn button variants, a cancel-trust
 * button with a background, a settings button and an optional effect. OnRefresh shows exactly one
 * end-turn variant, chosen from the local end-turn flag, whose turn it is, and
 * m_isShowEndTurnButton. Event 32780 sets that field from its bool data and clears the local flag.
 * DiscardCapture_Close and AiRunning events only refresh, and event 560 closes the panel. Pressing
 * end turn sets the local flag, refreshes, stops card selection and sends CGEndTurn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GameLogic;
using NetMessageCommon;
using ViewModules.ViewCommon;

/// <summary>
/// 对于窗口游戏中各个状态有足够的了解，才能实现这个控制窗口
/// </summary>
public class GameControlPanelViewModule : ViewModule
{
	protected GameObject m_panelRoot;

    //持久对外属性
    protected bool m_isShowEndTurnButton = false;
    protected bool m_isShowCancelButton = false;

    /// <summary>
    /// Of the three end-turn variants, only this one gets a click handler in OnCreate. The other
    /// two are display only.
    /// </summary>
    private GameObject m_buttonEndTurnMyTurnMyAction;
    private GameObject m_buttonEndTurnMyTurnOtherAction;
    private GameObject m_buttonEndTurnOtherTurn;    
    /// <summary>
    /// Cancel-trust button. It is hidden during the player's own turn.
    /// </summary>
    private GameObject m_buttonCancelTrust;
    private GameObject m_backImgCancelTrust;
    private GameObject m_settingBtn;
    private UIEffect m_uieffect;
    private GameObject m_EffectUI;

    //临时的，内部状态
    protected bool m_tempTurnOnButtonEndTurnOtherTurn = false;

	#region UI点击方法
	/// <summary>
	/// 结束回合
	/// </summary>
	public virtual void onButtonEndTurn()
    {
        //假设，网络状态OK，其它任何人都不能操作了
        //设置这个就好了
        m_tempTurnOnButtonEndTurnOtherTurn = true;
        // Refreshing right after setting the flag switches to the other-turn button before the
        // server answers. The flag stays set until event 32780 clears it.
        Refresh();
        GameUtil.PlaySound("A07_anjieshu");
		// Card selection is turned off locally and the table is told to stop selecting before the
		// end-turn message is sent.
		GameUtil.getGameDataModule().getSelf().AllowSelectCards = false;
		GameUtil.DispatchEvent(EventId.UICardTableEvent_PlayerSelectCard_FalseAllow, null); //停止选牌
		NetMessageCommon.CGEndTurn message = new NetMessageCommon.CGEndTurn();

        GameUtil.sendMessage(message);
    }

    public virtual void onButtonCancelTrust()
    {
        // The request is ignored during the player's own turn, which matches OnRefresh hiding the
        // button then.
        if (GameUtil.getGameDataModule().getSelf().SeatIndex == GameUtil.getGameDataModule().Game.CurPlayerIndex)
        {
            return;
        }
        
        NetMessageCommon.CGTrustAi message = new NetMessageCommon.CGTrustAi();
        // trust set to false asks to stop the AI trust.
        message.trust = false;
        GameUtil.sendMessage(message);
    }

    public virtual void onButtonSettingClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.InBattleSettingViewModule);
    }
    #endregion

    public override GameObject OnCreate()
    {
        // An existing root is reused. OnClose nulls it, so the next OnCreate builds a new
        // instance.
        if (m_panelRoot == null)
        {
            m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/GameControlPanel", typeof (GameObject), true)) as GameObject;
        }

        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        m_buttonEndTurnMyTurnMyAction = allGameObjects["PG_EndTurnButtonMyTurnMyAction"];
        m_buttonEndTurnMyTurnOtherAction = allGameObjects["PG_EndTurnButtonMyTurnOtherAction"];
        m_buttonEndTurnOtherTurn = allGameObjects["PG_EndTurnButtonOtherTurn"];
        m_buttonCancelTrust = allGameObjects["PG_TrustCancelButton"];
        m_backImgCancelTrust = allGameObjects["PG_CancelTrustBackImg"];
        m_settingBtn = allGameObjects["PG_SettingButton"];

		ViewTools.subscribeButtonEvent(m_buttonEndTurnMyTurnMyAction, new UnityAction(onButtonEndTurn), true);
		ViewTools.subscribeButtonEvent(m_buttonCancelTrust, new UnityAction(onButtonCancelTrust), true);
		ViewTools.subscribeButtonEvent(m_settingBtn, new UnityAction(onButtonSettingClick), true);

        // The effect object is optional in the prefab; OnRefresh and OnClose skip m_uieffect
        // and m_EffectUI when it is missing.
        if (allGameObjects.ContainsKey("PG_UIEffect") == true)
        {
            m_uieffect = new UIEffect();
            m_EffectUI = allGameObjects["PG_UIEffect"];
            m_uieffect.Create(m_EffectUI,null);
        }


        return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_panelRoot = null;
        m_buttonEndTurnMyTurnMyAction = null;
        m_buttonEndTurnMyTurnOtherAction = null;
        m_buttonEndTurnOtherTurn = null;

        // The check is needed because the effect exists only when the prefab has PG_UIEffect.
        if (m_uieffect != null)
        {
            m_uieffect.Destory();
        }
        m_uieffect = null;
    }

	public override string OnGetModuleName()
	{
		return ViewModuleName.GameControlPanelViewModule;
	}

	public override void OnSubscribeEvents(EventSystem eventSystem)
	{
		eventSystem.subscribeEvent(32780, this);
		eventSystem.subscribeEvent(EventId.DiscardCapture_Close, this);
		eventSystem.subscribeEvent(EventId.AiRunning, this);
		eventSystem.subscribeEvent(560, this);
	}

	public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case 32780:
				// The event data must be a boxed bool, otherwise unboxing throws.
				m_isShowEndTurnButton = (bool)eventObject.m_eventData;
				// Clearing the flag lets the next refresh follow the actual turn state again.
				m_tempTurnOnButtonEndTurnOtherTurn = false;
				Refresh();
                break;
            case EventId.DiscardCapture_Close:
            case EventId.AiRunning:
				Refresh();
                break;
            case 560:
				// This event closes the panel and does not refresh it.
				CloseThisViewModule();
                break;
        }
    }

    public override void OnRefresh()
    {
        // All three variants are hidden first, and exactly one is then turned back on.
        m_buttonEndTurnMyTurnMyAction.SetActive(false);
        m_buttonEndTurnMyTurnOtherAction.SetActive(false);
        m_buttonEndTurnOtherTurn.SetActive(false);

        // The local end-turn flag overrides the turn check.
        if (m_tempTurnOnButtonEndTurnOtherTurn == true)
        {
            m_buttonEndTurnOtherTurn.SetActive(true);
        }
        else
        {
            // During the player's own turn, a true m_isShowEndTurnButton shows the clickable
            // my-action button, and false shows the my-turn other-action button.
            if (GameUtil.getGameDataModule().IsMyTurn() == true)
            {
                m_buttonEndTurnMyTurnMyAction.SetActive(m_isShowEndTurnButton);
                m_buttonEndTurnMyTurnOtherAction.SetActive(! m_isShowEndTurnButton);
            }
            else
            {
                m_buttonEndTurnOtherTurn.SetActive(true);
            }
        }

        // A card count above zero for Attack or for Strategy counts as available. The effect is
        // shown only when both counts are zero.
        bool canAttack = GameUtil.getGameDataModule().getSelf().CountOfCardsAvailableForEnergy(NetMessageCommon.ActionType.Attack) != 0 ;
        bool canStrategy= GameUtil.getGameDataModule().getSelf().CountOfCardsAvailableForEnergy(NetMessageCommon.ActionType.Strategy) != 0;
        if (m_uieffect != null)
        {
            if (canAttack == false && canStrategy == false)
            {
                m_EffectUI.SetActive(true);
                m_uieffect.SetActive(true);
            }
            else
            {
                m_EffectUI.SetActive(false);
                m_uieffect.SetActive(false);
            }
        }


        // The background follows TrustAiRunning, while the button below follows the seat check, so
        // the two can differ.
        m_backImgCancelTrust.SetActive(GameUtil.getGameDataModule().getSelf().TrustAiRunning);
        
        //如果是我的回合
        if (GameUtil.getGameDataModule().getSelf().SeatIndex == GameUtil.getGameDataModule().Game.CurPlayerIndex)
        {
            m_buttonCancelTrust.SetActive(false);
        }
        else
        {
            m_buttonCancelTrust.SetActive(true);
        }
    }

    public override void ClearAll()
    {

    }
}
