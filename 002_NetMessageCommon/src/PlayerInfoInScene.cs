/*
 * Keeps the card slots for one seat at the table and moves card avatars between them. Awake builds
 * anchor lists for the seat's hand, capture and wait-recruit groups, and Init supplies the seat
 * index and the table whose attacker, opponent, strategy, dealer and rubbish lists are shared.
 * GetCardItemList routes each position type to one of these eight lists. MoveCard picks a slot,
 * mounts the card, records a CardMoveInfo whose face flags FixCardMoveInfo fills in, then calls
 * the card's MoveTo or snaps it into place, while RemoveCard and the trim methods tidy the lists.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using UnityEngine;

public class PlayerInfoInScene : MonoBehaviour, EventObserver
{
	#region Members
	private int m_seatIndex;
	private GameTableInScene m_gameTableInScene;
    /// <summary>
    /// Each group's children PG_Card0, PG_Card1 and so on are the slot anchors, and each list below
    /// holds one CardAnchor per child, in index order.
    /// </summary>
    GameObject m_handCardGroup;
    GameObject m_captureCardGroup;
    GameObject m_waitRecruitCardGroup;
    List<CardAnchor> m_handCardItemList = new List<CardAnchor>();
	List<CardAnchor> m_captureCardItemList = new List<CardAnchor>();
	List<CardAnchor> m_waitRecruitCardItemList = new List<CardAnchor>();
	#endregion Members

    #region Properties
    public int SeatIndex
    {
		get
        {
            return m_seatIndex;
        }
    }
	#endregion Properties

	#region MonoBehaviour_Functions
	void Awake()
    {

		m_handCardGroup = GameUtil.FindGameObjectByName(this.gameObject, "PG_HandCardGroup");
        // Each per-seat list size comes from a constant, so an area keeps the same number of slots
        // whether or not they hold cards.
        for (int cardIndex = 0; cardIndex < GameConstant.MAX_CARD_COUNT_IN_HAND_TEMP; cardIndex++)
        {
            CardAnchor cardItem = new CardAnchor();
            string name = string.Format("PG_Card{0:D}", cardIndex);
            cardItem.Set(GameUtil.FindGameObjectByName(m_handCardGroup, name), cardIndex);
            m_handCardItemList.Add(cardItem);
        }

		m_captureCardGroup = GameUtil.FindGameObjectByName(this.gameObject, "PG_CaptureCardGroup");
        for (int cardIndex = 0; cardIndex < GameConstant.MAX_CARD_COUNT_IN_CAPTURE_TEMP; cardIndex++)
        {
            CardAnchor cardItem = new CardAnchor();
            string name = string.Format("PG_Card{0:D}", cardIndex);
            cardItem.Set(GameUtil.FindGameObjectByName(m_captureCardGroup, name), cardIndex);
            m_captureCardItemList.Add(cardItem);
        }

		m_waitRecruitCardGroup = GameUtil.FindGameObjectByName(this.gameObject, "PG_WaitRecruitCardGroup");
        for (int cardIndex = 0; cardIndex < GameConstant.MAX_CARD_COUNT_IN_WaitRecruit; cardIndex++)
        {
            CardAnchor cardItem = new CardAnchor();
            string name = string.Format("PG_Card{0:D}", cardIndex);
            cardItem.Set(GameUtil.FindGameObjectByName(m_waitRecruitCardGroup, name), cardIndex);
            m_waitRecruitCardItemList.Add(cardItem);
        }

        OnSubscribeEvents(Singleton<EventSystem>.getSingleton());
    }
	void OnDestroy()
    {
        OnUnsubscribeEvents(Singleton<EventSystem>.getSingleton());

        // Each anchor is destroyed before its list is cleared; only the three per-seat lists are
        // handled, and the lists returned by the table are left alone.
        foreach (CardAnchor temp in m_handCardItemList)                                                    {
            temp.Destory();
        }
        m_handCardItemList.Clear();
		foreach (CardAnchor temp in m_captureCardItemList)                                                    {
            temp.Destory();
        }
        m_captureCardItemList.Clear();
		foreach (CardAnchor temp in m_waitRecruitCardItemList)                                                    {
            temp.Destory();
        }
        m_waitRecruitCardItemList.Clear();

		m_handCardGroup = null;
		m_captureCardGroup = null;
		m_waitRecruitCardGroup = null;
	}
    #endregion MonoBehaviour_Functions

	#region Public_Functions
	/// <summary>
	/// Must run before any call that reaches a table area through GetCardItemList, and before
	/// FixCardMoveInfo compares this seat with the local player's seat.
	/// </summary>
	public void Init(int seatIndex, GameTableInScene gameTableInScene)
    {
        m_seatIndex = seatIndex;
        m_gameTableInScene = gameTableInScene;
    }
	
	public CardAnchor GetAnchor(NetMessageCommon.CardPositionType cardPositionType, int index)
    {
        return null;
    }

	/// <summary>
	/// 记得把卡从旧战区卸载掉。
	/// </summary>
	/// <param name="cardTransferId"></param>
	public void RemoveCard(int cardTransferId)
    {
		// Tries every area in turn, including the table areas shared with other seats, so the
		// caller need not know where the card sits; in each list only the first anchor holding
		// that transfer id is cleared.
		RemoveCard(cardTransferId, NetMessageCommon.CardPositionType.InHand);
		RemoveCard(cardTransferId, NetMessageCommon.CardPositionType.Capture);
		RemoveCard(cardTransferId, NetMessageCommon.CardPositionType.WaitRecruit);
		RemoveCard(cardTransferId, NetMessageCommon.CardPositionType.BattleFieldAttacker);
        RemoveCard(cardTransferId, NetMessageCommon.CardPositionType.BattleFieldOpponent);
        RemoveCard(cardTransferId, NetMessageCommon.CardPositionType.BattleFieldStrategy);
        RemoveCard(cardTransferId, NetMessageCommon.CardPositionType.Dealer);
		RemoveCard(cardTransferId, NetMessageCommon.CardPositionType.Rubbish);
    }

	private void RemoveCard(int cardTransferId, NetMessageCommon.CardPositionType cardPositionType)
    {
		List<CardAnchor> cardItemList = GetCardItemList(cardPositionType);

		// Empty anchors are skipped before CardInfo is read; Find returns null when no card
		// matches, and the list is then left unchanged.
		CardAnchor cardAnchor = cardItemList.Find(p => p.CardAvatarAsset != null && p.CardAvatarAsset.CardInfo.cardTransferId == cardTransferId);
		if (cardAnchor != null)
		{
			cardAnchor.CardAvatarAsset = null;
        }
    }

	/// <summary>
	/// An index of -1 lets the method choose the slot: the dealer pushes its cards one slot back
	/// and takes slot 0, and other areas take the first unoccupied slot. Any other index is used
	/// directly, and one outside the list makes the List indexer throw.
	/// </summary>
	public void MoveCard(CardAvatarAsset cardAvatarAsset, NetMessageCommon.CardPositionType cardPositionType, int index = -1, bool showAnimation = true)
    {
		List<CardAnchor> cardItemList = GetCardItemList(cardPositionType);

		CardAnchor cardAnchor;

		if (index == -1)
		{
            if (cardPositionType == NetMessageCommon.CardPositionType.Dealer)
            {
                cardAnchor = TakeFirstEmptyAndGet(cardItemList);
            }
            else
            {
			    cardAnchor = FindFirstEmptyAnchor(cardItemList);
            }
        }
		else
		{
			cardAnchor = cardItemList[index];
		}

        if (cardAnchor == null)
        {
            // A missing slot, from a full area or an empty list, ends here with the inputs logged
            // and an exception.
            LogUtil.Info("cardPositionType = " + cardPositionType);
            LogUtil.Info("index = " + index);
            throw new Exception("#515 bug");
        }

        cardAvatarAsset.TurnOnOffShadow(true, true);

        cardAnchor.Mount(cardAvatarAsset);

		// The source type and start position are read from the card before it moves, so they
		// describe where it comes from.
		CardMoveInfo cardMoveInfo = new CardMoveInfo();
		cardMoveInfo.m_targetCardAnchor = cardAnchor;
		cardMoveInfo.m_sourceCardPositionType = cardAvatarAsset.ShowCardPositionType;
		cardMoveInfo.m_targetCardPositionType = cardPositionType;
		cardMoveInfo.m_toPos = cardAnchor.Anchor.transform.position;
		cardMoveInfo.m_fromPos = cardAvatarAsset.transform.position;
		cardAvatarAsset.CardMoveInfo = cardMoveInfo;
        
        // Sets the face-up flags for the start and end of the move from the seat and the two
        // position types.
        FixCardMoveInfo(cardMoveInfo);

        // Animation needs both the table setting and the caller's flag; otherwise the card is
        // placed at once, parented to the anchor, with its local scale reset to 1.
        if (m_gameTableInScene.IsShowMoveAnimation && (showAnimation != false))
        {
			cardAvatarAsset.MoveTo();
		}
        else
        {
			cardAvatarAsset.transform.position = cardAnchor.Anchor.transform.position;
            cardAvatarAsset.Show(cardPositionType);

			cardAvatarAsset.TurnOnOffShadow(false, false);
            cardAvatarAsset.transform.SetParent(cardAnchor.Anchor.transform);
			cardAvatarAsset.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // Dealer cards stand upright without shadow, and after each placement the dealer list
            // is compacted and limited to ten visible slots.
            if (cardPositionType == NetMessageCommon.CardPositionType.Dealer)
            {
				cardAvatarAsset.LetItStandUp();
                cardAvatarAsset.TurnOnOffShadow(false, false);
				TrimCardItemList(NetMessageCommon.CardPositionType.Dealer);
				OnlyShowTenCardsInDealer();
            }
            else
            {
				cardAvatarAsset.RestoreItLieDown();
				cardAvatarAsset.TurnOnOffShadow(true, false);
                cardAvatarAsset.ShowFace(cardMoveInfo.m_targetPositionShowFace);
            }
            // Cards sent to the rubbish area are hidden, and every other target makes them
            // visible.
            if (cardPositionType == NetMessageCommon.CardPositionType.Rubbish)
            {
				cardAvatarAsset.HideCard(true);
            }
            else
            {
				cardAvatarAsset.HideCard(false);
            }
			
        }

		
	}

    /// <summary>
    /// For the local player's own seat, cards are face up at both ends except when leaving or
    /// entering the dealer; for other seats, cards in the dealer, hand or wait-recruit area are
    /// face down. In both cases a hand-to-attacker move lands face down when
    /// HideCardFaceWhenNormalAttack is set. Example: another seat playing a hand card to
    /// BattleFieldStrategy gets source false and target true, so its flags go from face down to
    /// face up.
    /// </summary>
    private void FixCardMoveInfo(CardMoveInfo cardMoveInfo)
    {
        int selfSeatIndex = GameUtil.getGameDataModule().SelfSeatIndex;

        bool isSelfCard = SeatIndex == GameUtil.getGameDataModule().SelfSeatIndex;
        bool showFaceFromHand = true;
        if (isSelfCard)
        {
            if (cardMoveInfo.m_sourceCardPositionType == NetMessageCommon.CardPositionType.Dealer)
            {
                // 发牌器的卡初始朝下
                cardMoveInfo.m_sourcePositionShowFace = false;
            }
            else
            {
                cardMoveInfo.m_sourcePositionShowFace = showFaceFromHand;
            }



            if (cardMoveInfo.m_sourceCardPositionType == NetMessageCommon.CardPositionType.InHand && cardMoveInfo.m_targetCardPositionType == NetMessageCommon.CardPositionType.BattleFieldAttacker && GameUtil.getGameDataModule().HideCardFaceWhenNormalAttack)
            {
                cardMoveInfo.m_targetPositionShowFace = false;
            }
            // 目的战区
            else if (cardMoveInfo.m_targetCardPositionType == NetMessageCommon.CardPositionType.Dealer)
            {
                // 发牌器的卡初始化时朝下
                cardMoveInfo.m_targetPositionShowFace = false;
            }
            else
            {
                cardMoveInfo.m_targetPositionShowFace = showFaceFromHand;
            }
        }
        else
        {
            // 源战区
            if (cardMoveInfo.m_sourceCardPositionType == NetMessageCommon.CardPositionType.Dealer ||
                cardMoveInfo.m_sourceCardPositionType == NetMessageCommon.CardPositionType.InHand ||
                cardMoveInfo.m_sourceCardPositionType == NetMessageCommon.CardPositionType.WaitRecruit)
            {
				cardMoveInfo.m_sourcePositionShowFace = false;
            }
            else
            {
                cardMoveInfo.m_sourcePositionShowFace = showFaceFromHand;
            }

			if (cardMoveInfo.m_sourceCardPositionType == NetMessageCommon.CardPositionType.InHand && cardMoveInfo.m_targetCardPositionType == NetMessageCommon.CardPositionType.BattleFieldAttacker && GameUtil.getGameDataModule().HideCardFaceWhenNormalAttack)
			{
				cardMoveInfo.m_targetPositionShowFace = false;
			}
            // 目的战区
            else if (cardMoveInfo.m_targetCardPositionType == NetMessageCommon.CardPositionType.Dealer ||
                     cardMoveInfo.m_targetCardPositionType == NetMessageCommon.CardPositionType.InHand ||
                     cardMoveInfo.m_targetCardPositionType == NetMessageCommon.CardPositionType.WaitRecruit)
            {
				cardMoveInfo.m_targetPositionShowFace = false;
            }
            else
            {
                cardMoveInfo.m_targetPositionShowFace = showFaceFromHand;
            }
        }



        // Rubbish-to-dealer moves stay face down at both ends for every seat, overriding the
        // choices made above.
        if (cardMoveInfo.m_sourceCardPositionType == NetMessageCommon.CardPositionType.Rubbish && cardMoveInfo.m_targetCardPositionType == NetMessageCommon.CardPositionType.Dealer)
        {
            cardMoveInfo.m_sourcePositionShowFace = false;
            cardMoveInfo.m_targetPositionShowFace = false;
        }

    }

	/// <summary>
	/// 找到第一个是空对象的组。
	/// </summary>
	private CardAnchor FindFirstEmptyAnchor(List<CardAnchor> cardItemList)
    {
        // Returns the first slot whose Occupied is false, or null when every slot is occupied or
        // the list is empty; MoveCard throws on that null.
        for (int cardIndex = 0; cardIndex < cardItemList.Count; cardIndex++)
        {
            if (cardItemList[cardIndex].Occupied == false)
            {
                return cardItemList[cardIndex];
            }
        }
        return null;
    }
	/// <summary>
	/// 找到第一个有物体的组，并返回它之前的组。
	/// </summary>
	private CardAnchor FindLastEmptyBeforeNotEmptyAnchor(List<CardAnchor> cardItemList)
    {
		if (cardItemList.Count == 0)
		{
			return null;
		}
		else if (cardItemList.Count == 1)
		{
			if (cardItemList[0].CardAvatarAsset == null)
			{
				return cardItemList[0];
			}
			else
			{
				throw new Exception();
			}
		}
		else
		{
			CardAnchor cardItemCanUse = cardItemList[0];
			if (cardItemCanUse.Occupied)
			{
				throw new Exception("List is full.");
			}
			else
			{
				for (int cardIndex = 1; cardIndex < cardItemList.Count; cardIndex++)
				{
					if (cardItemList[cardIndex].Occupied == false)
					{
						cardItemCanUse = cardItemList[cardIndex];
					}
					else
					{
						return cardItemCanUse;
					}
				}
				return cardItemList[cardItemList.Count - 1];
			}
		}
    }

	private CardAnchor TakeFirstEmptyAndGet(List<CardAnchor> cardItemList)
    {
        // The loop walks from the end toward the front, so each card moves into a slot already
        // vacated: slots [A, B, empty] become [empty, A, B], and slot 0 is returned. Cards are
        // reparented and repositioned at once, without animation. With a single slot the loop does
        // nothing, and slot 0 is returned as it is.
        if (cardItemList.Count == 0)
        {
            return null;
        }

        // 把除了最后一个以外的卡，往后排挤一个位置
        for (int cardItemIndex = cardItemList.Count - 1; cardItemIndex >= 1; cardItemIndex--)
        {
            if (cardItemList[cardItemIndex - 1].Occupied)
            {
                CardAvatarAsset cardAvatarAsset = cardItemList[cardItemIndex - 1].CardAvatarAsset;
                cardItemList[cardItemIndex - 1].Release(cardAvatarAsset);

                cardItemList[cardItemIndex].Mount(cardAvatarAsset);

                cardAvatarAsset.transform.SetParent(cardItemList[cardItemIndex].Anchor.transform);
                cardAvatarAsset.transform.position = cardItemList[cardItemIndex].Anchor.transform.position;
            }
        }

        return cardItemList[0];
    }

	/// <summary>
	/// 通过牌的PositionType属性获取到的列表。(CardItem：本质为锚点anchor)
	/// </summary>
	public List<CardAnchor> GetCardItemList(NetMessageCommon.CardPositionType cardPositionType)
	{
		// Hand, capture and wait-recruit lists belong to this seat, and the other five come from
		// the table, so every seat gets the same lists for them; any other value throws.
		switch (cardPositionType)
		{
			case NetMessageCommon.CardPositionType.InHand :
				return m_handCardItemList;
			case NetMessageCommon.CardPositionType.Capture :
				return m_captureCardItemList;
			case NetMessageCommon.CardPositionType.WaitRecruit :
				return m_waitRecruitCardItemList;
			case NetMessageCommon.CardPositionType.BattleFieldAttacker :
				return m_gameTableInScene.AttackCardItemList;
			case NetMessageCommon.CardPositionType.BattleFieldOpponent :
				return m_gameTableInScene.OpponentCardItemList;
			case NetMessageCommon.CardPositionType.BattleFieldStrategy :
				return m_gameTableInScene.StrategyCardItemList;
			case NetMessageCommon.CardPositionType.Dealer :
				return m_gameTableInScene.DealerCardItemList;
			case NetMessageCommon.CardPositionType.Rubbish :
				return m_gameTableInScene.RubbishCardItemList;
			default :
				throw new Exception("Undefined CardPositionType in GetCardItemList(). CardPositionType = " + cardPositionType);
		}
	}

    public int GetCardCount(NetMessageCommon.CardPositionType cardPositionType)
    {
        // Counts occupied anchors rather than the list length, which also includes empty slots.
        List<CardAnchor> cardItemList = GetCardItemList(cardPositionType);
        int result = 0;
        foreach(CardAnchor cardAnchor in cardItemList)
        {
            if (cardAnchor.Occupied)
            {
                result += 1;
            }
        }
        return result;
    }

	
	public void TrimAllCardItems()
	{
		// Only the hand and capture areas are compacted here; wait-recruit and the table areas are
		// not touched.
		TrimCardItemList(NetMessageCommon.CardPositionType.InHand);
		TrimCardItemList(NetMessageCommon.CardPositionType.Capture);
	}
	/// <summary>
	/// 将每个卡向前补位。
	/// </summary>
	public void TrimCardItemList(NetMessageCommon.CardPositionType cardPositionType)
    {
		List<CardAnchor> cardItemList = GetCardItemList(cardPositionType);
        if (cardItemList.Count == 0)
        {
            return;
        }

        // For each empty slot, the nearest occupied slot after it moves its card forward, so card
        // order is kept: [A, empty, empty, B, C] becomes [A, B, empty, empty, C] at index 1, then
        // [A, B, C, empty, empty] at index 2.
        for (int cardItemIndex = 0; cardItemIndex < cardItemList.Count; cardItemIndex++)
        {
            if (cardItemList[cardItemIndex].Occupied)
            {
                continue;
            }
            if (cardItemIndex + 1 >= cardItemList.Count)
            {
                continue;
            }
            bool find = false;
            int nextIndex;
            for (nextIndex = cardItemIndex + 1; nextIndex < cardItemList.Count; nextIndex++)
            {
                if (cardItemList[nextIndex].Occupied)
                {
                    find = true;
                    break;
                }
            }

            if (find)
            {
                CardAvatarAsset cardAvatarAsset = cardItemList[nextIndex].CardAvatarAsset;
                // The shadow flags are saved, shadows are turned off while the card is reparented,
                // and the flags are then restored to their earlier state.
                bool isStaticShadow = cardAvatarAsset.IsStaticShadow;
                bool isRealTimeShadow = cardAvatarAsset.IsRealTimeShadow;

                cardAvatarAsset.TurnOnOffShadow(false, false);

                cardItemList[nextIndex].Release(cardAvatarAsset);

                cardItemList[cardItemIndex].Mount(cardAvatarAsset);

                cardAvatarAsset.transform.SetParent(cardItemList[cardItemIndex].Anchor.transform);
                cardAvatarAsset.transform.position = cardItemList[cardItemIndex].Anchor.transform.position;

                cardAvatarAsset.TurnOnOffShadow(isStaticShadow, isRealTimeShadow);
            }
        }
        

		
	}

    public void OnlyShowTenCardsInDealer()
    {
        List<CardAnchor> cardItemList = GetCardItemList(NetMessageCommon.CardPositionType.Dealer);

        // Only anchors 0 to 9 stay active, which are the front slots of the dealer list, where
        // MoveCard places new dealer cards.
        for (int cardItemIndex = 0; cardItemIndex < cardItemList.Count; cardItemIndex++)
        {
            cardItemList[cardItemIndex].Anchor.SetActive(cardItemIndex < 10);
        }
    }

    /// <summary>
    /// 给手牌中选中的牌加框
    /// </summary>
    public void HighlightSelectedCardInHand(int selectCardTransferId)
    {
        // Turns the highlight on for the card with the given transfer id and off for every other
        // hand card, so an id that matches nothing clears all highlights; empty slots are skipped.
        List<CardAnchor> cardItemList = GetCardItemList(NetMessageCommon.CardPositionType.InHand);

        for (int cardItemIndex = 0; cardItemIndex < cardItemList.Count; cardItemIndex++)
        {
            CardAvatarAsset cardAvatarAsset = cardItemList[cardItemIndex].CardAvatarAsset;
            if (cardAvatarAsset == null)
            {
                continue;
            }
            cardAvatarAsset.ShowHighlightForSelected(cardAvatarAsset.CardInfo.cardTransferId == selectCardTransferId);
        }
    }
    public void OnSubscribeEvents(EventSystem eventSystem)
	{
	}

	private void OnUnsubscribeEvents(EventSystem eventSystem)
	{
	}

	public void OnHandleEvent(EventObject eventObject)
	{
	}
	#endregion Public_Functions
}
