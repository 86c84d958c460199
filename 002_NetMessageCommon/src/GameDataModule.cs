/*
 * Keeps the client's view of one card-game match and updates it from server messages that arrive
 * as events. OnSubscribeEvents registers the module for a fixed set of event ids. OnHandleEvent
 * switches on the id, casts the payload and writes into the Game object, the button-visibility
 * array and a few scalar fields. A full resync (GCSyncAllGameInfo) is replayed by re-dispatching
 * its parts as single events, so live and cached data go through the same handlers. Seat
 * conversion, card-selection checks and the per-frame countdown in Update read this state, and
 * Update sends a timeout message when the local player's timer runs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


using NetMessageCommon;
using LocalModels.Bean;
using GameLogic;


// 游戏上下文信息
public class GameDataModule : DataModule
{
	// 牌堆牌数
	private int m_cardDealerCount;

    /// <summary>
    /// Type, guid and config id are written only by the GCGameStart handler. InitGame reads
    /// m_gameConfigId, so it uses whatever the last game start stored, which is 0 before any game
    /// start.
    /// </summary>
    private GameType m_gameType;
    private string m_gameGuid;
    private int m_gameConfigId;

    /// <summary>
    /// Table index is written only through setSelfTableIndex. Seat index is written by
    /// setSelfSeatIndex, which the full-sync handler also calls, and getSelf indexes PlayerList
    /// with it.
    /// </summary>
    private int m_selfTableIndex;
    private int m_selfSeatIndex;

	// 游戏对象
	private Game m_game = new Game();
	/// <summary>
	/// The bridge is created once and handed to each new Game in InitGame, so it survives game
	/// resets while m_game is replaced.
	/// </summary>
	private GameLogicBridge m_gameLogicInterface = new GameLogicBridge();

    // 导致当前游戏牌发生变化的技能，在当前游戏中的唯一标记
    private int m_curCardTransferIdWithSkillInBattle;
    /// <summary>
    /// Written together with the field above from GCAttackSkillId, or through the public setters;
    /// nothing in this class clears either value, so both keep the last ids until overwritten.
    /// </summary>
    private int m_BecomeCapureCardTransferIdInBattle;

    // 回合结束后，是否已经将牌堆的牌全部发送
    private bool m_gameDealerComplete;

    // 当前是否处于同步缓存消息
    private bool m_isSyncCachedMessage;

    /// <summary>
    /// One flag per ButtonType value, indexed by the enum cast to int. Every ButtonType value must
    /// therefore lie in 0..Length-1 for the indexing in the GCShowButton handler and
    /// disableAllButton to stay in range.
    /// </summary>
    private bool[] m_isShowButton = new bool[Enum.GetValues(typeof(ButtonType)).Length];

    // 发生普通攻击时是否隐藏被攻击者
    private bool m_hideCardFaceWhenNormalAttack;
    /// <summary>
    /// Set by GCNormalAttackStart. GCNormalAttackEnd clears only the hide flag, so this id keeps
    /// the last attacked card until the next attack starts.
    /// </summary>
    private int m_hideCardTransferIdWhenNormalAttack;

    // 负载测试帐号Id
    private int m_loadTestUnitId = -1;


    /// <summary>
    /// The field initializers already create a Game and a bridge, so Game is non-null from
    /// construction, but that Game is not initialized until InitGame runs.
    /// </summary>
    public GameDataModule()
	{
	}

    // 返回当前帐号对应的SocketClient
    private SocketClient SocketClient
    {
        get
        {
            // -1 selects the regular game client; any other value looks up that load-test unit and
            // uses its client. The lookup is repeated on every access, so changing LoadTestUnitId
            // redirects all later dispatches and sends, including those made from Update.
            if (LoadTestUnitId == -1)
            {
                return GameUtil.GetSocketClient();
            }
            else
            {
                return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).SocketClient;
            }
        }
    }

    private AccountDataModule AccountDataModule
    {
        get
        {
            // Same selection rule as SocketClient: -1 means the regular account module, and any
            // other id means the load-test unit's own module.
            if (LoadTestUnitId == -1)
            {
                return GameUtil.getAccountDataModule();
            }
            else
            {
                return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).GetAccountDataModule();
            }
        }
    }

    // 获取负载测试帐号Id
    public int LoadTestUnitId
    {
        get
        {
            return m_loadTestUnitId;
        }
        set
        {
            // Also passed to every LoadTestController.DoAction call in the handlers, so the unit
            // id set here labels those load-test steps too.
            m_loadTestUnitId = value;
        }
    }

    // 获取游戏对象
    public Game Game
	{
		get
		{
			return m_game;
		}
	}

	// 获取牌堆牌数
	public int CardDealerCount 
	{
		get 
		{ 
			// Starts at CARD_TOTAL_COUNT on game start and is reset to 0 by InitGame. Otherwise it
			// is copied from the server's remainInDealer in move and full-sync messages and never
			// counted down locally.
			return m_cardDealerCount;
		}
	}

    // 获取游戏类型
    public GameType GameType
    {
        get
        {
            return m_gameType;
        }
    }

    // 获取游戏GUID
    public string GameGuid
    {
        get
        {
            return m_gameGuid;
        }
    }

    // 获取游戏配置ID
    public int GameConfigId
    {
        get
        {
            return m_gameConfigId;
        }
    }

    public int SelfTableIndex
    {
        get
        {
            return m_selfTableIndex;
        }
    }

    public int SelfSeatIndex
    {
        get
        {
            return m_selfSeatIndex;
        }
    }

    // 获取所有按钮的显示列表
    public bool[] IsShowButton
    {
        get
        {
            // Returns the array itself rather than a copy, so a caller that writes into it changes
            // the module's button state directly.
            return m_isShowButton;
        }
    }

    // 获取回合结束后，是否已经将牌堆的牌全部发送
    public bool GameDealerComplete
    {
        get
        {
            // Becomes true on GCGameDealerComplete and goes back to false only in InitGame.
            return m_gameDealerComplete;
        }
    }

    // 获取当前是否处于同步缓存消息
    public bool IsSyncCachedMessage
    {
        get
        {
            // Holds the flag of the last GCSyncCachedMessage: true after a cached replay starts,
            // false after it ends, and false again after InitGame.
            return m_isSyncCachedMessage;
        }
    }

    // 当发生普通攻击时，是否隐藏被攻击者牌面
    public bool HideCardFaceWhenNormalAttack 
    {
        get 
        {
            return m_hideCardFaceWhenNormalAttack;
        }
        set
        {
            // The handlers set this to true on an attack start and to false on an attack end; this
            // setter lets outside code override it in between.
            m_hideCardFaceWhenNormalAttack = value;
        }
    }

    // 发生普通攻击时隐藏牌的transferId
    public int HideCardTransferIdWhenNormalAttack 
    {
        get
        {
            return m_hideCardTransferIdWhenNormalAttack;
        }
    }

    // 该属性仅在使用技能播放动画时有效
    // 用于存储播放动画时使用技能施放的卡牌Id
    public int CurCardTransferIdWithSkillInBattle
    {
        get
        {
            return m_curCardTransferIdWithSkillInBattle;
        }
        set
        {
            m_curCardTransferIdWithSkillInBattle = value;
        }
    }

    // 该属性仅在使用技能播放动画时有效
    // 用于存储播放动画时被使用技能击败的卡牌Id
    public int BecomeCapureCardTransferIdInBattle
    {
        get
        {
            return m_BecomeCapureCardTransferIdInBattle;
        }
        set
        {
            m_BecomeCapureCardTransferIdInBattle = value;
        }
    }

    public bool IsAllowQuitGame
    {
        get
        {
            // Dereferences Game.QuitGameAllow, which InitGame sets to null and only the
            // GCQuitGameAllow handler fills. Reading this property therefore needs that message to
            // have been handled since the last InitGame.
            return Game.QuitGameAllow.allow;
        }
    }

    public string ForbiddenQuitGameReason
    {
        get
        {
            // Same precondition as IsAllowQuitGame. The stored string id is turned into localized
            // text without format arguments.
            return GameLocalString.getStringWithoutFormat(Game.QuitGameAllow.forbiddenReasonStringId);
        }
    }
	
    /// <summary>
    /// getSelf, IsMyTurn and both seat conversions all depend on this value, so it must be set
    /// before they give meaningful answers.
    /// </summary>
    public void setSelfSeatIndex(int selfSeatIndex)
    {
        m_selfSeatIndex = selfSeatIndex;
    }

    public void setSelfTableIndex(int selfTableIndex)
    {
        m_selfTableIndex = selfTableIndex;
    }

    public int SideIndex2SeatIndex(int sideIndex)
    {
        // A side index counts seats relative to the local player, who is side 0. With a
        // PLAYER_COUNT of 4 and self in seat 3: side 0 gives (0+3)%4 = 3, and side 2 gives (2+3)%4
        // = 1.
        return (sideIndex + SelfSeatIndex) % GameConstant.PLAYER_COUNT;
    }

    public int SeatIndex2SideIndex(int seatIndex)
    {
        // This is the inverse of SideIndex2SeatIndex. Adding PLAYER_COUNT before subtracting keeps
        // the left operand non-negative for any seat in range, so % cannot go negative. Using the
        // same numbers, seat 1 gives (1+4-3)%4 = 2, and converting side 2 back gives seat 1.
        return (seatIndex + GameConstant.PLAYER_COUNT - SelfSeatIndex) % GameConstant.PLAYER_COUNT;
    }

    // 模块名称
    public override string OnGetModuleName()
    {
        return DataModuleName.GameDataModule;
    }

    // 订阅事件
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // 服务器通知游戏服务器就绪
        eventSystem.subscribeEvent(EventId.GCGameServerReady, this);

        // 服务器通知游戏信息( 非缓存同步 )
        eventSystem.subscribeEvent(EventId.GCSyncAllGameInfo, this);

        // 通知播放退出游戏动画
        eventSystem.subscribeEvent(EventId.GCQuitGameAllow, this);

        // 当前玩家ID
        eventSystem.subscribeEvent(EventId.GCCurPlayer, this);

        // 变动玩家属性
        eventSystem.subscribeEvent(EventId.GCAttributeChange, this);
        
        // 单个玩家属性 - 是否不同步牌局信息
        eventSystem.subscribeEvent(EventId.GCAttributeSync, this);

        // 服务器通知显示按钮
        eventSystem.subscribeEvent(EventId.GCShowButton, this);

       	// 移动牌
        eventSystem.subscribeEvent(EventId.GCMoveCards, this);

        // 同步牌
        eventSystem.subscribeEvent(EventId.GCSyncCardsInfo, this);

        // 回合倒数
        eventSystem.subscribeEvent(EventId.GCSyncCountdownTime, this);

        // 回合数
        eventSystem.subscribeEvent(EventId.GCRoundNumber, this);

        // 玩家昵称
        eventSystem.subscribeEvent(EventId.GCNickName, this);

        // 发牌结束
        eventSystem.subscribeEvent(EventId.GCGameDealerComplete, this);

        // 服务器通知游戏开始
        eventSystem.subscribeEvent(EventId.GCGameStart, this);

        // 本局流水
        eventSystem.subscribeEvent(EventId.GCTotalBetting, this);

        // 配置当前目标玩家
        eventSystem.subscribeEvent(EventId.GCCurTargetPlayer, this);

        // 玩家的头像编号
        eventSystem.subscribeEvent(EventId.GCHeadIconId, this);

        // 允许选择对手收集
        eventSystem.subscribeEvent(EventId.GCAllowSelectOpponentCaptures, this);

        // 服务端处于托管状态
        eventSystem.subscribeEvent(EventId.GCTrustAi, this);

        // 服务端注册的触发器
        eventSystem.subscribeEvent(EventId.GCTrigger, this);

        // 出牌次数消耗
        eventSystem.subscribeEvent(EventId.GCPutCardTimes, this);

        // 允许玩家选择指定牌
        eventSystem.subscribeEvent(EventId.GCAllowActionsForSelectCards, this);

        // 出现融合、裂变、转化的选择框
        eventSystem.subscribeEvent(EventId.GCShowDiscardCapturePanel, this);

        // 缓存消息已发送完成
        eventSystem.subscribeEvent(EventId.GCSyncCachedMessage, this);

        // 全局游戏信息通知
        eventSystem.subscribeEvent(EventId.GCQueryGlobalGameInfo, this);

        // 全局服务器信息通知
        eventSystem.subscribeEvent(EventId.GCQueryServiceInfo, this);

        // 游戏结束
        eventSystem.subscribeEvent(EventId.GCGameEnd, this);

        // 普通攻击开始
        eventSystem.subscribeEvent(EventId.GCNormalAttackStart, this);

        // 普通攻击结束
        eventSystem.subscribeEvent(EventId.GCNormalAttackEnd, this);

        // 播放声音
        eventSystem.subscribeEvent(EventId.GCPlaySound, this);

        // 播放防守时的声音
        eventSystem.subscribeEvent(EventId.GCPlayFangShouSound, this);

        // 播放出牌时的声音
        eventSystem.subscribeEvent(EventId.GCPlayDiscardSound, this);

        // 技能施放增益或伤害的卡牌
        eventSystem.subscribeEvent(EventId.GCAttackSkillId, this);

        // 该事件是客户端发送给客户端的
        eventSystem.subscribeEvent(EventId.EnableAllButton, this);
    }

    // 处理事件
    public override void OnHandleEvent(EventObject eventObject)
    {
        // Only subscribed ids reach this switch. An id with no case falls through without effect.
        int eventId = eventObject.m_eventId;

        switch (eventId)
        {
            case EventId.GCGameStart:
                {
                    // Loadtest
                    Singleton<LoadTestController>.getSingleton().DoAction(LoadTestStep.DealerCard, LoadTestUnitId);

                    // Each case casts the payload with as, which yields null for a payload of
                    // another type, and the handler would then fail on the next field access.
                    // Every case relies on the dispatcher pairing each id with its message type.
                    // This handler does not call InitGame, so it starts the Game built by the
                    // preceding GCGameServerReady or cached-sync start.
                    GCGameStart gcGameStart = eventObject.m_eventData as GCGameStart;

                    m_gameType = gcGameStart.gameType;
                    m_gameGuid = gcGameStart.gameGuid;
                    m_gameConfigId = gcGameStart.gameConfigId;

                    LogUtil.debug("GameType = " + GameType);
                    
                    // The dealer count is reset to the full deck here; GCMoveCards later replaces
                    // it with the server's remaining count.
                    m_cardDealerCount = GameConstant.CARD_TOTAL_COUNT;

                    Game.StartGame();

                    // The game config template names, as an int, the player attribute that the
                    // Game uses during play; it is cast to PlayerAttributeKey before being handed
                    // over.
                    int playerAttributeKeyUseInGame = GameUtil.GetGameConfigTemplate(gcGameStart.gameConfigId).PlayerAttributeKeyUseInGame;
                    Game.SetPlayerAttributeKeyUseInGame((PlayerAttributeKey)playerAttributeKeyUseInGame);
                    
                    break;
                }

            // 当前玩家通知
            case EventId.GCCurPlayer:
                {
                    GCCurPlayer gcCurPlayer = eventObject.m_eventData as GCCurPlayer;

                    // 这里处理一次, LockButton
                    if ( gcCurPlayer.turnNextPlayer && IsMyTurn() )
                    {
                        // CurPlayerIndex still holds the previous player at this point, so
                        // IsMyTurn is true only when the turn is leaving the local player.
                        // EnableAllButton then revokes selection permissions and hides every
                        // button.
                        SocketClient.DispatchEvent(EventId.EnableAllButton, null, SocketClient.SpecificEventSystem);
                    }

                    Game.CurPlayerIndex = gcCurPlayer.curSeatIndex;

                    // 这里处理二次, UnLockSelectCardAction
                    if ( gcCurPlayer.turnNextPlayer && IsMyTurn() )
                    {
                        // After the index update, IsMyTurn is true when the turn has just reached
                        // the local player, so card selection is switched back on. When
                        // turnNextPlayer is false, neither event is raised and only the index
                        // changes.
                        SocketClient.DispatchEvent(EventId.SelectCardEnable, null, SocketClient.SpecificEventSystem);
                    }

                    break;
                }

            // 玩家属性变动
            case EventId.GCAttributeChange:
                {
                    GCAttributeChange gcAttributeChange = eventObject.m_eventData as GCAttributeChange;

                    if (Game.Status == Game.GameStatus.Play || Game.Status == Game.GameStatus.Init)
                    {
                        // Attribute changes are applied only while the game is in Play or Init; in
                        // any other status, such as End, they are dropped.
                        Game.PlayerList[gcAttributeChange.seatIndex].PlayerAttribute[gcAttributeChange.key] = gcAttributeChange.value;
                    }

                    // 是否是Metal的值发生变化
                    if (gcAttributeChange.key == PlayerAttributeKey.PlayerAttributeKeyMetal)
                    {
                        // Metal is written whatever the status, so metal changes still land after
                        // the game has ended. In Play or Init the same value is simply written
                        // twice.
                        long metal = gcAttributeChange.value;
                        Game.PlayerList[gcAttributeChange.seatIndex].PlayerAttribute[gcAttributeChange.key] = metal;
                    }
                    
                    break;
                }
            case EventId.GCAttackSkillId:
                {
                    GCAttackSkillId gcAttackSkillId = eventObject.m_eventData as GCAttackSkillId;
                    // These two ids are only stored here; the animation code reads them back
                    // through the public properties while a skill plays.
                    CurCardTransferIdWithSkillInBattle = gcAttackSkillId.cardTransferId;
                    BecomeCapureCardTransferIdInBattle = gcAttackSkillId.captureCardTransferId;
                    LogUtil.debug("Attack Skill Card TemplateId In Battle: " + gcAttackSkillId.cardTransferId + " Capture:" + gcAttackSkillId.captureCardTransferId);
                    break;
                }
            
            // 移动牌先处理，缓存和实时信息的处理代码是同一份代码
            // 移动牌，送牌， 发牌
            case EventId.GCMoveCards:
                {
                    GCMoveCards gcMoveCards = eventObject.m_eventData as GCMoveCards;

                    // The log text lists each card as [templateId, transferId]. The string is
                    // built before LogUtil.debug is called, so the concatenation runs even when
                    // debug output is filtered.
                    string logContent = "Move Cards : from = " + gcMoveCards.positionFrom + " to = " + gcMoveCards.positionTo + " cardIds = " ;
                    foreach(CommonCardInfo cardInfo in gcMoveCards.cardInfoList)
                    {
                        logContent += "[";
                        logContent += cardInfo.cardTemplateId;
                        logContent += ", ";
                        logContent += cardInfo.cardTransferId;
                        logContent += "], ";
                    }

                    LogUtil.debug(logContent);
                    
                    // 牌堆的牌数发生了变化
                    m_cardDealerCount = gcMoveCards.remainInDealer;

                    // Fresh Card objects are built from the message. The removal below matches
                    // source cards by TransferId, so the removed objects and the inserted ones are
                    // different instances.
                    List<Card> cardMoveList = new List<Card>();
                    foreach (CommonCardInfo cardInfo in gcMoveCards.cardInfoList)
                    {
                        Card card = Game.ConvertCommonCardInfo2Card(cardInfo);
                        cardMoveList.Add(card);
                    }

                    // The dealer has no per-player list: a move out of the dealer only inserts,
                    // and a move into it only removes. Both lists belong to the same seatIndex
                    // player. For example, two cards moving from Hand to Capture are each found in
                    // the hand by TransferId and removed, then both are put at the front of
                    // Capture.
                    if (gcMoveCards.positionFrom != CardPositionType.Dealer)
                    {
                        List<Card> cardsFromList = Game.PlayerList[gcMoveCards.seatIndex].GetCardsList(gcMoveCards.positionFrom);
                        foreach (Card card in cardMoveList)
                        {
                            // Find returns null when no card has that TransferId, and Remove(null)
                            // then removes nothing unless the list holds a null entry. A missing
                            // source card therefore leaves the source list unchanged while the
                            // card is still inserted at the target.
                            Card cardFrom = cardsFromList.Find(p => p.TransferId == card.TransferId);
                            cardsFromList.Remove(cardFrom);
                        }
                    }

                    if (gcMoveCards.positionTo != CardPositionType.Dealer)
                    {
                        List<Card> cardsToList = Game.PlayerList[gcMoveCards.seatIndex].GetCardsList(gcMoveCards.positionTo);
                        // Inserting at index 0 puts the moved cards ahead of those already there,
                        // keeping the message's order among themselves.
                        cardsToList.InsertRange(0, cardMoveList);
                    }


                    break;
                }

            // 选牌
            case EventId.GCAllowActionsForSelectCards:
                {
                    // While the local player is under AI control, the permission is dropped
                    // entirely: no Allow field changes and AllowActionsForSelectCardsEnd is not
                    // raised.
                    if (getSelf().TrustAiRunning)
                    {
                        LogUtil.Info("Discard can select stat when ai is running.");
                        break;
                    }

                    GCAllowActionsForSelectCards gcAllowSelectCards = eventObject.m_eventData as GCAllowActionsForSelectCards;

                    getSelf().AllowCardPositionType = gcAllowSelectCards.cardPositionType;
                    getSelf().AllowSelectCardsActionTypes = gcAllowSelectCards.actionTypes;
                    getSelf().AllowCampsForSelectCards = gcAllowSelectCards.campTypes;
                    getSelf().AllowStrategyTypeForSelectCards = gcAllowSelectCards.strategyType;
                    getSelf().AllowStrategyTypeEnableForSelectCards = gcAllowSelectCards.strategyTypeEnable;

                    // This is the only place that turns AllowSelectCards on. The EnableAllButton
                    // handler turns it off, and CanSelectCard refuses the player's own cards while
                    // it is off.
                    getSelf().AllowSelectCards = true;

                    // 攻击力范围
                    getSelf().AllowATK_min = gcAllowSelectCards.ATK_min;
                    getSelf().AllowATK_max = gcAllowSelectCards.ATK_max;

                    // 职业范围
                    getSelf().AllowClass = gcAllowSelectCards.classTypes;

                    // Raised last, after every permission field and the attack and class ranges
                    // have been written.
                    SocketClient.DispatchEvent(EventId.AllowActionsForSelectCardsEnd, null, SocketClient.SpecificEventSystem);

                    break;
                }

            // 显示强化、融合、弃牌
            case EventId.GCShowDiscardCapturePanel:
                {
                    DiscardCapturePanelViewModule discardCapturePanelViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<DiscardCapturePanelViewModule>(ViewModuleName.DiscardCapturePanelViewModule);

                    // The message payload is not read; only the panel is fetched from the view
                    // manager and shown.
                    discardCapturePanelViewModule.showDiscardCapture();
                    break;
                }
            
            // 缓存同步牌
            case EventId.GCSyncCardsInfo:
                {
                    GCSyncCardsInfo gcSyncCardsInfo = eventObject.m_eventData as GCSyncCardsInfo;

                    List<Card> cardsList = Game.PlayerList[gcSyncCardsInfo.seatIndex].GetCardsList(gcSyncCardsInfo.position);
                    // The existing list for that seat and position is cleared and refilled rather
                    // than replaced, so other code holding the same list object sees the new
                    // contents.
                    cardsList.Clear();

                    foreach (CommonCardInfo cardInfo in gcSyncCardsInfo.cardList)
                    {
                        Card card = Game.ConvertCommonCardInfo2Card(cardInfo);
                        cardsList.Add(card);
                    }

                    break;
                }

            // 缓存同步显示按钮
            // 实时通知显示按钮
            case EventId.GCShowButton:
                {
                    GCShowButton gcShowButton = eventObject.m_eventData as GCShowButton;

                    // 处理点击全部的问题
                    if (gcShowButton.type == ButtonType.BtnNone)
                    {
                        // BtnNone stands for every button: the show value is copied into every
                        // slot, including BtnNone's own.
                        foreach (ButtonType type in Enum.GetValues(typeof(ButtonType)))
                        {
                            IsShowButton[(int)type] = gcShowButton.show;
                        }
                    }
                    else
                    {
                        // Any other type sets only its own slot, so single-button messages leave
                        // the other buttons untouched.
                        IsShowButton[(int)gcShowButton.type] = gcShowButton.show;
                    }
                    
                    break;
                }

            case EventId.GCNormalAttackStart:
                {
                    GCNormalAttackStart GCNormalAttackStart = eventObject.m_eventData as GCNormalAttackStart;
                    // Records which card's face is hidden during an ordinary attack and raises the
                    // flag that HideCardFaceWhenNormalAttack exposes.
                    m_hideCardTransferIdWhenNormalAttack = GCNormalAttackStart.cardTransferId;
                    m_hideCardFaceWhenNormalAttack = true;
                    break;
                }

            case EventId.GCNormalAttackEnd:
                {
                    GCNormalAttackEnd gcNormalAttackEnd = eventObject.m_eventData as GCNormalAttackEnd;
                    // Only the flag is cleared; the card id from the start message is kept.
                    m_hideCardFaceWhenNormalAttack = false;
                    break;
                }

            case EventId.GCPlaySound:
                {
                    GCPlaySound gcPlaySound = eventObject.m_eventData as GCPlaySound;
                    
                    // 播放音频
                    GameUtil.PlaySound(gcPlaySound.soundPath, gcPlaySound.block);
                    break;
                }

            case EventId.GCPlayFangShouSound:
                {
                    GCPlayFangShouSound gcPlayFangShouSound = eventObject.m_eventData as GCPlayFangShouSound;
                    Card card = new Card();
                    // A temporary Card is used only to resolve the template from the id; the
                    // defence sound path comes from that template.
                    card.TemplateId = gcPlayFangShouSound.cardTemplateId;
                    
                    // 播放音频
                    GameUtil.PlaySound(card.Template.FangShouSound, gcPlayFangShouSound.block);
                    break;
                }

            case EventId.GCPlayDiscardSound:
                {
                    GCPlayDiscardSound gcPlayDiscardSound = eventObject.m_eventData as GCPlayDiscardSound;
                    Card card = new Card();
                    card.TemplateId = gcPlayDiscardSound.cardTemplateId;
                    SexType sexType = (SexType)card.Template.Sex;
                    // The path is the prefix plus the template's sex, so a female card plays
                    // "Discard/Female". For any other SexType value the bare "Discard/" prefix is
                    // passed to PlaySound.
                    string filePath = "Discard/";
                    switch (sexType)
                    {
                        case SexType.Male:
                            {
                                filePath += "Male";
                                break;
                            }
                        case SexType.Female:
                            {
                                filePath += "Female";
                                break;
                            }
                    }
                    // 播放音频
                    GameUtil.PlaySound(filePath, gcPlayDiscardSound.block);
                    break;
                }

            // 缓存同步玩家回合数
            // 游戏回合数发生变化
            case EventId.GCRoundNumber:
                {
                    GCRoundNumber gcRoundNumber = eventObject.m_eventData as GCRoundNumber;
                    Game.RoundNumber = gcRoundNumber.roundNumber;
                    break;
                }

            // 缓存同步玩家出牌计数
            // 玩家出牌计数
            case EventId.GCPutCardTimes:
                {
                    GCPutCardTimes gcPutCardTimes = eventObject.m_eventData as GCPutCardTimes;
                    Game.PlayerList[gcPutCardTimes.seatIndex].PutCardTimes = gcPutCardTimes.putCardTimes;
                    break;
                }


            // 缓存同步玩家倒计时
            // 玩家倒计时
            case EventId.GCSyncCountdownTime:
                {
                    GCSyncCountdownTime gcSyncCountdownTime = eventObject.m_eventData as GCSyncCountdownTime;

                    Player player = Game.PlayerList[gcSyncCountdownTime.seatIndex];
                    CountdownTimer countdownTimer = player.CountdownTimer;
                    // The timer takes its running state, remaining time and play counter from the
                    // server. Between syncs, Update counts it down locally.
                    countdownTimer.SyncFromServer(gcSyncCountdownTime);

                    LogUtil.debug("  >>>  " +
                                "seatIndex = " + gcSyncCountdownTime.seatIndex +
                                " isRunning = " + gcSyncCountdownTime.isRunning +
                                " remainTime = " + gcSyncCountdownTime.remainTime +
                                " playCounter = " + gcSyncCountdownTime.playCounter);

                    // 当轮到自己时，不托管
                    if (gcSyncCountdownTime.seatIndex == getSelf().SeatIndex && gcSyncCountdownTime.remainTime > 0)
                    {
                        // A positive remaining time on the local seat ends local AI control, so a
                        // timer the server restarts for the local player hands control back. Only
                        // the player flag changes; the AiRunning event that GCTrustAi raises is
                        // not sent here.
                        player.TrustAiRunning = false;
                    }

                    break;
                }

            // 卡牌对决转换
            case EventId.GCCurTargetPlayer:
                {
                    GCCurTargetPlayer gcCurTargetPlayer = eventObject.m_eventData as GCCurTargetPlayer;
                    Game.CurTargetPlayerIndex = gcCurTargetPlayer.targetPlayerSeatIndex;
                    break;
                }

            // 缓存同步玩家昵称
            // 玩家昵称
            case EventId.GCNickName:
                {
                    GCNickName gcNickName = eventObject.m_eventData as GCNickName;

                    if (Game.Status == Game.GameStatus.Play || Game.Status == Game.GameStatus.Init)
                    {
                        // Nicknames, like head icons and synced attributes below, are applied only
                        // while the game is in Play or Init.
                        Game.PlayerList[gcNickName.seatIndex].NickName = gcNickName.nickName;
                    }

                    break;
                }

            // 缓存同步玩家头像
            // 玩家头像
            case EventId.GCHeadIconId:
                {
                    GCHeadIconId gcHeadIconId = eventObject.m_eventData as GCHeadIconId;

                    if (Game.Status == Game.GameStatus.Play || Game.Status == Game.GameStatus.Init)
                    {
                        Game.PlayerList[gcHeadIconId.seatIndex].SetHeadIconId(gcHeadIconId.headIconId);
                    }

                    break;
                }

            // 缓存同步玩家托管状态
            // 玩家托管状态
            case EventId.GCTrustAi:
                {
                    GCTrustAi gcTrustAi = eventObject.m_eventData as GCTrustAi;
                    // Every seat gets its trust flag here. For the local seat, the flag is also
                    // written through getSelf and the AiRunning event carries the new value to
                    // listeners; other seats raise no event.
                    Game.PlayerList[gcTrustAi.seatIndex].TrustAiRunning = gcTrustAi.trust;

                    // 设置该玩家是否托管
                    Player selfPlayer = getSelf();
                    if (selfPlayer.SeatIndex == gcTrustAi.seatIndex)
                    {
                        selfPlayer.TrustAiRunning = gcTrustAi.trust;
                        SocketClient.DispatchEvent(EventId.AiRunning, gcTrustAi.trust, SocketClient.SpecificEventSystem);
                    }

                    break;
                }

            // 缓存同步玩家属性
            // 游戏玩家属性
            case EventId.GCAttributeSync:
                {
                    GCAttributeSync gcAttributeSync = eventObject.m_eventData as GCAttributeSync;
    
                    if (Game.Status == Game.GameStatus.Play || Game.Status == Game.GameStatus.Init)
                    {
                        // Same Play/Init gate as GCAttributeChange, but without the metal
                        // exception, so synced metal values are dropped after the game ends.
                        Game.PlayerList[gcAttributeSync.seatIndex].PlayerAttribute[gcAttributeSync.key] = gcAttributeSync.value;
                    }
                    
                    break;
                }

            // 回合结束之后
            case EventId.GCGameDealerComplete:
                {
                    // The payload is ignored. Because the full-sync handler always re-dispatches
                    // this event, every full sync marks dealing as complete, ends the discard turn
                    // with false and fires the DealerEnd trigger.
                    m_gameDealerComplete = true;
                    SocketClient.DispatchEvent(EventId.DiscardTurnOver, false, SocketClient.SpecificEventSystem);
                    Singleton<TriggerHandlerManager>.getSingleton().Trigger(TriggerType.TriggerTypeDealerEnd);
                    break;
                }

            case EventId.GCTrigger:
                {
                    GCTrigger gcTrigger = eventObject.m_eventData as GCTrigger;
                    LogUtil.debug("Trigger from server. type = " + gcTrigger.triggerType);
                    // Server triggers go to the same manager as DealerEnd. Whether they act
                    // depends on the on/off switch set in GCGameServerReady, which is on only for
                    // Pvp games.
                    Singleton<TriggerHandlerManager>.getSingleton().Trigger(gcTrigger.triggerType);
                    break;
                }

            case EventId.GCQueryGlobalGameInfo:
                {
                    GCQueryGlobalGameInfo gcQueryGlobalGameInfo = eventObject.m_eventData as GCQueryGlobalGameInfo;
                    string resultStr = "Player Statistic\n";
                    resultStr += "OffLine : ";
                    resultStr += gcQueryGlobalGameInfo.offLienPlayerCount;
                    resultStr += "\nIdle : ";
                    resultStr += gcQueryGlobalGameInfo.idlePlayerCount;
                    resultStr += "\n\nInGame : \n";

                    // gameConfigIds and playerCountOfGameRooms are parallel lists read with the
                    // same index i, so the count list must be at least as long as the id list.
                    // Each row prints a room's game type, entry gold and diamond from its config,
                    // followed by its player count.
                    for (int i = 0; i < gcQueryGlobalGameInfo.gameConfigIds.Count; ++i)
                    {
                        GameConfig_GameConfig gameConfig = GameUtil.GetGameConfigTemplate(gcQueryGlobalGameInfo.gameConfigIds[i]);


                        resultStr += "  gameType = " + (GameType)gameConfig.GameType +
                                     " gold = " + gameConfig.EntryConditionGold +
                                     " diamond = " + gameConfig.EntryConditionDiamond;
                        resultStr += "  count = " + gcQueryGlobalGameInfo.playerCountOfGameRooms[i] + "\n";

                    }

                    // The finished text replaces the debug panel's last result; nothing else in
                    // the module keeps it.
                    MonoSingleton<DebugGUI>.getSingleton().LastResult = resultStr;
                    break;
                }

            case EventId.GCQueryServiceInfo:
                {
                    GCQueryServiceInfo gcQueryServiceInfo = eventObject.m_eventData as GCQueryServiceInfo;

                    string resultStr = "Service Info : \n";

                    // The server text is appended unchanged after the heading before it is handed
                    // to the debug panel.
                    resultStr += gcQueryServiceInfo.serviceInfo;

                    MonoSingleton<DebugGUI>.getSingleton().LastResult = resultStr;
                    break;
                }

            case EventId.GCSyncCachedMessage:
                {
                    GCSyncCachedMessage gcSyncCachedMessage = eventObject.m_eventData as GCSyncCachedMessage;
                    // true starts a cached replay: the Game is rebuilt and started so the replayed
                    // messages apply to a fresh state. false ends the replay and closes the
                    // discard turn locally.
                    if (gcSyncCachedMessage.flag == true)
                    {
                        InitGame();
                        Game.StartGame();
                    }

                    // 游戏缓存回合已完毕
                    else
                    {
                        SocketClient.DispatchEvent(EventId.DiscardTurnOver, false, SocketClient.SpecificEventSystem);
                    }


                    // This assignment must come after InitGame, because InitGame resets the flag
                    // to false. Writing it last leaves true for the length of the replay.
                    m_isSyncCachedMessage = gcSyncCachedMessage.flag;
                    break;
                }
            
            // 服务器通知游戏服务器就绪
            case EventId.GCGameServerReady:
                {
                    // Loadtest
                    Singleton<LoadTestController>.getSingleton().DoAction(LoadTestStep.PrepareGame, LoadTestUnitId);

                    GCGameServerReady gcGameServerReady = eventObject.m_eventData as GCGameServerReady;

                    // A new Game is built before the client-ready message goes out, so every
                    // server message that follows readiness applies to it. Triggers are switched
                    // on only when the game type is Pvp.
                    InitGame();
                    // 根据游戏类型开关触发器
                    Singleton<TriggerHandlerManager>.getSingleton().TurnOnOffAll(gcGameServerReady.gameType == GameType.Pvp);

                    // 通知服务器客户端已就绪
                    CGGameClientReady cgGameClientReady = new CGGameClientReady();
                    SocketClient.SendMessage(cgGameClientReady);

                    break;
                }

            // 允许玩家请求退出游戏
            case EventId.GCQuitGameAllow:
            {
                GCQuitGameAllow gcQuitGameAllow = eventObject.m_eventData as GCQuitGameAllow;
                // The message object itself is stored, and IsAllowQuitGame and
                // ForbiddenQuitGameReason read its fields later.
                Game.QuitGameAllow = gcQuitGameAllow;
                break;
            }


            // 本局流水
            case EventId.GCTotalBetting:
            {
                GCTotalBetting gcTotalBetting = eventObject.m_eventData as GCTotalBetting;
                // The betting total is handed to the Game as-is; the full sync replays it through
                // this handler as well.
                Game.SetTotalBetting(gcTotalBetting.value);
                break;
            }

            // 允许选择对手收集
            case EventId.GCAllowSelectOpponentCaptures:
            {
                GCAllowSelectOpponentCaptures gcAllowSelectOpponentCaptures = eventObject.m_eventData as GCAllowSelectOpponentCaptures;
                // This flag is the gate CanSelectCard checks before it accepts a card that the
                // local player does not own.
                getSelf().AllowSelectOpponentCaptures = gcAllowSelectOpponentCaptures.isAllow;
                break;
            }

            case EventId.GCSyncAllGameInfo:
            {
                GCSyncAllGameInfo gcSyncAllGameInfo = eventObject.m_eventData as GCSyncAllGameInfo;

                // The seat is set first because the handlers re-dispatched below call getSelf and
                // IsMyTurn, which index by it. The sync does not rebuild the Game, so it updates
                // whatever Game already exists.
                setSelfSeatIndex(gcSyncAllGameInfo.selfSeatIndex);

                // The table object in the scene is re-initialized before any card data is replayed
                // into the model.
                GameUtil.GetGameTableInScene().Init();
                
                SocketClient.DispatchEvent(EventId.GCGameDealerComplete, gcSyncAllGameInfo.gcGameDealerComplete, SocketClient.SpecificEventSystem);

                foreach (GCSyncCardsInfo eachCardsInfo in gcSyncAllGameInfo.allCardsInfoList)
                {
                    // Each entry clears and refills one seat's card list for one position through
                    // the GCSyncCardsInfo handler.
                    SocketClient.DispatchEvent(EventId.GCSyncCardsInfo, eachCardsInfo, SocketClient.SpecificEventSystem);
                }

                // 去除所有战斗产生的牌
                foreach (Player player in Game.PlayerList)
                {
                    GCTrimCard gcTrimCard = new GCTrimCard();
                    gcTrimCard.seatIndex = player.SeatIndex;
                    // This module does not subscribe to GCTrimCard, so one event per player is
                    // raised only for other listeners.
                    SocketClient.DispatchEvent(EventId.GCTrimCard, gcTrimCard, SocketClient.SpecificEventSystem);
                }

                //切磋的时候可能最后一次牌为普通攻击
                if ( gcSyncAllGameInfo.lastGCNormalAttackStart!= null) {
                    // A pending ordinary attack is replayed so the attacked card is hidden again.
                    SocketClient.DispatchEvent(EventId.GCNormalAttackStart, gcSyncAllGameInfo.lastGCNormalAttackStart, SocketClient.SpecificEventSystem);
                }

                foreach (GCPutCardTimes game in gcSyncAllGameInfo.gcPutCardTimeList)
                {
                    // The per-player lists for put-card counts, head icons, nicknames, attributes
                    // and buttons are replayed in turn. Icons, nicknames and attributes are
                    // applied only if the Game is in Play or Init.
                    SocketClient.DispatchEvent(EventId.GCPutCardTimes, game, SocketClient.SpecificEventSystem);
                }

                foreach (GCHeadIconId gcHeadIconId in gcSyncAllGameInfo.gcHeadIconIdList)
                {
                    SocketClient.DispatchEvent(EventId.GCHeadIconId, gcHeadIconId, SocketClient.SpecificEventSystem);
                }

                foreach (GCNickName gcNickName in gcSyncAllGameInfo.gcNickNameList)
                {
                    SocketClient.DispatchEvent(EventId.GCNickName, gcNickName, SocketClient.SpecificEventSystem);
                }

                foreach (GCAttributeSync gcAttributeSync in gcSyncAllGameInfo.gcAttributeSyncList)
                {
                    SocketClient.DispatchEvent(EventId.GCAttributeSync, gcAttributeSync, SocketClient.SpecificEventSystem);
                }

                foreach (GCShowButton gcShowButton in gcSyncAllGameInfo.gcShowButtonList)
                {
                    SocketClient.DispatchEvent(EventId.GCShowButton, gcShowButton, SocketClient.SpecificEventSystem);
                }

                // 当前玩家游戏倒计时
                foreach (GCSyncCountdownTime eachGCSyncCountdownTime in gcSyncAllGameInfo.gcSyncCountdownTimeList)
                {
                    // Countdown sync can clear the local player's trust flag before the trust list
                    // further down restores it.
                    SocketClient.DispatchEvent(EventId.GCSyncCountdownTime, eachGCSyncCountdownTime, SocketClient.SpecificEventSystem);
                }

                // 游戏回合数
                SocketClient.DispatchEvent(EventId.GCRoundNumber, gcSyncAllGameInfo.gcRoundNumber, SocketClient.SpecificEventSystem);

                // 同步当前玩家编号
                SocketClient.DispatchEvent(EventId.GCCurPlayer, gcSyncAllGameInfo.gcCurPlayer, SocketClient.SpecificEventSystem);
                
                // 卡牌对决系统
                SocketClient.DispatchEvent(EventId.GCCurTargetPlayer, gcSyncAllGameInfo.gcCurTargetPlayer, SocketClient.SpecificEventSystem);

                // 牌堆牌数
                m_cardDealerCount = gcSyncAllGameInfo.remainInDealer;

                // 当可以选择选牌后
                if ( gcSyncAllGameInfo.gcAllowActionsForSelectCards != null )
                {
                    // Each optional request is replayed only when the snapshot holds one; null
                    // means none was pending. This replay runs before the trust flags are
                    // restored, so its AI check sees the trust value set earlier in this process.
                    SocketClient.DispatchEvent(EventId.GCAllowActionsForSelectCards, gcSyncAllGameInfo.gcAllowActionsForSelectCards, SocketClient.SpecificEventSystem);
                }

                // 允许对手的Capture中选一张牌
                if ( gcSyncAllGameInfo.gcAllowSelectOpponentCaptures != null )
                {
                    SocketClient.DispatchEvent(EventId.GCAllowSelectOpponentCaptures, gcSyncAllGameInfo.gcAllowSelectOpponentCaptures, SocketClient.SpecificEventSystem);
                }

                //GCAsk最后一条缓存信息
                if (gcSyncAllGameInfo.lastGCAsk != null)
                {
                    SocketClient.DispatchEvent(EventId.GCAsk, gcSyncAllGameInfo.lastGCAsk, SocketClient.SpecificEventSystem);
                }
                
                // GCShowSelectCampPanel
                if (gcSyncAllGameInfo.lastGCShowSelectCampPanel != null)
                {
                    SocketClient.DispatchEvent(EventId.GCShowSelectCampPanel, gcSyncAllGameInfo.lastGCShowSelectCampPanel, SocketClient.SpecificEventSystem);
                }
                
                // GCPromptBox
                if (gcSyncAllGameInfo.lastGCPromptBox != null)
                {
                    SocketClient.DispatchEvent(EventId.GCPromptBox, gcSyncAllGameInfo.lastGCPromptBox, SocketClient.SpecificEventSystem);
                }

                // Trust Ai
                foreach ( GCTrustAi eachTrustAi in gcSyncAllGameInfo.gcTrustAiList )
                {
                    // Trust flags are replayed after the prompts. The local seat's entry therefore
                    // also raises AiRunning at the end of the sync.
                    SocketClient.DispatchEvent(EventId.GCTrustAi, eachTrustAi, SocketClient.SpecificEventSystem);
                }
                
                // 允许玩家退出游戏
                SocketClient.DispatchEvent(EventId.GCQuitGameAllow, gcSyncAllGameInfo.gcQuitGameAllow, SocketClient.SpecificEventSystem);

                // 金币决斗，把金币抵押卡牌作为本局流水
                SocketClient.DispatchEvent(EventId.GCTotalBetting, gcSyncAllGameInfo.gcTotalBetting, SocketClient.SpecificEventSystem);

                // The dealer count was taken from the snapshot above, after the card lists, so
                // moves applied during the replay do not overwrite it.
                break;
            }

            // 游戏结束
            case EventId.GCGameEnd:
            {
                // Once the status is End, nickname, head icon and attribute updates are ignored,
                // apart from metal changes through GCAttributeChange.
                Game.Status = Game.GameStatus.End;

                // Loadtest
                Singleton<LoadTestController>.getSingleton().DoAction(LoadTestStep.GameEnd, LoadTestUnitId);
                break;
            }

            case EventId.EnableAllButton:
            {
                // 锁住所有能点击的按钮
                if (Game.PlayerList.Count > 0)
                {
                    // Despite the event's name, this branch locks input: it revokes both selection
                    // permissions and hides every button. The count check avoids getSelf indexing
                    // an empty PlayerList, while disableAllButton runs in either case.
                    Player eachPlayer = getSelf();
                    eachPlayer.AllowSelectCards = false;
                    eachPlayer.AllowSelectOpponentCaptures = false;
                }

                disableAllButton();
                break;
            }
        }
    }

    public void disableAllButton()
    {
        foreach (ButtonType type in Enum.GetValues(typeof(ButtonType)))
        {
            // Every slot is cleared, including BtnNone's.
            IsShowButton[(int) type] = false;
        }
    }

    // 获取自己手牌
    public Card getSelfCardHandIn(int transforId)
    {
        // Looks only in the hand of the player at SelfSeatIndex. List.Find returns null when no
        // card has that transfer id.
        Card cardChange = Game.PlayerList[SelfSeatIndex].CardsInHand.Find(p=>p.TransferId == transforId);
        return cardChange;
    }

    // 获取自己牌
    public Card getSelfCard(CardPositionType cardPositionType, int transforId)
    {
        Player self = getSelf();
        List<Card> cards = self.GetCardsList(cardPositionType);
        // Searches one position of the local player; a null result tells CanSelectCard that the
        // card is not in the allowed position.
        return cards.Find(p => p.TransferId == transforId);
    }

    public Player getSelf()
    {
        // Indexes PlayerList by SelfSeatIndex, so it needs a non-empty list whose order matches
        // seats.
        return Game.PlayerList[SelfSeatIndex];
    }

    public int buildAvailableActionTypes(Card card, out Dictionary<ActionType, String> failReasons)
    {
        failReasons = new Dictionary<ActionType, String>();

        int actionTypes = 0;
        foreach (ActionType type in Enum.GetValues(typeof(ActionType)))
        {
            string reason;
            // Each ActionType is tested against the player's permissions. When it is allowed, the
            // bits that type shares with the card's CanActionTypes are ORed in. For example, with
            // CanActionTypes 0b0110 and allowed types 0b0010 and 0b1000, the result is 0b0010.
            if (getSelf().CardCanSelectedByAllow(card.TransferId, type, out reason))
            {
                actionTypes |= card.CanActionTypes & (int)type;
            }

            // Every type gets an entry, allowed ones included, holding whatever reason the check
            // returned. The caller's earlier dictionary is replaced by this new one.
            failReasons.Add(type, reason);
        }

        return actionTypes;
    }


    public void InitGame()
    {
        if (Game != null)
        {
            // The previous Game is only dropped, not torn down. The new one gets the shared bridge
            // and the stored config id.
            m_game = null;
        }

        m_game = new Game();
        Game.Init(m_gameLogicInterface, -1, -1, GameConfigId, -1);

        // Dealer count, dealing flag, replay flag and quit permission go back to their start
        // values. QuitGameAllow is then null until the next GCQuitGameAllow arrives.
        m_cardDealerCount = 0;
        m_gameDealerComplete = false;
        m_isSyncCachedMessage = false;
        Game.QuitGameAllow = null;
    }

    public int CanSelectCard(int selectCardTransforId, out int actionTypes, out Dictionary<ActionType, String> failReasons)
    {
        // The return value is a code: 0 means refused, with a reason key under NotGiven; 1 means a
        // plain Selected pick; 2 means an action or Done pick of the player's own card; 3 means a
        // pick from an opponent's Capture.
        actionTypes = 0;
        failReasons = new Dictionary<ActionType, string>();
        failReasons.Add(ActionType.NotGiven, null);

        if (getSelf().TrustAiRunning)
        {
            // While under AI control, every selection is refused before ownership is looked up.
            failReasons[ActionType.NotGiven] = "SelectCardFailReasonCanNotSelectCardWhenTrust";
            return 0;
        }
            

        // 1. 该牌属于谁
        // 当前选择的牌是属于谁的
        Player cardBelongToPlayer = Game.findCardInWhichPlayer(selectCardTransforId);

        if (getSelf() == cardBelongToPlayer)
        {
            if (!getSelf().AllowSelectCards)
            {
                failReasons[ActionType.NotGiven] = "SelectCardFailReasonNotAllowSelectCards";
                return 0;
            }
                

            // The card must sit in the position the server allowed. A card owned by the player but
            // held elsewhere yields null and is refused.
            Card selectCard = getSelfCard(getSelf().AllowCardPositionType, selectCardTransforId);
            
            if (selectCard == null)
            {
                failReasons[ActionType.NotGiven] = "SelectCardFailReasonCanSelectCardBelongOthers";
                return 0;
            }
            
            // This call also replaces failReasons, so the NotGiven entry added above is no longer
            // in the dictionary returned from this branch.
            actionTypes = buildAvailableActionTypes(selectCard, out failReasons);

            // 当被允许选择的类型为选中时，如果被选中卡牌不可选中时，也不能继续选中
            if (getSelf().AllowSelectCardsActionTypes == (int)ActionType.Selected)
            {
                // In Selected mode, both the card's Selected bit and some allowed action are
                // needed; otherwise control falls to the Unknown refusal at the end.
                if (selectCard != null && (selectCard.CanActionTypes & (int)ActionType.Selected) != 0 && actionTypes != 0)
                {
                    return 1;
                }
            }
            else if(getSelf().AllowSelectCardsActionTypes == (int)ActionType.Done)
            {
                //进入战斗时，不做任何操作
                return 2;
            }
            else if (actionTypes != 0 && !selectCard.Done)
            {
                // 其他动作，只要有一个可选动作就行
                return 2;
            }
        }
        else if (getSelf().AllowSelectOpponentCaptures)
        {
            // 当前选择的牌属于
            Card selectCard = new Card();
            // A card carrying only the transfer id is enough for the Capture lookup, which matches
            // on TransferId.
            selectCard.TransferId = selectCardTransforId;
            cardBelongToPlayer = Game.findCardInWhichPlayer(CardPositionType.Capture, selectCard);

            if (cardBelongToPlayer == null)
            {
                failReasons[ActionType.NotGiven] = "SelectCardFailReasonMustSelectCapture";
                return 0;
            }

            //选择capture可以选择牌
            return 3;
        }

        // Reached when the card is the player's own but no mode condition held, or when it belongs
        // to another player and opponent captures are not allowed.
        failReasons[ActionType.NotGiven] = "SelectCardFailReasonUnknown";
        return 0;
    }

    public void Update(float deltaTime)
    {
        // 为每个剩余时间大于0的玩家计算时间
        if (Game != null)
        {
            // The countdown advances only while a timer is running and has time left. After it
            // reaches 0 or below, the RemainTime check fails on later frames, so the timeout below
            // fires once per countdown.
            foreach (Player eachPlayer in Game.PlayerList)
            {
                if (eachPlayer != null && eachPlayer.CountdownTimer != null)
                {
                    if (eachPlayer.CountdownTimer.IsRunning && eachPlayer.CountdownTimer.RemainTime > 0)
                    {
                        eachPlayer.CountdownTimer.Update(deltaTime);

                        if (eachPlayer.CountdownTimer.RemainTime <= 0)
                        {
                            Player selfPlayer = getSelf();

                            // Only the local player's own timeout acts; other seats' timers just
                            // run down for display.
                            if (selfPlayer.SeatIndex == eachPlayer.SeatIndex)
                            {
                                LogUtil.debug("TimeOut & EndTurn from client. ");
                                // Input is locked through the event and the buttons are also
                                // cleared directly. The timeout message carries the play counter
                                // last synced from the server.
                                SocketClient.DispatchEvent(EventId.EnableAllButton, null, SocketClient.SpecificEventSystem);

                                disableAllButton();

                                // 托管
                                CGTimeOut cgTimeOut = new CGTimeOut();
                                cgTimeOut.seatIndex = eachPlayer.SeatIndex;
                                cgTimeOut.playCounter = eachPlayer.CountdownTimer.PlayCounter;
                                SocketClient.SendMessage(cgTimeOut);

                                // The local player is marked as AI-controlled before the server's
                                // GCTrustAi arrives, so CanSelectCard refuses selections from this
                                // point.
                                Game.PlayerList[SelfSeatIndex].TrustAiRunning = true;
                            }
                        }
                    }
                }
            }
        }
    }

    public bool IsMyTurn()
    {
        // Compares the local player's seat with the seat of the current player as last set by
        // GCCurPlayer.
        return getSelf().SeatIndex == Game.CurPlayerIndex;
    }

    // 请求退出游戏
    public void SendRequestQuitGame()
    {
        // No quit permission is checked here; IsAllowQuitGame is a separate property for callers
        // to check before sending.
        CGRequestQuitGame cgRequestQuitGame = new CGRequestQuitGame();
        SocketClient.SendMessage(cgRequestQuitGame);
    }


}
