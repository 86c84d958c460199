/// <summary>
/// 系统通知面板
/// 负责大部分的系统通知的功能，尽量通过标记进行区分
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using NetMessageCommon;

/// <summary>
/// Queue for system notifications from event 585, shown one at a time. SIMPLE ones go to the prompt
/// view; other types open this panel.
/// </summary>
public class SystemNotificationPanelViewModule:ViewModule
{
    /// <summary>
    /// 界面的容器
    /// </summary>
    protected GameObject m_panelRoot;
    protected Text m_textTitle;
    protected Text m_textContext;
    private NetMessageCommon.SystemNotification m_currentSystemNotification;
    private ViewModule m_currentShowView;

    public List<NetMessageCommon.SystemNotification> m_systemNotifications = new List<NetMessageCommon.SystemNotification>();

    /// <summary>
    /// 构造函数的时候一定要初始化界面的内容
    /// 这个是一个界面元素，一般就是一些显示元素
    /// </summary>
    public SystemNotificationPanelViewModule()
    {
    }
    
    private void Update()
    {   
    }
    
    public void onOpen()
    {
    }
    
    /// <summary>
    /// 关闭页面的时候只对页面进行销毁操作
    /// </summary>
    public void onClose()
    {   
        m_panelRoot = null;
        m_textTitle = null;
    }

    public override GameObject OnCreate()
    {
        m_panelRoot = Object.Instantiate(ResourcesManager.Load("UI/SystemNotificationPanel", typeof(GameObject), true)) as GameObject;
        var allChildren = ViewTools.collectAllGameObjects(m_panelRoot);
        m_textTitle = allChildren["PG_TextTitle"].GetComponent<Text>();
        m_textContext = allChildren["PG_TextContext"].GetComponent<Text>();

        var pgButtonClose = allChildren["PG_ButtonClose"];

        ViewTools.subscribeButtonEvent(pgButtonClose, OnButtonClose);
        return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_textTitle.text = string.Empty;
        m_textContext.text = string.Empty;
    }

    public override void OnClosed()
    {
        PopCheck();
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.SystemNotificationPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(585, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case 585:

                var gcSystemNotification = eventObject.m_eventData as NetMessageCommon.GCSystemNotification;
                m_systemNotifications.Add(gcSystemNotification.systemNotification);

                PopCheck();
                break;
        }
    }

    /// <summary>
    /// Client notifications are dispatched as event 585, so they join the same queue in the same
    /// order as server ones.
    /// </summary>
    public void AddSystemNotificationByClient(string title, string context, NetMessageCommon.SystemNotificationType systemNotificationType)
    {
        //组织消息
        NetMessageCommon.GCSystemNotification gcSystemNotification = new NetMessageCommon.GCSystemNotification();
        gcSystemNotification.systemNotification = new NetMessageCommon.SystemNotification();
        gcSystemNotification.systemNotification.title = title;
        gcSystemNotification.systemNotification.context = context;
        gcSystemNotification.systemNotification.systemNotificationType = systemNotificationType;

        //发送消息
        GameUtil.DispatchEvent(585, gcSystemNotification);
    }

    public override void OnRefresh()
    {
        // m_currentSystemNotification is set by PopCheck before the panel opens, and OnOpen
        // refreshes from it.
        m_textTitle.text = m_currentSystemNotification.title;
        m_textContext.text = m_currentSystemNotification.context;
    }

    public void PopCheck()
    {
        // While the view showing the previous notification is open, the new one waits. The list is
        // checked again when that view (this panel or the prompt) closes.
        if (m_currentShowView != null && Singleton<ViewModuleManager>.getSingleton().isOpened(m_currentShowView.OnGetModuleName()))
        {
            return;
        }

        if (m_systemNotifications.Count > 0)
        {
            m_currentSystemNotification = m_systemNotifications[0];
            // Taken off the list before showing, so each notification is shown once.
            m_systemNotifications.RemoveAt(0);
            ShowNotification();
        }
    }

    void ShowNotification()
    {
        // SIMPLE shows only the context as a prompt; the title is not displayed. The prompt view
        // is recorded so later notifications wait for it.
        if (m_currentSystemNotification.systemNotificationType == NetMessageCommon.SystemNotificationType.SIMPLE)
        {
            GameUtil.showPromptForSystemMessage(m_currentSystemNotification.context);
            m_currentShowView = Singleton<ViewModuleManager>.getSingleton().getViewModule<PromptViewModule>(ViewModuleName.PromptViewModule);
        }
        else
        {
            // Other types use this panel, whose OnOpen fills in title and context.
            m_currentShowView = this;
            OpenThisViewModule();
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
