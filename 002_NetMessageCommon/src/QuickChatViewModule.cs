/*
 * Shows a quick-chat panel with six clickable text rows and sends the chosen row to the server. A
 * click sends a CGQuickChat message with the local player's seat index and the row index, then
 * closes the panel 0.2 seconds later. The chatEnable flag blocks another send for 10 seconds, and
 * a blocked click plays a warning sound, shows a prompt and still closes the panel. The panel also
 * closes when the show-chat event arrives. OnCreate builds the rows, and ClearAll, called from
 * OnClose, destroys them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ViewModules.ViewCommon;

class QuickChatViewModule : ViewModule
{

    //界面元素
    private GameObject m_objTextListGroup;

    List<GameObject> objLines = new List<GameObject>();

    /// <summary>
    /// Holds the six rows built in OnCreate; a row's position here equals the index it hands back
    /// to onTextItemClicked.
    /// </summary>
    List<RepeatTextForQuickChat> m_tableItemList = new List<RepeatTextForQuickChat>();

    /// <summary>
    /// Cleared after a send and set back by resumeStatus 10 seconds later; while false, clicks only
    /// warn and close.
    /// </summary>
    private bool chatEnable = true;

    public QuickChatViewModule()
    {      
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.QuickChatViewModule;
    }


    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventDef.UI_EVENT_SHOW_CHAT,this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventDef.UI_EVENT_SHOW_CHAT:
                // Opening the chat view closes this quick-chat panel.
                CloseThisViewModule();
                break;
            default:
                break;
        }

    }

    public override GameObject OnCreate()
    {

        UnityEngine.Object o = ResourcesManager.Load("UI/QuickChatPanel", typeof(GameObject),true);
        GameObject StoreScrollView = (GameObject)GameObject.Instantiate(o);

        ///////////////////////// 聊天文字             /////////////////////////
        Dictionary<string, GameObject> components = ViewTools.collectAllGameObjects(StoreScrollView);
        m_objTextListGroup = components["PG_ChatTextGroup"];

        UnityEngine.Object chatTextPrefab = ResourcesManager.Load("UI/Component/QuickChatMsg", typeof(GameObject), true);

        // Each row gets its loop position i as its click index, so clicking the fourth row sends
        // selectIndex 3.
        for (int i = 0; i < 6; ++i)
        {
            RepeatTextForQuickChat repeat = new RepeatTextForQuickChat();
            repeat.Create(m_objTextListGroup, chatTextPrefab, i,
               onTextItemClicked, " ");

            repeat.SetName(" ");

            m_tableItemList.Add(repeat);
        }

        return StoreScrollView;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_objTextListGroup = null;
        // ClearAll destroys the rows and empties the list, so OnCreate must build them again
        // before a click can look up a row.
        ClearAll();
    }


    public override void OnRefresh()
    {

    }

    public override void ClearAll()
    {
        foreach (RepeatTextForQuickChat repeat in m_tableItemList)
        {
            repeat.Destory();
        }
        m_tableItemList.Clear();
    }


    public void onTextItemClicked(int index, object data)
    {
        // The index goes straight into m_tableItemList, and the highlight runs before the cooldown
        // check, so blocked clicks are highlighted too.
        m_tableItemList[index].showClickBackImg();
        if (!chatEnable)
        {
            GameUtil.PlaySound("A04_jingshi", false);
            NetMessageCommon.StringTF stringtip = new NetMessageCommon.StringTF();
            stringtip.stringId = "CanNotChatAgainWithin10Second";
            GameUtil.showPrompt(stringtip);
            // The close is scheduled by method name, so renaming closeThisUI breaks this call
            // without a compile error.
            Invoke("closeThisUI", 0.2f);

            return;
        }

        NetMessageCommon.CGQuickChat qc = new NetMessageCommon.CGQuickChat();
        qc.seatIndex = GameUtil.getGameDataModule().getSelf().SeatIndex;
        qc.selectIndex = index;
        GameUtil.sendMessage(qc);

        LogUtil.Info("click QuickChatPanel.index = " + index);

        // The flag is cleared only after the message has gone out, and resumeStatus restores it
        // after 10 seconds.
        chatEnable = false;
        Invoke("closeThisUI", 0.2f);
        Invoke("resumeStatus", 10.0f);
    }

    private void closeThisUI()
    {
        CloseThisViewModule();
    }

    private void resumeStatus()
    {
        chatEnable = true;
    }

}
