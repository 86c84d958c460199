/*
 * Drives a slide-out list of chat groups. OnCreate wires two ScrollList callbacks:
 * OnCreateListItem builds one ChatGroupItemPanel per row object and stores it as that row's user
 * data, and OnRefreshListItem binds a row to ChatGroupInfos at its index. Refresh runs on open
 * once group info exists, and again on LC_CHAT_GROUP_INFO_RTN and
 * LC_RELATIONSHIP_GIFT_STATUS_CHANGED; a coroutine also redraws the rows every second. Show and
 * hide play Animator triggers, with a delayed Invoke finishing the hide. The two tips buttons
 * toggle chat tips through LC_TOGGLE_TIPS_EVENT and mirror ChatRecordTipsPanelViewModule.OnOff.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GameLogic;
using NetMessageCommon;
using ViewModules.ViewCommon;

public class ChatGroupsPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot;
    protected GameObject m_scrollGroupListObject;
    protected ScrollList m_scrollGroupList;
    protected GameObject m_listContentObject;
    protected Text m_textObj;
    protected GameObject m_onTipsButtonObject;
    protected GameObject m_offTipsButtonObject;
    protected GameObject m_objButtonHide;
    protected GameObject m_objButtonShow;
    protected Button m_buttonHide;
    protected Button m_buttonShow;
    /// <summary>
    /// The mask is shown only while the panel is expanded: it is turned on in OnButtonShow and off
    /// in OnOpen and OnButtonHide.
    /// </summary>
    protected GameObject m_objMask;
    /// <summary>
    /// Anchor used by the show/hide animation. It is disabled while collapsed and re-enabled at the
    /// start of OnButtonShow.
    /// </summary>
    protected GameObject m_objPanelAnimationAnchor;


    /// <summary>
    /// Recommendation item on PG_Prompt_RelationShip; OnClose calls destory on it and then drops
    /// it.
    /// </summary>
    private RecommendItem m_relationShipRecommend;
    /// <summary>
    /// Handle to the RefreshTimer coroutine, kept so that OnClose can stop it.
    /// </summary>
    private Coroutine m_refreshTimer;
    public ChatGroupsPanelViewModule()
        : base() 
    {
    }

    // Update is called once per frame
    ////////////////////////////////////////////////////////////////////////////////////////////////
    private void Update()
    {
    }

    public void onOpen()
    {
    }

    public void onClose()
    {
        m_panelRoot = null;
        m_textObj = null;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public override GameObject OnCreate()
    {
        UnityEngine.Object uiPrefab = ResourcesManager.Load("UI/ChatGroupsPanel", typeof(GameObject), true);
        m_panelRoot = UnityEngine.Object.Instantiate(uiPrefab) as GameObject;
        var panelGoDict = ViewTools.collectAllGameObjects(m_panelRoot);

        m_scrollGroupListObject = panelGoDict["PG_GroupList"];
        m_scrollGroupList = m_scrollGroupListObject.GetComponent<ScrollList>();
        // The ScrollList creates and reuses row objects itself and calls back here; this module
        // only supplies the row count, in OnRefresh.
        m_scrollGroupList.OnCreateListItem = OnCreateListItem;
        m_scrollGroupList.OnRefreshListItem = OnRefreshListItem;
        m_listContentObject = panelGoDict["PG_ListContent"];

        m_onTipsButtonObject = panelGoDict["PG_OnTipsButton"];
        m_offTipsButtonObject = panelGoDict["PG_OffTipsButton"];

        m_objButtonHide = panelGoDict["PG_HideButton"];
        m_objButtonShow = panelGoDict["PG_ShowButton"];
        m_buttonHide = m_objButtonHide.GetComponent<Button>();
        m_buttonShow = m_objButtonShow.GetComponent<Button>();

        m_objMask = panelGoDict["PG_MaskPanel"];
        m_objPanelAnimationAnchor = panelGoDict["PanelAnimationAnchor"];

        m_relationShipRecommend = new RecommendItem(panelGoDict["PG_Prompt_RelationShip"], RecommendType.RelationShip);

        //绑定按键事件
        ViewTools.subscribeButtonEvent(panelGoDict["PG_HideButton"], OnButtonHide);
        ViewTools.subscribeButtonEvent(panelGoDict["PG_ShowButton"], OnButtonShow);
        ViewTools.subscribeButtonEvent(panelGoDict["PG_RelationShipButton"], OnButtonRelationShip);
        ViewTools.subscribeButtonEvent(m_onTipsButtonObject, OnButtonOnTips);
        ViewTools.subscribeButtonEvent(m_offTipsButtonObject, OnButtonOffTips);
      
        // Started once at creation and stopped in OnClose; it redraws the list every
        // second.
        m_refreshTimer = StartCoroutine(RefreshTimer());

        return m_panelRoot;
    }

    public override void OnOpen()
    {
        // Opens collapsed: the show button is visible, and the hide button and mask are off.
        m_objButtonShow.SetActive(true);
        m_objButtonHide.SetActive(false);

        m_objMask.SetActive(false);

        // Before group info exists, InitChatGroupInfo is called instead of Refresh, and the list
        // is drawn when LC_CHAT_GROUP_INFO_RTN later reaches OnHandleEvent.
        if (!GameUtil.getChatDataModule().HasInitChatGroupInfo)
        {
            GameUtil.getChatDataModule().InitChatGroupInfo();
        }
        else
        {
            Refresh();
        }
        
        // 刚打开时隐藏面板动画调用的锚点
        m_objPanelAnimationAnchor.SetActive(false);
    }

    public override void OnClose()
    {
        m_buttonHide = null;
        m_buttonShow = null;
        m_objButtonHide = null;
        m_objButtonShow = null;

        m_scrollGroupListObject = null;
        m_scrollGroupList = null;
        m_listContentObject = null;

        m_onTipsButtonObject = null;
        m_offTipsButtonObject = null;

        m_objMask = null;
        m_objPanelAnimationAnchor = null;

        m_relationShipRecommend.destory();
        m_relationShipRecommend = null;

        // Cancels any SetPanelUnvisibleAfterHidAnimation still pending from OnButtonHide.
        CancelInvoke();

        // Stops the once-per-second redraw started in OnCreate.
        if (m_refreshTimer != null)
        {
            StopCoroutine(m_refreshTimer);
            m_refreshTimer = null;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public override String OnGetModuleName()
    {
        return ViewModuleName.ChatGroupsPanelViewModule;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.LC_CHAT_GROUP_INFO_RTN, this);
        eventSystem.subscribeEvent(EventId.LC_RELATIONSHIP_GIFT_STATUS_CHANGED, this);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.LC_CHAT_GROUP_INFO_RTN:
                Refresh();
                break;

            case EventId.LC_RELATIONSHIP_GIFT_STATUS_CHANGED:
                Refresh();
                break;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public override void OnRefresh()
    {
        // Unlike the timer's redraw, this also resets the row count and scrolls back to the top.
        m_scrollGroupList.ItemCount = GameUtil.getChatDataModule().ChatGroupInfos.Count;
        m_scrollGroupList.forceRefreshAll();
        m_scrollGroupList.setScrollContentPosition(0);
        OnRefreshTipsButton();
    }

    private void OnRefreshTipsButton()
    {
        // When tips are on, only the off button is shown, and the reverse, so the visible button
        // always switches to the other state.
        bool onOff = Singleton<ViewModuleManager>.getSingleton().getViewModule<ChatRecordTipsPanelViewModule>(ViewModuleName.ChatRecordTipsPanelViewModule).OnOff;
        m_onTipsButtonObject.SetActive(!onOff);
        m_offTipsButtonObject.SetActive(onOff);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public override void ClearAll() { }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public void OnButtonClose()
    {
        CloseThisViewModule();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public void OnButtonOnTips()
    {
        GameUtil.PlaySound("UI/A14_shezhi1", false);

        // The button state is re-read from the tips module after the dispatch rather than set
        // here, so the buttons follow OnOff.
        GameUtil.DispatchEvent(EventId.LC_TOGGLE_TIPS_EVENT, true);
        OnRefreshTipsButton();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    public void OnButtonOffTips()
    {
        GameUtil.PlaySound("UI/A14_shezhi1", false);

        GameUtil.DispatchEvent(EventId.LC_TOGGLE_TIPS_EVENT, false);
        OnRefreshTipsButton();
    }
	
    ////////////////////////////////////////////////////////////////////////////////////////////////
    protected void OnCreateListItem(
					GameObject rootGameObject, 
					out object userData
				) 
	{
		// Index 0 and null data are placeholders; OnRefreshListItem sets the real index and data
		// each time the row is reused.
		ChatGroupItemPanel result = new ChatGroupItemPanel();
		result.CreateWithInstantiated(
                    m_listContentObject,
                    rootGameObject,
                    0,
                    OnGroupItemClicked,
                    null
                );

		// The ScrollList keeps this as the row's user data and hands it back in OnRefreshListItem.
		userData = result;
	}
	
    ////////////////////////////////////////////////////////////////////////////////////////////////
    protected void OnRefreshListItem(ScrollList.ListItem listItem) 
	{
		ChatGroupItemPanel result = listItem.UserData as ChatGroupItemPanel;
		result.Index = listItem.Index;
        // listItem.Index stays below ChatGroupInfos.Count because OnRefresh sets ItemCount from
        // that same count.
        result.SetData(GameUtil.getChatDataModule().ChatGroupInfos[listItem.Index]);
	}
    
    //////////////////////////////////////////////////////////////////////////////////
    public void OnGroupItemClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/A14_shezhi1", false);
        
        ChatGroupInfo info = data as ChatGroupInfo;
        // GroupIndex is set before openView, so the records panel opens on the clicked group.
        Singleton<ViewModuleManager>.getSingleton().getViewModule<ChatRecordsPanelViewModule>(ViewModuleName.ChatRecordsPanelViewModule).GroupIndex = info.GroupIndex;
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ChatRecordsPanelViewModule);
    }

    public void OnButtonHide()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        m_objMask.SetActive(false);
        // The mask drops at once, but the buttons and anchor swap only after 0.4 s, giving the
        // hide animation time to play.
        m_panelRoot.GetComponent<Animator>().SetTrigger("Hide");
        Invoke("SetPanelUnvisibleAfterHidAnimation", 0.4f);
    }

    public void OnButtonShow()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Cancelling the pending hide matters when Show follows Hide within 0.4 s. Otherwise the
        // delayed call would disable the anchor and swap the buttons back after the panel had
        // reopened.
        CancelInvoke("SetPanelUnvisibleAfterHidAnimation");

        m_objPanelAnimationAnchor.SetActive(true);
        m_objButtonShow.SetActive(false);
        m_objButtonHide.SetActive(true);
        m_objMask.SetActive(true);
        m_panelRoot.GetComponent<Animator>().SetTrigger("Show");

        // Group info is also requested here if it has not been loaded yet.
        if (!GameUtil.getChatDataModule().HasInitChatGroupInfo)
        {
            GameUtil.getChatDataModule().InitChatGroupInfo();
        }	
	}

	public void OnButtonRelationShip() 
	{
		// Opens the relationship panel without playing a sound, unlike the other buttons.
		Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.RelationShipPanelViewModule);
	}

    private void SetPanelUnvisibleAfterHidAnimation()
    {
        m_objButtonShow.SetActive(true);
        m_objButtonHide.SetActive(false);
        m_objPanelAnimationAnchor.SetActive(false);
    }

    private IEnumerator<WaitForSeconds> RefreshTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            // Redraws the existing rows each second without changing the row count or scroll
            // position; the loop ends only when StopCoroutine is called.
            m_scrollGroupList.forceRefreshAll();
        }
    }
};
