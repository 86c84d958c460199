/// <summary>
/// 系统错误信息面板
/// 负责查看系统错误信息
/// 此信息只显示不做任何处理
/// 这样的好处就是由监听脚本捕捉所有错误信息，我们的错误窗口显示信息就可以了
/// 有时候症状确实需要这样的一个界面
/// 确认如何响应界面的窗口
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SystemInfoPanelViewModule:ViewModule
{
    /// <summary>
    /// 界面的容器
    /// </summary>
    protected GameObject m_panelRoot;
    /// <summary>
    /// Text component under PG_TextInfo that shows one error entry. OnCreate sets it, OnClose
    /// empties it, and OnButtonSend reads it back as the mail content.
    /// </summary>
    protected Text m_textObj;

    /// <summary>
    /// Pending errors in arrival order. OnHandleEvent appends to the end and OnOpen shows and
    /// removes index 0, so each entry is displayed once. Entries that arrive while the panel is
    /// open wait here until it closes.
    /// </summary>
    public List<NetMessageCommon.SystemErrorInfo> m_systemErrorInfos = new List<NetMessageCommon.SystemErrorInfo>();
    
    /// <summary>
    /// 构造函数的时候一定要初始化界面的内容
    /// 这个是一个界面元素，一般就是一些显示元素
    /// </summary>
    public SystemInfoPanelViewModule()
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
        // Unlike the OnClose override, which only empties the text, this drops both references, so
        // neither can be used until OnCreate assigns them again.
        m_panelRoot = null;
        m_textObj = null;
    }

    public override GameObject OnCreate()
    {
        m_panelRoot = Object.Instantiate(ResourcesManager.Load("UI/SystemInfoPanel", typeof(GameObject), true)) as GameObject;
        var allChildren = ViewTools.collectAllGameObjects(m_panelRoot);
        var textInfo = allChildren["PG_TextInfo"];
        m_textObj = textInfo.GetComponent<Text>();

        var pgButtonClose = allChildren["PG_ButtonClose"];
        var pgButtonSend = allChildren["PG_ButtonSend"];

        ViewTools.subscribeButtonEvent(pgButtonClose, OnButtonClose);
        ViewTools.subscribeButtonEvent(pgButtonSend, OnButtonSend);

        return m_panelRoot;
    }

    public override void OnOpen()
    {
        if (m_systemErrorInfos.Count > 0)
        {
            // Builds the text from the head entry as four lines (info, source, stack, comment) and
            // then removes that entry. With an empty queue nothing is written.
            m_textObj.text = m_systemErrorInfos[0].info;
            m_textObj.text += "\n";

            m_textObj.text += m_systemErrorInfos[0].source;
            m_textObj.text += "\n";

            m_textObj.text += m_systemErrorInfos[0].stack;
            m_textObj.text += "\n";

            m_textObj.text += m_systemErrorInfos[0].comment;

            m_systemErrorInfos.RemoveAt(0);
        }
    }

    public override void OnClose()
    {
        m_textObj.text = string.Empty;
    }

    public override void OnClosed()
    {
        // Once the current error has closed, Pop opens the panel again for the next queued one.
        Pop();
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.SystemInfoPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(584, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case 584:
                
                // The entry is queued before Pop runs, so Pop sees it even when the queue was
                // empty before.
                var gcSystemErrorInfo = eventObject.m_eventData as NetMessageCommon.GCSystemErrorInfo;
                m_systemErrorInfos.Add(gcSystemErrorInfo.systemErrorInfo);

                Pop();
                break;
        }
    }

    public override void OnRefresh()
    {
    }

    void Pop()
    {
        // While the panel is open, no second open happens. Waiting entries are picked up when
        // OnClosed calls Pop.
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.SystemInfoPanelViewModule))
        {
            return;
        }

        if (m_systemErrorInfos.Count > 0)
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

    public void OnButtonSend()
    {
        MailSender sender = new MailSender();
        sender.SmtpServer = Singleton<GameSetting>.getSingleton().MailServerDomain;
        sender.SmtpServerPort = Singleton<GameSetting>.getSingleton().MailServerPort;
        // The subject carries at most the first 100 characters of the shown text. A 40-character
        // text goes in whole, and a 250-character text is cut to its first 100.
        var mailContext = m_textObj.text.Substring(0, System.Math.Min(100, m_textObj.text.Length));
        LogModule logModule = Singleton<GameApp>.getSingleton().LogModule;
        // Logging is paused around the send, which attaches the file at logModule.Outpath. It is
        // resumed afterwards under the same label.
        logModule.PauseLog("Send mail from SystemInfoPanelViewModule");
        sender.SendMailByOpenSmtp("[SystemErrorInfo][Client][" + Singleton<GameApp>.getSingleton().GameServerDomainAddress + "][" + GameVersion.Version + "][" + mailContext + "]", m_textObj.text +"\n\n\t\t\t[ From : "+GameUtil.getAccountDataModule().UserName+" ]", new string[] { logModule.Outpath });
        logModule.ResumeLog("Send mail from SystemInfoPanelViewModule");
        CloseThisViewModule();
    }
}
