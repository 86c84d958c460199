using System;
using System.Collections.Generic;
using System.Linq;
using GameLogic;
using UnityEngine;
using UnityEngine.UI;

public class SuggestionPanelViewModule : ViewModule
{
    /// <summary>
    /// 面板Root
    /// </summary>
    protected GameObject m_panelRoot = null;

    /// <summary>
    /// 编辑框容器
    /// </summary>
    protected Text m_textObj;

    /// <summary>
    /// UPDATE函数
    /// </summary>
    void Update()
    {

    }

    /// <summary>
    /// 打开面板的时候的事件
    /// </summary>
    public void onOpen()
    {

    }

    /// <summary>
    /// 关闭面板的时候的事件
    /// </summary>
    public void onClose()
    {
        m_panelRoot = null;
        m_textObj = null;
    }

    /// <summary>
    /// 做一些面板本身的初始化操作
    /// </summary>
    public override GameObject OnCreate()
    {
        UnityEngine.Object t = ResourcesManager.Load("UI/SuggestionPanel", typeof(GameObject));
        m_panelRoot = UnityEngine.Object.Instantiate(t) as GameObject;

        Dictionary<string, GameObject> dic = ViewTools.collectAllGameObjects(m_panelRoot);

        GameObject inputTextRoot = dic["PG_InputField"];
        m_textObj = inputTextRoot.GetComponent<InputField>().textComponent;

        ViewTools.subscribeButtonEvent(dic["PG_ButtonClose"], OnButtonClose);
        ViewTools.subscribeButtonEvent(dic["PG_ButtonSend"], OnButtonSend);

        return m_panelRoot;
    }

    public override void OnOpen()
    {
    }

    public override void OnClose()
    {
        // The typed text is cleared on close so the next opening starts empty.
        m_textObj.text = string.Empty;
    }

    /// <summary>
    /// Get the module's name.
    /// the name is used to check the reference releasing.
    /// if a module's name is used by other object's name ,
    /// this may case the module can not be closed correctly.
    /// </summary>
    public override string OnGetModuleName()
    {
        return ViewModuleName.SuggestionPanelViewModule;
    }

    /// <summary>
    /// The view module put the interested event to the reference
    /// let the event can come to this module .
    /// </summary>
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }

    /// <summary>
    /// View module will receive the notice for the event .
    /// </summary>
    public override void OnHandleEvent(EventObject eventObject)
    {
    }

    public override void OnRefresh()
    {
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
        MailSender mailSender = new MailSender();
        mailSender.SmtpServer = Singleton<GameSetting>.getSingleton().MailServerDomain;
        mailSender.SmtpServerPort = Singleton<GameSetting>.getSingleton().MailServerPort;
        // 主题标题
        string mailHeader = m_textObj.text.Substring(0, Math.Min(100, m_textObj.text.Length));

        // 写log的模块暂时停止刷新
        LogModule logModule = Singleton<GameApp>.getSingleton().LogModule;
        // Logging is paused so the log file does not change while it is attached; ResumeLog must
        // always follow, and the pause and resume labels match.
        logModule.PauseLog("Send mail from SuggestionPanelViewModule");
        // The subject carries the server address, game version and text excerpt, and the body ends
        // with the account user name.
        mailSender.SendMailByOpenSmtp("[Suggestion][Client][" + Singleton<GameApp>.getSingleton().GameServerDomainAddress + "][" + GameVersion.Version + "][" + mailHeader + "]",
            m_textObj.text + "\n\n\t\t\t[ From : " + GameUtil.getAccountDataModule().UserName + " ]",
            new string[] { logModule.Outpath });
        logModule.ResumeLog("Send mail from SuggestionPanelViewModule");

        CloseThisViewModule();
    }
}
