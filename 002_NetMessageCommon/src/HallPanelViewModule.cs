/*
 * Runs the game hall screen as a view module. OnCreate instantiates the HallPanel prefab, caches
 * its named children and wires the button handlers. OnRefresh rebuilds the visible panel from the
 * hallMenuStatus field. Button handlers and server events mostly change hallMenuStatus and related
 * fields and then call Refresh, so the hall works as a small state machine over the main menu,
 * guide stages, free rooms, competition types, competition rooms, competition detail, rule or
 * award text and the promotion wait panel. Room choices go out through the hall data module's
 * SendMatchGame, and match, progress, location and account replies come back as subscribed events.
 */
using System;
using LocalModels.Bean;
using UnityEngine;
using System.Collections.Generic;
using LocalModels;
using ServerCommon;
using UnityEngine.UI;

using NetMessageCommon;

using ViewModules.ViewCommon;

using Object = UnityEngine.Object;

/// <summary>
/// Shared fields are read by OnRefresh, so handlers set their state first and call Refresh last.
/// Reversing that order would draw the previous screen.
/// </summary>
public class HallPanelViewModule : ViewModule
{
	/// <summary>
	/// Page count of the guide stage list. CalucateMaxStagePage sets it whenever the Newer screen
	/// is built, and onButtonNext clamps m_curGuidePage to it.
	/// </summary>
	private int m_maxStagePage;
	private GameObject m_RepeatButtonHolder;
	private GameObject m_CompetitionRepeatButtonHolder;
	private GameObject m_MainBtn_panel;
	private GameObject m_GuideStagePanel;
	private GameObject m_StageButtonHolder;
	private GameObject m_StageListLeftArrow;
	private GameObject m_StageListRightArrow;
	private GameObject m_CompList_Panel;
	private GameObject m_LeftArrow;
	private GameObject m_RightArrow;
	private GameObject m_bottombuttonsPanel;
	private GameObject m_GuideBtn;
	private GameObject m_ReturnBtn_newer;
	private GameObject m_ReturnBtn_competition;
	private GameObject m_ReturnBtn_competition_to_hall;
	private GameObject m_ReturnBtn_pvp;
	private GameObject m_Detail_Close_Btn;
	private GameObject m_Competition_Detail;
	private GameObject m_Joint_Btn;
	private GameObject m_JointCancel_Btn;
	private GameObject m_Detail_Title_Text;
	private GameObject m_Award_Btn;
	private GameObject m_Rule_Btn;
	private GameObject m_MemberCnt_Text;
	private GameObject m_Join_Fee;
	private GameObject m_Joined_Member;
	private GameObject m_Promotion_Panel;
	private GameObject m_Promo_Title_Text;
	private GameObject m_Promo_Award_Btn;
	private GameObject m_Promo_Rule_Btn;
	private GameObject m_Promo_Ranking_Text;
	private GameObject m_Promo_Score_Text;
	private GameObject m_Promo_Member_Text;
	private GameObject m_Detail_Rule_Info_Panel;
	private GameObject m_Rule_Info_Title;
	private GameObject m_Rule_Info_Close_Btn;
	private GameObject m_Rule_Info_Detail;
	private GameObject m_ShowInputInviteIdBtn;
	private GameObject m_UpSettingBtn;
	private Text m_textGold;
	private Text m_textDiamond;
	private GameObject m_Exchangebtn;
	private GameObject m_Missionbtn;
	private GameObject m_Activitybtn;
	private GameObject m_Herobtn;
	private GameObject m_Mailbtn;
	private RecommendItem m_canGetMissionRewardRecommend;
	private RecommendItem m_canGetActivityRewardRecommend;
	private RecommendItem m_hasUnreadMailRecommend;
	private RecommendItem m_shopRecommend;
	private RecommendItem m_canGetBrokeRewardRecommend;
	/// <summary>
	/// Signed-up player count shown on the detail panel. It is zeroed when a room is picked and
	/// overwritten by each match-progress event.
	/// </summary>
	private int curMatchingPlayerCnt;
	/// <summary>
	/// Selects award text or rule text for ShowCompetitionRuleInfo. The four award and rule button
	/// handlers set it.
	/// </summary>
	private CompetitonRuleShowType m_CompetitionRuleType;
	/// <summary>
	/// Toast shown by showTips. The length of its animation clip decides how long it stays visible.
	/// </summary>
	private GameObject m_Tips;
	private Animation m_Tips_Anim;
	/// <summary>
	/// The current screen. OnRefresh's switch builds panels from it; Practice has no case there, so
	/// in that state every optional panel simply stays hidden.
	/// </summary>
	private HallMenuStatus hallMenuStatus;
	/// <summary>
	/// Config id of the room shown on the detail panel, exactly as stored on the room button.
	/// OnJoinCompetitionBtnClick maps it through FindGameConfigId before queueing.
	/// </summary>
	private int m_SelectCompetitionRoomId;
	private UIEffect m_uiEffect_Gold;
	private GameObject m_effectUIPanel_Gold;
	private UIEffect m_uiEffect_Food;
	private GameObject m_effectUIPanel_Food;
	/// <summary>
	/// Last competition result received from the server, kept until the next one replaces it. While
	/// it is null, the promotion panel texts are left untouched.
	/// </summary>
	private GCCompetitionResult competitionResult;
	/// <summary>
	/// Guide stage buttons per page. With 8, seventeen enabled stages fill three pages that start
	/// at indexes 0, 8 and 16.
	/// </summary>
	private readonly int MAX_STAGE_PER_PAGE = 8;
	/// <summary>
	/// One-based page of the guide stage list. It survives refreshes and is clamped by the stage
	/// arrow handlers.
	/// </summary>
	private int m_curGuidePage = 1;
	/// <summary>
	/// Room buttons built by the competition-type and free screens. Every OnRefresh clears this
	/// list, and its count drives the grid spacing.
	/// </summary>
	private List<HallRepeatButton> m_btnItemList = new List<HallRepeatButton>();
	private List<StageRoomButton> m_stageBtnItemList = new List<StageRoomButton>();
	/// <summary>
	/// Competition room buttons. This list is destroyed and emptied only in ClearAll.
	/// </summary>
	private List<CompetitionRoomRepeatButton> m_competitionbtnItemList = new List<CompetitionRoomRepeatButton>();
	/// <summary>
	/// The four main menu buttons. They are built once, because SetMainMenuButtons returns early
	/// while this list is non-empty, and they are released by ClearAll.
	/// </summary>
	private List<HallMainButton> m_MainbtnItemList = new List<HallMainButton>();
	/// <summary>
	/// Competition type chosen on the type screen. SetCompetetionRoomButtons lists only rooms of
	/// this type.
	/// </summary>
	private CompetitionType selectCompetitionType = CompetitionType.Gold;
	/// <summary>
	/// Screen restored when the rule or award panel closes. The detail buttons store
	/// CompetitionDetail here and the promotion buttons store PromotionWait.
	/// </summary>
	private HallMenuStatus beforeShowRuleStatus = HallMenuStatus.CompetitionDetail;
	
	public HallPanelViewModule()
	{
	}

	public override string OnGetModuleName()
	{
		return ViewModuleName.HallPanelViewModule;
	}

	/// <summary>
	/// Every id subscribed here has a matching case in OnHandleEvent.
	/// </summary>
	public override void OnSubscribeEvents(EventSystem eventSystem)
	{
		eventSystem.subscribeEvent(EventId.ID_GC_GAME_CONFIG_INFO, this);	//游戏数据消息
		eventSystem.subscribeEvent(EventId.ID_GC_CURRENT_LOCATION, this);	//当前位置信息返回
		eventSystem.subscribeEvent(EventId.ID_GC_UPDATE_ACCOUNT_INFO, this);	//服务器通知客户端更新账户信息
        eventSystem.subscribeEvent(EventId.ID_GC_MATCH_GAME_PROGRESSING, this);
		eventSystem.subscribeEvent(EventId.ID_LOCAL_OPEN_COMPETITION_PROMOTION, this);
		eventSystem.subscribeEvent(EventId.ID_LOCAL_OPEN_COMPETITION_PROMOTION_NEWER, this);
        eventSystem.subscribeEvent(EventId.ID_GC_COMPETITION_RESULT, this);
        eventSystem.subscribeEvent(EventId.ID_GC_MATCH_GAME, this);
    }

	/// <summary>
	/// Dispatches on the event id. Payloads are cast with as, so data of another type becomes null
	/// before its first member access.
	/// </summary>
	public override void OnHandleEvent(EventObject eventObject)
	{
		switch(eventObject.m_eventId)
		{
            case EventId.ID_GC_MATCH_GAME_PROGRESSING:
                {
                    // Server reply to the progress query sent by OnCompetitionRoomButtonClick. The
                    // new count reaches the detail panel through Refresh.
                    GCMatchGameProgressing msg = eventObject.m_eventData as GCMatchGameProgressing;
                    curMatchingPlayerCnt = msg.signedUpPlayerCount;
                    Refresh();
                    break;
                }
		    case EventId.ID_LOCAL_OPEN_COMPETITION_PROMOTION:
			    {
				    // Opening starts at the main menu (OnCreate), so the state is set once the view
				    // is open and the view refreshed with it.
				    OpenThisViewModule();
				    hallMenuStatus = HallMenuStatus.PromotionWait;
				    Refresh();
    				
				    break;
			    }
		    case EventId.ID_LOCAL_OPEN_COMPETITION_PROMOTION_NEWER:
			    {
				    // switchHallShowMode sets the same status again and refreshes into the guide
				    // stage list.
				    hallMenuStatus = HallMenuStatus.Newer;
				    switchHallShowMode(0);
    				
				    break;
			    }
            case EventId.ID_GC_COMPETITION_RESULT:
                {
                    // The result is only stored here. It is displayed once a promotion event
                    // refreshes the hall into PromotionWait.
                    GCCompetitionResult msg = eventObject.m_eventData as GCCompetitionResult;
                    competitionResult = msg;
                    break;
                }
		    case EventId.ID_GC_GAME_CONFIG_INFO:
			    {
				    // New config data may first force the guide stage screen. Existing room
				    // buttons then receive fresh entry costs and player counts.
				    checkIfShowGuideStage();
				    updateButtonStats();
                    break;
			    }
		    case EventId.ID_GC_CURRENT_LOCATION:
			    // The loading panel is closed first. The target position is examined only when no
			    // room change is needed; when needChangeRoom is true, nothing else happens.
			    GCCurPosition msgCurPos = eventObject.m_eventData as GCCurPosition;
			    
			    //关闭Loading界面
			    if(Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.LoadingPanelViewModule))
			    {
				    Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.LoadingPanelViewModule);
			    }

			    if (!msgCurPos.needChangeRoom)
			    {
				    int roomServerId = GameUtil.getAccountDataModule().TargetPosition.roomServerId;
				    int tableIndex = GameUtil.getAccountDataModule().TargetPosition.tableIndex;
				    int seatIndex = GameUtil.getAccountDataModule().TargetPosition.seatIndex;
				    // When the target position points to a seat, the hall closes and two local
				    // events hide the hall UI and enter the game.
				    if (AccountPositionUtil.IsPointToSeat(GameUtil.getAccountDataModule().TargetPosition))
				    {
					    CloseThisViewModule();
					    GameUtil.DispatchEvent(EventId.ID_LOCAL_SHOW_HALL_UI, false);
					    GameUtil.DispatchEvent(EventId.ID_LOCAL_ENTER_GAME, true);
				    }
				    else
				    {
					    // Otherwise the guide lead panel opens only when no match gold is required
					    // and at most one game is completed. For example, values 0 and 1 qualify,
					    // while 0 and 2 do not.
					    long curMatchNeedGold = GameUtil.getAccountDataModule().ActionRecord[ActionRecordKey.CurMatchNeedGold];
					    long numberOfGamesHaveCompleted = GameUtil.getAccountDataModule().ActionRecord[ActionRecordKey.NumberOfGamesHaveCompleted];
					    if (curMatchNeedGold == 0 && numberOfGamesHaveCompleted <= 1)
					    {
						    CloseThisViewModule();
						    Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GuideLeadPanelViewModule);
					    }
				    }
				    
				    // A room with no table and no seat while AutoSelectTable is on only writes a
				    // log line here.
				    if (roomServerId != -1 && tableIndex == -1 && seatIndex == -1 && Singleton<GameConfig>.getSingleton().AutoSelectTable)
				    {
					    LogUtil.Info("AutoSelectTable. enterRoom()");
				    }
			    } 
			    break;
		    case EventId.ID_GC_UPDATE_ACCOUNT_INFO:
			    GCAccountInfo accountInfoMsg = eventObject.m_eventData as GCAccountInfo;
			    
			    // The effects compare the before-change and current attributes, and they run
			    // before Refresh rewrites the counters.
			    showGoldUpEffect();
			    showFoodUpEffect();
			    Refresh();
			    break;
            case EventId.ID_GC_MATCH_GAME:
                {
                    GCMatchGameInfo msg2 = eventObject.m_eventData as GCMatchGameInfo;

                    // A matched non-Normal competition switches to the detail wait view with
                    // cancel available. A matched Normal game shows the hall UI unless the match
                    // panel is already open.
                    if (msg2.matched == true)
                    {
                        LocalModels.Bean.GameConfig_GameConfig item = GameUtil.GetGameConfigTemplate(msg2.gameConfigId);
                        if (item.CompetitionType != (int)CompetitionType.Normal)
                        {
                            ShowCompetitionDetaiWaitOnly();
                        }
                        else if(!Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.MatchGamePanelViewModule))
                        {
                            GameUtil.DispatchEvent(EventId.ID_LOCAL_SHOW_HALL_UI, true);
                        }
                    }
                    // A non-empty fail reason is shown as a system prompt whether or not the match
                    // succeeded.
                    if (!string.IsNullOrEmpty(msg2.failReason))
                    {
                        GameUtil.showPromptForSystemMessage(msg2.failReason);
                    }
                    Refresh();
                    break;
                }
		}
	}
	
	/// <summary>
	/// Builds the view once. A PG_ name missing from the prefab makes the dictionary indexer throw,
	/// except for the two effect panels, which are checked with ContainsKey first.
	/// </summary>
	public override GameObject OnCreate()
	{
		Object obj = ResourcesManager.Load("UI/HallPanel", typeof(GameObject), true);
		GameObject gameObject = (GameObject)Object.Instantiate(obj);
		
		Dictionary<string, GameObject> objMap = ViewTools.collectAllGameObjects(gameObject);

		m_Tips = objMap["PG_Tips"];
		m_Tips_Anim = m_Tips.GetComponent<Animation>();
		
		m_RepeatButtonHolder = objMap["PG_RepeatButtonHolder"];
		m_CompetitionRepeatButtonHolder = objMap["PG_CompetitionButtonHolder"];
		m_GuideBtn = objMap["PG_GuideBtn"];
		m_CompList_Panel = objMap["PG_CompList_Panel"];
		m_bottombuttonsPanel = objMap["PG_bottombuttons"];
		m_MainBtn_panel = objMap["PG_MainBtn_panel"];
		m_ReturnBtn_newer = objMap["PG_ReturnBtn_newer"];
		m_ReturnBtn_competition = objMap["PG_ReturnBtn_competition"];
		m_ReturnBtn_competition_to_hall = objMap["PG_ReturnBtn_competition_to_hall"];
		m_ReturnBtn_pvp = objMap["PG_ReturnBtn_pvp"];
		m_UpSettingBtn = objMap["PG_UpSettingBtn"];
		m_LeftArrow = objMap["PG_LeftArrow"];
		m_RightArrow = objMap["PG_RightArrow"];
		m_Detail_Close_Btn = objMap["PG_DetailClose_Btn"];
		m_Competition_Detail = objMap["PG_Competition_Detail"];
		m_Joint_Btn = objMap["PG_Joint_Btn"];
		m_JointCancel_Btn = objMap["PG_JointCancel_Btn"];
		m_Detail_Title_Text = objMap["PG_Detail_Title_Text"];
		m_Award_Btn = objMap["PG_Award_Btn"];
		m_Rule_Btn = objMap["PG_Rule_Btn"];
		m_MemberCnt_Text = objMap["PG_MemberCnt_Text"];
		m_Join_Fee = objMap["PG_Join_Fee"];
		m_Joined_Member = objMap["PG_Joined_Member"];
		m_Detail_Rule_Info_Panel = objMap["PG_Detail_Rule_Info_Panel"];
		m_Rule_Info_Title = objMap["PG_Rule_Info_Title"];
		m_Rule_Info_Close_Btn = objMap["PG_Rule_Info_Close_Btn"];
		m_Rule_Info_Detail = objMap["PG_Rule_Info_Detail"];
		m_Exchangebtn = objMap["PG_Exchangebtn"];
		m_Missionbtn = objMap["PG_Missionbtn"];
		m_Activitybtn = objMap["PG_Activitybtn"];
		m_Herobtn = objMap["PG_HeroBtn"];
		m_Mailbtn = objMap["PG_MailBtn"];
		
		m_GuideStagePanel = objMap["PG_GuideStagePanel"];
		m_StageButtonHolder = objMap["PG_StageButtonHolder"];
		m_StageListLeftArrow = objMap["PG_StageListLeftArrow"];
		m_StageListRightArrow = objMap["PG_StageListRightArrow"];
		
		
		// Each prompt badge is bound to its own RecommendType. OnClose destroys all five.
		m_canGetMissionRewardRecommend = new RecommendItem(objMap["PG_Prompt_CanGetMissionReward"], RecommendType.CanGetMissionReward);
		m_canGetActivityRewardRecommend = new RecommendItem(objMap["PG_Prompt_CanGetActivityReward"], RecommendType.CanGetActivityReward);
		m_hasUnreadMailRecommend = new RecommendItem(objMap["PG_Prompt_HasUnreadMail"], RecommendType.UnReadMail);
		m_shopRecommend = new RecommendItem(objMap["PG_Prompt_Shop"], RecommendType.Shop);
		m_canGetBrokeRewardRecommend = new RecommendItem(objMap["PG_Prompt_CanGetBrokeReward"], RecommendType.BrokeReward);

		m_Promotion_Panel = objMap["PG_Promotion_Panel"];
		m_Promo_Title_Text = objMap["PG_Promo_Title_Text"];
		m_Promo_Award_Btn = objMap["PG_Promo_Award_Btn"];
		m_Promo_Rule_Btn = objMap["PG_Promo_Rule_Btn"];
		m_Promo_Ranking_Text = objMap["PG_Promo_Ranking_Text"];
		m_Promo_Score_Text = objMap["PG_Promo_Score_Text"];
		m_Promo_Member_Text = objMap["PG_Promo_Member_Text"];

		m_ShowInputInviteIdBtn = objMap["PG_ShowInputInviteIdBtn"];
		
		ViewTools.subscribeButtonEvent(m_GuideBtn, OnButtonMatchGameGuide, true);
		ViewTools.subscribeButtonEvent(objMap["PG_ChargeFoodBtn"], OnChargeFoodBtnClick, true);
		ViewTools.subscribeButtonEvent(objMap["PG_ChargeMoneyBtn"], OnChargeGoldBtnClick, true);
		ViewTools.subscribeButtonEvent(m_UpSettingBtn, OnButtonShowSetting, true);
		ViewTools.subscribeButtonEvent(m_ReturnBtn_newer, OnButtonReturnBack, true);
		ViewTools.subscribeButtonEvent(m_ReturnBtn_competition, OnButtonReturnBackToCompetition, true);
		ViewTools.subscribeButtonEvent(m_ReturnBtn_competition_to_hall, OnButtonReturnBackCompetitionToHall, true);
		ViewTools.subscribeButtonEvent(m_ReturnBtn_pvp, OnButtonReturnBackFromPvp, true);
		ViewTools.subscribeButtonEvent(objMap["PG_DealerBtn"], OnButtonShowAllCardInfos, true);
		ViewTools.subscribeButtonEvent(objMap["PG_InfoBtn"], OnButtonShowAccountInfo, true);
		ViewTools.subscribeButtonEvent(objMap["PG_FriendBtn"], OnButtonShowFriend, true);
        ViewTools.subscribeButtonEvent(objMap["PG_ShopBtn"], OnButtonShowShop, true);
        // Both of these stage buttons only show the not-open tip.
        ViewTools.subscribeButtonEvent(objMap["PG_StageBack7Btn"], OnButtonShowNoOpen, true);
        ViewTools.subscribeButtonEvent(objMap["PG_StageBack8Btn"], OnButtonShowNoOpen, true);
        
        ViewTools.subscribeButtonEvent(m_LeftArrow, OnLeftArrowClick, true);
		ViewTools.subscribeButtonEvent(m_RightArrow, OnRightArrowClick, true);
		ViewTools.subscribeButtonEvent(m_Joint_Btn, OnJoinCompetitionBtnClick, true);
		ViewTools.subscribeButtonEvent(m_JointCancel_Btn, OnCanelJoinCompetitionBtnClick, true);
		ViewTools.subscribeButtonEvent(m_Detail_Close_Btn, OnDetaiCloseBtnClick, true);
		
		ViewTools.subscribeButtonEvent(m_Award_Btn, OnShowAwardBtnClick, true);
		ViewTools.subscribeButtonEvent(m_Rule_Btn, OnShowRuleBtnClick, true);
		ViewTools.subscribeButtonEvent(m_Rule_Info_Close_Btn, OnCloseRuleInfoPanel, true);
		
		ViewTools.subscribeButtonEvent(m_Promo_Award_Btn, OnPromoShowAwardBtnClick, true);
		ViewTools.subscribeButtonEvent(m_Promo_Rule_Btn, OnPromoShowRuleBtnClick, true);

		ViewTools.subscribeButtonEvent(m_Exchangebtn, OnExchangeCdKeyBtnClick, true);
			
		ViewTools.subscribeButtonEvent(m_Missionbtn, OnMissionBtnClick, true);
		ViewTools.subscribeButtonEvent(m_Activitybtn, OnActivityBtnClick, true);
		ViewTools.subscribeButtonEvent(m_Herobtn, OnHeroBtnClick, true);
		ViewTools.subscribeButtonEvent(m_Mailbtn, OnMailBtnClick, true);
		
		ViewTools.subscribeButtonEvent(m_StageListLeftArrow, onButtonPrevious, true);
		ViewTools.subscribeButtonEvent(m_StageListRightArrow, onButtonNext, true);
		
		ViewTools.subscribeButtonEvent(m_ShowInputInviteIdBtn, onButtonShowInviteIdInput, true);

		
		m_textDiamond = objMap["PG_DiamondCount"].GetComponent<Text>();
		m_textGold = objMap["PG_FoodCount"].GetComponent<Text>();
		
		// Each newly created view starts on the main menu. The promotion event overrides this
		// state after opening.
		hallMenuStatus = HallMenuStatus.Main;
		
		// The effects are optional. showGoldUpEffect and showFoodUpEffect return early while their
		// UIEffect is null.
		if (objMap.ContainsKey("PG_GoldUpUIEffect"))
		{
			m_uiEffect_Gold = new UIEffect();
			m_effectUIPanel_Gold = objMap["PG_GoldUpUIEffect"];
			m_uiEffect_Gold.Create(m_effectUIPanel_Gold, null);
			m_uiEffect_Gold.SetActive(false);
		}
		
		if (objMap.ContainsKey("PG_FoodUpUIEffect"))
		{
			m_uiEffect_Food = new UIEffect();
			m_effectUIPanel_Food = objMap["PG_FoodUpUIEffect"];
			m_uiEffect_Food.Create(m_effectUIPanel_Food, null);
			m_uiEffect_Food.SetActive(false);
		}

		return gameObject;
	}

	/// <summary>
	/// Sets the hall audio, hides any leftover tip, draws the current state and opens the chat
	/// groups panel alongside the hall.
	/// </summary>
	public override void OnOpen()
	{
        Singleton<GameApp>.getSingleton().AudioEffectDJ.WantToOrder(4, true);
        Singleton<GameApp>.getSingleton().AudioEffectDJ.WantToGroup(1);

        m_Tips.SetActive(false);
        Refresh();

		Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ChatGroupsPanelViewModule);
	}

	/// <summary>
	/// Releases what OnCreate and OnRefresh built. ClearAll destroys the button wrappers, and each
	/// recommend item and effect is destroyed only if it exists.
	/// </summary>
	public override void OnClose()
	{
		ClearAll();

		m_textDiamond = null;
		m_textGold = null;
		
		if(m_canGetMissionRewardRecommend != null)
		{
			m_canGetMissionRewardRecommend.destory();
		}
		m_canGetMissionRewardRecommend = null;
		
		if(m_canGetActivityRewardRecommend != null)
		{
			m_canGetActivityRewardRecommend.destory();
		}
		m_canGetActivityRewardRecommend = null;
		
		if(m_hasUnreadMailRecommend != null)
		{
			m_hasUnreadMailRecommend.destory();	
		}
		m_hasUnreadMailRecommend = null;

		if(m_shopRecommend != null)
		{
			m_shopRecommend.destory();
		}
		m_shopRecommend = null;

        if (m_canGetBrokeRewardRecommend != null)
        {
            m_canGetBrokeRewardRecommend.destory();
        }
        m_canGetBrokeRewardRecommend = null;

		m_effectUIPanel_Gold = null;
		if (m_uiEffect_Gold != null)
			m_uiEffect_Gold.Destory();
		m_effectUIPanel_Food = null;
		if (m_uiEffect_Food != null)
			m_uiEffect_Food.Destory();
	}
	
	private void closeGoldUpEffectPanel()
	{
		if (m_uiEffect_Gold != null)
			m_uiEffect_Gold.SetActive(false);
	}

	/// <summary>
	/// Plays only when the effect exists, this hall is open, the shop is closed and gold rose. For
	/// example, 100 before and 150 now plays it, while 150 and 150 does not. closeGoldUpEffectPanel
	/// hides the effect one second later.
	/// </summary>
	private void showGoldUpEffect()
	{
		if (m_uiEffect_Gold == null)
			return;
		
		if (!Singleton<ViewModuleManager>.getSingleton().isOpened(this.OnGetModuleName()))
			return;
		
		if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.ShopViewModule))
			return;
		
		long lastGold = GameUtil.getAccountDataModule().PlayerAttributeBeforeChange[PlayerAttributeKey.Gold];
		long currentGold = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Gold];
		
		if (currentGold > lastGold)
		{
			m_uiEffect_Gold.SetActive(true);
			m_uiEffect_Gold.RestartEffect();
            GameUtil.PlaySound("UI/goldup", false);
			Invoke("closeGoldUpEffectPanel", 1);
		}
	}
	
	private void closeFoodUpEffectPanel()
	{
		if (m_uiEffect_Food != null)
			m_uiEffect_Food.SetActive(false);
	}

	/// <summary>
	/// Follows the same rule as showGoldUpEffect, but compares the Diamond attribute and drives the
	/// food effect panel.
	/// </summary>
	private void showFoodUpEffect()
	{
		if (m_uiEffect_Food == null)
			return;
		
		if (!Singleton<ViewModuleManager>.getSingleton().isOpened(this.OnGetModuleName()))
			return;
		
		if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.ShopViewModule))
			return;
		
		long lastFood = GameUtil.getAccountDataModule().PlayerAttributeBeforeChange[PlayerAttributeKey.Diamond];
		long currentFood = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Diamond];
		
		if (currentFood > lastFood)
		{
			m_uiEffect_Food.SetActive(true);
			m_uiEffect_Food.RestartEffect();
            GameUtil.PlaySound("UI/goldup", false);
			Invoke("closeFoodUpEffectPanel", 1);
		}
		
	}

    /// <summary>
    /// A locked stage only shows the locked prompt. Otherwise the runtime config id is mapped
    /// through FindGameConfigId and a match request is sent with inviteId -1.
    /// </summary>
    public void OnGuideStageRoomClick(int index, object data)
    {
        GameConfigRunTimeInfo info = (GameConfigRunTimeInfo)data;
        if (!info.enableEnter)
        {
            StringTF st = new StringTF();
            st.stringId = "TheStageIsLockedNow";
            GameUtil.showPrompt(st);
            return;
        }
        GameUtil.PlaySound("UI/xuanfangjian", false);
        GameUtil.getHallDataModule().CurSelectedGameConfigId = GameUtil.getHallDataModule().FindGameConfigId(((GameConfigRunTimeInfo)data).gameConfigId);
        SendMatchGame(GameUtil.getHallDataModule().CurSelectedGameConfigId, -1);
    }
	
	/// <summary>
	/// Has no lock check. data must be a GameConfigRunTimeInfo, or the cast throws.
	/// </summary>
	public void OnRoomButtonClick(int index, object data)
	{
        GameUtil.PlaySound("UI/xuanfangjian", false);
        GameUtil.getHallDataModule().CurSelectedGameConfigId = GameUtil.getHallDataModule().FindGameConfigId(((GameConfigRunTimeInfo)data).gameConfigId);
        SendMatchGame(GameUtil.getHallDataModule().CurSelectedGameConfigId, -1);
	}

	/// <summary>
	/// Hides all shared top controls, then shows only the chosen mode's return button. The index
	/// comes from the main menu buttons: 0 is guide, 1 practice, 2 free and 3 competition types.
	/// </summary>
	private void switchHallShowMode(int index)
	{
		m_ReturnBtn_newer.SetActive(false);
		m_ReturnBtn_pvp.SetActive(false);
		m_ReturnBtn_competition.SetActive(false);
		m_ReturnBtn_competition_to_hall.SetActive(false);
		m_UpSettingBtn.SetActive(false);
        m_MainBtn_panel.SetActive(false);
        m_bottombuttonsPanel.SetActive(false);

		switch (index)
		{
		case 0://new
			hallMenuStatus = HallMenuStatus.Newer;
			m_ReturnBtn_newer.SetActive(true);	
			break;
		case 1://practice
			hallMenuStatus = HallMenuStatus.Practice;

			// Practice skips the room list and requests a match for the first SingleGame config,
			// so at least one such config must exist for infoList[0].
			List<GameConfigRunTimeInfo> runInfo = GameUtil.getHallDataModule().GameConfigRunTimeInfos;
			List<GameConfigRunTimeInfo> infoList = runInfo.FindAll(p => GameUtil.GetGameConfigTemplate(p.gameConfigId).GameType == (int)NetMessageCommon.GameType.SingleGame);
			OnRoomButtonClick(0, infoList[0]);
			break;
		case 2://free_match
			hallMenuStatus = HallMenuStatus.Free;
			m_ReturnBtn_pvp.SetActive(true);
			break;
		case 3://pvc
			hallMenuStatus = HallMenuStatus.CompetitionType;
			m_ReturnBtn_competition_to_hall.SetActive(true);
			break;
		}
		
		Refresh();
	}

	public void OnMainButtonClick(int index, object data)
	{
        GameUtil.PlaySound("UI/xuanfangjian", false);
		switchHallShowMode(index);
	}

	/// <summary>
	/// data is the hall room config id stored on a type button, and its CompetitionType selects the
	/// room list. For the three types that only show a tip, hallMenuStatus and
	/// selectCompetitionType are already updated, but no Refresh runs.
	/// </summary>
	public void OnCompetitionTypeButtonClick(int index, object data)
	{
        GameUtil.PlaySound("UI/xuanfangjian", false);
		hallMenuStatus = HallMenuStatus.Competition;
		int gameConfigId = (int)data;
		int configType = LocalModelManager.Instance.GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(gameConfigId).CompetitionType;
		selectCompetitionType = (CompetitionType)configType;
		if (selectCompetitionType == CompetitionType.Affection || selectCompetitionType == CompetitionType.BigWar
			|| selectCompetitionType== CompetitionType.Comprehensive)
		{
			showTips("该比赛类型尚未开放");
			return;
		}
		
		m_ReturnBtn_competition.SetActive(true);
		m_ReturnBtn_competition_to_hall.SetActive(false);
		m_ReturnBtn_newer.SetActive(false);
		m_ReturnBtn_pvp.SetActive(false);
		
		Refresh();
	}

    /// <summary>
    /// Reached from a matched competition event. It shows the detail of the currently selected
    /// config with the cancel button visible and the close button hidden.
    /// </summary>
    public void ShowCompetitionDetaiWaitOnly()
    {
        hallMenuStatus = HallMenuStatus.CompetitionDetail;
        m_SelectCompetitionRoomId = GameUtil.getHallDataModule().CurSelectedGameConfigId;
        m_UpSettingBtn.SetActive(false);
        m_ReturnBtn_competition.SetActive(true);
        m_Detail_Close_Btn.SetActive(false);
        m_JointCancel_Btn.SetActive(true);

        Refresh();
    }

	/// <summary>
	/// Draws the detail at once with a zero player count, then asks the server for progress. The
	/// reply event updates curMatchingPlayerCnt and refreshes again.
	/// </summary>
	public void OnCompetitionRoomButtonClick(int index, object data)
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		hallMenuStatus = HallMenuStatus.CompetitionDetail;
		m_SelectCompetitionRoomId = ((GameConfigRunTimeInfo)data).gameConfigId;
		curMatchingPlayerCnt = 0;
		Refresh();

        // The query uses the mapped id, while m_SelectCompetitionRoomId keeps the raw id for the
        // detail texts.
        int gameConfigId = GameUtil.getHallDataModule().FindGameConfigId(m_SelectCompetitionRoomId);
        NetMessageCommon.CGQueryMatchGameProgressing msg = new NetMessageCommon.CGQueryMatchGameProgressing();
        msg.userName = GameUtil.getAccountDataModule().UserName;
        msg.gameConfigId = gameConfigId;
        GameUtil.sendMessage(msg);

		m_ReturnBtn_competition_to_hall.SetActive(false);
		m_ReturnBtn_competition.SetActive(true);
	}
	
	/// <summary>
	/// Looks up the guide mode config id by game type and queues a match for it.
	/// </summary>
	public void OnButtonMatchGameGuide()
	{
        GameUtil.PlaySound("UI/xuanfangjian", false);
        GameUtil.getHallDataModule().CurSelectedGameConfigId = GameUtil.getHallDataModule().FindGameConfigIdByGameType(NetMessageCommon.GameType.Guidemode);
        
        SendMatchGame(GameUtil.getHallDataModule().CurSelectedGameConfigId, -1);
	}

	/// <summary>
	/// Goes back from the room list to the competition type list.
	/// </summary>
	public void OnButtonReturnBackToCompetition()
	{
        GameUtil.PlaySound("UI/U02_anniu", false);
		hallMenuStatus = HallMenuStatus.CompetitionType;
		
		m_ReturnBtn_competition.SetActive(false);
		m_ReturnBtn_competition_to_hall.SetActive(true);
		m_UpSettingBtn.SetActive(false);
    	
		Refresh();
	}
	
	public void OnButtonReturnBackCompetitionToHall()
	{
        GameUtil.PlaySound("UI/U02_anniu", false);
		hallMenuStatus = HallMenuStatus.Main;
		
		m_ReturnBtn_competition_to_hall.SetActive(false);
		m_UpSettingBtn.SetActive(true);
    	
		Refresh();
	}
	
	public void OnButtonReturnBackFromPvp()
	{
        GameUtil.PlaySound("UI/U02_anniu", false);
		hallMenuStatus = HallMenuStatus.Main;
		
		m_ReturnBtn_pvp.SetActive(false);
		m_UpSettingBtn.SetActive(true);
    	
		Refresh();
	}
	
	public void OnButtonReturnBack()
	{
        GameUtil.PlaySound("UI/U02_anniu", false);
		hallMenuStatus = HallMenuStatus.Main;
		
		m_ReturnBtn_newer.SetActive(false);
		m_UpSettingBtn.SetActive(true);
    	
		Refresh();
	}
	
	public void OnChargeGoldBtnClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		GameUtil.DispatchEvent(EventId.ID_CG_ASK_FOR_CHARGE_INFO, (int)ResourceType.Gold);
	}
	
	public void OnChargeFoodBtnClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		GameUtil.DispatchEvent(EventId.ID_CG_ASK_FOR_CHARGE_INFO, (int)ResourceType.Food);
	}

	public void OnButtonShowShop()
	{
        GameUtil.PlaySound("UI/U02_anniu", false);
        CloseThisViewModule();
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ShopViewModule);
	}

    public void OnLeftArrowClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
    }

    public void OnRightArrowClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
    }

	/// <summary>
	/// Sends a cancel for CurSelectedGameConfigId, restores the close button and hides cancel.
	/// </summary>
	public void OnCanelJoinCompetitionBtnClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		m_Detail_Close_Btn.SetActive(true);
        NetMessageCommon.CGCancelMatchGame msg = new NetMessageCommon.CGCancelMatchGame();
        msg.userName = GameUtil.getAccountDataModule().UserName;
        msg.gameConfigId = GameUtil.getHallDataModule().CurSelectedGameConfigId;
        GameUtil.sendMessage(msg);
        
		m_JointCancel_Btn.SetActive(false);
		Refresh();
	}

	/// <summary>
	/// Returns to the room list for the same selectCompetitionType.
	/// </summary>
	public void OnDetaiCloseBtnClick()
	{
        GameUtil.PlaySound("UI/U02_anniu", false);
        hallMenuStatus = HallMenuStatus.Competition;
		m_JointCancel_Btn.SetActive(false);
		Refresh();
	}

	/// <summary>
	/// Compares only the account's Gold with the sign-up gold cost. For example, 500 gold against a
	/// 1000 cost shows the prompt and sends nothing. On success, close is hidden and cancel shown
	/// while queued.
	/// </summary>
	public void OnJoinCompetitionBtnClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
        GameUtil.getHallDataModule().CurSelectedGameConfigId = GameUtil.getHallDataModule().FindGameConfigId(m_SelectCompetitionRoomId);
        GameConfig_GameConfig gameConfig = GameLogic.GameLogicUtil.GetGameConfigTemplate(GameUtil.getHallDataModule().CurSelectedGameConfigId);

        if (GameUtil.getAccountDataModule().Gold < gameConfig.CompetitionSignUpCostGold)
        {
            GameUtil.showPromptForSystemMessage("您的金币或军粮不足");
            return;
        }

		m_Detail_Close_Btn.SetActive(false);

        GameUtil.getHallDataModule().CurSelectedGameConfigId = GameUtil.getHallDataModule().FindGameConfigId(m_SelectCompetitionRoomId);
        SendMatchGame(GameUtil.getHallDataModule().CurSelectedGameConfigId, -1);
		
		m_JointCancel_Btn.SetActive(true);
	}

	public void OnButtonShowFriend()
	{
        GameUtil.PlaySound("UI/U02_anniu", false);
		showTips("暂时没有好友在线");
	}

    public void OnButtonShowNoOpen()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        showTips("暂未开启，敬请期待！");
    }
	
	/// <summary>
	/// Text is replaced on every call, but the clip and hide timer start only when no hide is
	/// pending. A second tip within the clip length therefore changes the text without extending
	/// the display time.
	/// </summary>
	private void showTips(string tipstext)
	{
		m_Tips.SetActive(true);
		m_Tips.GetComponentInChildren<Text>().text = tipstext;
		if (!IsInvoking("onTipsHide"))
		{
			m_Tips_Anim.Play(m_Tips_Anim.clip.name);
			Invoke("onTipsHide", m_Tips_Anim.clip.length);
		}
	}
	
	/// <summary>
	/// Cancelling the pending hide lets the next tip start its clip and timer afresh.
	/// </summary>
	private void onTipsHide()
	{
		m_Tips.SetActive(false);
		m_Tips_Anim.Stop();
		CancelInvoke("onTipsHide");
	}

	public void OnButtonShowSetting()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.SettingPanelViewModule);
	}

	public void OnButtonShowAllCardInfos()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		CloseThisViewModule();
		Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.CardInfoViewModule);
	}

	public void OnButtonShowAccountInfo()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		CloseThisViewModule();
		Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.AccountInfoPanel);
	}

	/// <summary>
	/// The detail-panel award and rule buttons remember CompetitionDetail as the return screen. The
	/// promo versions below store PromotionWait instead.
	/// </summary>
	public void OnShowAwardBtnClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		beforeShowRuleStatus = HallMenuStatus.CompetitionDetail;
		hallMenuStatus = HallMenuStatus.CompetitionRuleInfo;
		m_CompetitionRuleType = CompetitonRuleShowType.Award;
		Refresh();
	}

	public void OnShowRuleBtnClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		beforeShowRuleStatus = HallMenuStatus.CompetitionDetail;
		hallMenuStatus = HallMenuStatus.CompetitionRuleInfo;
		m_CompetitionRuleType = CompetitonRuleShowType.Rule;
		Refresh();
	}
	
	public void OnPromoShowAwardBtnClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		beforeShowRuleStatus = HallMenuStatus.PromotionWait;
		hallMenuStatus = HallMenuStatus.CompetitionRuleInfo;
		m_CompetitionRuleType = CompetitonRuleShowType.Award;
		Refresh();
	}
	
	public void OnPromoShowRuleBtnClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		beforeShowRuleStatus = HallMenuStatus.PromotionWait;
		hallMenuStatus = HallMenuStatus.CompetitionRuleInfo;
		m_CompetitionRuleType = CompetitonRuleShowType.Rule;
		Refresh();
	}
	
	public void OnMissionBtnClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.MissionPanel);
	}



	public void OnActivityBtnClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ActivityPanelViewModule);
	}



	public void OnHeroBtnClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.RankingPanelViewModule);
	}

	public void OnMailBtnClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.MailPanelViewModule);
	}

	public void OnExchangeCdKeyBtnClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ExchangeCdKeyViewPanel);
	}

	public void onButtonShowInviteIdInput()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.InviteIdInputPanel);
	}
	
	/// <summary>
	/// Returns to whichever screen opened the rule panel.
	/// </summary>
	public void OnCloseRuleInfoPanel()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		hallMenuStatus = beforeShowRuleStatus;
		Refresh();
	}

    private void SendMatchGame(int gameConfigId, int inviteId)
    {
        GameUtil.getHallDataModule().SendMatchGame(gameConfigId, inviteId);
    }
	
	
	/// <summary>
	/// Builds the main menu from children already in the panel, using indexes 0 to 3 that match
	/// switchHallShowMode. Later calls return at once because the list is non-empty.
	/// </summary>
	public void SetMainMenuButtons()
	{
		if(m_MainbtnItemList.Count > 0)
		{
			return;
		}
		else
		{
			HallMainButton btn = new HallMainButton();
			
			GameObject obj = GameUtil.FindGameObjectByName(m_MainBtn_panel, "PG_MainBtn_Newer");
			btn.CreateWithInstantiated(m_MainBtn_panel, 
				obj, 
				0, 
				OnMainButtonClick, 
				null );
			
			m_MainbtnItemList.Add(btn);
			
			btn = new HallMainButton();
			
			obj = GameUtil.FindGameObjectByName(m_MainBtn_panel, "PG_MainBtn_Practice");
			btn.CreateWithInstantiated(m_MainBtn_panel, 
				obj, 
				1, 
				OnMainButtonClick, 
				null );
			
			m_MainbtnItemList.Add(btn);
			
			btn = new HallMainButton();
			
			obj = GameUtil.FindGameObjectByName(m_MainBtn_panel, "PG_MainBtn_Free");
			btn.CreateWithInstantiated(m_MainBtn_panel, 
				obj, 
				2, 
				OnMainButtonClick, 
				null );
			
			m_MainbtnItemList.Add(btn);
			
			btn = new HallMainButton();
			
			obj = GameUtil.FindGameObjectByName(m_MainBtn_panel, "PG_MainBtn_Competetion");
			btn.CreateWithInstantiated(m_MainBtn_panel, 
				obj, 
				3, 
				OnMainButtonClick, 
				null );
			
			m_MainbtnItemList.Add(btn);
		}
	}
	
	/// <summary>
	/// Creates four type buttons from the HallRoomButton prefab. Each carries its hall room config
	/// id both as data and as button type, with zero costs and -1 player counts.
	/// </summary>
	public void SetCompetetionTypeTypeRoomButtons()
	{
		m_RepeatButtonHolder.SetActive(true);
        Object prefab = ResourcesManager.Load("UI/Component/HallRoomButton", typeof(GameObject), true);
		
		HallRepeatButton btn = new HallRepeatButton();
		btn.Create(m_RepeatButtonHolder, 
			prefab, 
			0, 
			OnCompetitionTypeButtonClick, 
			3101);
		btn.setRoomButtonType(3101, 0, 0, -1, -1);
		
		m_btnItemList.Add(btn);
		
		btn = new HallRepeatButton();
		btn.Create(m_RepeatButtonHolder, 
			prefab, 
			1, 
			OnCompetitionTypeButtonClick, 
			3102);
		btn.setRoomButtonType(3102, 0, 0, -1, -1);
		
		m_btnItemList.Add(btn);
		
		btn = new HallRepeatButton();
		btn.Create(m_RepeatButtonHolder, 
			prefab, 
			2, 
			OnCompetitionTypeButtonClick, 
			3103);
		btn.setRoomButtonType(3103, 0, 0, -1, -1);
		
		m_btnItemList.Add(btn);
		
		btn = new HallRepeatButton();
		btn.Create(m_RepeatButtonHolder, 
			prefab, 
			3, 
			OnCompetitionTypeButtonClick, 
			3104);
		btn.setRoomButtonType(3104, 0, 0, -1, -1);
		
		m_btnItemList.Add(btn);
	}
	
	/// <summary>
	/// Lists rooms of selectCompetitionType in ascending gameConfigId order, skipping guide,
	/// single-game and Normal configs. Every button is created with index 0.
	/// </summary>
	public void SetCompetetionRoomButtons()
	{
		List<GameConfigRunTimeInfo> runInfo = GameUtil.getHallDataModule().GameConfigRunTimeInfos;
		
		if(runInfo.Count > 0)
		{
			runInfo.Sort((p, q) => p.gameConfigId - q.gameConfigId);
            Object prefab = ResourcesManager.Load("UI/Component/CompetitionRoomButton", typeof(GameObject), true);

			foreach (GameConfigRunTimeInfo currentInfo in runInfo)
			{
				GameConfig_GameConfig currentRoomConfigInfo = GameUtil.GetGameConfigTemplate(currentInfo.gameConfigId);

				if (currentRoomConfigInfo.GameType == (int)NetMessageCommon.GameType.Guidemode)
				{
					continue;
				}
				
				if (currentRoomConfigInfo.GameType == (int)NetMessageCommon.GameType.SingleGame)
				{
					continue;
				}
				
				if (currentRoomConfigInfo.CompetitionType == (int)CompetitionType.Normal)//比赛场随便进
				{
					continue;
				}
				
				if (currentRoomConfigInfo.CompetitionType != (int)selectCompetitionType)
				{
					continue;
				}
				CompetitionRoomRepeatButton btn = new CompetitionRoomRepeatButton();

				btn.Create(m_CompetitionRepeatButtonHolder, 
				           prefab, 
				           0, 
				           OnCompetitionRoomButtonClick, 
				           currentInfo);
				btn.setRoomButtonType(currentInfo.gameConfigId);
				m_competitionbtnItemList.Add(btn);
			}
		}
	}
	
	/// <summary>
	/// Updates costs and player counts on existing buttons whose Data is a runtime info with a
	/// matching id. Type buttons carry an int, so they are skipped.
	/// </summary>
	private void updateButtonStats()
	{
		List<GameConfigRunTimeInfo> runInfo = GameUtil.getHallDataModule().GameConfigRunTimeInfos;
		
		if(runInfo.Count > 0)
		{
			foreach (HallRepeatButton currentBtn in m_btnItemList)
			{
				if (!(currentBtn.Data is GameConfigRunTimeInfo))
				{
					continue;
				}

				GameConfigRunTimeInfo currentInfo = runInfo.Find(p => p.gameConfigId == ((GameConfigRunTimeInfo)currentBtn.Data).gameConfigId);
				if (currentInfo != null)
				{
					GameConfig_GameConfig currentRoomConfigInfo = GameUtil.GetGameConfigTemplate(currentInfo.gameConfigId);
					currentBtn.setRoomButtonType(currentInfo.gameConfigId, 
					                             currentRoomConfigInfo.EntryConditionGold, 
					                             currentRoomConfigInfo.EntryConditionDiamond, 
					                             currentInfo.wantToMatchPlayerCount, 
					                             currentInfo.playingPlayerCount);

				}
			}
		}
	}
	
	/// <summary>
	/// Forces the guide stage screen when the hall is open and not already there, exactly one guide
	/// stage can be entered, and at least one guide stage is enabled.
	/// </summary>
	private void checkIfShowGuideStage()
	{
		if (!Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.HallPanelViewModule))
		{
			return;
		}
		
		if (hallMenuStatus == HallMenuStatus.Newer)
		{
			return;
		}
		
		if (GameUtil.getHallDataModule().GuideStageCanEnters.Count == 1 && GameUtil.getHallDataModule().GuideStageEnabled.Count > 0)
		{
			hallMenuStatus = HallMenuStatus.Newer;
			switchHallShowMode(0);
		}
	}
	
	/// <summary>
	/// Lists free-entry rooms. Guide and single-game configs are skipped, and only configs whose
	/// CompetitionType equals the ImmediatelySignUp option value are kept.
	/// </summary>
	public void SetFreeTypeRoomButtons()
	{
		m_RepeatButtonHolder.SetActive(true);
		
		List<GameConfigRunTimeInfo> runInfo = GameUtil.getHallDataModule().GameConfigRunTimeInfos;
		
		if(runInfo.Count > 0)
		{
			runInfo.Sort((p, q) => p.gameConfigId - q.gameConfigId);
            Object prefab = ResourcesManager.Load("UI/Component/HallRoomButton", typeof(GameObject), true);
			
			// i counts only the buttons actually created, so indexes stay consecutive across
			// skipped configs.
			int i = 0;
			foreach (GameConfigRunTimeInfo currentInfo in runInfo)
			{
				GameConfig_GameConfig currentRoomConfigInfo = GameUtil.GetGameConfigTemplate(currentInfo.gameConfigId);
				if (currentRoomConfigInfo.GameType == (int)NetMessageCommon.GameType.Guidemode)
				{
					continue;
				}
				
				if (currentRoomConfigInfo.GameType == (int)NetMessageCommon.GameType.SingleGame)
				{
					continue;
				}
				
				if (currentRoomConfigInfo.CompetitionType != (int)NetMessageCommon.CompetitionOption.ImmediatelySignUp)//比赛场随便进
				{
					continue;
				}
				
				HallRepeatButton btn = new HallRepeatButton();

				btn.Create(m_RepeatButtonHolder, 
            	           prefab, 
            	           i, 
            	           OnRoomButtonClick, 
            	           currentInfo);
				btn.setRoomButtonType(currentInfo.gameConfigId, 
                                      currentRoomConfigInfo.EntryConditionGold, 
                                      currentRoomConfigInfo.EntryConditionDiamond, 
                                      currentInfo.wantToMatchPlayerCount, 
                                      currentInfo.playingPlayerCount);

                // Storing the runtime info lets updateButtonStats match this button by id later.
                btn.SetData(currentInfo);
				m_btnItemList.Add(btn);
				i++;
			}
		}
	}

	/// <summary>
	/// Stepping below page 1 restores page 1 and skips Refresh.
	/// </summary>
	public void onButtonPrevious()
	{
        GameUtil.PlaySound("UI/U02_anniu", false);
        m_curGuidePage--;
		
		if(m_curGuidePage < 1)
		{
			m_curGuidePage = 1;
			return;
		}
		
		Refresh();
	}
	
	/// <summary>
	/// Applies the same clamp at m_maxStagePage, which was computed on the last guide screen build.
	/// </summary>
	public void onButtonNext()
	{
        GameUtil.PlaySound("UI/U02_anniu", false);
        m_curGuidePage++;
		
		if(m_curGuidePage > m_maxStagePage)
		{
			m_curGuidePage = m_maxStagePage;
			return;
		}
		
		Refresh();
	}
	
	/// <summary>
	/// Ceiling division with a minimum of one page. Seventeen stages give ceil(2.125) = 3, eight
	/// give 1, and zero give 1.
	/// </summary>
	private void CalucateMaxStagePage(int cardCount)
	{
		m_maxStagePage = (int)Math.Ceiling((float)cardCount/(float)MAX_STAGE_PER_PAGE);
		
		if(m_maxStagePage < 1)
		{
			m_maxStagePage = 1;
		}
	}

	/// <summary>
	/// Builds one page of guide stage buttons from GuideStageEnabled, then toggles the arrows for
	/// the first and last page.
	/// </summary>
	public void SetNewerTypeRoomButtons()
	{
		m_GuideStagePanel.SetActive(true);
        Object prefab = ResourcesManager.Load("UI/Component/StageRoomButton", typeof(GameObject), true);

		List<GameConfigRunTimeInfo> runInfo = GameUtil.getHallDataModule().GameConfigRunTimeInfos;
		
		List<GameConfigRunTimeInfo> guideCanEnters = GameUtil.getHallDataModule().GuideStageCanEnters;
		List<GameConfig_GameConfig> guideEnableList = GameUtil.getHallDataModule().GuideStageEnabled;
		
		if (guideEnableList.Count > 0)
		{
			CalucateMaxStagePage(guideEnableList.Count);
			
			//show
			int startIndex = (m_curGuidePage - 1) * MAX_STAGE_PER_PAGE;
			
			// For page 2 with 17 stages, startIndex is 8 and i runs from 8 to 15.
			for (int i = startIndex; i < Math.Min((startIndex+MAX_STAGE_PER_PAGE), guideEnableList.Count); i++)
			{
				GameConfig_GameConfig _gameconfig = guideEnableList[i];
				
				// A stage without runtime info gets no button but still takes its slot in the page
				// range.
				GameConfigRunTimeInfo _info = runInfo.Find(p => p.gameConfigId == _gameconfig.Id);
				if (_info == null)
				{
					continue;
				}
				
				StageRoomButton btn = new StageRoomButton();
				// Flags the last enterable stage as next while its completed count is zero or
				// less.
				if (guideCanEnters.Count > 0 && _gameconfig.Id == guideCanEnters[guideCanEnters.Count-1].gameConfigId 
				    && guideCanEnters[guideCanEnters.Count-1].gameCompletedCount <= 0)
				{
					//next one can enter
					btn.setNextCanEnter(true);
				}
				else
				{
					btn.setNextCanEnter(false);
				}
				
				// Status and the next flag are set before Create, which receives the runtime info
				// as click data.
				btn.setStageStatus(_info.enableEnter);
				btn.Create(m_StageButtonHolder, 
				           prefab, 
				           i, 
				           OnGuideStageRoomClick, 
				           _info);
				m_stageBtnItemList.Add(btn);
			}
			
			
			if (guideCanEnters.Count == 1)
			{
				//"返回按钮"在进入到新手场第一次进行比赛之前消失
				m_ReturnBtn_newer.SetActive(false);
			}
			
			// With a single page both arrows hide, because page 1 is also the last page.
			if (m_curGuidePage == 1)
			{
				m_StageListLeftArrow.SetActive(false);
			}
			else
			{
				m_StageListLeftArrow.SetActive(true);
			}
			
			if (m_curGuidePage == m_maxStagePage)
			{
				m_StageListRightArrow.SetActive(false);
			}
			else
			{
				m_StageListRightArrow.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Fills the detail texts for m_SelectCompetitionRoomId. When no runtime info has that id, the
	/// texts keep their previous values.
	/// </summary>
	public void ShowCompetitionDetailPanel()
	{
		List<GameConfigRunTimeInfo> runInfo = GameUtil.getHallDataModule().GameConfigRunTimeInfos;
		List<GameConfigRunTimeInfo> checkInfoList = runInfo.FindAll(p => p.gameConfigId == m_SelectCompetitionRoomId);
		
		if (checkInfoList.Count>0)//存在
		{
			HallRoomConfig_HallRoomConfig currentHallRoomConfigInfo = LocalModelManager.Instance.GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(m_SelectCompetitionRoomId);
			
			GameConfig_GameConfig info = GameUtil.GetGameConfigTemplate(m_SelectCompetitionRoomId);
			string title = currentHallRoomConfigInfo.Title;
			string competitionType = GameUtil.GetCompetitionTypeName(info.CompetitionType);
			string detilTitle = string.Empty;
			// TitleType selects the format arguments: 1 uses the gold cost, 2 the diamond cost,
			// and any other value both.
			if (currentHallRoomConfigInfo.TitleType == 1)
			{
				detilTitle = GameUtil.GetLocalString(title, info.CompetitionSignUpCostGold, competitionType);
			}
			else if (currentHallRoomConfigInfo.TitleType == 2)
			{
				detilTitle = GameUtil.GetLocalString(title, info.CompetitionSignUpCostDiamond, competitionType);
			}
			else
			{
				detilTitle = GameUtil.GetLocalString(title, info.CompetitionSignUpCostGold, info.CompetitionSignUpCostDiamond, competitionType);
			}
			m_Detail_Title_Text.GetComponent<Text>().text = detilTitle;
			m_MemberCnt_Text.GetComponent<Text>().text = GameUtil.GetLocalString("CompetitionNeedPlayerCnt", info.CompetitionNeedPlayerCount);
			if (info.CompetitionType == (int)CompetitionType.Gold)
			{
				m_Join_Fee.GetComponent<Text>().text = GameUtil.GetLocalString("CompetitionJointFee_Gold", info.CompetitionSignUpCostGold);
			}
			else if (info.CompetitionType == (int)CompetitionType.Gold)
			{
				m_Join_Fee.GetComponent<Text>().text = GameUtil.GetLocalString("CompetitionJointFee_Food", info.CompetitionSignUpCostDiamond);
			}
			else
			{
				m_Join_Fee.GetComponent<Text>().text = GameUtil.GetLocalString("CompetitionJointFee_GoldFood", info.CompetitionSignUpCostGold, info.CompetitionSignUpCostDiamond);
			}
			// Formats curMatchingPlayerCnt and the needed player count into the localized progress
			// string.
			m_Joined_Member.GetComponent<Text>().text = GameUtil.GetLocalString("CompetitionMatchingPlayer", curMatchingPlayerCnt, info.CompetitionNeedPlayerCount);
        }
	}
	
	/// <summary>
	/// Reads the award or rule text from the simplified-Chinese string table by fixed ids.
	/// </summary>
	private void ShowCompetitionRuleInfo()
	{
		if (m_CompetitionRuleType == CompetitonRuleShowType.Award)
		{
			m_Rule_Info_Title.GetComponent<Text>().text = "奖励方案";
			
			string ruleInfo = LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById("AwardMethodIntroduce").Value;
			m_Rule_Info_Detail.GetComponent<Text>().text = ruleInfo;
		}
		else
		{
			m_Rule_Info_Title.GetComponent<Text>().text = "比赛规则";

			string ruleInfo = LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById("CompetitionRuleIntroduce").Value;
			m_Rule_Info_Detail.GetComponent<Text>().text = ruleInfo;
		}
	}

	/// <summary>
	/// Fills the promotion panel from competitionResult. The title is built as on the detail panel,
	/// the ranking comes from the result, and the score comes from the account's
	/// CompetitionResultAttr.
	/// </summary>
	private void SetPromotionPanelInfo()
	{
		if (competitionResult != null)
		{
			int id = competitionResult.gameConfigId;
			
			//title
			GameConfig_GameConfig gameConfig = LocalModelManager.Instance.GetGameConfig_GameConfigModelInstance().GetElementById(id);
			HallRoomConfig_HallRoomConfig hallRoomConfig = LocalModelManager.Instance.GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(id);

			string title = hallRoomConfig.Title;
			string competitionType = GameUtil.GetCompetitionTypeName(gameConfig.CompetitionType);
			string detilTitle = string.Empty;
			if (hallRoomConfig.TitleType == 1)
			{
				detilTitle = GameUtil.GetLocalString(title, gameConfig.CompetitionSignUpCostGold, competitionType);
			}
			else if (hallRoomConfig.TitleType == 2)
			{
				detilTitle = GameUtil.GetLocalString(title, gameConfig.CompetitionSignUpCostDiamond, competitionType);
			}
			else
			{
				detilTitle = GameUtil.GetLocalString(title, gameConfig.CompetitionSignUpCostGold, gameConfig.CompetitionSignUpCostDiamond, competitionType);
			}
			m_Promo_Title_Text.GetComponent<Text>().text = detilTitle;

			//rank
			m_Promo_Ranking_Text.GetComponent<Text>().text = "当前排名：" + competitionResult.ranking;
			
			//score
			long score = GameUtil.getAccountDataModule().CompetitionResultAttr[PlayerAttributeKey.CurScore];
			m_Promo_Score_Text.GetComponent<Text>().text = "当前积分：" + score.ToString();
			
			m_Promo_Member_Text.GetComponent<Text>().text = "晋级人数";
		}
	}

	/// <summary>
	/// Updates both currency counters, destroys all dynamic buttons and hides every optional panel.
	/// The switch on hallMenuStatus then enables and fills at most one screen.
	/// </summary>
	public override void OnRefresh()
	{
		m_textDiamond.text = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Diamond].ToString();
		m_textGold.text = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Gold].ToString();
		
		// Children are destroyed before the wrapper lists are cleared, so each rebuilt screen
		// starts empty.
		GameUtil.DestoryAllChildren(m_RepeatButtonHolder);
		GameUtil.DestoryAllChildren(m_CompetitionRepeatButtonHolder);
		
		GameUtil.DestoryAllChildren(m_StageButtonHolder);

		m_btnItemList.Clear();
		m_stageBtnItemList.Clear();
		
		m_GuideStagePanel.SetActive(false);
		m_RepeatButtonHolder.SetActive(false);
		m_CompList_Panel.SetActive(false);
		m_Competition_Detail.SetActive(false);
        m_bottombuttonsPanel.SetActive(false);
		m_Detail_Rule_Info_Panel.SetActive(false);
		m_Promotion_Panel.SetActive(false);

		m_ShowInputInviteIdBtn.SetActive(false);
		
        m_MainBtn_panel.SetActive(false);
		
		//判断当前菜单状态选择显示哪套界面
		switch (hallMenuStatus)
		{
		case HallMenuStatus.Main:
			
			m_ShowInputInviteIdBtn.SetActive(true);
			m_MainBtn_panel.SetActive(true);
			m_bottombuttonsPanel.SetActive(true);
			SetMainMenuButtons();
			break;
		case HallMenuStatus.Newer:
			SetNewerTypeRoomButtons();
			break;
		case HallMenuStatus.Free:
			SetFreeTypeRoomButtons();
			break;
		case HallMenuStatus.CompetitionType:
			SetCompetetionTypeTypeRoomButtons();
			break;
		case HallMenuStatus.Competition:
			m_CompList_Panel.SetActive(true);
			SetCompetetionRoomButtons();
			break;
		case HallMenuStatus.CompetitionDetail:
			m_Competition_Detail.SetActive(true);
			ShowCompetitionDetailPanel();
			break;
		case HallMenuStatus.CompetitionRuleInfo:
			m_Detail_Rule_Info_Panel.SetActive(true);
			ShowCompetitionRuleInfo();
			break;
		case HallMenuStatus.PromotionWait:
			m_Promotion_Panel.SetActive(true);
			SetPromotionPanelInfo();
			break;
		default: break;
		}
		
		if (m_btnItemList.Count > 1)
		{
			// Spacing uses integer division. Two buttons give 60 × (4/2)² = 240, three or four
			// give 60, and five or more give 0.
			m_RepeatButtonHolder.GetComponent<GridLayoutGroup>().spacing = new Vector2(60 * Mathf.Pow((int)(4/m_btnItemList.Count), 2), 0);
		}

		// The exchange button is only hidden here, when the matching version config has lowKey
		// set. Nothing in this method shows it again.
		ServerCommon.VersionConfig matchedVC = Singleton<ServerCommon.VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
		if (matchedVC != null && matchedVC.lowKey)
		{
			m_Exchangebtn.SetActive(false);
		}
	}

	/// <summary>
	/// Destroys every wrapper in the four button lists and empties them, then drops the repeat
	/// holder reference.
	/// </summary>
	public override void ClearAll()
	{
		foreach (HallRepeatButton item in m_btnItemList)
		{
			item.Destory();
		}
        m_btnItemList.Clear();

		foreach (StageRoomButton item in m_stageBtnItemList)
		{
			item.Destory();
		}
		m_stageBtnItemList.Clear();

		foreach (HallMainButton item in m_MainbtnItemList)
		{
			item.Destory();
		}
		m_MainbtnItemList.Clear();

		foreach (CompetitionRoomRepeatButton item in m_competitionbtnItemList)
		{
			item.Destory();
		}
		m_competitionbtnItemList.Clear();

		m_RepeatButtonHolder = null;
	}
}
