/*
 * Shows a small pop-up with the latest chat message. On LC_ON_CHAT_RECORD_UPDATE, while tips are
 * enabled, it keeps the update's last record and opens and refreshes itself unless the records
 * panel is already open on that record's group. LC_TOGGLE_TIPS_EVENT sets the enabled flag and
 * closes the pop-up when tips turn off. OnRefresh chooses the text, shortens it with
 * StringUtil.CutOff and fills either the self row or the other row. Update hides the module while
 * a game is in Play status and shows it again afterwards, and Reply opens the records panel on the
 * stored group.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using NetMessageCommon;
using GameLogic;
using ViewModules.ViewCommon;

public class ChatRecordTipsPanelViewModule : ViewModule
{
    /// <summary>
    /// Tips start enabled and only LC_TOGGLE_TIPS_EVENT changes this flag;
    /// ChatGroupsPanelViewModule reads it through OnOff to pick which button to show.
    /// </summary>
    private bool m_OnOff = true;
    public bool OnOff
    {
        get { return m_OnOff; }
    }
    public int m_groupIndex;
    public int GroupIndex
    {
        get { return m_groupIndex; }
        set { m_groupIndex = value; }
    }
    /// <summary>
    /// Last record received. It stays null until the first update, and OnRefresh shows nothing
    /// while it is null; OnButtonReply reads its ChatGroupIndex.
    /// </summary>
    private ChatRecordInfo m_info;

    /// <summary>
    /// Length limit passed to StringUtil.CutOff in OnRefresh, together with a "..." suffix.
    /// </summary>
    public readonly int CHAT_TIPS_RECORD_LEN_LIMIT = 18;
    protected GameObject m_panelRoot;
    protected GameObject m_objButtonHide;
    protected GameObject m_objButtonShow;
    protected Button m_buttonHide;
    protected Button m_buttonShow;
    protected GameObject m_ChatRecordItemPanelAnchor;
    private GameObject m_objOtherMessage;
    private GameObject m_objOtherNickName;
    private GameObject m_objSelfMessage;
    private GameObject m_objSelfNickName;

	public ChatRecordTipsPanelViewModule()
		: base() 
	{
	}

    //////////////////////////////////////////////////////////////////////////////////
    public void onOpen()
	{
	}

    //////////////////////////////////////////////////////////////////////////////////
    public void onClose()
	{
        m_panelRoot = null;
	}

    //////////////////////////////////////////////////////////////////////////////////
    public override GameObject OnCreate()
	{
        m_panelRoot = UnityEngine.Object.Instantiate(
                ResourcesManager.Load("UI/ChatRecordTipsPanel", typeof(GameObject), true)
        ) as GameObject;
        var panelGoDict = ViewTools.collectAllGameObjects(m_panelRoot);

        m_objButtonHide = panelGoDict["PG_HideButton"];
        m_objButtonShow = panelGoDict["PG_ShowButton"];
        m_buttonHide = m_objButtonHide.GetComponent<Button>();
        m_buttonShow = m_objButtonShow.GetComponent<Button>();

        m_ChatRecordItemPanelAnchor = panelGoDict["PG_ChatRecordItemPanelAnchor"];
        m_objOtherMessage = panelGoDict["PG_OtherMessageText"];
        m_objOtherNickName = panelGoDict["PG_OhterNickNameText"];
        m_objSelfMessage = panelGoDict["PG_SelfMessageText"];
        m_objSelfNickName = panelGoDict["PG_SelfNickNameText"];

        // 绑定按键事件
        ViewTools.subscribeButtonEvent(panelGoDict["PG_HideButton"], OnButtonHide);
        ViewTools.subscribeButtonEvent(panelGoDict["PG_ShowButton"], OnButtonShow);
        ViewTools.subscribeButtonEvent(panelGoDict["PG_ReplyButton"], OnButtonReply);

        return m_panelRoot;
    }

    public override void OnOpen()
    {
        // Opening replays the show animation and swaps the buttons.
        OnButtonShow();
    }

    public override void OnClose()
    {
        m_buttonHide = null;
        m_buttonShow = null;
        m_objButtonHide = null;
        m_objButtonShow = null;

        m_panelRoot = null;

        CancelInvoke();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
	public override String OnGetModuleName()
    {
        return ViewModuleName.ChatRecordTipsPanelViewModule;
	}

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.LC_ON_CHAT_RECORD_UPDATE , this);
        eventSystem.subscribeEvent(EventId.LC_TOGGLE_TIPS_EVENT, this);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public override void OnHandleEvent(EventObject eventObject)
    {
       
        switch (eventObject.m_eventId)
        {
            case EventId.LC_ON_CHAT_RECORD_UPDATE:
                {
                    // With tips off the update is ignored entirely, so m_info keeps the earlier
                    // record.
                    if (!m_OnOff)
                    {
                        break;
                    }

                    GCUpdateChatRecord response = eventObject.m_eventData as GCUpdateChatRecord;

                    // An update with no records leaves the current tip unchanged.
                    if(response.chatRecordInfos.Count == 0)
                    {
                        break;
                    }

                    // Only the last record of an update is shown.
                    m_info = response.chatRecordInfos[response.chatRecordInfos.Count-1];
                    // No pop-up appears while the user is already viewing the same group in the
                    // records panel. A message for another group, or one arriving with that panel
                    // closed, opens and refreshes the tip.
                    if(!Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.ChatRecordsPanelViewModule)
                    || m_info.ChatGroupIndex !=  Singleton<ViewModuleManager>.getSingleton().getViewModule<ChatRecordsPanelViewModule>(ViewModuleName.ChatRecordsPanelViewModule).GroupIndex) {
                        OpenThisViewModule();
                        Refresh();
                    }
                }
                break;
            case EventId.LC_TOGGLE_TIPS_EVENT:
                {
                    // Turning tips on does not open the pop-up; it appears with the next record
                    // update.
                    m_OnOff = (bool)eventObject.m_eventData;
                    if (!m_OnOff)
                    {
                        CloseThisViewModule();
                    }
                }
                break;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public override void OnRefresh()
    {
        if(m_info != null) {
            ChatRecordInfo info = m_info;
            string messageText;
            // A gift message with diamonds and at least one opener is replaced by a localized
            // line: one text when someone else sent it and another when the current user did. Any
            // other record shows its own message text.
            if(info.GiftTotalDiamond > 0 && info.OpenedGiftUserIdList.Count > 0 && info.SendUserId != GameUtil.getAccountDataModule().UserId){
                messageText = GameLocalString.getStringWithoutFormat("SomeOneGetGiftFromChatRecord");
            }else if(info.GiftTotalDiamond > 0 && info.OpenedGiftUserIdList.Count > 0 && info.SendUserId == GameUtil.getAccountDataModule().UserId){
                messageText = GameLocalString.getStringWithoutFormat("SomeOtherOneGetGiftFromYourChatRecord");
            }else{
                messageText = info.MessageText;
            }
            string textToShow = StringUtil.CutOff(messageText, CHAT_TIPS_RECORD_LEN_LIMIT, "...");

            // Own messages fill the self row and all others fill the other row, and only the pair
            // that was filled stays active.
            bool isSend = info.SendUserId == GameUtil.getAccountDataModule().UserId;
            if (isSend)
            {
                m_objSelfMessage.GetComponent<Text>().text = textToShow;
                m_objSelfNickName.GetComponent<Text>().text = info.SenderNickName;
            }
            else 
            {
                m_objOtherMessage.GetComponent<Text>().text = textToShow;
                m_objOtherNickName.GetComponent<Text>().text = info.SenderNickName;
            }

            m_objOtherMessage.SetActive(!isSend);
            m_objOtherNickName.SetActive(!isSend);
            m_objSelfMessage.SetActive(isSend);
            m_objSelfNickName.SetActive(isSend);
        }


        
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public override void ClearAll() { }

    //////////////////////////////////////////////////////////////////////////////////
    public void OnButtonHide()
    {
        // Hides at once, with no delayed cleanup.
        m_objButtonShow.SetActive(true);
        m_objButtonHide.SetActive(false);
        m_panelRoot.GetComponent<Animator>().SetTrigger("Hide");
    }

    //////////////////////////////////////////////////////////////////////////////////
    public void OnButtonShow()
    {
        // Uses Unity's null check on the root, so calls made after OnClose has cleared it, or
        // after the object is destroyed, do nothing.
        if (m_panelRoot)
        {
            m_objButtonShow.SetActive(false);
            m_objButtonHide.SetActive(true);
            m_panelRoot.GetComponent<Animator>().SetTrigger("Show");
        }
    }

    public void OnButtonReply()
    {
        // The pop-up closes before the records panel opens on the stored group.
        CloseThisViewModule();
        Singleton<ViewModuleManager>.getSingleton().getViewModule<ChatRecordsPanelViewModule>(ViewModuleName.ChatRecordsPanelViewModule).GroupIndex = m_info.ChatGroupIndex;
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ChatRecordsPanelViewModule);
    }

    private void Update()
    {
        // While a game is in Play status the tip is hidden; otherwise it is made visible and its
        // show animation replayed. The isVisible checks make each change happen only when the
        // state switches, not every frame.
        if (GameUtil.getGameDataModule().Game != null && 
            GameUtil.getGameDataModule().Game.Status == GameLogic.Game.GameStatus.Play)
        {
            if (Singleton<ViewModuleManager>.getSingleton().isVisible(OnGetModuleName()))
            {
                Singleton<ViewModuleManager>.getSingleton().setVisible(OnGetModuleName(), false);
            }
        }
        else
        {
            if (!Singleton<ViewModuleManager>.getSingleton().isVisible(OnGetModuleName()))
            {
                Singleton<ViewModuleManager>.getSingleton().setVisible(OnGetModuleName(), true);
                OnButtonShow();
            }
        }
    }

};
