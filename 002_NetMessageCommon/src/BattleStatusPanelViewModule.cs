/*
 * Shows a two-page battle info panel: the first page holds the win conditions and the second the
 * game rules. Next and Previous swap which page and which arrow button are visible. OnRefresh
 * writes the game's TotalBetting into the total gold text. The close button, the mask or a
 * CLOSE_BATTLE_STATUS_PANEL event closes the view, and a GC_TABLE_LOAD_FINISHED event redraws it.
 */
using System;
using System.Collections.Generic;
using NetMessageCommon;
using UnityEngine;

public class BattleStatusPanelViewModule : ViewModule
{
    private GameObject m_WinConditionPanel;
    private GameObject m_GameRulePoint;
    private GameObject m_TotalGold;
    private GameObject m_objNextButton;
    private GameObject m_objPreviousButton;
    private GameObject m_Mask;

    public BattleStatusPanelViewModule()
    {
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.BattleStatusPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.CLOSE_BATTLE_STATUS_PANEL, this);
        eventSystem.subscribeEvent(EventId.GC_TABLE_LOAD_FINISHED, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.CLOSE_BATTLE_STATUS_PANEL:
                CloseThisViewModule();
                break;
            case EventId.GC_TABLE_LOAD_FINISHED:
                // Redraws the total from the game data module when this event arrives.
                Refresh();
                break;
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object obj = ResourcesManager.Load("UI/BattleStatusPanel", typeof(GameObject));
        GameObject rootGameObject = (GameObject)UnityEngine.Object.Instantiate(obj);
        Dictionary<string, GameObject> objectDic = ViewTools.collectAllGameObjects(rootGameObject);

        m_WinConditionPanel = objectDic["PG_WinConditionPanel"];
        m_GameRulePoint = objectDic["PG_GameRulePoint"];
        m_TotalGold = objectDic["PG_TotalGold"];
        m_objPreviousButton = objectDic["PG_PreviousPage"];
        m_objNextButton = objectDic["PG_NextPage"];
        m_Mask = objectDic["PG_Mask"];
        ViewTools.subscribeButtonEvent(m_objPreviousButton, onButtonPrevious);
        ViewTools.subscribeButtonEvent(m_objNextButton, onButtonNext);

        ViewTools.subscribeButtonEvent(objectDic["PG_CloseButton"], onButtonClose);
        ViewTools.subscribeButtonEvent(m_Mask, onButtonClose);
        return rootGameObject;
    }
    public override void OnOpen()
    {
        // Every open starts on the win-condition page with only Next visible, which is the same
        // state onButtonPrevious sets.
        m_WinConditionPanel.SetActive(true);
        m_GameRulePoint.SetActive(false);
        m_objNextButton.SetActive(true);
        m_objPreviousButton.SetActive(false);
        Refresh();
    }
    public override void OnClose()
    {
        ClearAll();
    }
    public override void ClearAll()
    {
    }

    public override void OnRefresh()
    {
        // Reads Game.TotalBetting from the game data module on each refresh, and nothing here
        // caches it.
        m_TotalGold.GetComponent<UnityEngine.UI.Text>().text = GameUtil.getGameDataModule().Game.TotalBetting.ToString();
        int cardTouZhiCount = GameUtil.getGameDataModule().CardDealerCount;
    }

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/A14_shezhi2", false);
        CloseThisViewModule();
    }
    public void onButtonPrevious()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        m_WinConditionPanel.SetActive(true);
        m_GameRulePoint.SetActive(false);
        m_objNextButton.SetActive(true);
        m_objPreviousButton.SetActive(false);
        Refresh();
    }
    public void onButtonNext()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Mirror of onButtonPrevious: the rules page is shown and only Previous is visible.
        // Refresh updates only the total, not the page.
        m_WinConditionPanel.SetActive(false);
        m_GameRulePoint.SetActive(true);
        m_objNextButton.SetActive(false);
        m_objPreviousButton.SetActive(true);
        Refresh();
    }
}
