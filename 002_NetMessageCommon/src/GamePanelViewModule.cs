/*
 * Builds and maintains the in-game table view. OnCreate instantiates the GamePanel prefab and, for
 * each of the PLAYER_COUNT positions, creates an info panel and a head panel under named anchors.
 * OnOpen and most handled events then call Refresh, which fills those panels again from the game
 * data module. Panel lists are indexed by side index, and every lookup into the game's player list
 * converts that to a seat index through SideIndex2SeatIndex. Selecting a card goes through
 * CanSelectCard, which leads either to an action-selection panel or to a direct request to the
 * server. Energy and current-player effects are hidden later by Invoke timers, which OnClose
 * cancels before it destroys the panels.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 显示Game Panel的模块,包括界面初始化，刷新，关闭等工作
/// </summary>
public class GamePanelViewModule : ViewModule
{
    /// <summary>
    /// Shown or hidden together with every info panel by SetDebugPanelVisible; it must be set
    /// before that method runs.
    /// </summary>
    GameObject m_battleFieldPanel;  // 场地
    /// <summary>
    /// Parent of the attacker's table cards; SetTableCard and ClearAll destroy its children and
    /// rebuild them.
    /// </summary>
    GameObject m_attackerCardAnchor;  // 攻方场地牌列表
    GameObject m_opponentCardAnchor;  // 防御方场地列表
    /// <summary>
    /// Last value passed to SetDebugPanelVisible; OnOpen sets it from the DebugGUI switch each time
    /// the view opens.
    /// </summary>
    bool m_IsDebugPanelVisible = false;

    /// <summary>
    /// One anchor per side index, taken in OnCreate from objects named PG_PlayerInfoAnchor00,
    /// PG_PlayerInfoAnchor01 and so on; OnRefresh loops over this array's length.
    /// </summary>
    readonly GameObject[] m_playerInfoAnchors = new GameObject[GameLogic.GameConstant.PLAYER_COUNT];
    readonly List<string> m_userNameList = new List<string>();  // 玩家的名字列表
    /// <summary>
    /// The info and head panel lists are filled in the same OnCreate loop, so entry i in each list
    /// belongs to side index i; OnClose destroys and clears both lists.
    /// </summary>
    readonly List<ViewModules.ViewCommon.PlayerInfoPanel> m_playerInfoPanelList = new List<ViewModules.ViewCommon.PlayerInfoPanel>();  // 玩家信息界面列表
    readonly List<ViewModules.ViewCommon.PlayerHeadPanel> m_playerHeadPanelList = new List<ViewModules.ViewCommon.PlayerHeadPanel>();

    // ------------------------------------------------------

    public override string OnGetModuleName()
    {
        return ViewModuleName.GamePanelViewModule;
    }

    /// <summary>
    /// Registers this module for each network message tag and local EventId that OnHandleEvent
    /// switches on.
    /// </summary>
    public override void OnSubscribeEvents( EventSystem eventSystem )
    {
        eventSystem.subscribeEvent( (int)NetMessageCommon.MessageTagCommand.START_GAME, this );
        eventSystem.subscribeEvent( (int)NetMessageCommon.MessageTagCommand.SELECT_CARD_END, this );
        eventSystem.subscribeEvent( (int)NetMessageCommon.MessageCommand.MSG_MOVECARDS, this );
        eventSystem.subscribeEvent( (int)NetMessageCommon.MessageTagCommand.PlayerAttributeChange, this );
        eventSystem.subscribeEvent( (int)NetMessageCommon.MessageTagCommand.UpdateGame, this );
        eventSystem.subscribeEvent( (int)NetMessageCommon.MessageTagCommand.UpdateGameStatus, this );
        eventSystem.subscribeEvent( (int)NetMessageCommon.MessageTagCommand.UpdateShowButton, this );
        eventSystem.subscribeEvent( (int)NetMessageCommon.MessageTagCommand.UpdateGame, this );
        eventSystem.subscribeEvent( (int)NetMessageCommon.MessageTagCommand.SHOW_CONTEND_STRATEGY_PLAYER_SELECT_CAMP, this );
        eventSystem.subscribeEvent( (int)NetMessageCommon.MessageTagCommand.SHOW_CONTEND_STRATEGY_PLAYER_PROGRESS, this );
        eventSystem.subscribeEvent( EventId.SelectCard, this );
        eventSystem.subscribeEvent( EventId.SelectOneCardWithAllowedAction, this );
        eventSystem.subscribeEvent( EventId.RefreshCheckPanel, this );
        eventSystem.subscribeEvent( EventId.GetSelfStartGameInfo, this );
        eventSystem.subscribeEvent( EventId.CaptureCardSelected, this );
        eventSystem.subscribeEvent( (int)NetMessageCommon.MessageTagCommand.GAME_END, this );
        eventSystem.subscribeEvent( (int)NetMessageCommon.MessageTagCommand.SHOW_QUICK_CHAT, this );

        eventSystem.subscribeEvent((int)NetMessageCommon.MessageTagCommand.PlayerAttributeChange, this);
        eventSystem.subscribeEvent(EventId.AiRunning, this);

    }

    // ------------------------------------------------------

    public override void OnHandleEvent( EventObject eventObject )
    {
        // Most branches end in Refresh, which rebuilds every panel from the game data module
        // instead of applying the message payload directly.
        int id = eventObject.m_eventId;
        switch( id )
        {
            case( (int)NetMessageCommon.MessageTagCommand.PlayerAttributeChange ):
                {
                    // Attribute changes are drawn only while the game is in Play or Init status;
                    // in any other status the event is ignored.
                    if(GameUtil.getGameDataModule().Game.Status == GameLogic.Game.GameStatus.Play || GameUtil.getGameDataModule().Game.Status == GameLogic.Game.GameStatus.Init)
                    {
                        //玩家点玩卡之后会进来
                        var netMsg = eventObject.m_eventData as NetMessageCommon.GCAttributeChange;
                        // Only energy changes that the message marks with showEffect play the up
                        // or down animation, while Refresh runs for any attribute key.
                        if (netMsg.key == NetMessageCommon.PlayerAttributeKey.Energy && netMsg.showEffect)
                        {
                            showEngeryChangeEffect(netMsg.seatIndex, netMsg.changeValue);
                        }
                        Refresh();
                    }
                }
                break;

            case( (int)NetMessageCommon.MessageTagCommand.UpdateGame ):
                {
                    Refresh();
                }
                break;

            case EventId.SelectCard:
                // A card click is ignored entirely while the local player is under AI trust.
                if (GameUtil.getGameDataModule().getSelf().TrustAiRunning)
                {
                    LogUtil.Info("Didn't select card. because you are trust.");
                    break;
                }
                int cardTemplateId = (int)eventObject.m_eventData;
                int actionTypes;
                Dictionary<NetMessageCommon.ActionType, string> failReasons;
                // CanSelectCard returns a code and fills actionTypes and failReasons; the branches
                // below handle codes 0 to 3, and any other value does nothing.
                int ret = GameUtil.getGameDataModule().CanSelectCard(cardTemplateId, out actionTypes, out failReasons);
                if (ret == 0)
                {
                    // Code 0 logs each non-null fail reason, then still opens the action panel
                    // when the card is in the local hand, it is the local turn and card selection
                    // is allowed.
                    foreach (var fail in failReasons)
                    {
                        if (fail.Value != null)
                            LogUtil.Info(" actionType = " + fail.Key + " failReason = " + GameLogic.GameLocalString.getStringWithoutFormat(fail.Value));
                    }
                    var card = GameUtil.getGameDataModule().getSelfCardHandIn(cardTemplateId);
                    if (card != null
                        && GameUtil.getGameDataModule().IsMyTurn()
                        && GameUtil.getGameDataModule().getSelf().AllowSelectCards)
                    {
                        // ShowActionPanel is dispatched with -1 here instead of a card id; the
                        // selection panel then opens unless AllowSelectCardsActionTypes equals 8.
                        GameUtil.DispatchEvent(EventId.ShowActionPanel, -1);
                        if(GameUtil.getGameDataModule().getSelf().AllowSelectCardsActionTypes != 8)
                            GameUtil.ShowActionSelectActionPanelViewModule(cardTemplateId, actionTypes, failReasons);
                    }
                }
                else if (ret == 1)
                {
                    // Code 1 sends the card to the server as Selected without showing any panel.
                    GameUtil.SelectOneCard2Server(cardTemplateId, NetMessageCommon.ActionType.Selected);
                }
                else if (ret == 2)
                {
                    // 触发弹出60帧 选择操作界面的特效
                    GameUtil.DispatchEvent(EventId.ShowActionPanel, cardTemplateId);

                    // Code 2 dispatches the card id with ShowActionPanel and opens the selection
                    // panel with the allowed action types and fail reasons.
                    GameUtil.ShowActionSelectActionPanelViewModule(cardTemplateId, actionTypes, failReasons);
                }
                else if (ret == 3)
                {
                    // Code 3 looks up which player holds the card, so the request carries that
                    // owner's seat index together with the card id.
                    GameLogic.Player owner = GameUtil.getGameDataModule().Game.findCardInWhichPlayer(cardTemplateId);
                    GameUtil.SelectOneOpponentCaptureCard2Server(owner.SeatIndex, cardTemplateId);
                }
                break;

            case( (int)NetMessageCommon.MessageTagCommand.UpdateShowButton ):
                {
                    Refresh();
                    // Attack buttons are refreshed only on this event and on CaptureCardSelected;
                    // OnRefresh leaves them as they were.
                    refreshAttackButton();
                }
                break;

            case( (int)NetMessageCommon.MessageTagCommand.SHOW_CONTEND_STRATEGY_PLAYER_SELECT_CAMP ):
                {
                    var netMsg = eventObject.m_eventData as NetMessageCommon.GCShowSelectCampPanel;
                    // Camp selection is handed to SelectCampPanelViewModule, which is fetched by
                    // name from the ViewModuleManager singleton.
                    SelectCampPanelViewModule module = Singleton<ViewModuleManager>.getSingleton().getViewModule<SelectCampPanelViewModule>( ViewModuleName.SelectCampPanelViewModule );
                    module.showSelectCampPanel( netMsg.StrategyId );
                }
                break;

            case( (int)NetMessageCommon.MessageTagCommand.SHOW_CONTEND_STRATEGY_PLAYER_PROGRESS ):
                {
                    Refresh();
                }
                break;

            case( (int)NetMessageCommon.MessageTagCommand.START_GAME ):
                {
                    // START_GAME dispatches ShowActionPanel with -1 before it refreshes.
                    GameUtil.DispatchEvent(EventId.ShowActionPanel, -1);
                    Refresh();
                }
                break;

            case EventId.GetSelfStartGameInfo:
                {
                    // Nothing
                }
                break;

            case( (int)NetMessageCommon.MessageCommand.MSG_MOVECARDS ):
                {
                    var netMsg = eventObject.m_eventData as NetMessageCommon.GCMoveCards;
                    Refresh();
                }
                break;

            case EventId.AiRunning:
                Refresh();
                break;

            case ((int)NetMessageCommon.MessageTagCommand.GameStatusChange):
            case ((int)NetMessageCommon.MessageTagCommand.UpdateGameStatus):
                {
                    // Status events redraw only in Play or Init, using the same rule as attribute
                    // changes.
                    if (GameUtil.getGameDataModule().Game.Status == GameLogic.Game.GameStatus.Play || GameUtil.getGameDataModule().Game.Status == GameLogic.Game.GameStatus.Init)
                        Refresh();
                }
                break;

            case( (int)NetMessageCommon.MessageTagCommand.SELECT_CARD_END ):
                {
                    Refresh();
                    // The target flag is refreshed only after SELECT_CARD_END and not inside
                    // OnRefresh, so it keeps its last state between these events.
                    refreshCurTargetFlag();
                }
                break;

            case( (int)NetMessageCommon.MessageTagCommand.SHOW_QUICK_CHAT ):
                {
                    var netMsg = eventObject.m_eventData as NetMessageCommon.GCShowQuickChatMsg;
                    onShowQuickChat(netMsg.seatIndex, netMsg.selectIndex );
                }
                break;

            case( (int)NetMessageCommon.MessageTagCommand.GAME_END ):
                {
                    NetMessageCommon.GCGameEnd netMsg = eventObject.m_eventData as NetMessageCommon.GCGameEnd;
                    // GAME_END closes this module and then destroys the ordered scene effects.
                    CloseThisViewModule();
                    // Destory effect
                    Singleton<GameApp>.getSingleton().SceneEffectDJ.DestroyOrderedEffect();
                }
                break;

            case EventId.RefreshCheckPanel:
                {
                    Refresh();
                }
                break;

            case EventId.CaptureCardSelected:
                {
					refreshAttackButton();
                    Refresh();
                }
                break;
        }
    }

    // ------------------------------------------------------
    public override GameObject OnCreate()
    {
        // Builds the panel tree once: it loads and instantiates the GamePanel prefab, collects its
        // descendants by name, then creates the panels for each side under their anchors.
        UnityEngine.Object prefab = ResourcesManager.Load("UI/GamePanel", typeof(GameObject));
        GameObject rootObject = Object.Instantiate(prefab) as GameObject; // 场景对象

        // 收集所有孩子元素
        Dictionary<string, GameObject> gameObjectsMap = ViewTools.collectAllGameObjects(rootObject);

        // The format {0:D2} pads the index, so for i = 3 the names are PG_PlayerInfoAnchor03,
        // PG_PlayerHeadAnchor03 and prefab UI/Component/PlayerHeadPanel03. Each index needs its
        // own anchors and head prefab, and a missing name throws KeyNotFoundException from the
        // dictionary.
        for (int i = 0; i < GameLogic.GameConstant.PLAYER_COUNT; i++)
        {
            var playerInfoPanel = new ViewModules.ViewCommon.PlayerInfoPanel();
            m_playerInfoAnchors[i] = gameObjectsMap[string.Format("PG_PlayerInfoAnchor{0:D2}",i)];
            // 创建游戏第i个Item
            UnityEngine.Object playerInfoPrefab = ResourcesManager.Load("UI/Component/PlayerInfoPanel", typeof(GameObject));
            playerInfoPanel.Create(m_playerInfoAnchors[i], playerInfoPrefab, i, onSeatItemClicked, i);
            m_playerInfoPanelList.Add(playerInfoPanel);

            ViewModules.ViewCommon.PlayerHeadPanel headPanel = new ViewModules.ViewCommon.PlayerHeadPanel();
            GameObject anchorHead = gameObjectsMap[string.Format("PG_PlayerHeadAnchor{0:D2}", i)];
            UnityEngine.Object _playerHeadPrefab = ResourcesManager.Load(string.Format("UI/Component/PlayerHeadPanel{0:D2}", i), typeof(GameObject));
            headPanel.Create(anchorHead, _playerHeadPrefab, i, onSeatItemClickedInPlayerHeadInfo, i);
            m_playerHeadPanelList.Add(headPanel);
            // The head icon starts as a random id from 1 to 3, because the int form of
            // Random.Range excludes its upper bound; OnRefresh later replaces it with the player's
            // HeadIconId.
            headPanel.SetHeadIcon(Random.Range(1,4));
        }

        m_attackerCardAnchor = gameObjectsMap["PG_AttackerCardAnchor"];
        m_opponentCardAnchor = gameObjectsMap["PG_OpponentCardAnchor"];
        m_battleFieldPanel = gameObjectsMap["PG_BattleFieldPanel"];

        
        return rootObject;
    }
    
    /// <summary>
    /// Shows or hides all info panels and the battlefield panel together and leaves the head panels
    /// untouched.
    /// </summary>
    public void SetDebugPanelVisible(bool isVisible)
    {
        m_IsDebugPanelVisible = isVisible;
        for (int i = 0; i < m_playerInfoPanelList.Count; ++i)
        {
            m_playerInfoPanelList[i].RootGameObject.SetActive(m_IsDebugPanelVisible);
        }
        m_battleFieldPanel.SetActive(m_IsDebugPanelVisible);
    }

    // ------------------------------------------------------

    public override void OnOpen()
    {
        // Debug visibility is read from the DebugGUI switch on every open, before the first
        // Refresh.
        SetDebugPanelVisible(MonoSingleton<DebugGUI>.getSingleton().m_turnOnGamePanelViewModule);
        Refresh();

        Singleton<GameApp>.getSingleton().AudioEffectDJ.WantToOrder( (int)EffectGroupType.UI_CommonBGM, true );         

        Singleton<GameApp>.getSingleton().AudioEffectDJ.WantToGroup( (int)EffectGroupType.GameScene_BGM );
        Singleton<GameApp>.getSingleton().SceneEffectDJ.WantToOrder( (int)SceneEffectGroupType.Ambient_Other_BG, false, 1 );

        // Any energy effect, and any current-flag effect of a player who is not current, left over
        // from earlier is hidden on open.
        HideEngergyEffect();
        HideCurrentFlagUIEffect();
    }

    public override void OnClose()
    {
        HideEngergyEffect();
        // Each pending timer is cancelled right after its effect is hidden, so it cannot fire on
        // panels that are destroyed below.
        CancelInvoke("HideEngergyEffect");
        HideCurrentFlagUIEffect();
        CancelInvoke("HideCurrentFlagUIEffect");
        // ClearAll must run before the anchors are set to null, because it destroys children under
        // the table-card anchors.
        ClearAll();
        foreach (var playerInfoPanel in m_playerInfoPanelList)
            playerInfoPanel.Destory();
        m_playerInfoPanelList.Clear();
        foreach (var playerHeadPanel in m_playerHeadPanelList)
            playerHeadPanel.Destory();
        m_playerHeadPanelList.Clear();

        for(int i = 0; i < m_playerInfoAnchors.Length; ++i)
            m_playerInfoAnchors[i] = null;
        m_battleFieldPanel = null;
        m_attackerCardAnchor = null;
        m_opponentCardAnchor = null;
    }
    // ------------------------------------------------------

    public override void OnRefresh()
    {
        // Rebuilds from scratch. It clears hand and table cards, then for each side index it maps
        // to a seat and copies that player's gold, energy, hand, recruit and capture cards to the
        // info panel, and name, gold, icon and energy to the head panel.
        ClearAll();

        // 准备玩家信息项
        Object playerInfoPrefab = ResourcesManager.Load("UI/Component/PlayerInfoPanel", typeof(GameObject));
        var player = GameUtil.getGameDataModule().getSelf();

        // Repeat 刷新玩家模块
        for (int i = 0; i < m_playerInfoAnchors.Length; ++i )
        {
            // Example: if side 0 maps to seat 2, panel 0 shows PlayerList[2] and is labelled "seat
            // 2".
            int seatIndex = GameUtil.getGameDataModule().SideIndex2SeatIndex(i);
            var playerInfo = GameUtil.getGameDataModule().Game.PlayerList[seatIndex];

            m_playerInfoPanelList[i].SetUserName("seat "+seatIndex);
            m_playerInfoPanelList[i].SetGold( playerInfo.PlayerAttribute[NetMessageCommon.PlayerAttributeKey.Gold] );
            m_playerInfoPanelList[i].SetEnergy(playerInfo.PlayerAttribute[NetMessageCommon.PlayerAttributeKey.Energy]);
            // Hand and capture cards are told whether this seat is the local one; capture cards
            // also receive the local player's AllowSelectOpponentCaptures.
            m_playerInfoPanelList[i].SetHandCards(playerInfo.CardsInHand, seatIndex == GameUtil.getGameDataModule().SelfSeatIndex);
            m_playerInfoPanelList[i].SetWaitingRecruitCards(playerInfo.CardsWaitingRecruit);
            m_playerInfoPanelList[i].SetCaptureCards(playerInfo.CardsCapture,seatIndex == GameUtil.getGameDataModule().SelfSeatIndex, player.AllowSelectOpponentCaptures);


            m_playerHeadPanelList[i].SetUserName(playerInfo.NickName);
            // Head panel gold reads the attribute key named by the local player's
            // PlayerAttributeKeyUseInGame for every seat, while the info panel always reads Gold.
            m_playerHeadPanelList[i].SetGold(playerInfo.PlayerAttribute[GameUtil.getGameDataModule().getSelf().PlayerAttributeKeyUseInGame]);
            m_playerHeadPanelList[i].SetHeadIcon(playerInfo.HeadIconId);
            m_playerHeadPanelList[i].SetEnergy(playerInfo.PlayerAttribute[NetMessageCommon.PlayerAttributeKey.Energy]);
        }

        // Button and flag refreshes run after the panels are filled; refreshCountdown also runs on
        // every Update.
        refreshEndTurnButton();
        refreshCurFlag();
        refreshTrustFlag();
        refreshTrustButton();
        refreshCancelButton();
        refreshCountdown();
        // Table cards are rebuilt only when their list is non-empty; ClearAll has already emptied
        // both anchors, so an empty list leaves its anchor empty.
        if (GameUtil.getGameDataModule().Game.AttackerCard.Count > 0)
        {
            // 重新刷新攻方牌
            SetTableCard(m_attackerCardAnchor, GameUtil.getGameDataModule().Game.AttackerCard);
        }
        if (GameUtil.getGameDataModule().Game.OpponentCard.Count > 0)
        {
            // 重新刷新防守方牌
            SetTableCard(m_opponentCardAnchor, GameUtil.getGameDataModule().Game.OpponentCard);
        }
    }
    public ViewModules.ViewCommon.PlayerInfoPanel GetPlayerInfoPanel(int seatIndex)
    {
        // The panel list is ordered by side, so the seat index must be converted before indexing.
        int sideIndex = GameUtil.getGameDataModule().SeatIndex2SideIndex(seatIndex);
        return m_playerInfoPanelList[sideIndex];
    }
    public void SetTableCard(GameObject objRoot, List<GameLogic.Card> cardList)
    {
        // Every existing child of objRoot is destroyed first, so repeated calls replace the cards
        // instead of adding to them; each card object is passed as its button's click data.
        GameUtil.DestoryAllChildren(objRoot, null);

        UnityEngine.Object prefab = ResourcesManager.Load("UI/Component/RepeatViewItemButton", typeof(GameObject));
        foreach (var card in cardList)
        {
            var cardInfoPanel = new ViewModules.ViewCommon.RepeatViewItemButton();
            cardInfoPanel.Create(objRoot, prefab, 0, onTableCardClicked, card);
            cardInfoPanel.SetName(card.ToStringWithColor() );
        }
    }

    public void onTableCardClicked(int index, object data)
    {
    }

    public void onSeatItemClicked(int index, object data)
    {
    }

    public void onSeatItemClickedInPlayerHeadInfo(int index, object data)
    {
        // The player's own head opens the quick chat phrases.
        if (GameUtil.getGameDataModule().SideIndex2SeatIndex(index) == GameUtil.getGameDataModule().SelfSeatIndex)
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.QuickChatViewModule);
        }
    }
    // ------------------------------------------------------

    public override void ClearAll()
    {
        // Only hand cards and the two table anchors are cleared here; gold, energy, flags and
        // buttons are overwritten by OnRefresh instead.
        foreach (var playerInfoPanel in m_playerInfoPanelList)
            playerInfoPanel.ClearHandCards();

        GameUtil.DestoryAllChildren(m_attackerCardAnchor, null);
        GameUtil.DestoryAllChildren(m_opponentCardAnchor, null);
    }


    /**
    * 显示体力变化的效果
    */
    private void showEngeryChangeEffect(int seatId ,long changeValue)
    {
        int sideIndex = GameUtil.getGameDataModule().SeatIndex2SideIndex(seatId);
        ViewModules.ViewCommon.PlayerHeadPanel playerHeadPanel = m_playerHeadPanelList[sideIndex];
        // A positive change plays the HP-up effect; zero or a negative change, for example -2,
        // plays the sound and the HP-down effect.
        if (changeValue>0)
        {
            playerHeadPanel.playEngergyEffect_HPUP();
        }
        else
        {
            GameUtil.PlaySound("C14_hunluan2",false);
            playerHeadPanel.playEngergyEffect_HPDOWN();

        }
        // Restarting the timer means every head panel's energy effect hides 3 seconds after the
        // latest change, not after each change.
        CancelInvoke("HideEngergyEffect");
        Invoke("HideEngergyEffect",3.0f);
    }
    /**
 * 隐藏体力变化的效果
 */
    public void HideEngergyEffect(){
        // Null entries are skipped; after OnClose clears the list, the loop runs zero times.
        foreach(var playerHeadPanel in m_playerHeadPanelList )
        {
            if (playerHeadPanel != null)
                playerHeadPanel.HideEngergyEffect();
        }
    }

    /**
     * 隐藏非当前玩家的当前标志效果
     */
    public void HideCurrentFlagUIEffect(){
        // Indexes both lists up to PLAYER_COUNT, so it needs the panels from OnCreate; only the
        // head panel of the current player keeps its effect.
        for (var i = 0; i < GameLogic.GameConstant.PLAYER_COUNT; i++)
        {
            var playerInfoPanel = m_playerInfoPanelList[i];
            var playerHeadPanel = m_playerHeadPanelList[i];
            if (GameUtil.getGameDataModule().Game.CurPlayerIndex != GameUtil.getGameDataModule().SideIndex2SeatIndex(playerInfoPanel.Index ))
            {
                playerHeadPanel.HideCurrentFlagUIEffect();
            }
        }
    }

    public void refreshAttackButton()
    {
        // Returns early when either panel list is empty, such as before OnCreate or after OnClose.
        if (m_playerInfoPanelList.Count == 0 || m_playerHeadPanelList.Count == 0)
            return;

        for (int i = 0; i < GameLogic.GameConstant.PLAYER_COUNT;++i)
        {
            var playerInfoPanel = m_playerInfoPanelList[i];
            var playerHeadPanel = m_playerHeadPanelList[i];
            if (GameUtil.getGameDataModule().SideIndex2SeatIndex(playerInfoPanel.Index ) != GameUtil.getGameDataModule().SelfSeatIndex)
            {
                // Opponents show the BtnAttack entry only when the array has a second entry. Otherwise
                // their buttons keep their previous state.
                if (GameUtil.getGameDataModule().IsShowButton.Length > 1 )
                {
                    playerInfoPanel.showAttackButton(GameUtil.getGameDataModule().IsShowButton[(int)NetMessageCommon.ButtonType.BtnAttack]);
                    playerHeadPanel.showAttackButton(GameUtil.getGameDataModule().IsShowButton[(int)NetMessageCommon.ButtonType.BtnAttack]);
                }
            }else{
                // The local seat never shows an attack button.
                playerInfoPanel.showAttackButton(false);
                playerHeadPanel.showAttackButton(false);
            }
        }
    }

    public void refreshTrustButton()
    {
        // Only the info panel of the local seat shows the trust button.
        foreach (var playerInfoPanel in m_playerInfoPanelList)
        {
            if (GameUtil.getGameDataModule().SideIndex2SeatIndex(playerInfoPanel.Index ) == GameUtil.getGameDataModule().SelfSeatIndex)
            {
                playerInfoPanel.showTrustButton(true);
            }
            else
            {
                playerInfoPanel.showTrustButton(false);
            }
        }
    }

    public void refreshCancelButton()
    {
        foreach (var playerInfoPanel in m_playerInfoPanelList)
        {
            if (GameUtil.getGameDataModule().SideIndex2SeatIndex(playerInfoPanel.Index ) == GameUtil.getGameDataModule().SelfSeatIndex)
            {
                // The cancel button follows the BtnCancel entry and appears only on the local seat.
                playerInfoPanel.showCancelButton(GameUtil.getGameDataModule().IsShowButton[(int)NetMessageCommon.ButtonType.BtnCancel]);
            }
            else
            {
                playerInfoPanel.showCancelButton(false);
            }
        }
    }

    void hideAllQuickChatMsg()
    {
        foreach (var playerHeadPanel in m_playerHeadPanelList)
        {
            playerHeadPanel.hideQuickChatMsg();
        }
    }

    public void onShowQuickChat(int targetSeatIndex, int selectedIndex)
    {
        // Only the head panel whose seat matches targetSeatIndex shows the phrase, and 2 seconds
        // later hideAllQuickChatMsg hides the message on every head panel.
        foreach (var playerHeadPanel in m_playerHeadPanelList)
        {
            int seatIndex = GameUtil.getGameDataModule().SideIndex2SeatIndex(playerHeadPanel.Index );
            if ( seatIndex != targetSeatIndex )
                continue;

            playerHeadPanel.showQuickChatMsg(selectedIndex);
        }

        Invoke("hideAllQuickChatMsg", 2.0f);
    }

    /// <summary>
    /// Called from OnRefresh and on every Update, so remaining times advance without any event.
    /// </summary>
    public void refreshCountdown()
    {
        foreach (var playerInfoPanel in m_playerInfoPanelList)
        {
            int seatIndex = GameUtil.getGameDataModule().SideIndex2SeatIndex(playerInfoPanel.Index );
            var player = GameUtil.getGameDataModule().Game.PlayerList[seatIndex];
            playerInfoPanel.SetCountdown(player.CountdownTimer.RemainTime);
        }
        foreach (var playerHeadPanel in m_playerHeadPanelList)
        {
            int seatIndex = GameUtil.getGameDataModule().SideIndex2SeatIndex(playerHeadPanel.Index);
            // While the local player is under AI trust, its head-panel countdown is hidden and no
            // time is set on it.
            if (seatIndex == GameUtil.getGameDataModule().getSelf().SeatIndex && GameUtil.getGameDataModule().getSelf().TrustAiRunning)
            {
                playerHeadPanel.setCoutDownUIVisble(false);
                continue;
            }
            var player = GameUtil.getGameDataModule().Game.PlayerList[seatIndex];
            // Other head panels receive the remaining time, whether the timer is running, and
            // whether the seat is the local one.
            playerHeadPanel.SetCountdown(player.CountdownTimer.RemainTime, player.CountdownTimer.IsRunning, GameUtil.getGameDataModule().getSelf().SeatIndex == seatIndex);

        }
    }

    public void refreshEndTurnButton()
    {
        // Only the local seat can show end turn, and only on its own turn while not under trust,
        // following the BtnEndTurn entry. Each outcome for the local seat is also dispatched as
        // RefreshEndTurnButtonVisibleInFightPanel with the same value.
        foreach (var playerInfoPanel in m_playerInfoPanelList)
        {
            if (GameUtil.getGameDataModule().SideIndex2SeatIndex(playerInfoPanel.Index ) == GameUtil.getGameDataModule().SelfSeatIndex )
            {
                if (GameUtil.getGameDataModule().IsMyTurn())
                {
                    //判断是否托管
                    if (GameUtil.getGameDataModule().getSelf().TrustAiRunning)
                    {
                        playerInfoPanel.showEndTurnButton(false);
                        GameUtil.DispatchEvent(EventId.RefreshEndTurnButtonVisibleInFightPanel, false);
                    }
                    else
                    {
                        playerInfoPanel.showEndTurnButton(GameUtil.getGameDataModule().IsShowButton[(int)NetMessageCommon.ButtonType.BtnEndTurn]);
                        GameUtil.DispatchEvent(EventId.RefreshEndTurnButtonVisibleInFightPanel, GameUtil.getGameDataModule().IsShowButton[(int)NetMessageCommon.ButtonType.BtnEndTurn]);
                    }
                }
                else
                {
                    playerInfoPanel.showEndTurnButton(false);
                    GameUtil.DispatchEvent(EventId.RefreshEndTurnButtonVisibleInFightPanel, false);
                }
            }
            else
            {
                playerInfoPanel.showEndTurnButton(false);
            }
        }
    }

    public void refreshCurFlag()
    {
        // The seat equal to CurPlayerIndex gets the flag on both panels. For every other side the
        // hide timer restarts, so HideCurrentFlagUIEffect runs 3 seconds after the last refresh
        // that found a side that is not current.
        for (var i = 0; i < GameLogic.GameConstant.PLAYER_COUNT; i++)
        {
            var playerInfoPanel = m_playerInfoPanelList[i];
            var playerHeadPanel = m_playerHeadPanelList[i];
            if (GameUtil.getGameDataModule().Game.CurPlayerIndex == GameUtil.getGameDataModule().SideIndex2SeatIndex(playerInfoPanel.Index ) )
            {
                playerInfoPanel.showCurrentFlag(true);
                playerHeadPanel.showCurrentFlag(true);
            }
            else
            {
                playerInfoPanel.showCurrentFlag(false);
                playerHeadPanel.showCurrentFlag(false);
                CancelInvoke("HideCurrentFlagUIEffect");
                Invoke("HideCurrentFlagUIEffect",3.0f);
            }
        }
    }
    public void refreshCurTargetFlag()
    {
        for (var i = 0; i < GameLogic.GameConstant.PLAYER_COUNT; i++)
        {
            var playerInfoPanel = m_playerInfoPanelList[i];
            var playerHeadPanel = m_playerHeadPanelList[i];
            // A CurTargetPlayerIndex of -1 clears the target flag on every side; otherwise only
            // the matching seat shows it.
            if (GameUtil.getGameDataModule().Game.CurTargetPlayerIndex == -1)
            {
                playerInfoPanel.showCurrentTargetFlag(false);
                playerHeadPanel.showCurrentTargetFlag(false);
            }
            else if (GameUtil.getGameDataModule().Game.CurTargetPlayerIndex == GameUtil.getGameDataModule().SideIndex2SeatIndex(playerInfoPanel.Index))
            {
                playerInfoPanel.showCurrentTargetFlag(true);
                playerHeadPanel.showCurrentTargetFlag(true);
            }
            else
            {
                playerInfoPanel.showCurrentTargetFlag(false);
                playerHeadPanel.showCurrentTargetFlag(false);
            }
        }
    }

    public void refreshTrustFlag()
    {
        for (var i = 0; i < GameLogic.GameConstant.PLAYER_COUNT; i++)
        {
            var playerInfoPanel = m_playerInfoPanelList[i];
            var playerHeadPanel = m_playerHeadPanelList[i];
            int seatIndex = GameUtil.getGameDataModule().SideIndex2SeatIndex(playerInfoPanel.Index );
            // Both panels of each side show the trust state of the seat that side maps to.
            playerInfoPanel.showTrustFlag(GameUtil.getGameDataModule().Game.PlayerList[seatIndex].TrustAiRunning);
            playerHeadPanel.showTrustFlag(GameUtil.getGameDataModule().Game.PlayerList[seatIndex].TrustAiRunning);
        }
    }

    public GameObject findCardGameObject(int cardTemplateId)
    {
        // Searches the info panels in side order and returns the first match, or null when no
        // panel holds the card.
        foreach (var playerInfoPanel in m_playerInfoPanelList)
        {
            GameObject cardGo = playerInfoPanel.findCardGameObject(cardTemplateId);
            if (cardGo != null)
            {
                return cardGo;
            }
        }
        return null;
    }

    public void Update()
    {
        // Keeps the countdown display current between events by running refreshCountdown on every
        // Update call.
        refreshCountdown();
    }
}
