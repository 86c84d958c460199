using System;
using System.Collections.Generic;
using NetMessageCommon;

namespace GameLogic
{
	/// <summary>
	/// One seat of a game: its own piles (hand, captures, waiting recruits), the selection the
	/// server allows it, its attributes, countdown and trust state. The deck, rubbish pile and
	/// battlefield piles are the game's, shared by every seat.
	/// </summary>
	public class Player
	{
		private Game m_game;

		private int m_seatIndex;
		public int SeatIndex
		{
			get { return m_seatIndex; }
			set { m_seatIndex = value; }
		}

		private PlayerType m_playerType;
		public PlayerType PlayerType
		{
			get { return m_playerType; }
			set { m_playerType = value; }
		}

		private bool m_hasClientReady = false;
		public bool HasClientReady
		{
			get { return m_hasClientReady; }
			set { m_hasClientReady = value; }
		}

		private string m_nickName = "";
		public string NickName
		{
			get { return m_nickName; }
			set { m_nickName = value; }
		}

		private int m_headIconId;
		public int HeadIconId
		{
			get { return m_headIconId; }
		}

		public void SetHeadIconId(int headIconId)
		{
			m_headIconId = headIconId;
		}

		// Every key starts at PlayerAttributeUtil's "not set" value.
		private Dictionary<PlayerAttributeKey, long> m_playerAttribute = new Dictionary<PlayerAttributeKey, long>();
		public Dictionary<PlayerAttributeKey, long> PlayerAttribute
		{
			get { return m_playerAttribute; }
		}

		// The attribute the game is played for (gold, score ...), the same for every seat.
		public PlayerAttributeKey PlayerAttributeKeyUseInGame
		{
			get { return m_game.PlayerAttributeKeyUseInGame; }
		}

		public long Energy
		{
			get { return m_playerAttribute[PlayerAttributeKey.Energy]; }
		}

		private int m_putCardTimes;
		public int PutCardTimes
		{
			get { return m_putCardTimes; }
			set { m_putCardTimes = value; }
		}

		private bool m_trustAiRunning;
		public bool TrustAiRunning
		{
			get { return m_trustAiRunning; }
			set { m_trustAiRunning = value; }
		}

		private CountdownTimer m_countdownTimer = new CountdownTimer();
		public CountdownTimer CountdownTimer
		{
			get { return m_countdownTimer; }
		}

		// Indexed by (int)ButtonType.
		private bool[] m_showButtonStatus = new bool[Enum.GetValues(typeof(ButtonType)).Length];
		public bool[] ShowButtonStatus
		{
			get { return m_showButtonStatus; }
		}

		#region Piles

		private List<Card> m_cardsInHand = new List<Card>();
		public List<Card> CardsInHand
		{
			get { return m_cardsInHand; }
		}

		private List<Card> m_cardsCapture = new List<Card>();
		public List<Card> CardsCapture
		{
			get { return m_cardsCapture; }
		}

		private List<Card> m_cardsWaitingRecruit = new List<Card>();
		public List<Card> CardsWaitingRecruit
		{
			get { return m_cardsWaitingRecruit; }
		}

		#endregion

		#region Selection allowed by the server (GCAllowActionsForSelectCards)

		private bool m_allowSelectCards;
		public bool AllowSelectCards
		{
			get { return m_allowSelectCards; }
			set { m_allowSelectCards = value; }
		}

		private CardPositionType m_allowCardPositionType;
		public CardPositionType AllowCardPositionType
		{
			get { return m_allowCardPositionType; }
			set { m_allowCardPositionType = value; }
		}

		// ActionType bit flags.
		private int m_allowSelectCardsActionTypes;
		public int AllowSelectCardsActionTypes
		{
			get { return m_allowSelectCardsActionTypes; }
			set { m_allowSelectCardsActionTypes = value; }
		}

		// One bit per camp: 1 << (int)CampType.
		private int m_allowCampsForSelectCards;
		public int AllowCampsForSelectCards
		{
			get { return m_allowCampsForSelectCards; }
			set { m_allowCampsForSelectCards = value; }
		}

		// One bit per class: 1 << (int)CardClass.
		private int m_allowClass;
		public int AllowClass
		{
			get { return m_allowClass; }
			set { m_allowClass = value; }
		}

		private StrategyType m_allowStrategyTypeForSelectCards;
		public StrategyType AllowStrategyTypeForSelectCards
		{
			get { return m_allowStrategyTypeForSelectCards; }
			set { m_allowStrategyTypeForSelectCards = value; }
		}

		private bool m_allowStrategyTypeEnableForSelectCards;
		public bool AllowStrategyTypeEnableForSelectCards
		{
			get { return m_allowStrategyTypeEnableForSelectCards; }
			set { m_allowStrategyTypeEnableForSelectCards = value; }
		}

		private int m_allowATK_min;
		public int AllowATK_min
		{
			get { return m_allowATK_min; }
			set { m_allowATK_min = value; }
		}

		private int m_allowATK_max;
		public int AllowATK_max
		{
			get { return m_allowATK_max; }
			set { m_allowATK_max = value; }
		}

		private bool m_allowSelectOpponentCaptures;
		public bool AllowSelectOpponentCaptures
		{
			get { return m_allowSelectOpponentCaptures; }
			set { m_allowSelectOpponentCaptures = value; }
		}

		#endregion

		#region Last prompts sent to this seat, resent on resync

		public GCAllowSelectOpponentCaptures LastGCAllowSelectOpponentCaptures { get; set; }
		public GCAllowActionsForSelectCards LastGCAllowActionsForSelectCards { get; set; }
		public GCAsk LastGCAsk { get; set; }
		public GCShowSelectCampPanel LastGCShowSelectCampPanel { get; set; }
		public GCPromptBox LastGCPromptBox { get; set; }

		#endregion

		public Player()
		{
			PlayerAttributeUtil.InitDictionary(m_playerAttribute);
		}

		public void Init(Game game)
		{
			m_game = game;
		}

		/// <summary>
		/// The list that holds this seat's cards at a position; the deck, rubbish and battlefield
		/// lists are the game's own.
		/// </summary>
		public List<Card> GetCardsList(CardPositionType position)
		{
			switch (position) {
			case CardPositionType.InHand:
				return m_cardsInHand;
			case CardPositionType.Capture:
				return m_cardsCapture;
			case CardPositionType.WaitRecruit:
				return m_cardsWaitingRecruit;
			case CardPositionType.Dealer:
				return m_game.CardDealer.CardList;
			case CardPositionType.Rubbish:
				return m_game.CardsRubbish;
			case CardPositionType.BattleFieldAttacker:
				return m_game.AttackerCard;
			case CardPositionType.BattleFieldOpponent:
				return m_game.OpponentCard;
			case CardPositionType.BattleFieldStrategy:
				return m_game.StrategyCard;
			}

			throw new GameLogicException("Unknown card position " + position);
		}

		public int CountOfCardIn(CardPositionType position)
		{
			return GetCardsList(position).Count;
		}

		public bool checkCardIsInPosition(CardPositionType position, int cardTemplateId)
		{
			return GetCardsList(position).Exists(p => p.TemplateId == cardTemplateId);
		}

		/// <summary>
		/// Moves the top count cards of one pile onto the top of another, keeping their order.
		/// </summary>
		public void MoveCards(CardPositionType from, CardPositionType to, int count)
		{
			List<Card> fromList = GetCardsList(from);
			List<Card> moved = fromList.GetRange(0, count);
			fromList.RemoveRange(0, count);
			GetCardsList(to).InsertRange(0, moved);
		}

		/// <summary>
		/// Moves the card with this transfer id onto the top of another pile; null when the pile
		/// doesn't hold it.
		/// </summary>
		public Card MoveOneCard(CardPositionType from, CardPositionType to, int cardTransferId)
		{
			List<Card> fromList = GetCardsList(from);
			Card card = fromList.Find(p => p.TransferId == cardTransferId);
			if (card != null) {
				fromList.Remove(card);
				GetCardsList(to).Insert(0, card);
			}
			return card;
		}

		public bool HasCardInHandStrategyIs(StrategyType strategyType)
		{
			return m_cardsInHand.Exists(p => p.IsStrategyType(strategyType));
		}

		/// <summary>
		/// Cards in hand not done yet that allow the action and whose cost for it the energy
		/// covers: the attack cost for Attack, the strategy's cost for Strategy.
		/// </summary>
		public int CountOfCardsAvailableForEnergy(ActionType actionType)
		{
			int count = 0;
			foreach (Card card in m_cardsInHand) {
				if (card.Done || (card.CanActionTypes & (int)actionType) == 0) {
					continue;
				}

				if (actionType == ActionType.Attack && card.Template.AttackCost <= Energy) {
					count++;
				} else if (actionType == ActionType.Strategy && card.HasStrategy() && card.StrategyTemplate.StrategyCost <= Energy) {
					count++;
				}
			}
			return count;
		}

		public bool HasCardAndEnoughEnergyInHandCanAttack()
		{
			return CountOfCardsAvailableForEnergy(ActionType.Attack) > 0;
		}

		/// <summary>
		/// Whether the card at the allowed position may take this action under the allowed
		/// selection (action flags, camps, classes, ATK range, strategy type) and the energy its cost
		/// needs. reason is the local string id of the first rule broken, null when allowed.
		/// </summary>
		public bool CardCanSelectedByAllow(int cardTransferId, ActionType actionType, out string reason)
		{
			reason = null;
			Card card = GetCardsList(AllowCardPositionType).Find(p => p.TransferId == cardTransferId);

			if (card == null) {
				reason = "SelectCardFailReasonCanSelectCardBelongOthers";
			} else if ((AllowSelectCardsActionTypes & (int)actionType) == 0) {
				reason = "SelectCardFailReasonActionNotAllowed";
			} else if ((AllowCampsForSelectCards & (1 << card.Template.Camp)) == 0) {
				reason = "SelectCardFailReasonCampNotAllowed";
			} else if ((AllowClass & (1 << card.Template.Class)) == 0) {
				reason = "SelectCardFailReasonClassNotAllowed";
			} else if (card.Template.ATK < AllowATK_min || card.Template.ATK > AllowATK_max) {
				reason = "SelectCardFailReasonATKOutOfRange";
			} else if (AllowStrategyTypeEnableForSelectCards && !card.IsStrategyType(AllowStrategyTypeForSelectCards)) {
				reason = "SelectCardFailReasonStrategyTypeNotAllowed";
			} else if (actionType == ActionType.Attack && card.Template.AttackCost > Energy) {
				reason = "DisableButtonPromptNoNeedEnergyForAttack";
			} else if (actionType == ActionType.Strategy && card.HasStrategy() && card.StrategyTemplate.StrategyCost > Energy) {
				reason = "DisableButtonPromptNoEnoughEnergyForStrategy";
			}

			return reason == null;
		}

		// Rich-text colour of a camp, e.g. for "<color={1}>{0}</color>".
		public string GetColorStringFromCampType(int campType)
		{
			return Card.GetColorString(campType);
		}
	}
}
