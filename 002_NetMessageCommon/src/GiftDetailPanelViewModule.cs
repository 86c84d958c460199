/*
 * Shows who opened the gifts of one chat record. SetChatRecordInfo stores the record, OnOpen
 * refreshes, and the ScrollList builds one GiftDetailItemPanel row per entry in
 * OpenedGiftUserIdList. When chat records change, the stored record is replaced by the one with
 * the same RecordIndex in its group, and closing with the button clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic;
using ViewModules.ViewCommon;
using ViewModules;
using NetMessageCommon;

public class GiftDetailPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot;
    protected GameObject m_scrollGroupListObject;
    protected ScrollList m_scrollGroupList;
    protected GameObject m_listContentObject;
    protected UnityEngine.UI.Text m_textObj;

    private NetMessageCommon.ChatRecordInfo m_chatRecordInfo;
    public ChatRecordInfo  ChatRecordInfo { get {    return m_chatRecordInfo;} }

    private void Update()
    {
    }

    public override GameObject OnCreate()
    {
        m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/GiftDetailPanel", typeof(GameObject))) as GameObject;
        Dictionary<string, GameObject> gameObjectsMap = ViewTools.collectAllGameObjects(m_panelRoot);

        //List panel
        m_scrollGroupListObject = gameObjectsMap["PG_GroupList"];
        m_scrollGroupList = m_scrollGroupListObject.GetComponent<ScrollList>();
        // The scroll list calls these two callbacks: the first builds a row's panel object and the
        // second fills that row by its index.
        m_scrollGroupList.OnCreateListItem = OnCreateListItem;
        m_scrollGroupList.OnRefreshListItem = OnRefreshListItem;

        m_listContentObject = gameObjectsMap["PG_ListContent"];

        ViewTools.subscribeButtonEvent(gameObjectsMap["PG_CloseButton"], OnButtonClose);

        return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }
    public override void OnClose()
    {
        m_scrollGroupListObject = null;
        m_scrollGroupList = null;
        m_listContentObject = null;
        // CancelInvoke with no arguments stops every pending Invoke on this component.
        CancelInvoke();
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.GiftDetailPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.RefreshChatRecordInfo, this);
        eventSystem.subscribeEvent(EventId.OpenedGiftsUpdate, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.RefreshChatRecordInfo:
                if (ChatRecordInfo != null)
                {
                    // Looks the record up again by RecordIndex in its group's current list;
                    // List.Find returns null when nothing matches, and the stored record then
                    // becomes null.
                    List<NetMessageCommon.ChatRecordInfo> recordInfos = GameUtil.getChatDataModule().GroupChatRecordInfos[ChatRecordInfo.ChatGroupIndex];
                    m_chatRecordInfo = recordInfos.Find((p) =>
                    {
				        return p.RecordIndex == ChatRecordInfo.RecordIndex;
                    });

                    Refresh();
                }
                break;
            case EventId.OpenedGiftsUpdate:
                Refresh();
                break;
            default:
                break;
        }
    }

    public override void OnRefresh()
    {
        // Needs a stored record. The row count equals the number of users who opened the gift, and
        // each refresh scrolls back to the start.
        m_scrollGroupList.ItemCount = ChatRecordInfo.OpenedGiftUserIdList.Count;
        m_scrollGroupList.forceRefreshAll();
        m_scrollGroupList.setScrollContentPosition(0);
    }

    public override void ClearAll()
    {
    }

    public void OnButtonClose()
    {
        // Clearing the record first means a later RefreshChatRecordInfo event skips this closed
        // view.
        m_chatRecordInfo = null;
        CloseThisViewModule();

    }

    protected void OnCreateListItem(GameObject rootGameObject, out object userData)
    {
        GiftDetailItemPanel giftDetailItemPanel = new GiftDetailItemPanel();
        // Wraps the row object that the scroll list has already instantiated; the panel is kept as
        // the row's user data and reused by OnRefreshListItem.
        giftDetailItemPanel.CreateWithInstantiated(m_listContentObject, rootGameObject, 0, OnItemClicked, null);
        userData = giftDetailItemPanel;
    }

    protected void OnRefreshListItem(ScrollList.ListItem listItem)
    {
        var giftDetailItemPanel = listItem.UserData as GiftDetailItemPanel;
        giftDetailItemPanel.Index = listItem.Index;
        // Row i pairs OpenedGiftUserIdList[i] with OpenedGiftCountList[i], so the count list must
        // be at least as long as the user list.
        giftDetailItemPanel.SetGiftInfo(ChatRecordInfo.OpenedGiftUserIdList[listItem.Index], ChatRecordInfo.OpenedGiftCountList[listItem.Index]);
        giftDetailItemPanel.SetData(ChatRecordInfo);
    }

    public void OnItemClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/A14_shezhi1", false);
    }

    public void SetChatRecordInfo(ChatRecordInfo chatRecordInfo)
    {
        m_chatRecordInfo = chatRecordInfo;
    }
}
