/*
 * Builds and drives the in-scene card table. Awake attaches a PlayerInfoInScene to each seat
 * object and subscribes to the shared EventSystem. Init, run when GC_INIT_GAME_STATE arrives,
 * builds the card anchor lists for the attack, opponent, strategy, dealer and rubbish areas and
 * preloads assets. After that, server messages and animation-completion events come through
 * OnHandleEvent. It moves cards between seats with MoveCard and updates the remaining-card
 * counter. It also runs a normal-attack sequence in which each animation's completion event
 * triggers the next step, all sharing the state in m_normalAttackResultInfo. Card avatars are
 * owned by m_cardAvatarManager and looked up by transfer id or template id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;

/// <summary>
/// Implementing EventObserver lets the EventSystem call OnHandleEvent. The subscription is made in
/// Awake and removed in OnDestroy, so it lasts exactly as long as this component.
/// </summary>
public class GameTableInScene : MonoBehaviour, EventObserver
{
    // ---------------------------define---------------------
    GameObject m_attackCardGroup;       // pg的名字
    GameObject m_opponentCardGroup;     // pg的名字
    GameObject m_strategyCardGroup;     // pg的名字
    /// <summary>
    /// The group objects are found by name in Init and set to null in OnDestroy, so they are null
    /// before Init runs.
    /// </summary>
    GameObject m_dealerCardGroup;       // pg的名字
    GameObject m_rubbishCardGroup;      // pg的名字
    GameObject m_rubbishCardBook;       // pg的名字
    GameObject m_tablezhuti;            // pg的名字
    GameObject m_dealerHolder;            // pg的名字
    GameObject m_strategyCardMask;            // pg的名字
    /// <summary>
    /// Awake fills this with GameConstant.PLAYER_COUNT entries in side order. Init pairs entry i
    /// with SideIndex2SeatIndex(i), so an entry's position is a side index, not a seat index. Look
    /// seats up through GetPlayerInfoInSceneBySeatIndex.
    /// </summary>
    List<PlayerInfoInScene> m_playerInfoInSceneList = new List<PlayerInfoInScene>();
    /// <summary>
    /// The anchor lists stay empty until Init appends one CardAnchor per slot. The properties below
    /// return these same list objects, so callers see and change the live contents.
    /// </summary>
    List<CardAnchor> m_attackCardItemList = new List<CardAnchor>();         // 包含了PG
    List<CardAnchor> m_opponentCardItemList = new List<CardAnchor>();         // 包含了PG
    List<CardAnchor> m_strategyCardItemList = new List<CardAnchor>();         // 包含了PG
    List<CardAnchor> m_dealerCardItemList = new List<CardAnchor>();         // 包含了PG
    List<CardAnchor> m_rubbishCardItemList = new List<CardAnchor>();       // 包含了PG
    /// <summary>
    /// Holds every CardAvatarAsset, keyed by card transfer id. MoveCard creates an asset here the
    /// first time a transfer id is seen and reuses it afterwards. Update asks it each frame to
    /// refresh which cards can be selected.
    /// </summary>
    CardAvatarManager m_cardAvatarManager = new CardAvatarManager();     // 这个用来显示和隐藏卡牌
    NumberInScene m_remainCardCount;
    GameObject m_remainCardCountGameObj;
    // 动态 根据目前显示进行
    NormalAttackResultInfo m_normalAttackResultInfo;    // 普通攻击的过程中要用到的数据
    /// <summary>
    /// Cleared by GC_INIT_GAME_STATE and by a GC_SYNC_CACHED_MESSAGE whose flag is true. Set again
    /// by a false flag, or by GC_GAME_DEALER_COMPLETE when no cached sync is in progress.
    /// </summary>
    bool m_isShowMoveAnimation = true;                  // 是否显示动画
    // ---------------------------init mono---------------------
    void Awake()
    {
        // 构建场景玩家info
        for (int i = 0; i < GameConstant.PLAYER_COUNT; i++)
        {
            // With the D format the index is not padded, so seat objects must be named
            // PG_PlayerInfo0, PG_PlayerInfo1 and so on, with 10 becoming PG_PlayerInfo10.
            string PGPlayerInfoName = string.Format("{0}{1:D}", "PG_PlayerInfo", i);
            GameObject PGPlayerInfo = GameUtil.FindGameObjectByName(gameObject, PGPlayerInfoName);
            // This component is added without checking whether one already exists, unlike the
            // three avatars below.
            PlayerInfoInScene playerInfoInScene = PGPlayerInfo.AddComponent<PlayerInfoInScene>();
            m_playerInfoInSceneList.Add(playerInfoInScene);
        }

        // 构建RubbishCardBook
        m_rubbishCardBook = GameUtil.FindGameObjectByName(gameObject, "PG_RubbishCardBook");
        // The avatar is only added and initialised with its sorting order when it is missing. An
        // object that already carries one keeps its own setup and does not get Init called again.
        if (m_rubbishCardBook.GetComponent<RubbishCardBookAvatar>() == null)
        {
            RubbishCardBookAvatar rubbishCardBookAvatar = m_rubbishCardBook.AddComponent<RubbishCardBookAvatar>();
            rubbishCardBookAvatar.Init((int)(SortingOrder.RubbishCardBook));
        }
        // 构建Tablezhuti
        m_tablezhuti = GameUtil.FindGameObjectByName(gameObject, "PG_zhuti");
        if (m_tablezhuti.GetComponent<SceneTableGroundAvatar>() == null)
        {
            SceneTableGroundAvatar tableGroundAvatar = m_tablezhuti.AddComponent<SceneTableGroundAvatar>();
            tableGroundAvatar.Init((int)SortingOrder.TableGround);
        }
        // 构建发牌员
        m_dealerHolder = GameUtil.FindGameObjectByName(gameObject, "PG_DealerHolder");
        if (m_dealerHolder.GetComponent<DealerInSceneAvatar>() == null)
        {
            DealerInSceneAvatar dealerAvatar = m_dealerHolder.AddComponent<DealerInSceneAvatar>();
            dealerAvatar.Init((int)SortingOrder.Dealer);
        }

        // 订阅事件
        OnSubscribeEvents(Singleton<EventSystem>.getSingleton());
    }
    /// <summary>
    /// Unsubscribing comes first so that no event handler can run against the partly torn-down
    /// lists and avatars below.
    /// </summary>
    void OnDestroy()
    {
        // 订阅事件
        OnUnsubscribeEvents(Singleton<EventSystem>.getSingleton());

        // 1 销毁子类
        foreach (PlayerInfoInScene playerOne in m_playerInfoInSceneList)
        {
            // Object.Destroy on a component removes only that component. The seat GameObject
            // stays, and the removal takes effect at the end of the frame.
            Destroy(playerOne);
        }
        m_playerInfoInSceneList.Clear();

        // 2 销毁GameObject
        foreach (CardAnchor card in m_attackCardItemList)
        {
            // CardAnchor is a plain object created with new in Init, so it is released through its
            // own Destory method rather than Object.Destroy.
            card.Destory();
        }
        m_attackCardItemList.Clear();
        foreach (CardAnchor card in m_opponentCardItemList)
        {
            card.Destory();
        }
        m_opponentCardItemList.Clear();
        foreach (CardAnchor card in m_strategyCardItemList)
        {
            card.Destory();
        }
        m_strategyCardItemList.Clear();
        foreach (CardAnchor card in m_dealerCardItemList)
        {
            card.Destory();
        }
        m_dealerCardItemList.Clear();
        foreach (CardAnchor card in m_rubbishCardItemList)
        {
            card.Destory();
        }
        m_rubbishCardItemList.Clear();
        // The avatars held by the manager are cleared only after every anchor list has been
        // destroyed and emptied.
        RemoveCardAvatarAll();
        m_attackCardGroup = null;
        m_opponentCardGroup = null;
        m_strategyCardGroup = null;
        if (m_rubbishCardGroup)
        {
            // The rubbish area's children are the only anchors Init creates at runtime, which is
            // why this group alone has its children destroyed here.
            GameUtil.DestoryAllChildren(m_rubbishCardGroup, "LayoutHelper_Gaget");
            m_rubbishCardGroup = null;
        }
        m_dealerCardGroup = null;
        m_rubbishCardGroup = null;
        if (m_strategyCardMask)
        {
            // Init deactivates the mask, so teardown reactivates it before dropping the reference.
            m_strategyCardMask.SetActive(true);
            m_strategyCardMask = null;
        }
        // Removes the NumberInScene component that Init added to PG_RemainCardNumber.
        Destroy(m_remainCardCount);
        m_remainCardCount = null;
    }

    /// <summary>
    /// Public so callers can drop every avatar held by the manager. OnDestroy also calls it during
    /// teardown.
    /// </summary>
    public void RemoveCardAvatarAll()
    {
        m_cardAvatarManager.Clear();
    }

    // ---------------------------properties---------------------
    public List<CardAnchor> AttackCardItemList
    {
        get { return m_attackCardItemList; }
    }

    public List<CardAnchor> OpponentCardItemList
    {
        get { return m_opponentCardItemList; }
    }

    public List<CardAnchor> StrategyCardItemList
    {
        get { return m_strategyCardItemList; }
    }

    public List<CardAnchor> DealerCardItemList
    {
        get { return m_dealerCardItemList; }
    }

    public List<CardAnchor> RubbishCardItemList
    {
        get { return m_rubbishCardItemList; }
    }

    public bool IsShowMoveAnimation
    {
        // The flag is only stored here and read from outside; the animation choice in MoveCard
        // comes from its own showAnimation argument.
        get { return m_isShowMoveAnimation; }
        set { this.m_isShowMoveAnimation = value; }
    }

    public NormalAttackResultInfo NormalAttackResultInfo
    {
        // Exposes the attack state that GC_NORMAL_ATTACK_END fills and the ANIMATION_* cases read.
        get { return this.m_normalAttackResultInfo; }
        set { this.m_normalAttackResultInfo = value; }
    }

    // ---------------------------methods---------------------
    public void MoveCard(int seatIndex, CommonCardInfo cardInfo, CardPositionType cardPositionType, bool showAnimation = true)
    {
        CardAvatarAsset cardAvatarAsset;
        PlayerInfoInScene dest = GetPlayerInfoInSceneBySeatIndex(seatIndex);
        if (false == this.m_cardAvatarManager.IsExist(cardInfo.cardTransferId))
        {
            // 处理特殊情况 当对局界面刷新重进游戏界面的时候，会进行手牌数据的同步，第一次创建的过程中不需要显示动画。
            cardAvatarAsset = m_cardAvatarManager.CreateCardAvatarAsset(cardInfo, cardPositionType);
        }
        else
        {
            cardAvatarAsset = m_cardAvatarManager.GetCardAvatarAsset(cardInfo.cardTransferId);
            cardAvatarAsset.SetCommonCardInfo(cardInfo);
        }

        // 移除已经存在于锚点中的CardAvatarAsset
        this.RemoveCardFromAnchor(cardInfo.cardTransferId);

        // 添加 注意 添加到锚点时。会直接显示名字
        dest.MoveCard(cardAvatarAsset, cardPositionType, -1, showAnimation);
    }

    /// <summary>
    /// Needs Init to have run, because both number objects are found there. A dealer count above 9
    /// has two digits, so the label is shifted right. For example, 12 puts x at 0.0058, while 7
    /// keeps it at -0.0012; y and z do not change.
    /// </summary>
    public void RefreshRemainCardCount()
    {
        if (GameUtil.getGameDataModule().CardDealerCount > 9)
        {
            this.m_remainCardCountGameObj.GetComponent<Transform>().transform.localPosition = new Vector3(0.0058f, -0.0303f, -0.0029f);
        }
        else
        {
            this.m_remainCardCountGameObj.GetComponent<Transform>().transform.localPosition = new Vector3(-0.0012f, -0.0303f, -0.0029f);
        }
        m_remainCardCount.SetNumber(GameUtil.getGameDataModule().CardDealerCount);
    }
    // 内部方法使用
    public CardAvatar FindCardAvatarByTemplateId(int cardTemplateId)
    {
        // Resolves the asset by template id and returns the avatar that asset is currently
        // showing.
        CardAvatar result = FindCardAvatarAssetByTemplateId(cardTemplateId).GetCurrentShowCardAvatar();
        return result;
    }

    public CardAvatarAsset FindCardAvatarAssetByTemplateId(int cardTemplateId)
    {
        CardAvatarAsset result = m_cardAvatarManager.GetCardAvatarAssetByTemplateId(cardTemplateId);
        return result;
    }

    public CardAvatarAsset FindCardAvatarAssetByCardTransferId(int cardTransferId)
    {
        // Used by the GC_NORMAL_ATTACK_RESULT case to find the card that must hide its face.
        CardAvatarAsset result = m_cardAvatarManager.GetCardAvatarAssetByTransferId(cardTransferId);
        return result;
    }

    /// <summary>
    /// While a cached sync is replayed, the update goes through MoveCard without animation, so a
    /// card not seen before is created and placed. Outside a sync, only the info on an existing
    /// avatar is refreshed and its position is left alone. An unknown transfer id then throws.
    /// </summary>
    public void SyncCardInfo(CommonCardInfo cardInfo, int seatIndex, CardPositionType cardPositionType)
    {
        if (GameUtil.getGameDataModule().IsSyncCachedMessage)
        {
            // 接收到服务器发送的同步消息后不会触发事件
            GameUtil.GetGameTableInScene().MoveCard(seatIndex, cardInfo, cardPositionType, false);
            return;
        }
        if (false == this.m_cardAvatarManager.IsExist(cardInfo.cardTransferId))
        {
            // 不可能到这里，且事件机制原因，这里无法进行创建
            throw new System.Exception("SyncCardInfo() with cardTransferId didn't exist. cardTransferId = " + cardInfo.cardTransferId);
        }
        else
        {
            CardAvatarAsset cardAvatarAsset = m_cardAvatarManager.GetCardAvatarAsset(cardInfo.cardTransferId);
            cardAvatarAsset.SetCommonCardInfo(cardInfo);
        }
    }

    /// <summary>
    /// Asks every seat to drop the transfer id. Seats that do not hold it are still called, so
    /// PlayerInfoInScene.RemoveCard has to tolerate a missing id.
    /// </summary>
    private void RemoveCardFromAnchor(int cardTransferId)
    {
        for (int i = 0; i < GameConstant.PLAYER_COUNT; i++)
        {
            this.m_playerInfoInSceneList[i].RemoveCard(cardTransferId);
        }
    }

    /// <summary>
    /// Linear search over the seat list by SeatIndex. It returns null when no seat matches, and the
    /// callers in this class do not check for that.
    /// </summary>
    private PlayerInfoInScene GetPlayerInfoInSceneBySeatIndex(int seatIndex)
    {
        for (int i = 0; i < GameConstant.PLAYER_COUNT; i++)
        {
            if (m_playerInfoInSceneList[i].SeatIndex == seatIndex)
            {
                return m_playerInfoInSceneList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// ---------------------------Init---------------------
    /// </summary>
    public void Init()
    {
        GameUtil.TurnOnOffGameTableInScene(true);
        GameUtil.RenderRateFull();

        Game game = GameUtil.getGameDataModule().Game;
        for (int sideIndex = 0; sideIndex < GameConstant.PLAYER_COUNT; sideIndex++)
        {
            // The seat list is ordered by side, so side 0 (entry 0) may map to any seat index the
            // data module returns.
            int seatIndex = GameUtil.getGameDataModule().SideIndex2SeatIndex(sideIndex);
            m_playerInfoInSceneList[sideIndex].Init(seatIndex, this);
        }

        // 1 m_attackCardPositionList
        m_attackCardGroup = GameUtil.FindGameObjectByName(gameObject, "PG_Attack");
        // Anchor i is bound to the child named PG_Card{i} under the group and given index i, so
        // the child objects must exist for every slot up to the constant.
        for (int i = 0; i < GameConstant.MAX_CARD_COUNT_IN_BattleFieldAttacker; i++)
        {
            CardAnchor card = new CardAnchor();
            string name = string.Format("{0}{1:D}", "PG_Card", i);
            card.Set(GameUtil.FindGameObjectByName(m_attackCardGroup, name), i);
            m_attackCardItemList.Add(card);
        }
        // 2 m_opponentCardPositionList
        m_opponentCardGroup = GameUtil.FindGameObjectByName(gameObject, "PG_Opponent");
        for (int i = 0; i < GameConstant.MAX_CARD_COUNT_IN_BattleFieldOpponent; i++)
        {
            CardAnchor card = new CardAnchor();
            string name = string.Format("{0}{1:D}", "PG_Card", i);
            card.Set(GameUtil.FindGameObjectByName(m_opponentCardGroup, name), i);
            m_opponentCardItemList.Add(card);
        }
        // 3 m_strategyCardPositionList
        m_strategyCardGroup = GameUtil.FindGameObjectByName(gameObject, "PG_Strategy");
        for (int i = 0; i < GameConstant.MAX_CARD_COUNT_IN_BattleFieldStrategy; i++)
        {
            CardAnchor card = new CardAnchor();
            string name = string.Format("{0}{1:D}", "PG_Card", i);
            card.Set(GameUtil.FindGameObjectByName(m_strategyCardGroup, name), i);
            m_strategyCardItemList.Add(card);
        }
        // 4 m_dealerCardPositionList
        m_dealerCardGroup = GameUtil.FindGameObjectByName(gameObject, "PG_Dealer");
        // The dealer and rubbish areas get one anchor per card in the whole deck,
        // GameConstant.CARD_TOTAL_COUNT, instead of a per-area maximum.
        for (int i = 0; i < GameConstant.CARD_TOTAL_COUNT; i++)
        {
            CardAnchor card = new CardAnchor();
            string name = string.Format("{0}{1:D}", "PG_Card", i);
            card.Set(GameUtil.FindGameObjectByName(m_dealerCardGroup, name), i);
            m_dealerCardItemList.Add(card);
        }
        // 5 m_rubbishCardPositionList   NG 需要3
        m_rubbishCardGroup = GameUtil.FindGameObjectByName(gameObject, "PG_Rubbish");
        for (int i = 0; i < GameConstant.CARD_TOTAL_COUNT; i++)
        {
            CardAnchor card = new CardAnchor();
            string name = string.Format("{0}{1:D}", "PG_Card", i);
            // Unlike the other areas, rubbish anchors are new empty objects with a RectTransform,
            // built at runtime rather than found in the scene.
            GameObject go = new GameObject(name);
            go.AddComponent<RectTransform>();
            go.name = name;
            go.transform.SetParent(m_rubbishCardGroup.transform);
            RectTransform goRectTransform = go.GetComponent<RectTransform>();
            // SetParent keeps the world position by default, so the local position is reset to
            // zero afterwards to stack every rubbish anchor on the group origin.
            goRectTransform.localPosition = new Vector3(0f, 0f, 0f);
            card.Set(go, i);
            m_rubbishCardItemList.Add(card);
        }
        // 6 m_strategyCardMask
        m_strategyCardMask = GameUtil.FindGameObjectByName(m_strategyCardGroup, "PG_StrategyCardMask");
        // The mask starts hidden. STRATEGY_CARD_MASK_EVENT shows or hides it from then on.
        m_strategyCardMask.SetActive(false);

        // 7 m_remainCardCount
        m_remainCardCount = GameUtil.FindGameObjectByName(gameObject, "PG_RemainCardNumber").AddComponent<NumberInScene>();
        m_remainCardCountGameObj = GameUtil.FindGameObjectByName(gameObject, "PG_Number1");
        // 8 预加载
        this.Preload();
    }

    /// <summary>
    /// Loads card faces, effects, digit sprites, panels and sounds through ResourcesManager. Each
    /// result goes into a local and is not kept, so the only lasting effect is whatever
    /// ResourcesManager does when it loads. The preload check is switched on only after every load
    /// has been issued.
    /// </summary>
    void Preload()
    {
        UnityEngine.Object obj;
        // 1 load卡牌动画挂载体
        GameObject go = ResourcesManager.Load("InScene/Card", typeof(GameObject)) as GameObject;

        // 2 load卡牌正面表现
        List<LocalModels.Bean.Card_Card> cardList = LocalModels.LocalModelManager.Instance.GetCard_CardModelInstance().GetAllElements();
        foreach (LocalModels.Bean.Card_Card card in cardList)
        {
            TPFrameInfo tpFrameInfo = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardInHandInScene, card.CardInHandFaceResPathForScene.ToString());
            // Resource paths take the form texturePath:resourceName, which combines the atlas
            // texture path from TPFrameInfo with the sprite name after a colon.
            string path = tpFrameInfo.texturePath + ":" + card.CardInHandFaceResPathForUI;
            Texture texture = ResourcesManager.Load(path, typeof(Texture)) as Texture;

            tpFrameInfo = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardInCaptureInScene, card.CardInCaptureFaceResPathForScene.ToString());
            path = tpFrameInfo.texturePath + ":" + card.CardInHandFaceResPathForUI;
            texture = ResourcesManager.Load(path, typeof(Texture)) as Texture;

            // Effect paths are optional per card; empty or null entries are skipped instead of
            // being passed to the loader.
            if (false == string.IsNullOrEmpty(card.AnimationCardFaceUseSkillEffect))
            {
                obj = ResourcesManager.Load(card.AnimationCardFaceUseSkillEffect, typeof(GameObject));
            }
            if (false == string.IsNullOrEmpty(card.AnimationCardFaceUsePassiveSkillEffect))
            {
                obj = ResourcesManager.Load(card.AnimationCardFaceUsePassiveSkillEffect, typeof(GameObject));
            }
            if (false == string.IsNullOrEmpty(card.AnimationCardFaceNormalAttackEffect))
            {
                obj = ResourcesManager.Load(card.AnimationCardFaceNormalAttackEffect, typeof(GameObject));
            }
        }

        // 3 数字资源 
        for (int i = 0; i < 10; i++)
        {
            // Loads the ten digit sprites, named NumberInScene0:0 through NumberInScene0:9.
            Sprite texture = ResourcesManager.Load("InScene/Number/NumberInScene0:" + i, typeof(Sprite)) as Sprite;
        }

        // 4 其他
        obj = ResourcesManager.Load("Effect/Effect_chupai01", typeof(GameObject));
        obj = ResourcesManager.Load("Effect/EffectNormalAttack", typeof(GameObject));
        obj = ResourcesManager.Load("Effect/Fx_AttackReady_01", typeof(GameObject));
        obj = ResourcesManager.Load("Effect/Fx_CardImpact_01", typeof(GameObject));
        obj = ResourcesManager.Load("Effect/FX_Captured_002", typeof(GameObject));
        obj = ResourcesManager.Load("Effect/FX_xiayu_001", typeof(GameObject));
        obj = ResourcesManager.Load("UI/PromptPanel", typeof(GameObject));
        obj = ResourcesManager.Load("UI/ConfirmBoxPanel", typeof(GameObject));
        obj = ResourcesManager.Load("UI/PromptBoxPanel", typeof(GameObject));
        obj = ResourcesManager.Load("UI/SelectActionPanel", typeof(GameObject));
        obj = ResourcesManager.Load("UI/SelectActionPanel", typeof(GameObject));
        obj = ResourcesManager.Load("Sound/A01_zhaomu", typeof(AudioClip));
        obj = ResourcesManager.Load("Sound/A02_luyong", typeof(AudioClip));
        obj = ResourcesManager.Load("Sound/Discard/Male", typeof(AudioClip));
        obj = ResourcesManager.Load("Sound/Discard/Female", typeof(AudioClip));
        // Called last, after all the loads above.
        ResourcesManager.TurnOnOffPreloadCheck(true);
    }
    /// ---------------------------EventObserver---------------------
    public void OnSubscribeEvents(EventSystem eventSystem)
    {
        // Each id subscribed here has a matching unsubscribe in OnUnsubscribeEvents, 21 in all.
        // Adding a case to OnHandleEvent needs an entry in both lists.
        eventSystem.subscribeEvent(ProtoMessageType.GC_INIT_GAME_STATE, this);
        eventSystem.subscribeEvent(ProtoMessageType.GC_SYNC_CACHED_MESSAGE, this);
        eventSystem.subscribeEvent(ProtoMessageType.GC_GAME_DEALER_COMPLETE, this);
        eventSystem.subscribeEvent(ProtoMessageType.GC_MOVE_CARDS, this);
        eventSystem.subscribeEvent(ProtoMessageType.GCSyncCardsInfo, this);
        eventSystem.subscribeEvent(ProtoMessageType.GC_TRIm_CARD, this);
        eventSystem.subscribeEvent(EventId.PLAY_CARD_ANIMATION_DEALER_MOVED_OVER, this);
        eventSystem.subscribeEvent(EventId.STRATEGY_CARD_MASK_EVENT, this);

        eventSystem.subscribeEvent(ProtoMessageType.GC_NORMAL_ATTACK_RESULT, this);
        eventSystem.subscribeEvent(ProtoMessageType.GC_NORMAL_ATTACK_END, this);

        eventSystem.subscribeEvent(EventId.Card_IsSelectedChange, this);
        eventSystem.subscribeEvent(EventId.ANIMATION_NORMAL_ATTACK_CARD_BACK_TO_CARD_FACE_OVER, this);
        eventSystem.subscribeEvent(EventId.ANIMATION_PASSIVE_SKILL_START_COMPLITE, this);
        eventSystem.subscribeEvent(EventId.ANIMATION_ATTACK_START, this);
        eventSystem.subscribeEvent(EventId.ANIMATION_NORMAL_ATTACK_SKILL_START, this);
        eventSystem.subscribeEvent(EventId.ANIMATION_NORMAL_ATTACK_PASSIVE_SKILL_START, this);
        eventSystem.subscribeEvent(EventId.ANIMATION_ATTACK_SUCCESSFUL, this);
        eventSystem.subscribeEvent(EventId.ANIMATION_PASSIVE_SKILL_START, this);
        eventSystem.subscribeEvent(EventId.ANIMATION_PASSIVE_SKILL_END, this);

        eventSystem.subscribeEvent(ProtoMessageType.GC_PLAY_CARD_EFFECT, this);
        eventSystem.subscribeEvent(EventId.GC_REMAIN_CARD_REFRESH, this);
    }

    /// <summary>
    /// Private, and called only from OnDestroy.
    /// </summary>
    private void OnUnsubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.unsubscribeEvent(ProtoMessageType.GC_INIT_GAME_STATE, this);
        eventSystem.unsubscribeEvent(ProtoMessageType.GC_SYNC_CACHED_MESSAGE, this);
        eventSystem.unsubscribeEvent(ProtoMessageType.GC_GAME_DEALER_COMPLETE, this);
        eventSystem.unsubscribeEvent(ProtoMessageType.GC_MOVE_CARDS, this);
        eventSystem.unsubscribeEvent(ProtoMessageType.GCSyncCardsInfo, this);
        eventSystem.unsubscribeEvent(ProtoMessageType.GC_TRIm_CARD, this);
        eventSystem.unsubscribeEvent(EventId.PLAY_CARD_ANIMATION_DEALER_MOVED_OVER, this);
        eventSystem.unsubscribeEvent(EventId.STRATEGY_CARD_MASK_EVENT, this);
        eventSystem.unsubscribeEvent(ProtoMessageType.GC_NORMAL_ATTACK_RESULT, this);
        eventSystem.unsubscribeEvent(ProtoMessageType.GC_NORMAL_ATTACK_END, this);

        eventSystem.unsubscribeEvent(EventId.Card_IsSelectedChange, this);
        eventSystem.unsubscribeEvent(EventId.ANIMATION_NORMAL_ATTACK_CARD_BACK_TO_CARD_FACE_OVER, this);
        eventSystem.unsubscribeEvent(EventId.ANIMATION_PASSIVE_SKILL_START_COMPLITE, this);
        eventSystem.unsubscribeEvent(EventId.ANIMATION_ATTACK_START, this);
        eventSystem.unsubscribeEvent(EventId.ANIMATION_NORMAL_ATTACK_SKILL_START, this);
        eventSystem.unsubscribeEvent(EventId.ANIMATION_NORMAL_ATTACK_PASSIVE_SKILL_START, this);
        eventSystem.unsubscribeEvent(EventId.ANIMATION_ATTACK_SUCCESSFUL, this);
        eventSystem.unsubscribeEvent(EventId.ANIMATION_PASSIVE_SKILL_START, this);
        eventSystem.unsubscribeEvent(EventId.ANIMATION_PASSIVE_SKILL_END, this);

        eventSystem.unsubscribeEvent(ProtoMessageType.GC_PLAY_CARD_EFFECT, this);
        eventSystem.unsubscribeEvent(EventId.GC_REMAIN_CARD_REFRESH, this);
    }
    /// <summary>
    /// Dispatches on m_eventId. Payloads are cast with as, so a payload of the wrong type becomes
    /// null and the case throws when it reads a field. Ids with no case fall into the empty default
    /// and are ignored.
    /// </summary>
    public void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case EventId.GC_INIT_GAME_STATE:
                {
                    // 功能 发送数据界面消失过程中，。界面已经构建完成
                    this.Init();
                    // After the table is built, move animations stay off until
                    // GC_GAME_DEALER_COMPLETE or a false sync flag turns them back on.
                    GameUtil.GetGameTableInScene().IsShowMoveAnimation = false;
                }
                break;
            case EventId.GC_MOVE_CARDS:
                {
                    GCMoveCards gcMoveCards = eventObject.m_eventData as GCMoveCards;

                    // The dealer-count check uses the local player's seat, not
                    // gcMoveCards.seatIndex.
                    PlayerInfoInScene PlayerInfoInSceneBySeatIndex = this.GetPlayerInfoInSceneBySeatIndex(GameUtil.getGameDataModule().SelfSeatIndex);
                    foreach (CommonCardInfo cardInfo in gcMoveCards.cardInfoList)
                    {
                        // 特殊情况 
                        if (gcMoveCards.positionFrom == CardPositionType.Rubbish &&
                            gcMoveCards.positionTo == CardPositionType.Dealer &&
                            PlayerInfoInSceneBySeatIndex.GetCardCount(CardPositionType.Dealer) >= 10)
                        {
                            // 发牌区超过10张，不进行动画移动
                            this.MoveCard(gcMoveCards.seatIndex, cardInfo, gcMoveCards.positionTo, false);
                        }
                        else
                        {
                            this.MoveCard(gcMoveCards.seatIndex, cardInfo, gcMoveCards.positionTo);
                        }
                    }
                    // The counter is refreshed once, after all the cards in the message have
                    // moved.
                    this.RefreshRemainCardCount();
                }
                break;
            case EventId.GC_SYNC_CACHED_MESSAGE:
                {
                    GCSyncCachedMessage gcSyncCachedMessage = eventObject.m_eventData as GCSyncCachedMessage;
                    // A true flag marks the start of a cached replay, so animations are turned off
                    // until a false flag ends it.
                    if (gcSyncCachedMessage.flag == true)
                    {
                        GameUtil.GetGameTableInScene().IsShowMoveAnimation = false;
                    }
                    else
                    {
                        GameUtil.GetGameTableInScene().IsShowMoveAnimation = true;
                    }
                }
                break;
            case EventId.GC_GAME_DEALER_COMPLETE:
                {
                    GCGameDealerComplete gcGameDealerComplete = eventObject.m_eventData as GCGameDealerComplete;
                    // The dealer cards are placed last to first, always into seat 0. For example,
                    // with three cards the indexes visited are 2, 1, 0.
                    for (int i = gcGameDealerComplete.dealerCardList.Count - 1; i >= 0; i--)
                    {
                        CommonCardInfo cardInfo = gcGameDealerComplete.dealerCardList[i];
                        this.MoveCard(0, cardInfo, CardPositionType.Dealer);
                    }
                    // During a cached sync animations stay off; otherwise dealing is done and
                    // moves animate from now on.
                    if (!GameUtil.getGameDataModule().IsSyncCachedMessage)
                    {
                        GameUtil.GetGameTableInScene().IsShowMoveAnimation = true;
                    }
                    RefreshRemainCardCount();
                }
                break;
            case EventId.GCSyncCardsInfo:
                {
                    GCSyncCardsInfo data = eventObject.m_eventData as GCSyncCardsInfo;
                    if (data.position == CardPositionType.Dealer)
                    {
                        // Dealer syncs walk the list backwards, like GC_GAME_DEALER_COMPLETE.
                        // Other positions are synced in list order.
                        for (int i = data.cardList.Count - 1; i >= 0; i--)
                        {
                            this.SyncCardInfo(data.cardList[i], data.seatIndex, data.position);
                        }
                    }
                    else
                    {
                        foreach (CommonCardInfo cardInfo in data.cardList)
                        {
                            this.SyncCardInfo(cardInfo, data.seatIndex, data.position);
                        }
                    }
                }
                break;
            case EventId.GC_TRIm_CARD:
                {
                    GCTrimCard gcTrimCard = eventObject.m_eventData as GCTrimCard;
                    // A seatIndex that matches no seat gives null here and throws.
                    this.GetPlayerInfoInSceneBySeatIndex(gcTrimCard.seatIndex).TrimAllCardItems();
                }
                break;
            case EventId.GC_PLAY_CARD_EFFECT:
                {
                    GCPlayCardEffect data = eventObject.m_eventData as GCPlayCardEffect;
                    // The effect is looked up only in the local player's hand.
                    PlayerInfoInScene PlayerInfoInSceneBySeatIndex = this.GetPlayerInfoInSceneBySeatIndex(GameUtil.getGameDataModule().SelfSeatIndex);
                    List<CardAnchor> cardItemList = PlayerInfoInSceneBySeatIndex.GetCardItemList(CardPositionType.InHand);
                    foreach (CardAnchor cardItem in cardItemList)
                    {
                        // Stops at the first in-hand card with the matching transfer id, past empty
                        // slots; no effect plays if none matches.
                        if (cardItem.CardAvatarAsset != null && cardItem.CardAvatarAsset.CardInfo.cardTransferId == (int)data.cardTransferId)
                        {
                            cardItem.CardAvatarAsset.PlayAnimationCardFaceEffect(data.effectname);
                            break;
                        }
                    }
                }
                break;
            case EventId.PLAY_CARD_ANIMATION_DEALER_MOVED_OVER:
                {
                    CardMoveInfo moveInfo = eventObject.m_eventData as CardMoveInfo;
                    // Only moves that start in the dealer area trim the local player's dealer
                    // anchors and limit the visible dealer cards to ten.
                    if (moveInfo.m_sourceCardPositionType == CardPositionType.Dealer)
                    {
                        //发牌区抽完10张牌立即隐藏多余手牌
                        PlayerInfoInScene tempPlayerInfo = GetPlayerInfoInSceneBySeatIndex(GameUtil.getGameDataModule().SelfSeatIndex);
                        tempPlayerInfo.TrimCardItemList(CardPositionType.Dealer);
                        tempPlayerInfo.OnlyShowTenCardsInDealer();
                    }
                }
                break;
            case EventId.GC_REMAIN_CARD_REFRESH:
                {
                    this.RefreshRemainCardCount();
                }
                break;

            case EventId.GC_NORMAL_ATTACK_RESULT:
                {
                    // The card to hide is taken from the data module, not from the event payload.
                    // If no avatar has that transfer id, an exception is thrown.
                    int cardTransferId = GameUtil.getGameDataModule().HideCardTransferIdWhenNormalAttack;
                    CardAvatarAsset cardAvatarAsset = this.FindCardAvatarAssetByCardTransferId(cardTransferId);
                    if (cardAvatarAsset != null)
                    {
                        // Forcing the face hidden before ShowFace(false) keeps the card face down
                        // until HideCardFace clears the force flag at GC_NORMAL_ATTACK_END.
                        cardAvatarAsset.SetHideCardFaceForce(true);
                        cardAvatarAsset.ShowFace(false);
                    }
                    else
                    {
                        throw new System.Exception("server send error data.");
                    }
                }
                break;
            case EventId.GC_NORMAL_ATTACK_END:
                {
                    GCNormalAttackEnd GCNormalAttackEnd = eventObject.m_eventData as GCNormalAttackEnd;
                    // When the attack is complete, the forced face-down state is cleared on the
                    // attack, opponent and strategy anchors before the result is built. When it is
                    // not complete, only the local player's attack and strategy anchors are
                    // cleared, and no attack animation starts.
                    if (GCNormalAttackEnd.hasCompleted)
                    {
                        this.HideCardFace(this.m_attackCardItemList, false);
                        this.HideCardFace(this.m_opponentCardItemList, false);
                        this.HideCardFace(this.m_strategyCardItemList, false);
                    }
                    else
                    {
                        // 只控自己的显示，对面的显示由服务器控制，但实际效果是一样的
                        if (GameUtil.getGameDataModule().SelfSeatIndex == GCNormalAttackEnd.seatIndex)
                        {
                            this.HideCardFace(this.m_attackCardItemList, false);
                            this.HideCardFace(this.m_strategyCardItemList, false);
                        }
                        break;
                    }

                    // 2 记录数据. 被攻击方应该不显示退场效果
                    // 注 以影通卡牌为防守方的时候，攻击者会被反弹，所以在这里记录攻击者和被攻击者是没有意义的。
                    this.m_normalAttackResultInfo = new NormalAttackResultInfo();
                    // Needs a card avatar in slot 0 of both the attack and opponent lists. An
                    // empty slot gives a null asset, and the CardInfo reads below throw.
                    this.m_normalAttackResultInfo.cardAvatarAssetLeft = this.m_attackCardItemList[0].CardAvatarAsset;
                    this.m_normalAttackResultInfo.cardAvatarAssetRight = this.m_opponentCardItemList[0].CardAvatarAsset;
                    // Fresh Card objects carry only the template id, transfer id and ATK copied
                    // from the avatars' card info, which is enough for the comparison below.
                    this.m_normalAttackResultInfo.cardLeft = new GameLogic.Card();
                    this.m_normalAttackResultInfo.cardLeft.TemplateId = this.m_normalAttackResultInfo.cardAvatarAssetLeft.CardInfo.cardTemplateId;
                    this.m_normalAttackResultInfo.cardLeft.TransferId = this.m_normalAttackResultInfo.cardAvatarAssetLeft.CardInfo.cardTransferId;
                    this.m_normalAttackResultInfo.cardLeft.Template.ATK = this.m_normalAttackResultInfo.cardAvatarAssetLeft.CardInfo.ATK;
                    this.m_normalAttackResultInfo.cardRight = new GameLogic.Card();
                    this.m_normalAttackResultInfo.cardRight.TemplateId = this.m_normalAttackResultInfo.cardAvatarAssetRight.CardInfo.cardTemplateId;
                    this.m_normalAttackResultInfo.cardRight.TransferId = this.m_normalAttackResultInfo.cardAvatarAssetRight.CardInfo.cardTransferId;
                    this.m_normalAttackResultInfo.cardRight.Template.ATK = this.m_normalAttackResultInfo.cardAvatarAssetRight.CardInfo.ATK;
                    // 从旧文件抄出来的关于战斗结果的决策代码
                    if (m_normalAttackResultInfo.cardLeft.Template.ATK > m_normalAttackResultInfo.cardRight.Template.ATK)
                    {
                        m_normalAttackResultInfo.normalFightResult = 1;
                        m_normalAttackResultInfo.cardAvatarAssetAttacker = m_normalAttackResultInfo.cardAvatarAssetLeft;
                        m_normalAttackResultInfo.cardAvatarAssetDefender = m_normalAttackResultInfo.cardAvatarAssetRight;
                    }
                    else if (m_normalAttackResultInfo.cardLeft.Template.ATK < m_normalAttackResultInfo.cardRight.Template.ATK)
                    {
                        m_normalAttackResultInfo.normalFightResult = -1;
                        m_normalAttackResultInfo.cardAvatarAssetAttacker = m_normalAttackResultInfo.cardAvatarAssetRight;
                        m_normalAttackResultInfo.cardAvatarAssetDefender = m_normalAttackResultInfo.cardAvatarAssetLeft;
                    }
                    else
                    {
                        m_normalAttackResultInfo.normalFightResult = 0;
                        m_normalAttackResultInfo.cardAvatarAssetAttacker = m_normalAttackResultInfo.cardAvatarAssetLeft;
                        m_normalAttackResultInfo.cardAvatarAssetDefender = null;
                    }

                    // -1 means no passive skill card. Otherwise the id is compared only with the
                    // left card, and any other value is treated as the right card.
                    m_normalAttackResultInfo.passiveSkillCardTransferId = GameUtil.getGameDataModule().CurCardTransferIdWithSkillInBattle;
                    if (m_normalAttackResultInfo.passiveSkillCardTransferId == -1)
                    {
                        m_normalAttackResultInfo.cardAvatarAssetUsePassiveSkill = null;
                        m_normalAttackResultInfo.cardAvatarAssetPassiveSkillAttacked = null;
                    }
                    else if (m_normalAttackResultInfo.passiveSkillCardTransferId == m_normalAttackResultInfo.cardLeft.TransferId)
                    {
                        m_normalAttackResultInfo.cardAvatarAssetUsePassiveSkill = m_normalAttackResultInfo.cardAvatarAssetLeft;
                        m_normalAttackResultInfo.cardAvatarAssetPassiveSkillAttacked = m_normalAttackResultInfo.cardAvatarAssetRight;
                    }
                    else
                    {
                        m_normalAttackResultInfo.cardAvatarAssetUsePassiveSkill = m_normalAttackResultInfo.cardAvatarAssetRight;
                        m_normalAttackResultInfo.cardAvatarAssetPassiveSkillAttacked = m_normalAttackResultInfo.cardAvatarAssetLeft;
                    }

                    // A captured id is resolved the same way: -1 means none, a match on the left
                    // card's transfer id picks left, and anything else picks right.
                    m_normalAttackResultInfo.captureCardTransferId = GameUtil.getGameDataModule().BecomeCapureCardTransferIdInBattle;
                    if (m_normalAttackResultInfo.captureCardTransferId == -1)
                    {
                        m_normalAttackResultInfo.cardAvatarAssetCaptured = null;
                    }
                    else if (m_normalAttackResultInfo.captureCardTransferId == m_normalAttackResultInfo.cardLeft.TransferId)
                    {
                        m_normalAttackResultInfo.cardAvatarAssetCaptured = m_normalAttackResultInfo.cardAvatarAssetLeft;
                    }
                    else
                    {
                        m_normalAttackResultInfo.cardAvatarAssetCaptured = m_normalAttackResultInfo.cardAvatarAssetRight;
                    }

                    // These lines go through the NormalAttackResultInfo property, which reads the
                    // same field that was just filled.
                    NormalAttackResultInfo.cardAvatarAssetLeft.MoveXYWithAnimation = true;
                    NormalAttackResultInfo.cardAvatarAssetRight.MoveXYWithAnimation = true;

                    NormalAttackResultInfo.cardAvatarAssetLeft.AnimationReversal = false;      // 设置后续动画的反向
                    // Only the right card's animations are reversed at the start, and both are
                    // reset to unreversed at ANIMATION_PASSIVE_SKILL_END.
                    NormalAttackResultInfo.cardAvatarAssetRight.AnimationReversal = true;
                    
                    NormalAttackResultInfo.cardAvatarAssetLeft.TurnOnOffShadow(true, true);    // 设置阴影
                    NormalAttackResultInfo.cardAvatarAssetRight.TurnOnOffShadow(true, true);
                    
                    NormalAttackResultInfo.cardAvatarAssetLeft.TurnEffectAnchorsDirection(true); // 将特效锚点置为左
                    NormalAttackResultInfo.cardAvatarAssetRight.TurnEffectAnchorsDirection(false);
                    
                    // Stops the socket client from dispatching further received messages until
                    // ANIMATION_PASSIVE_SKILL_END re-enables dispatch. The animation chain must
                    // reach that event, or incoming messages stay blocked.
                    GameUtil.setSocketClientBlockReciveDispatch(true);

                    // 表现1 0 牌背显示
                    this.m_attackCardItemList[0].CardAvatarAsset.RunAnimationCardBackToCardFace();
                }
                break;
            case EventId.ANIMATION_NORMAL_ATTACK_CARD_BACK_TO_CARD_FACE_OVER:
                {
                    // Reads cardAvatarAssetDefender, which is set only when the two ATK values
                    // differ.
                    this.m_normalAttackResultInfo.cardAvatarAssetDefender.RunAnimationCardFaceAttacked(this.m_normalAttackResultInfo.cardAvatarAssetAttacker.CardInfo.cardTemplateId);
                }
                break;
            case EventId.ANIMATION_PASSIVE_SKILL_START_COMPLITE:
                {

                    // Both passive-skill assets are non-null only when passiveSkillCardTransferId
                    // is not -1.
                    this.m_normalAttackResultInfo.cardAvatarAssetPassiveSkillAttacked.RunAnimationCardFacePassiveSkillAttacked(this.m_normalAttackResultInfo.cardAvatarAssetUsePassiveSkill.CardInfo.cardTemplateId);
                }
                break;

            case EventId.ANIMATION_ATTACK_START:
                {
                    // 表现2 1 牌攻击一方攻击动画
                    this.m_normalAttackResultInfo.cardAvatarAssetAttacker.PlayAnimationCardFaceNormalAttackEffect();
                }
                break;
            case EventId.ANIMATION_NORMAL_ATTACK_SKILL_START:
                {
                    // 表现2 2 策略牌退场动画
                    this.m_strategyCardItemList[0].CardAvatarAsset.PlayAnimationCardFaceUseSkillEffect();
                }
                break;
            case EventId.ANIMATION_NORMAL_ATTACK_PASSIVE_SKILL_START:
                {
                    // 表现2 3 影通技能释放动画
                    this.m_normalAttackResultInfo.cardAvatarAssetUsePassiveSkill.PlayAnimationCardFaceUsePassiveSkillEffect();
                }
                break;
            case EventId.ANIMATION_ATTACK_SUCCESSFUL:
                {
                    // 3 成功执行 攻击方执行回退动画 防守方执行击退动画  影通牌动画  被捕获动画
                    if (this.NormalAttackResultInfo.normalFightResult == 0)
                    {
                        this.NormalAttackResultInfo.cardAvatarAssetLeft.RunAnimationCardFaceAttack(true);
                        this.NormalAttackResultInfo.cardAvatarAssetRight.RunAnimationCardFaceAttack(true);
                    }
                    else
                    {
                        this.NormalAttackResultInfo.cardAvatarAssetAttacker.RunAnimationCardFaceAttack();
                    }
                }
                break;
            case EventId.ANIMATION_PASSIVE_SKILL_START:
                {
                    // With no passive skill the end event is dispatched at once, so the chain
                    // still reaches the handler that unblocks socket dispatch.
                    if (this.NormalAttackResultInfo.passiveSkillCardTransferId == -1)
                    {
                        GameUtil.DispatchEvent(EventId.ANIMATION_PASSIVE_SKILL_END);
                    }
                    else
                    {
                        // The avatar is looked up again by transfer id instead of using the
                        // cardAvatarAssetUsePassiveSkill stored earlier.
                        CardAvatarAsset cardAvatarAsset = this.m_cardAvatarManager.GetCardAvatarAssetByTransferId(this.NormalAttackResultInfo.passiveSkillCardTransferId);
                        cardAvatarAsset.RunAnimationCardFacePassiveSkillStart();
                    }
                }
                break;
            case EventId.ANIMATION_PASSIVE_SKILL_END:
                {
                    // Resets both cards to unreversed animations with effect anchors on the left,
                    // then lets queued socket messages dispatch again.
                    this.NormalAttackResultInfo.cardAvatarAssetLeft.AnimationReversal = false;      // 设置后续动画的反向
                    this.NormalAttackResultInfo.cardAvatarAssetRight.AnimationReversal = false;
                    this.NormalAttackResultInfo.cardAvatarAssetLeft.TurnEffectAnchorsDirection(true); // 将特效锚点置为左
                    this.NormalAttackResultInfo.cardAvatarAssetRight.TurnEffectAnchorsDirection(true);
                    GameUtil.setSocketClientBlockReciveDispatch(false);
                }
                break;
            case EventId.STRATEGY_CARD_MASK_EVENT:
                {
                    // The payload is unboxed directly, so anything other than a boxed bool throws
                    // InvalidCastException.
                    bool data = (bool)eventObject.m_eventData;
                    this.m_strategyCardMask.SetActive(data);
                }
                break;
            case EventId.Card_IsSelectedChange:
                {
                    // A transfer id of -1 clears every highlight; any other value highlights that
                    // card in the local hand.
                    int id = (int)eventObject.m_eventData;
                    this.HighlightSelectedCardInHand(id);
                }
                break;
            default:
                {
                }
                break;
        }
    }

    /// <summary>
    /// Sets the force-hide flag to isNormalAttacking on every anchor that holds an avatar, skipping
    /// empty ones. Every caller in this class passes false, which clears the flag.
    /// </summary>
    private void HideCardFace(List<CardAnchor> cardAnchors, bool isNormalAttacking)
    {
        foreach (CardAnchor cardAnchor in cardAnchors)
        {
            if (cardAnchor.CardAvatarAsset != null)
            {
                cardAnchor.CardAvatarAsset.SetHideCardFaceForce(isNormalAttacking);
            }
        }
    }

    /// <summary>
    /// Runs every frame, including before Init, so the manager's refresh has to cope with having no
    /// avatars.
    /// </summary>
    void Update()
    {
        if (this.m_cardAvatarManager != null) {
            this.m_cardAvatarManager.RefreshCanSelectCards();
        }
    }

    /// <summary>
    /// 高亮选中的手牌，传入-1时移除所有的选中卡牌高亮特效
    /// </summary>
    private void HighlightSelectedCardInHand(int selectCardTransferId)
    {
        // -1 is the clear-all value; any other id is passed to the local player's seat.
        if (selectCardTransferId != -1)
        {
            // The local seat comes from getSelf().SeatIndex here, while the other cases use
            // SelfSeatIndex from the data module.
            int gameSceneSelfSeatIndex = GameUtil.getGameDataModule().getSelf().SeatIndex;
            PlayerInfoInScene playerInfoInScene = this.GetPlayerInfoInSceneBySeatIndex(gameSceneSelfSeatIndex);
            playerInfoInScene.HighlightSelectedCardInHand(selectCardTransferId);
        }
        else
        {
            this.m_cardAvatarManager.HideAllSelectedHighlight();
        }
    }
}
