/*
 * Shows the account's relation list in a ScrollList and turns a click on an entry into an event
 * carrying that entry's relation user id. OnCreate wires the list's create and refresh callbacks.
 * OnOpen and each Notify_RelationList event rebuild the list from the account data module's
 * RelationInfos, and each item panel is bound to the entry at its list index. SetSelectModel
 * switches the click result from a game-info event to a select event until the panel closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using NetMessageCommon;
using GameLogic;
using ViewModules.ViewCommon;

public class RelationShipPanelViewModule : ViewModule
{
    public override GameObject OnCreate()
    {
        m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/RelationShipPanel", typeof(GameObject),true)) as GameObject;

        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        m_scrollGroupListObject = allGameObjects["PG_GroupList"];
        m_scrollGroupList = m_scrollGroupListObject.GetComponent<ScrollList>();
        // Item creation and data binding are handed to the two callbacks below; the list supplies
        // the row object and the index.
        m_scrollGroupList.OnCreateListItem = OnCreateListItem;
        m_scrollGroupList.OnRefreshListItem = OnRefreshListItem;

        m_listContentObject = allGameObjects["PG_ListContent"];

        ViewTools.subscribeButtonEvent(allGameObjects["PG_CloseButton"], OnButtonClose);

        return m_panelRoot;
    }
    /// <summary>
    /// OnClose clears this flag, so select mode lasts only while the panel stays open.
    /// </summary>
    public void SetSelectModel()
    {
        m_onSelectModel = true;
    }
    public override void OnOpen()
    {
        
        Refresh();
    }

    public override void OnClose()
    {
        m_onSelectModel = false;
        m_scrollGroupListObject = null;
        m_scrollGroupList = null;
        m_listContentObject = null;
        this.CancelInvoke();
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.RelationShipPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(GameLogic.UIEvent.ViewEvent.Notify_RelationList, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case GameLogic.UIEvent.ViewEvent.Notify_RelationList:
                {
                    this.Refresh();
                    break;
                }
        }
    }

    public override void OnRefresh()
    {

        
        // ItemCount follows the current RelationInfos count. All items are then rebound and the
        // scroll is set to position 0, so each refresh shows the list from its start.
        m_scrollGroupList.ItemCount = GameUtil.getAccountDataModule().RelationInfos.Count;
        m_scrollGroupList.forceRefreshAll();
        m_scrollGroupList.setScrollContentPosition(0);
    }

    public override void ClearAll()
    {

    }

    public void OnButtonClose()
    {
        
        CloseThisViewModule();
    }

    protected void OnCreateListItem(GameObject rootGameObject, out System.Object userData)
    {
        RelationShipItemPanel listItemPanel = new RelationShipItemPanel();
        // The item is built from m_listContentObject inside the row object supplied by the list.
        // It is returned through userData so OnRefreshListItem can get it back.
        listItemPanel.CreateWithInstantiated(m_listContentObject, rootGameObject, 0, OnRelationShipItemClicked, null);
        userData = listItemPanel;
    }

    protected void OnRefreshListItem(ScrollList.ListItem listItem)
    {
        RelationShipItemPanel panel = listItem.UserData as RelationShipItemPanel;
        // Index and data are taken from the list item on every refresh, so list index 3 is bound
        // to RelationInfos[3].
        panel.Index = listItem.Index;

        panel.SetData(GameUtil.getAccountDataModule().RelationInfos[listItem.Index]);

    }

    public void OnRelationShipItemClicked(int index, System.Object data)
    {
        GameUtil.PlaySound("UI/A14_shezhi1");
        RelationInfo info = data as RelationInfo;
        // Both branches close this panel first and then dispatch the clicked entry's
        // RelationUserId; only the event id differs.
        if (this.m_onSelectModel)
        {
            this.CloseThisViewModule();
            GameUtil.DispatchEvent(GameLogic.UIEvent.ViewEvent.Notify_SelectRelationShip, info.RelationUserId);
        }
        else
        {
            CloseThisViewModule();
            GameUtil.DispatchEvent(GameLogic.UIEvent.ViewEvent.Notify_GameInfo, info.RelationUserId);
        }
        
    }

    private void Update()
    {

    }
    protected GameObject m_panelRoot;
    protected GameObject m_scrollGroupListObject;
    protected ScrollList m_scrollGroupList;
    protected GameObject m_listContentObject;
    protected Text m_textObj;
    private bool m_onSelectModel;
}
