using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NetMessageCommon;
using GameLogic;

/// <summary>
/// Another player's card, opened by Notify_GameInfo with that player's user id (a nickname clicked in a chat
/// record, or a friend clicked in the relationship list): nickname and id, ask to be friends or delete the
/// friend, and the one-to-one chat with that player.
/// </summary>
public class OtherAccountInfoViewModule : ViewModule
{
    public override GameObject OnCreate()
    {
        // Every PG_ name looked up below must exist in the prefab. A missing one makes the
        // dictionary indexer throw KeyNotFoundException.
        m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/OtherAccountInfoPanel", typeof(GameObject), true)) as GameObject;

        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        m_textNickName = allGameObjects["PG_NickName"].GetComponent<Text>();
        m_textUserId = allGameObjects["PG_UserId"].GetComponent<Text>();
        m_objAddFriendButton = allGameObjects["PG_AddFriendButton"];
        m_objDelFriendButton = allGameObjects["PG_DelFriendButton"];

        ViewTools.subscribeButtonEvent(allGameObjects["PG_CloseButton"], OnButtonClose);
        ViewTools.subscribeButtonEvent(m_objAddFriendButton, OnButtonAddFriend);
        ViewTools.subscribeButtonEvent(m_objDelFriendButton, OnButtonDelFriend);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ChatButton"], OnButtonChat);

        return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    /// <summary>
    /// Only the view references are dropped. m_userId is kept until the next Notify_GameInfo
    /// overwrites it.
    /// </summary>
    public override void OnClose()
    {
        m_panelRoot = null;
        m_textNickName = null;
        m_textUserId = null;
        m_objAddFriendButton = null;
        m_objDelFriendButton = null;
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.OtherAccountInfoViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // GCAccountInfos fills in the nickname once a requested info arrives. Notify_RelationList
        // swaps the add and delete buttons after a friend change.
        eventSystem.subscribeEvent(GameLogic.UIEvent.ViewEvent.Notify_GameInfo, this);
        eventSystem.subscribeEvent(EventId.GCAccountInfos, this);
        eventSystem.subscribeEvent(GameLogic.UIEvent.ViewEvent.Notify_RelationList, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case GameLogic.UIEvent.ViewEvent.Notify_GameInfo:
                {
                    // The event data must be a boxed long. A boxed int throws InvalidCastException
                    // on this unbox.
                    m_userId = (long)eventObject.m_eventData;
                    // The nickname shows once the player's public info is known.
                    if (GameUtil.getAccountDataModule().GetAccountInfoForPublish(m_userId) == null)
                    {
                        GameUtil.getAccountDataModule().SendRequestAccountInfos(new List<long>() { m_userId });
                    }
                    // The panel opens with an empty nickname when the info is unknown. The
                    // GCAccountInfos reply triggers a second Refresh.
                    OpenThisViewModule();
                    Refresh();
                    break;
                }
            case EventId.GCAccountInfos:
            case GameLogic.UIEvent.ViewEvent.Notify_RelationList:
                Refresh();
                break;
        }
    }

    public override void OnRefresh()
    {
        // A null info leaves the nickname blank, not stale, until the account reply arrives.
        AccountInfoForPublish info = GameUtil.getAccountDataModule().GetAccountInfoForPublish(m_userId);
        m_textNickName.text = info != null ? info.nickName : string.Empty;
        m_textUserId.text = m_userId.ToString();
        // Exactly one of the two buttons is shown, depending on the current friend state.
        bool isFriend = GameUtil.getAccountDataModule().IsFriend(m_userId);
        m_objAddFriendButton.SetActive(!isFriend);
        m_objDelFriendButton.SetActive(isFriend);
    }

    public override void ClearAll()
    {
    }

    public void OnButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();
    }

    public void OnButtonAddFriend()
    {
        GameUtil.PlaySound("UI/A14_shezhi1");
        // The panel closes without waiting for the answer. The new state shows on the next open.
        GameUtil.getAccountDataModule().SendAddRelationInfoRequest(m_userId);
        CloseThisViewModule();
    }

    public void OnButtonDelFriend()
    {
        GameUtil.PlaySound("UI/A14_shezhi1");
        GameUtil.getAccountDataModule().SendDelRelationInfoRequest(m_userId);
        CloseThisViewModule();
    }

    /// <summary>
    /// The records panel opens on the one-to-one group of the two players, asked for first if there is none;
    /// its Update binds to the group once the group is there.
    /// </summary>
    public void OnButtonChat()
    {
        GameUtil.PlaySound("UI/A14_shezhi1");
        // This panel closes before the records panel opens. m_userId is still set, so it is read
        // below.
        CloseThisViewModule();
        List<long> oneByOneUserIds = new List<long>()
        {
            GameUtil.getAccountDataModule().UserId,
            m_userId
        };
        if (GameUtil.getChatDataModule().GetChatGroupByUserIds(oneByOneUserIds) == null)
        {
            GameUtil.getChatDataModule().SendNewChatGroup(ChatGroupType.PrivateChatGroup, oneByOneUserIds);
        }
        // Closing first makes the open below start over with the GroupIndex and OtherUserId set
        // here, even if the records panel was showing.
        Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.ChatRecordsPanelViewModule);
        ChatRecordsPanelViewModule chatRecordsPanel = Singleton<ViewModuleManager>.getSingleton().getViewModule<ChatRecordsPanelViewModule>(ViewModuleName.ChatRecordsPanelViewModule);
        // -1 means no group chosen. The panel finds the group through OtherUserId instead.
        chatRecordsPanel.GroupIndex = -1;
        chatRecordsPanel.OtherUserId = m_userId;
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ChatRecordsPanelViewModule);
    }

    protected GameObject m_panelRoot;
    private Text m_textNickName;
    private Text m_textUserId;
    private GameObject m_objAddFriendButton;
    private GameObject m_objDelFriendButton;
    /// <summary>
    /// -1 until the first Notify_GameInfo. A refresh before then shows "-1" as the id.
    /// </summary>
    private long m_userId = -1;
}
