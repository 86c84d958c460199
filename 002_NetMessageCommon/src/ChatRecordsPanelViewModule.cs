/*
 * Shows the chat records of one chat group in a scroll list and sends typed messages to that
 * group. Its extra buttons add members, quit the group or open a gift money panel for it.
 * GroupIndex selects the group; while it is -1, Update looks up the one-to-one group with
 * OtherUserId and, once it is found, requests the latest 10 records. Records come back through the
 * ReturnChatRecord event, and OnRefresh then sizes the list from the chat data module. It either
 * jumps to the newest record or, when the reply answers a paging request, only restores the scroll
 * bounce. m_getChatRecordNow and the saved elasticity are shared by the paging callback, OnRefresh
 * and the timers started with Invoke.
 */
using UnityEngine;
using UnityEngine.UI; 
using System;
using System.Collections;
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using ViewModules.ViewCommon;

public class ChatRecordsPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot;
    protected GameObject m_scrollRecordListObject;
    protected ScrollList m_scrollRecordList;
    protected GameObject m_listContentObject;
    protected GameObject m_GroupName;
    protected Button m_buttonSend;
    protected Text m_textObj;
    /// <summary>
    /// -1 means no group is selected: OnRefresh and OnRefreshTitle return early, and Update keeps
    /// trying to resolve a group from OtherUserId.
    /// </summary>
    private int m_groupIndex = -1;
    /// <summary>
    /// The other user of a one-to-one chat; -1 means none is set, which keeps Update from
    /// searching.
    /// </summary>
    private long m_otherUserId = -1;
    private InputField m_inputField;
    /// <summary>
    /// Elasticity saved by StopElasticity and written back by ResumeElasticity.
    /// </summary>
    private float m_oldElasticity;
    /// <summary>
    /// Set by a paging request in OnTheEndOfListFunc and cleared by ReturnChatRecord, the
    /// one-second DelayForResetCanGetChatRecord timer or OnOpen. While it is set, further paging
    /// requests are ignored and OnRefresh does not jump to the end.
    /// </summary>
    private bool m_getChatRecordNow;
    public ChatRecordsPanelViewModule()
	{
	}

    public int GroupIndex
    {
        get
        {
            return m_groupIndex;
        }
        set
        {
            m_groupIndex = value;
        }
    }

    public long OtherUserId
    {
        get
        {
            return m_otherUserId;
        }
        set
        {
            m_otherUserId = value;
        }
    }

    /// <summary>
    /// Runs every frame but only works while the group is unknown and a partner is set. The lookup
    /// uses the pair [own UserId, OtherUserId]; once a group is found, its index is stored and the
    /// latest 10 records (start index -1) are requested.
    /// </summary>
    private void Update()
    {
        if (GroupIndex == -1 && OtherUserId != -1)
        {
            List<long> oneByOneUserIds = new List<long>()
            {
                GameUtil.getAccountDataModule().UserId ,
                OtherUserId
            };
            ChatGroupInfo info = GameUtil.getChatDataModule().GetChatGroupByUserIds(oneByOneUserIds);
            if (info != null)
            {
                GroupIndex = info.GroupIndex;
                GameUtil.getChatDataModule().SendGetChatRecord(GroupIndex, -1, 10);
                Refresh();
            }
        }
    }

    public void onOpen()
    {
        Refresh();
    }

    /// <summary>
    /// Clears only two references and cancels only the pending send button re-enable; the OnClose
    /// override clears the rest.
    /// </summary>
    public void onClose()
    {
        m_panelRoot = null;
        m_textObj = null;
        CancelInvoke("ResumeSendButtonEnable");
    }

	public override GameObject OnCreate()
	{
        // Every name looked up below must exist under the prefab, because the dictionary indexer
        // throws on a missing key.
        m_panelRoot = Instantiate(ResourcesManager.Load("UI/ChatRecordsPanel", typeof(GameObject), true)) as GameObject;
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        m_scrollRecordListObject = allGameObjects["PG_RecordList"];
        m_scrollRecordList = m_scrollRecordListObject.GetComponent<ScrollList>();
        // The scroll list asks for new row objects, fills rows by index and reports reaching an
        // end through these three callbacks.
        m_scrollRecordList.OnCreateListItem = new ScrollList.CreateListItemFunc(OnCreateListItem);
        m_scrollRecordList.OnRefreshListItem = new ScrollList.RefreshListItemFunc(OnRefreshListItem);
        m_scrollRecordList.OnTheEndOfListFunc = new ScrollList.TheEndOfListFunc(OnTheEndOfListFunc);
        m_listContentObject = allGameObjects["PG_ListContent"];

        m_inputField = allGameObjects["PG_InputField"].GetComponent<InputField>();
        m_inputField.characterLimit = GameLogic.InputStringLimitLen.ChatRecordText;

        m_buttonSend = allGameObjects["PG_SendButton"].GetComponent<Button>();

        m_GroupName = allGameObjects["PG_GroupName"];
        ViewTools.subscribeButtonEvent(allGameObjects["PG_CloseButton"], OnButtonClose);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_SendButton"], OnButtonSend);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_AddMemberButton"], OnButtonAddMember);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_QuitMemberButton"], OnButtonQuitMember);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_AdditionButton"], OnButtonAddition);

		return m_panelRoot;
	}
	public override void OnOpen()
	{
        // The group list panel is hidden while this panel is open; OnClose shows it again.
        Singleton<ViewModuleManager>.getSingleton().setVisible(ViewModuleName.ChatGroupsPanelViewModule, false);
        if (!GameUtil.getChatDataModule().HasInitChatGroupInfo)
        {
            GameUtil.getChatDataModule().InitChatGroupInfo();
        }
        // With a known group the newest 10 records are requested now; with GroupIndex -1, Update
        // makes the same request once the group is resolved.
        if (GroupIndex != -1)
        {
            GameUtil.getChatDataModule().SendGetChatRecord(GroupIndex, -1, 10);
        }
        // Cleared here so that a paging request left pending from an earlier opening does not
        // block paging.
        m_getChatRecordNow = false;
	}
	public override void OnClose()
	{
        m_buttonSend = null;
        m_scrollRecordListObject = null;
        m_scrollRecordList = null;
        m_panelRoot = null;
        m_inputField = null;
        // Called without a name, this cancels every pending Invoke on this component, including
        // the elasticity restore, the send button re-enable and the paging flag reset.
        CancelInvoke();
        Singleton<ViewModuleManager>.getSingleton().setVisible(ViewModuleName.ChatGroupsPanelViewModule, true);
	}
	public override string OnGetModuleName()
	{
		return ViewModuleName.ChatRecordsPanelViewModule;
	}
	public override void OnSubscribeEvents(EventSystem eventSystem)
	{
		eventSystem.subscribeEvent(EventId.ReturnChatRecord, this);
        eventSystem.subscribeEvent(EventId.RefreshChatGroupList, this);
        eventSystem.subscribeEvent(EventId.SelectedFriendList, this);
	}
    public override void OnHandleEvent(EventObject eventObject)
	{

		switch (eventObject.m_eventId)
		{
            // The flag is cleared after Refresh, so a refresh that runs during this call can still
            // tell that the reply answers a paging request.
            case EventId.ReturnChatRecord:
                Refresh();
                m_getChatRecordNow = false;
                break;
            case EventId.RefreshChatGroupList:
                // The title is redrawn only while this panel is shown.
                if (Singleton<ViewModuleManager>.getSingleton().isVisible(ViewModuleName.ChatRecordsPanelViewModule))
                {
                    OnRefreshTitle();
                }
                break;
            // The event data is the ID of the chosen user. A private group is not extended;
            // instead a new custom group is requested, so members [A, B] plus chosen C give a
            // custom group [A, B, C]. A custom group gets C added unless C is already a member,
            // and any other group type only shows a prompt.
            case EventId.SelectedFriendList:
                {
                    long wantToAddUserId = (long)eventObject.m_eventData;
                    ChatDataModule chatModule = GameUtil.getChatDataModule();
                    ChatGroupInfo chatGroup = chatModule.GetChatGroup(GroupIndex);
                    if (chatGroup.ChatGroupType == ChatGroupType.PrivateChatGroup)
                    {
                        List<long> wantToCreateGroupUserIds = new List<long>();
                        foreach (long userId in chatGroup.UserIdList)
                        {
                            wantToCreateGroupUserIds.Add(userId);
                        }
                        wantToCreateGroupUserIds.Add(wantToAddUserId);
                        chatModule.SendNewChatGroup(ChatGroupType.CustomChatGroup, wantToCreateGroupUserIds);
                    }
                    else if(chatGroup.ChatGroupType == ChatGroupType.CustomChatGroup)
                    {
                        //判断是不是已经在聊天组，如果已经在聊天组提示玩家不能重复添加
                        if (chatGroup.UserIdList.FindIndex(p => p == wantToAddUserId) != -1)
                        {
                            GameUtil.showPromptForSystemMessage(
                                GameLogic.GameLocalString.getStringWithoutFormat("NewChatGroupFailed_HasSameMember"));
                        }
                        else
                        {
                            chatModule.SendJoinChatGroup(GroupIndex, wantToAddUserId);
                        }
                    }
                    else//世界频道不允许再添加用户，因为服务器会出现意想不到的问题
                    {
                        GameUtil.showPromptForSystemMessage(
                            GameLogic.GameLocalString.getStringWithoutFormat("JoinChatGroupForWorldIsDisabled"));
                    }
                }
                break;
		}
	}
    public override void OnRefresh()
    {
        if (GroupIndex == -1)
        {
            return;
        }
        OnRefreshTitle();
        //刷新以后恢复回弹效果,回到中间就是底部
        if (GameUtil.getChatDataModule().GroupChatRecordInfos.Count > 0
            && GameUtil.getChatDataModule().GroupChatRecordInfos.ContainsKey(GroupIndex))
        {
            m_scrollRecordList.ItemCount = GameUtil.getChatDataModule().GroupChatRecordInfos[GroupIndex].Count;
            // A reply to a pending paging request does not scroll: it restores the bounce at once
            // and cancels the one-second flag reset, leaving ReturnChatRecord to clear the flag.
            // Any other reply redraws every row, turns the bounce off and scrolls to the newest
            // record one frame later.
            if (m_getChatRecordNow)
            {
                ResumeElasticity();
                CancelInvoke("DelayForResetCanGetChatRecord");
            }
            else
            {
                m_scrollRecordList.forceRefreshAll();
                StopElasticity();
                StartCoroutine("delayOneFrame");
            }
        }
    }
    public void OnRefreshTitle()
    {
        if (GroupIndex == -1)
        {
            return;
        }
        ChatGroupInfo chatGroup = GameUtil.getChatDataModule().GetChatGroup(GroupIndex);
        if (chatGroup != null)
        {
            ChatDataModule chatModule = GameUtil.getChatDataModule();
            // The group name is wrapped in 【】 and then passed to StringUtil.CutOff with
            // CHAT_GROUP_NAME_ON_RECORD_PANEL_LEN_LIMIT and a "..." suffix.
            string text = "【" + GameUtil.getChatDataModule().getGroupNameShowText(chatGroup) + "】";
            string cutTxt = StringUtil.CutOff(text, chatModule.CHAT_GROUP_NAME_ON_RECORD_PANEL_LEN_LIMIT, "...");
            m_GroupName.GetComponent<Text>().text = cutTxt;
        }
    }
    /// <summary>
    /// Started by name from OnRefresh right after forceRefreshAll.
    /// </summary>
    public IEnumerator delayOneFrame()
    {
        yield return null;//必须得等一帧再获取，不然mContent的大小还未确定下来
        m_scrollRecordList.SetScrollContentToEnd();
    }
    public override void ClearAll()
	{

	}

	public void OnButtonClose()
	{
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();
	}

    /// <summary>
    /// The input text is sent as it stands and the field is cleared. The send button then stays
    /// disabled for 5 seconds, after which ResumeSendButtonEnable enables it only if the account is
    /// not chat forbidden.
    /// </summary>
    public void OnButtonSend()
    {
        GameUtil.PlaySound("UI/A14_shezhi1");
        String textContent = m_inputField.text;
        GameUtil.getChatDataModule().SendChat(textContent, GroupIndex, 0, 0);
        StopElasticity();
        m_inputField.text = string.Empty;
        GameUtil.setButtonEnable(m_buttonSend, false);
        Invoke("ResumeSendButtonEnable", 5);//5秒恢复
    }

    private void StopElasticity()
    {
        // The current elasticity is saved so ResumeElasticity can restore it; while it is already
        // stopped the earlier saved value is kept.
        if (m_scrollRecordList.ScrollRect.elasticity != 0)
        {
            m_oldElasticity = m_scrollRecordList.ScrollRect.elasticity;
        }
        m_scrollRecordList.ScrollRect.elasticity = 0;
        m_scrollRecordList.ScrollRect.inertia = false;
        // Every call schedules its own restore one second later, so the bounce returns even if no
        // record reply arrives.
        Invoke("ResumeElasticity", 1);
    }

    private void ResumeElasticity()
    {
        m_scrollRecordList.ScrollRect.elasticity = m_oldElasticity;
        m_scrollRecordList.ScrollRect.inertia = true;
    }

    private void ResumeSendButtonEnable()
    {
        OnRefreshSendButton();
    }

    /// <summary>
    /// The button ends up enabled exactly when ChatForbidden is false.
    /// </summary>
    private void OnRefreshSendButton()
    {
        GameUtil.setButtonEnable(m_buttonSend, !GameUtil.getAccountDataModule().ChatForbidden);
    }

    #region onScroll
    /// <summary>
    /// Each row gets one ChatRecordItemPanel, kept as the row's user data and reused whenever the
    /// list fills that row again.
    /// </summary>
    protected void OnCreateListItem(GameObject rootGameObject, out object userData)
    {
        ChatRecordItemPanel recordPanel = new ChatRecordItemPanel();
        recordPanel.CreateWithInstantiated(m_listContentObject, rootGameObject, 0, OnRecordItemClicked, null);
        userData = recordPanel;
    }

    /// <summary>
    /// Row index n shows record n of this group's list, so row 0 is the record whose RecordIndex
    /// starts the next paging request.
    /// </summary>
    protected void OnRefreshListItem(ScrollList.ListItem listItem)
    {
        ChatRecordItemPanel recordPanel = listItem.UserData as ChatRecordItemPanel;
        recordPanel.Index = listItem.Index;
        recordPanel.SetData(GameUtil.getChatDataModule().GroupChatRecordInfos[GroupIndex][listItem.Index]);
    }

    public void OnRecordItemClicked(int index, object data)
    {
    }

    /// <summary>
    /// Paging is triggered only by the end reported with isTopOrBottom true, and not while a
    /// request is pending. The request starts at the RecordIndex of the first stored record, or at
    /// -1 when none are stored, and asks for as many records as the list can show. For example, a
    /// first RecordIndex of 120 and a MaxItemCount of 8 give SendGetChatRecord(GroupIndex, 120, 8).
    /// </summary>
    public void OnTheEndOfListFunc(bool isTopOrBottom, int overCount)
    {
        if (!isTopOrBottom)
        {
            return;
        }
        if (m_getChatRecordNow)
        {
            return;
        }
        else
        {
            int needStartRecordIndex;

            var chatRecords = GameUtil.getChatDataModule().GroupChatRecordInfos;

            if (!chatRecords.ContainsKey(GroupIndex) || chatRecords[GroupIndex].Count == 0)
                needStartRecordIndex = -1;
            else
                needStartRecordIndex = chatRecords[GroupIndex][0].RecordIndex;

            GameUtil.getChatDataModule().SendGetChatRecord(GroupIndex, needStartRecordIndex, GetMaxCountDisplayItemInOnScreen());

            m_getChatRecordNow = true;
            StopElasticity();
            // If no reply comes, the flag clears itself after one second so paging does not stay
            // blocked.
            Invoke("DelayForResetCanGetChatRecord", 1f);            
        }
    }

    private void DelayForResetCanGetChatRecord()
    {
        m_getChatRecordNow = false;
    }

    private int GetMaxCountDisplayItemInOnScreen()
    {
        return m_scrollRecordList.MaxItemCount;
    }
    #endregion


    #region 功能扩展
    /// <summary>
    /// 创建群聊
    /// </summary>
    public void OnButtonAddMember()
    {
        // SetSelectModel is called before the relationship panel opens; this panel handles the
        // SelectedFriendList event in OnHandleEvent.
        Singleton<ViewModuleManager>.getSingleton()
            .getViewModule<RelationShipPanelViewModule>(ViewModuleName.RelationShipPanelViewModule)
            .SetSelectModel();
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.RelationShipPanelViewModule);
    }
    /// <summary>
    /// 退群
    /// </summary>
    public void OnButtonQuitMember()
    {
        // Groups of either world type can never be left. A private group of exactly two members
        // cannot be left while the other member has an enabled entry in the account's
        // RelationInfos. Any other group is left after this panel closes.
        ChatDataModule chatModule = GameUtil.getChatDataModule();
        ChatGroupInfo chatGroup = chatModule.GetChatGroup(GroupIndex);
        if (chatGroup.ChatGroupType == ChatGroupType.WorldChatGroup ||
                chatGroup.ChatGroupType == ChatGroupType.WorldGroupTypeForTime)
        {
            GameUtil.showPromptForSystemMessage(
                GameLogic.GameLocalString.getStringWithoutFormat("QuitChatGroupForWorldIsDisabled"));
            return;
        }
        else if (chatGroup.ChatGroupType == ChatGroupType.PrivateChatGroup)//分组是一对一的话，并且双方都还之间是好友关系，则无法退出
        {
            if (chatGroup.UserIdList.Count == 2)
            {
                long selfUserId = GameUtil.getAccountDataModule().UserId;
                // The other member is the first ID in the list that differs from the own UserId.
                long otherUserId = chatGroup.UserIdList.Find(p=>p != selfUserId);
                if (GameUtil.getAccountDataModule().RelationInfos.FindIndex(p => p.RelationUserId == otherUserId &&
                    p.Enable) != -1)
                {
                    GameUtil.showPromptForSystemMessage(
                        GameLogic.GameLocalString.getStringWithoutFormat("QuitChatGroupForOneByOneWhenFriendsDisabled"));
                    return;
                }
            }
        }
        
        CloseThisViewModule();//退群必须关闭该面板，要不然服务器发了信息回来仍然会删除对应的分组信息，异常退出
        chatModule.SendQuitChatGroup(GroupIndex, GameUtil.getAccountDataModule().UserId);
    }

    public void OnButtonAddition()
    {
        // The gift money panel is given this group's index before it opens.
        Singleton<ViewModuleManager>.getSingleton()
            .getViewModule<GiftMoneyInputPanelViewModule>(ViewModuleName.GiftMoneyInputPanelViewModule)
            .SetChatGroupIndex(GroupIndex);
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GiftMoneyInputPanelViewModule);
    }
    #endregion
}
