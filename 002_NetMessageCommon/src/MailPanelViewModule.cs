/*
 * Runs the mail window: it lists system or player mail, shows one mail's text, or shows a compose
 * form, depending on the tab index and the show mode. OnCreate builds the prefab, finds its named
 * children and wires every button. OnOpen resets the window to the first tab in list mode. Each
 * button handler first sets m_TabMenu_SelectIndex and/or currentMode, then calls Refresh, and
 * event 603 calls Refresh too. OnRefresh reads those two fields to pick the highlighted tab and
 * the visible panel. Title rows are kept in m_MailTitleList and destroyed by ClearAll before each
 * rebuild and on close.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using ViewModules.ViewCommon;

/// <summary>
/// OnRefresh maps each mode to a panel; the REPLY case does nothing, so in that mode all four
/// panels stay hidden.
/// </summary>
enum MailPanelShowMode
{
    REPLY,
    CONTENT,
    TITLE_LIST,
    NEWMAIL,
}

class MailPanelViewModule : ViewModule
{
    /// <summary>
    /// Rows built for the list now on screen; ClearAll destroys and removes them so rebuilding
    /// never stacks old rows under new ones.
    /// </summary>
    private List<MailTitleListPanel> m_MailTitleList = new List<MailTitleListPanel>();

    private GameObject m_Close_Mask; // 界面遮罩
    private GameObject m_CloseBtn; // 关闭按钮

    private GameObject m_SystemMsg_BackImg; // 系统消息弹出的背景图片
    private GameObject m_SystemMsg_Btn; // 系统消息按钮

    private GameObject m_PlayerMsg_BackImg; // 玩家消息弹出的背景图片
    private GameObject m_PlayerMsg_Btn; // 玩家消息按钮

    private GameObject m_WriteEmail_BackImg; // 写邮件弹出背景图片
    private GameObject m_WriteEmail_Btn; // 写邮件按钮

    private GameObject m_MailListPanel; // 邮件列表面板
    private GameObject m_MailContentPanel; // 查看邮件面板
    private GameObject m_NewMailPanel; // 编辑新邮件

    private GameObject m_MailTitleListGroup; // 邮件列表组

    private GameObject m_FromName; // 发件人
    private GameObject m_SendTime; // 发件时间
    private GameObject m_MailContent_text; // 邮件正文内容

    private GameObject m_Reply_Btn; // 查看邮件界面里的回复按钮
    private GameObject m_Return_Btn; // 回复界面的返回按钮

    private GameObject m_MailTargetId; // 收件人（IF）
    private GameObject m_NewMailContent; // 新邮件内容

    private GameObject m_Send_Btn; // Send button, send email
    private GameObject m_Subject; // Email title

    private GameObject m_NoMailMsg; // 没有邮件消息提示

    /// <summary>
    /// 0 is the system tab, 1 the player tab and 2 the write tab; it drives both the background
    /// highlight in OnRefresh and the filter in showMailTitleListPanel.
    /// </summary>
    private int m_TabMenu_SelectIndex = 0; // 菜单选择标记

    /// <summary>
    /// Holds the clicked mail's MailIndex, not its position in MailInfos, and is resolved through
    /// getMailInfoFromIndex.
    /// </summary>
    private int m_selectMailIndex = 0; // 选中的邮件index

    /// <summary>
    /// Starts as REPLY, the enum's zero value, until OnOpen sets TITLE_LIST.
    /// </summary>
    private MailPanelShowMode currentMode;

    public override string OnGetModuleName()
    {
        return ViewModuleName.MailPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // Subscribing here is what lets OnHandleEvent receive event 603 and redraw the window.
        eventSystem.subscribeEvent(603, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case 603:
                Refresh();
                break;
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object targetObject = ResourcesManager.Load("UI/MailPanel", typeof(GameObject));

        GameObject targetGo = (GameObject)GameObject.Instantiate(targetObject);
        // Children are looked up by name, so a missing name in the prefab throws
        // KeyNotFoundException here.
        Dictionary<string, GameObject> viewGo = ViewTools.collectAllGameObjects(targetGo);

        m_Close_Mask = viewGo["PG_Close_Mask"];
        m_CloseBtn = viewGo["PG_CloseBtn"];

        m_SystemMsg_BackImg = viewGo["PG_SystemMsg_BackImg"];
        m_SystemMsg_Btn = viewGo["PG_SystemMsg_Btn"];

        m_PlayerMsg_BackImg = viewGo["PG_PlayerMsg_BackImg"];
        m_PlayerMsg_Btn = viewGo["PG_PlayerMsg_Btn"];

        m_WriteEmail_BackImg = viewGo["PG_WriteEmail_BackImg"];
        m_WriteEmail_Btn = viewGo["PG_WriteEmail_Btn"];

        m_MailListPanel = viewGo["PG_MailListPanel"];
        m_MailContentPanel = viewGo["PG_MailContentPanel"];
        m_NewMailPanel = viewGo["PG_NewMailPanel"];

        m_MailTitleListGroup = viewGo["PG_MailTitleListGroup"];

        m_FromName = viewGo["PG_FromName"];
        m_SendTime = viewGo["PG_SendTime"];
        m_MailContent_text = viewGo["PG_MailContent_text"];

        m_Reply_Btn = viewGo["PG_Reply_Btn"];
        m_Return_Btn = viewGo["PG_Return_Btn"];

        m_MailTargetId = viewGo["PG_MailTargetId"];
        m_Subject = viewGo["PG_Subject"];
        m_NewMailContent = viewGo["PG_NewMailContent"];

        m_Send_Btn = viewGo["PG_Send_Btn"];

        m_NoMailMsg = viewGo["PG_NoMailMsg"];

        // The mask and the close button both go to onButtonClose.
        ViewTools.subscribeButtonEvent(m_Close_Mask, onButtonClose, true);
        ViewTools.subscribeButtonEvent(m_CloseBtn, onButtonClose, true);

        ViewTools.subscribeButtonEvent(m_SystemMsg_Btn, onTabBtn1Click, true);
        ViewTools.subscribeButtonEvent(m_PlayerMsg_Btn, onTabBtn2Click, true);
        ViewTools.subscribeButtonEvent(m_WriteEmail_Btn, onTabBtn3Click, true);

        ViewTools.subscribeButtonEvent(m_Reply_Btn, onReplyBtnClick, true);
        ViewTools.subscribeButtonEvent(m_Return_Btn, onReturnBtnClick, true);

        ViewTools.subscribeButtonEvent(m_Send_Btn, onSendBtnClick, true);

        return targetGo;
    }

    public override void OnOpen()
    {
        // Every open starts on the system tab in list mode, whatever state the window was closed
        // in.
        m_TabMenu_SelectIndex = 0;
        currentMode = MailPanelShowMode.TITLE_LIST;
        Refresh();
    }

    public override void OnClose()
    {
        ClearAll();
    }

    // 显示邮件标题列表
    void showMailTitleListPanel()
    {
        ClearAll();

        m_MailListPanel.SetActive(true);

        List<MailInfo> mailList = GameUtil.getAccountDataModule().MailInfos;

        // The row prefab is loaded once and shared by every row built in the loop.
        UnityEngine.Object object1 = ResourcesManager.Load("UI/Component/MailTitleListPanel", typeof(GameObject));

        for (int i = 0; i < mailList.Count; i++)
        {
            MailInfo mInfo = mailList[i];
            // Tab 0 keeps only system mail and tab 1 only player mail; any other index, such as 2
            // after Return is pressed on the compose form, applies no filter and lists every mail.
            if (m_TabMenu_SelectIndex == 0)
            {
                if (mInfo.IsSystemMail == false)
                    continue;
            }
            else if (m_TabMenu_SelectIndex == 1)
            {
                if (mInfo.IsSystemMail == true)
                    continue;
            }
            MailTitleListPanel panel = new MailTitleListPanel();
            // Passing MailIndex makes onMailTitleClicked receive the mail's own index rather than
            // its list position.
            panel.Create(m_MailTitleListGroup, object1, mInfo.MailIndex, onMailTitleClicked, mInfo.Subject);
            // Unread mails are flagged as new on their row.
            panel.setIsNewMail((mInfo.HasRead == false) ? true : false);
            m_MailTitleList.Add(panel);
        }

        // The list is empty both when there is no mail at all and when the tab filter removes all
        // of it.
        if (m_MailTitleList.Count == 0)
        {
            showNoMailMsg();
        }
    }


    /// <summary>
    /// Linear search that returns the first mail whose MailIndex matches, or null if none matches.
    /// </summary>
    MailInfo getMailInfoFromIndex(int index)
    {
        List<MailInfo> mailList = GameUtil.getAccountDataModule().MailInfos;
        foreach (MailInfo mInfo in mailList)
        {
            if (mInfo.MailIndex == index)
            {
                return mInfo;
            }
        }

        return null;
    }

    void ShowMailContentPanel()
    {
        m_MailContentPanel.SetActive(true);

        // On null, the sender, time and text fields keep whatever they showed before.
        MailInfo mInfo = getMailInfoFromIndex(m_selectMailIndex);

        if (null != mInfo)
        {
            m_FromName.GetComponent<Text>().text = mInfo.SenderNickName;
            DateTime dt_sendTime = TimeUtil.StringToDateTime(mInfo.SendTime);
            // Formats the time as year, month and day, each followed by its Chinese unit
            // character, then a 24-hour hour:minute.
            m_SendTime.GetComponent<Text>().text = string.Format("{0:yyyy年MM月dd日HH:mm}", dt_sendTime);
            m_MailContent_text.GetComponent<Text>().text = mInfo.Context;
        }
    }

    void ShowNewMailPanel()
    {
        m_NewMailPanel.SetActive(true);
    }

    void showNoMailMsg()
    {
        // The message is looked up under a localization key, not fixed text.
        m_NoMailMsg.GetComponent<Text>().text = GameUtil.GetLocalString("DisNotHaveAnyMail");
        m_NoMailMsg.SetActive(true);
    }

    public override void OnRefresh()
    {
        ClearAll();

        // Indices other than 0, 1 and 2 leave the three backgrounds as they were.
        if (m_TabMenu_SelectIndex == 0)
        {
            m_SystemMsg_BackImg.SetActive(true);
            m_PlayerMsg_BackImg.SetActive(false);
            m_WriteEmail_BackImg.SetActive(false);
        }
        else if (m_TabMenu_SelectIndex == 1)
        {
            m_SystemMsg_BackImg.SetActive(false);
            m_PlayerMsg_BackImg.SetActive(true);
            m_WriteEmail_BackImg.SetActive(false);
        }
        else if (m_TabMenu_SelectIndex == 2)
        {
            m_SystemMsg_BackImg.SetActive(false);
            m_PlayerMsg_BackImg.SetActive(false);
            m_WriteEmail_BackImg.SetActive(true);
        }

        // Every panel is hidden first, so only the panel chosen by the switch below ends up
        // visible.
        m_MailListPanel.SetActive(false);
        m_MailContentPanel.SetActive(false);
        m_NoMailMsg.SetActive(false);
        m_NewMailPanel.SetActive(false);

        switch (currentMode)
        {
            case MailPanelShowMode.TITLE_LIST:
                showMailTitleListPanel();
                break;
            case MailPanelShowMode.CONTENT:
                ShowMailContentPanel();
                break;
            case MailPanelShowMode.REPLY:
                break;
            case MailPanelShowMode.NEWMAIL:
                ShowNewMailPanel();
                break;
        }
    }

    public void onMailTitleClicked(int index, System.Object data)
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // The index is stored before Refresh so that ShowMailContentPanel can read it; ReadMail
        // runs after the content is drawn.
        m_selectMailIndex = index;
        currentMode = MailPanelShowMode.CONTENT;
        Refresh();

        GameUtil.getAccountDataModule().ReadMail(index);
    }

    public void onTabBtn1Click()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        currentMode = MailPanelShowMode.TITLE_LIST;

        m_TabMenu_SelectIndex = 0;
        Refresh();
    }

    public void onTabBtn2Click()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        currentMode = MailPanelShowMode.TITLE_LIST;

        m_TabMenu_SelectIndex = 1;
        Refresh();
    }

    public void onTabBtn3Click()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // The third tab opens the compose form, not a list.
        currentMode = MailPanelShowMode.NEWMAIL;

        m_TabMenu_SelectIndex = 2;
        Refresh();
    }

    public override void ClearAll()
    {
        // Each row is destroyed before the list is emptied; OnClose relies on this to tear down
        // the rows.
        foreach (MailTitleListPanel mPanel in m_MailTitleList)
        {
            mPanel.Destory();
        }
        m_MailTitleList.Clear();
    }

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();
    }

    public void onReplyBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        MailInfo mInfo = getMailInfoFromIndex(m_selectMailIndex);
        // Copies the selected mail's sender id into the recipient field and switches to compose on
        // tab 2; subject and body keep their current text.
        m_MailTargetId.GetComponent<InputField>().text = mInfo.SenderUserId.ToString();
        currentMode = MailPanelShowMode.NEWMAIL;

        m_TabMenu_SelectIndex = 2;
        Refresh();
    }

    public void onReturnBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // Returns to the list and keeps the current tab, so the filter that applies depends on
        // m_TabMenu_SelectIndex.
        currentMode = MailPanelShowMode.TITLE_LIST;
        Refresh();
    }

    public void onSendBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // The checks run in a fixed order (recipient empty, recipient format, subject, body), and
        // the first failure shows a prompt and stops.
        if (m_MailTargetId.GetComponent<InputField>().text.Length == 0)
        {
            GameUtil.showPromptForSystemMessage("收件人不能为空");
            return;
        }

        // The recipient must match the Number rule within the UserId length limit before it is
        // parsed as a long.
        if (false == InputStringValidation.Validate(InputStringRegexName.Number, m_MailTargetId.GetComponent<InputField>().text, InputStringLimitLen.UserId))
        {
            GameUtil.showPromptForSystemMessage("收件人输入格式不正确");
            return;
        }

        if (m_Subject.GetComponent<InputField>().text.Length == 0)
        {
            GameUtil.showPromptForSystemMessage("主题不能为空！");
            return;
        }

        if (m_NewMailContent.GetComponent<InputField>().text.Length == 0)
        {
            GameUtil.showPromptForSystemMessage("邮件内容不能为空");
            return;
        }

        // Runs only after the format check above has passed.
        long targetUserId = long.Parse(m_MailTargetId.GetComponent<InputField>().text);
        string mailSubject = m_Subject.GetComponent<InputField>().text;
        string mailContent = m_NewMailContent.GetComponent<InputField>().text;
        GameUtil.getAccountDataModule().SendMail(targetUserId, mailSubject, mailContent);
        // The success prompt is shown right after SendMail is called, and the input fields are not
        // cleared.
        GameUtil.showPromptForSystemMessage("邮件发送成功！");
    }
}
