/*
 * Queues network exceptions and shows them one at a time, then resets the app once the last one is
 * dismissed. Each GCExceptionPanelUpdate event adds an entry and calls Pop, which opens the panel
 * only if it is not already open and the queue has entries. OnOpen takes the oldest entry, shows
 * its localized user message and its tech message, and removes it. After a close, OnClosed calls
 * Pop again, and if that did not reopen the panel, it calls GameApp.ResetAll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using NetMessageCommon;

/// <summary>
/// 网络消息的报错显示界面
/// </summary>
public class GCExceptionPanelViewModule : ViewModule
{
	protected GameObject m_panelRoot;
    protected Text m_textInfoForUserObj;
    protected Text m_textInfoForTechObj;
    
    /// <summary>
    /// First-in first-out queue. Index 0 is the next entry to show.
    /// </summary>
    public List<GCException> m_gcExceptions = new List<GCException>();

    private void Update()
    {

    }

    public void onOpen()
    {

    }

    public void onClose()
    {
        m_panelRoot = null;
        m_textInfoForUserObj = null;
        m_textInfoForTechObj = null;
    }

    public override GameObject OnCreate()
    {
        m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/GCExceptionPanel", typeof(GameObject), true)) as GameObject;
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);
        GameObject tmpObj;
        tmpObj = allGameObjects["PG_TextInfoForUser"];
        m_textInfoForUserObj = tmpObj.GetComponent<Text>();

        tmpObj = allGameObjects["PG_TextInfoForTech"];
        m_textInfoForTechObj = tmpObj.GetComponent<Text>();

        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonClose"], new UnityAction(OnButtonClose), true);
        // Both buttons close the panel, and closing is what moves on to the next entry.
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonConfirm"], new UnityAction(OnButtonClose), true);
        return m_panelRoot;
    }

    public override void OnOpen()
    {
        if (m_gcExceptions.Count > 0)
        {
            // The user message is looked up by string id. The tech message is shown as it is.
            string tempString1 = GameLogic.GameLocalString.getStringWithoutFormat(m_gcExceptions[0].messageForUserStringId);
            m_textInfoForUserObj.text = tempString1;
            m_textInfoForTechObj.text = m_gcExceptions[0].messageForTech;
            // Removing the entry on open makes sure each one is shown only once.
            m_gcExceptions.RemoveAt(0);
        }
    }

    public override void OnClose()
    {
        m_textInfoForUserObj.text = string.Empty;
        m_textInfoForTechObj.text = string.Empty;
    }

    public override void OnClosed()
    {
        // Pop reopens the panel if entries remain, and the isOpened check below tells whether that
        // happened. With entries A and B queued, closing A reopens the panel for B with no reset,
        // and closing B finds the queue empty and resets.
        Pop();
        //对话框一次性弹框之后，才会重启应用。
        if (! Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.GCExceptionPanelViewModule))
        {
            Singleton<GameApp>.getSingleton().ResetAll();
        }
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.GCExceptionPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.GCExceptionPanelUpdate, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.GCExceptionPanelUpdate:
                GCException gcException = eventObject.m_eventData as GCException;
                // If the panel is already open, the new entry waits until the current one is
                // closed.
                m_gcExceptions.Add(gcException);
                Pop();
                break;
        }
    }

    public override void OnRefresh()
    {

    }

    private void Pop()
    {
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.GCExceptionPanelViewModule))
        {
            return;
        }
        
        if (m_gcExceptions.Count > 0)
        {
            OpenThisViewModule();
            Refresh();
        }
    }

    public override void ClearAll()
    {

    }

    public void OnButtonClose()
    {
        CloseThisViewModule();
    }
}
