/*
 * Holds the server-side state of one card-game table and turns it into client messages. Init
 * creates a fixed set of seated players and keeps the GameLogicBridge through which events such as
 * target changes and card syncs are sent. Status moves through Init, Play, End or Unused via Init,
 * StartGame, EndGame and UnuseGame. The many public fields are working state that game-logic code
 * sets and reads during a turn. The query helpers scan PlayerList, and GetGCSyncAllGameInfo packs
 * the whole table into one reconnect message with hidden card faces masked as template id -1.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LocalModels.Bean;
using NetMessageCommon;

namespace GameLogic
{
	public class Game
	{
		private System.DateTime m_lastUpdateTime = System.DateTime.MinValue;
		/// <summary>
		/// Declared alongside m_lastUpdateTime and GAME_UPDATE_INTERVAL_TIME; none of the three is
		/// read by the methods shown here.
		/// </summary>
		private readonly int GAME_UPDATE_EXECUTE_MAX_COUNT = 3;
		private readonly double GAME_UPDATE_INTERVAL_TIME = 0.01f;		


		private System.Guid guid = Guid.NewGuid();
		public System.Guid Guid
		{
			get { return guid; }
		}
		
		/// <summary>
		/// Stays -1 until Init assigns the invite id passed by the caller.
		/// </summary>
		private int m_inviteId = -1;
		public int InviteId
		{
			get { return m_inviteId; }
		}
		
		private int m_gameConfigId = 0;
		public int GameConfigId{
			get { return m_gameConfigId; }
		}
		
		private int m_roomId = 0;
		public int RoomId
		{
			get { return m_roomId; }
		}
		
		private int m_tableIndex = 0;
		public int TableIndex
		{
			get { return m_tableIndex; }
		}
		

		/// <summary>
		/// Picks which player attribute is used as the betting currency; GetGCSyncAllGameInfo sends
		/// it as the key of the total-betting message, and it defaults to Gold until
		/// SetPlayerAttributeKeyUseInGame changes it.
		/// </summary>
		private NetMessageCommon.PlayerAttributeKey m_playerAttributeKeyUseInGame = NetMessageCommon.PlayerAttributeKey.Gold;
		public NetMessageCommon.PlayerAttributeKey PlayerAttributeKeyUseInGame {
			get {
				return m_playerAttributeKeyUseInGame;
			}
		}

		private bool m_guideOnOff = false;
		public bool GuideOnOff
		{
			get { return m_guideOnOff; }
			set { m_guideOnOff = value; }
		}

		/// <summary>
		/// When true, GetGCSyncAllGameInfo masks every card in the dealer pile as template id -1,
		/// on top of the per-card masking done by ConvertCard2CommonCardInfo.
		/// </summary>
		private bool m_isHideCardTemplateId = false;
		public bool IsHideCardTemplateId
		{
			get { return m_isHideCardTemplateId; }
			set { m_isHideCardTemplateId = value; }
		}
		
		private float m_costGoldFactor = 1f;
		public float CostGoldFactor
		{
			get { return m_costGoldFactor; }
		}
		
		/// <summary>
		/// Filled by Init with one player per seat in seat order; the setter lets callers swap the
		/// whole list, after which seat and list index may no longer match.
		/// </summary>
		private List<Player> m_playerList = new List<Player>();
		public List<Player> PlayerList
		{
			get { return m_playerList; }
			set { m_playerList = value; }
		}
		
		/// <summary>
		/// Set by CheckAnyPlayerHasShiRenStrategyCardInHand, and null when no player holds such a
		/// card.
		/// </summary>
		private Player m_currentShiRenPlayer = null;
		public Player CurrentShiRenPlayer
		{
			get { return m_currentShiRenPlayer; }
		}
		
		private Card m_lastRubbishCard = null;
		//记录上次弃牌，用来处理某些游戏规则。
		public Card LastRubbishCard
		{
			get { return m_lastRubbishCard; }
		}
		
		private long m_totalBetting;
		//所有玩家加注的值
		public long TotalBetting
		{
			get { return m_totalBetting; }
		}
		
		private GameLogicBridge m_gameLogicInterface = null;
		public GameLogicBridge GameLogicInterface
		{
			get { return m_gameLogicInterface; }
		}
		
		/// <summary>
		/// The draw pile; RefillCardDealer shuffles the rubbish cards back into it, and
		/// GetGCSyncAllGameInfo reports its remaining count and full card list.
		/// </summary>
		private CardDealer m_cardDealer = new CardDealer();
		public CardDealer CardDealer
		{
			get { return m_cardDealer; }
		}
		
		private List<Card> m_cardsRubbish = new List<Card>();
		public List<Card> CardsRubbish
		{
			get { return m_cardsRubbish; }
		}
		
		/// <summary>
		/// Raised by one on each RefillCardDealer call and logged by EndGame.
		/// </summary>
		private	int	m_refillCardDealerCount = 0; //total number of refill times
		public int RefillCardDealerCount
		{
			get { return m_refillCardDealerCount; }
			set { m_refillCardDealerCount = value; }
		}
		
		private int m_roundNumber = 1;
		public int RoundNumber
		{
			get { return m_roundNumber; }
			set { m_roundNumber = value; }
		}
		
		private int m_gameStartPlayerIndex = 0;
		public int GameStartPlayerIndex
		{
			get { return m_gameStartPlayerIndex; }
			set { m_gameStartPlayerIndex = value; }
		}
		
		private int m_curPlayerIndex = 0;
		public int CurPlayerIndex
		{
			get { return m_curPlayerIndex; }
			set { m_curPlayerIndex = value; }
		}
		
		/// <summary>
		/// Starts at -1 until SetTargetPlayer records a seat index, and it is sent as-is in
		/// GetGCSyncAllGameInfo.
		/// </summary>
		private int m_curTargetPlayerIndex = -1;
		public int CurTargetPlayerIndex
		{
			get { return m_curTargetPlayerIndex; }
			set { m_curTargetPlayerIndex = value; }
		}

		// this is just for card logic, 'player A' and 'player B' as a name in logic only
		private Player m_playerA;
		public Player PlayerA
		{
			get { return m_playerA; }
			set { m_playerA = value; }
		}
		// this is just for card logic, 'player A' and 'player B' as a name in logic only
		private Player m_playerB;
		public Player PlayerB
		{
			get { return m_playerB; }
			set { m_playerB = value; }
		}
		
		private Player m_playerC;
		public Player PlayerC
		{
			get { return m_playerC; }
			set { m_playerC = value; }
		}
		
		private Player m_targetPlayer;
		public Player TargetPlayer
		{
			get { return m_targetPlayer; }
			set { m_targetPlayer = value; }
		}
		
		private Player m_fromPlayer;
		public Player FromPlayer
		{
			get { return m_fromPlayer; }
			set { m_fromPlayer = value; }
		}
		
		private bool m_isAttackForJieBingBeiDongStrategy;
		public bool IsAttackForJieBingBeiDongStrategy
		{
			get { return m_isAttackForJieBingBeiDongStrategy; }
			set { m_isAttackForJieBingBeiDongStrategy = value; }
		}

		private bool m_isAttackForJieBingZhuDongStrategy;
		public bool IsAttackForJieBingZhuDongStrategy
		{
			get { return m_isAttackForJieBingZhuDongStrategy; }
			set { m_isAttackForJieBingZhuDongStrategy = value; }
		}
		
		private bool m_isOpponentJieBingBeiDongCancel;
		public bool IsOpponentJieBingBeiDongCancel
		{
			get { return m_isOpponentJieBingBeiDongCancel; }
			set { m_isOpponentJieBingBeiDongCancel = value; }
		}
		
		private bool m_isBeiJieBingFangNeedBuBing;
		public bool IsBeiJieBingFangNeedBuBing
		{
			get { return m_isBeiJieBingFangNeedBuBing; }
			set { m_isBeiJieBingFangNeedBuBing = value; }
		}
		
		/// <summary>
		/// Battlefield card lists for the current exchange; the setters allow callers to replace a
		/// list, not only change its contents.
		/// </summary>
		private List<Card> m_attackerCard = new List<Card>(); //current attacker cards
		public List<Card> AttackerCard
		{
			get { return m_attackerCard; }
			set { m_attackerCard = value; }
		}
		
		private List<Card> m_opponentCard = new List<Card>(); //current opponent card
		public List<Card> OpponentCard
		{
			get { return m_opponentCard; }
			set { m_opponentCard = value; }
		}
		
		private List<Card> m_strategyCard = new List<Card>(); //current strategy card
		public List<Card> StrategyCard
		{
			get { return m_strategyCard; }
			set { m_strategyCard = value; }
		}
		
		//记录本轮获胜玩家
		private Player m_winPlayer = null;
		public Player WinPlayer
		{
			get { return m_winPlayer; }
			set { m_winPlayer = value; }
		}
		
		private Player m_curWinCheckPlayer;
		public Player CurWinCheckPlayer
		{
			get { return m_curWinCheckPlayer; }
			set { m_curWinCheckPlayer = value; }
		}
		
		/// <summary>
		/// Filled by setWantToCheckWinPlayers or setWantToCheckWinOnePlayer, each of which clears
		/// it first so it holds only the latest selection.
		/// </summary>
		private List<Player> m_WinCheckPlayerList = new List<Player>();
		public List<Player> WinCheckPlayerList
		{
			get { return m_WinCheckPlayerList; }
			set { m_WinCheckPlayerList = value; }
		}
		
		private Player m_WinCheckPlayer;
		public Player WinCheckPlayer
		{
			get { return m_WinCheckPlayer; }
			set { m_WinCheckPlayer = value; }
		}
		
		private System.DateTime m_lastCounterDownTimerUpdateTime;
		
		private System.DateTime m_triggerLastUpdateTime;
		
		private CardTransfer m_cardTransfer = new CardTransfer();
		public CardTransfer CardTransfer
		{
			get { return m_cardTransfer; }
		}
		
		/// <summary>
		/// Lifecycle states: Init after Init, Play after StartGame, End after EndGame, and Unused
		/// after UnuseGame.
		/// </summary>
		public enum GameStatus
		{
			Init,
			Play,
			End,
			Unused,
		}
		
		private GameStatus m_status=GameStatus.Init;
		
		public GameStatus Status
		{
			get { return m_status; }
			set { m_status = value; }
		}
		
		private bool m_showReport = false;
		public bool ShowReport
		{
			get { return m_showReport; }
		}
		
		System.DateTime m_initGameTime;
		public System.DateTime InitGameTime {
			get {
				return m_initGameTime;
			}
		}
		
		System.DateTime m_startGameTime;
		
		/// <summary>
		/// End this game.
		/// Game could not be started again.
		/// Then destroy it.
		/// </summary>
		/// <param name="showReport">If set to <c>true</c> show report.</param>
		public void EndGame(bool inDraw, string reason, bool showReport = true)
		{
			// Duration is measured from m_startGameTime to now and is used only in the log line
			// below.
			double useTimeForGame = TimeUtil.TimeSpanInSecond (m_startGameTime, TimeUtil.NowDateTime ());
			
			LogUtilServer.All.Info("EndGame. " +
			                       "GameUseTime(s) = "+useTimeForGame
			                       +" RoundNumber = "+RoundNumber
			                       +" RefillCardDealerCount = "+RefillCardDealerCount
			                       +"guid = "+Guid
			                       +" reason = "+reason
			                       );
			
			// Status becomes End no matter what the flags are; only the report flag and the winner
			// depend on the arguments.
			m_status = GameStatus.End;
			
			m_showReport = showReport;
			// A draw clears any winner recorded during play, so readers of WinPlayer see null
			// after a drawn game.
			if (inDraw) {
				WinPlayer = null;
			}
		}
		
		public void StartGame() {
			m_status = GameStatus.Play;
		}
		
		/// <summary>
		/// Unused the game.
		/// Game could be started again.
		/// Then it could be reused.
		/// </summary>
		public void UnuseGame() {
			m_status = GameStatus.Unused;
		}
		
		/// <summary>
		/// Starts at DateTime.MaxValue and changes only when a caller sets
		/// AllPlayerOfflineBeginTime.
		/// </summary>
		private DateTime m_allPlayerOfflineBeginTime = DateTime.MaxValue;
		public DateTime AllPlayerOfflineBeginTime
		{
			get { return m_allPlayerOfflineBeginTime; }
			set { m_allPlayerOfflineBeginTime = value; }
		}
		
		/// <summary>
		/// Must be set before GetGCSyncAllGameInfo runs, because that method reads its allow and
		/// forbiddenReasonStringId fields without a null check.
		/// </summary>
		private NetMessageCommon.GCQuitGameAllow m_gcQuitGameAllow;
		public NetMessageCommon.GCQuitGameAllow QuitGameAllow {
			get {
				return m_gcQuitGameAllow;
			}
			set {
				m_gcQuitGameAllow = value;
			}
		}
		
		/// <summary>
		/// GetGCSyncAllGameInfo copies only seatIndex and cardTransferId from this message into the
		/// reconnect snapshot, and only when it is not null.
		/// </summary>
		private NetMessageCommon.GCNormalAttackStart m_lastGCNormalAttackStart;
		public NetMessageCommon.GCNormalAttackStart LastGCNormalAttackStart{
			get{
				return m_lastGCNormalAttackStart;
			}
			set
			{
				m_lastGCNormalAttackStart = value;
			}
		}

		private int m_turn2nextPlayerCountThenAllPlayerTrustAiOn = 0;

		public int Turn2nextPlayerCountThenAllPlayerTrustAiOn {
			get {
				return m_turn2nextPlayerCountThenAllPlayerTrustAiOn;
			}
		}
		
		/// <summary>
		/// Gets the need player count for game.
		/// </summary>
		/// <returns>The need player count for game.</returns>
		/// <param name="gameType">Game type.</param>
		public static int GetNeedPlayerCountForGame(NetMessageCommon.GameType gameType)
		{
			// Game types without a case here fall through and return 0.
			int needPlayerCount = 0;
			
			switch (gameType) {
			case NetMessageCommon.GameType.Pvp:
				needPlayerCount = GameConstant.PLAYER_COUNT;
				break;
				
			case NetMessageCommon.GameType.Goldmode_Happy:
				needPlayerCount = 1;
				break;
			case NetMessageCommon.GameType.Guidemode:
				needPlayerCount = 1;
				break;
			}
			
			return needPlayerCount;
		}
		
		/// <summary>
		/// Init the game with gameConfigId.
		/// gameConfigId is the resource and manager for the game type.
		/// We need different game config for:
		/// - gold
		/// - scores
		/// - happy
		/// - guide
		/// etc.
		/// </summary>
		/// <param name="gameConfigId">Game config identifier.</param>
		public void Init(GameLogicBridge gameLogicInterface, int roomId, int tableIndex, int gameConfigId, int inviteId)
		{
			// Resets status to Init and stamps the init time, then stores the bridge and
			// identifiers before creating players, so each Player.Init call can reach this game's
			// settings.
			m_status = GameStatus.Init;
			m_initGameTime = TimeUtil.NowDateTime ();
			
			m_gameLogicInterface = gameLogicInterface;
			
			m_roomId = roomId;
			m_gameConfigId = gameConfigId;
			m_tableIndex = tableIndex;
			m_inviteId = inviteId;
			
			// Adds GameConstant.PLAYER_COUNT players to the existing list; on a fresh game each
			// SeatIndex equals its list index, which GetGCSyncAllGameInfo relies on when it reads
			// PlayerList[toSeatIndex]. All seats start as Human.
			for (int i = 0; i < GameConstant.PLAYER_COUNT; i++) {
				Player player = new Player();							
				player.SeatIndex = i;
				player.PlayerType = NetMessageCommon.PlayerType.Human;
				player.Init(this);
				
				m_playerList.Add(player);
			}
		}
		
		/// <summary>
		/// Games the tag for log.
		/// </summary>
		/// <returns>The tag for log.</returns>
		public	string	GameTagForLog()
		{
			return "[ roomId = " + m_roomId + " ]" +
				"[ tableIndex = " + m_tableIndex + " ] ";
		}
		
		/// <summary>
		/// Indicates whether this game has all client ready.
		/// </summary>
		/// <returns><c>true</c> if this instance has all client ready; otherwise, <c>false</c>.</returns>
		public bool hasAllClientReady()
		{
			// Returns true for an empty list; otherwise one player that is not ready is enough to
			// return false.
			foreach (Player player in PlayerList) {
				if (false == player.HasClientReady) {
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Gets the player for next.
		/// </summary>
		/// <returns>The for next.</returns>
		/// <param name="player">Player.</param>
		public Player nextPlayer(Player player) {
			// Finds the player by reference and steps forward with wrap-around. With 3 players,
			// seat 0 gives seat 1 and seat 2 gives seat 0. Returns null when the player is not in
			// the list.
			for (int i=0; i < PlayerList.Count; i++) {
				if (PlayerList[i] == player) {
					
					if (i == PlayerList.Count-1) {
						return PlayerList[0];
					} else if (i < PlayerList.Count-1) {
						return PlayerList[i+1];
					}
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Gets the previous player.
		/// </summary>
		/// <returns>The previous player.</returns>
		/// <param name="player">Player.</param>
		public Player previousPlayer(Player player) {
			// Mirror of nextPlayer: with 3 players, seat 0 wraps to seat 2 and seat 2 gives seat
			// 1. Returns null when the player is not in the list.
			for (int i=0; i < PlayerList.Count; i++) {
				if (PlayerList[i] == player) {
					
					if (i == 0) {
						return PlayerList[PlayerList.Count-1];
					} else if (i >= 1) {
						return PlayerList[i-1];
					}
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Dealers the card by.
		/// </summary>
		/// <param name="player">Player.</param>
		/// <param name="cardSeatIndex">Card seat index.</param>
		/// <param name="cardTransferId">Card transfer identifier.</param>
		/// <param name="cardPosition">Card position.</param>
		private void DealerCardBy(Player player, int cardSeatIndex, int cardTransferId, NetMessageCommon.CardPositionType cardPosition){
			// Does nothing unless the card is meant for this player's seat.
			if (cardSeatIndex != player.SeatIndex)
				return;
			
			// Resolves the card object from its transfer id through CardTransfer.
			Card gettedCard = this.CardTransfer.TransferId2Card(cardTransferId);
			
			// A card for the Dealer area is appended to this player's Dealer list directly.
			if (cardPosition == NetMessageCommon.CardPositionType.Dealer) {
				List<Card> cardList = player.GetCardsList(CardPositionType.Dealer);
				cardList.Add(gettedCard);
			}
			else {
				// card for dealer should be the top of other cards list
				this.CardDealer.CardList.Insert(0, gettedCard);
				player.MoveCards(CardPositionType.Dealer, cardPosition, 1);
			}
		}
		
		/// <summary>
		/// Update the game state
		/// </summary>
		/// <param name="now">Now.</param>
		
		internal void Update(DateTime now) {
			
		}
		
		/// <summary>
		/// Has the enough other player cards in hand more than.
		/// </summary>
		/// <returns><c>true</c>, if enough other player cards in hand more than was hased, <c>false</c> otherwise.</returns>
		/// <param name="playerExcept">Player except.</param>
		/// <param name="needPlayerCount">Need player count.</param>
		/// <param name="needCardsCountPerPlayer">Need cards count per player.</param>
		internal bool HasEnoughOtherPlayerCardsInHandMoreThan(Player playerExcept, int needPlayerCount, int needCardsCountPerPlayer) {
			// Counts the other players, not cards. With 3 players, needPlayerCount 2 and
			// needCardsCountPerPlayer 3, if the two others hold 4 and 2 cards in hand, only one
			// qualifies and the result is false. The check uses >=, so holding exactly the
			// required count is enough.
			int hasCountEnough = 0;
			
			foreach (Player player in PlayerList) {
				// The excluded player is matched by SeatIndex, not by reference.
				if (player.SeatIndex == playerExcept.SeatIndex) {
					continue;
				}
				
				int cardCountInHand = player.CountOfCardIn(CardPositionType.InHand);
				if (cardCountInHand >= needCardsCountPerPlayer) {
					hasCountEnough ++;
				}
			}
			
			return hasCountEnough >= needPlayerCount;
		}

		internal bool HasEnoughOtherPlayerCardsWithCamptypeMoreThan(Player playerExcept, NetMessageCommon.CardPositionType posType, NetMessageCommon.CampType camptype, int needPlayerCount, int needCardsCountPerPlayer)
		{
			int hasOtherPlayerCountEnough = 0;
			
			foreach (Player player in PlayerList) {
				if (player.SeatIndex == playerExcept.SeatIndex) {
					continue;
				}
				
				// A player qualifies when at least needCardsCountPerPlayer cards in the chosen
				// area have a template camp equal to camptype.
				List<Card> cardsWithFilter = player.GetCardsList(posType).FindAll(p=>p.Template.Camp == (int)camptype);
				
				if (cardsWithFilter.Count >= needCardsCountPerPlayer) {
					hasOtherPlayerCountEnough ++;
				}
			}
			
			return hasOtherPlayerCountEnough >= needPlayerCount;
		}

		internal bool HasEnoughCardsInGameWithCamptypeMoreThan(NetMessageCommon.CardPositionType posType, NetMessageCommon.CampType camptype, int needPlayerCount, int needCardsCountPerPlayer)
		{
			int hasOtherPlayerCountEnough = 0;
			
			// Same test as the method above, but no player is excluded, so the caller's own cards
			// count too.
			foreach (Player player in PlayerList) {
				List<Card> cardsWithFilter = player.GetCardsList(posType).FindAll(p=>p.Template.Camp == (int)camptype);
				
				if (cardsWithFilter.Count >= needCardsCountPerPlayer) {
					hasOtherPlayerCountEnough ++;
				}
			}
			
			return hasOtherPlayerCountEnough >= needPlayerCount;
		}
		
		/// <summary>
		/// Counts the other players for whom HasCardAndEnoughEnergyInHandCanAttack is true, and
		/// compares that count with needPlayerCount using &gt;=.
		/// </summary>
		internal bool HasEnoughOtherPlayerCardsInHandCanAttackMoreThan(Player playerExcept, int needPlayerCount) {
			int hasOtherPlayerCountEnough = 0;
			
			foreach (Player player in PlayerList) {
				if (player.SeatIndex == playerExcept.SeatIndex) {
					continue;
				}
				
				//有攻击卡并且职业匹配
				if (player.HasCardAndEnoughEnergyInHandCanAttack()) {
					hasOtherPlayerCountEnough ++;
				}
			}
			
			return hasOtherPlayerCountEnough >= needPlayerCount;
		}
		
		internal void CheckAnyPlayerHasShiRenStrategyCardInHand () {
			// Reset first so the field is null when nobody holds a ShiRen card; when several
			// players hold one, the last in list order wins.
			m_currentShiRenPlayer = null;
			foreach (Player player in PlayerList) {
				if (player.HasCardInHandStrategyIs(NetMessageCommon.StrategyType.ShiRen)) {
					m_currentShiRenPlayer = player;
				}
			}
		}
		
		internal void RecordLastRubbishCard () {
			// Takes element 0 of the rubbish list as the latest discard and throws
			// GameLogicException when the rubbish list is empty.
			if (CardsRubbish.Count > 0) {
				m_lastRubbishCard = CardsRubbish[0];
			} else {
				throw new GameLogicException();
			}
		}
		
		internal void SetTotalBetting(long totalBetting) {
			m_totalBetting = totalBetting;
		}
		
		internal void ClearLastRubbishCard() {
			m_lastRubbishCard = null;
		}
		
		/// <summary>
		/// Gets the opponent captures count.
		/// </summary>
		/// <returns>The opponent captures count.</returns>
		/// <param name="playerExcept">Player except.</param>
		internal int GetOpponentCapturesCount(Player playerExcept) {
			// Sums the capture-area card counts of every player except the one given, matched by
			// seat.
			int count = 0;
			foreach (Player player in PlayerList) {
				if (player.SeatIndex == playerExcept.SeatIndex) {
					continue;
				}
				
				count = count + player.GetCardsList (CardPositionType.Capture).Count;
			}
			
			return count;
		}
		
		/// <summary>
		/// Counts opponents, not cards: each opponent with at least one captured card of the camp
		/// adds 1, however many such cards it has.
		/// </summary>
		internal int GetOpponentPlayerCountHasCampType(Player playerExcept, CampType needType) {
			int count = 0;
			foreach (Player player in PlayerList) {
				if (player.SeatIndex == playerExcept.SeatIndex) {
					continue;
				}
				
				var query5 = player.CardsCapture.FindAll(p=>p.Template.Camp == (int)needType);
				if (query5.Count > 0)
					count ++;
			}
			
			return count;
		}
		
		internal Player GetTheThirdPlayer(Player self, Player second) {
			// Returns the first player in list order whose seat matches neither argument, or null
			// when no such player exists, for example with two seats.
			foreach (Player player in PlayerList) {
				if (player.SeatIndex == self.SeatIndex) {
					continue;
				}
				
				if (player.SeatIndex == second.SeatIndex) {
					continue;
				}
				
				return player;
			}
			
			return null;
		}

		/// <summary>
		/// Sets the target player.
		/// </summary>
		/// <param name="targetPlayerSeatIndex">Target player seat index.</param>
		internal void SetTargetPlayer(int targetPlayerSeatIndex) {
			// Records the seat before notifying clients through the bridge, so Init must have
			// supplied GameLogicInterface before this is called.
			m_curTargetPlayerIndex = targetPlayerSeatIndex;
			
			GameLogicInterface.CurTargetPlayerS2C(targetPlayerSeatIndex);
		}
		
		internal Player findCardInWhichPlayer(NetMessageCommon.CardPositionType position, Card card) {
			foreach (Player player in PlayerList) {
				// Cards are matched only by TransferId, so a probe card carrying just that id is
				// enough.
				var query = player.GetCardsList (position).Find (p => p.TransferId == card.TransferId);	
				
				if (query != null) {
					return player;
				}
			}
			
			return null;
		}
		
		internal Player findCardInWhichPlayer(int cardTransferId){
			
			// Builds a probe card holding only the transfer id for the lookup by position.
			Card card = new Card();
			card.TransferId = cardTransferId;
			foreach (Player player in PlayerList) {
				// The inner call scans every player for the given position by itself, so the
				// result is the first player, in list order, found at the first position in enum
				// order that holds the card. Returns null when no area holds it.
				foreach (NetMessageCommon.CardPositionType position in Enum.GetValues(typeof(NetMessageCommon.CardPositionType))){
					
					Player sendBackTo = findCardInWhichPlayer(position,card);
					
					if (sendBackTo != null) {
						return sendBackTo;
					}
				}
			}
			return null;
		}

		internal Card FindCardInAllByTransferId(int cardTransferId)
		{
			foreach (Player player in PlayerList) {
				foreach (NetMessageCommon.CardPositionType position in Enum.GetValues(typeof(NetMessageCommon.CardPositionType))){
					
					// Searches every player and every card area and returns the first card object
					// with the transfer id, or null if none has it.
					Card card = player.GetCardsList(position).Find(p=>p.TransferId==cardTransferId);
					if (card != null) {
						return card;
					}
				}
			}

			return null;
		}

		internal void setWantToCheckWinPlayers(Player player1, Player player2){
			
			// Clearing first means the list holds exactly the two players passed in, even if both
			// are the same player.
			m_WinCheckPlayerList.Clear();
			
			m_WinCheckPlayerList.Add(player1);
			m_WinCheckPlayerList.Add(player2);
		}
		
		internal void setWantToCheckWinOnePlayer(Player player){
			m_WinCheckPlayerList.Clear();
			
			m_WinCheckPlayerList.Add(player);
		}
		
		internal void clearPlayerListForWinCheck(){
			m_WinCheckPlayerList.Clear();
		}
		
		List<Card>	m_needHideCardFaceList = new List <Card>();
		public void AddHideFaceCard(Card card) {
			// Entries are kept unique by TemplateId, so a second card with the same template is
			// not added.
			Card findHasSelf = this.m_needHideCardFaceList.Find(p=>p.TemplateId == card.TemplateId);
			if (findHasSelf == null) {
				this.m_needHideCardFaceList.Add(card);
			}
		}
		
		public void RemoveHideFaceCard(Card card) {
			// Uses List.Remove, which matches by the Card's equality and not by TemplateId, so a
			// card whose template is hidden through another card object may not be removed.
			this.m_needHideCardFaceList.Remove(card);
		}
		
		public bool IsNeedHideFaceCard(Card card) {
			// Matches by TemplateId, so every card sharing a template with a listed card counts as
			// hidden.
			Card findHasSelf = this.m_needHideCardFaceList.Find(p=>p.TemplateId == card.TemplateId);
			
			return findHasSelf != null;
		}

		internal void RefillCardDealer()
		{
			// Clears the Done flag on every discarded card before it goes back into play.
			foreach (Card card in this.CardsRubbish) {
				card.Done = false;
			}
			
			// Each seat gets a rubbish-area sync through the bridge before the cards are moved,
			// with false as the last argument.
			foreach (Player player in this.PlayerList) {
				GameLogicInterface.GCSyncCardsInfoS2C(player.SeatIndex, CardPositionType.Rubbish, false);
			}
			
			// AddByRandomOrder returns the rubbish cards in shuffled order. Each one is then moved
			// by transfer id from Rubbish to Dealer through seat 0, as these areas are handled
			// through that seat.
			List<Card> toDealer = this.CardDealer.AddByRandomOrder(CardsRubbish, true);
			foreach(Card card in  toDealer) {
				// move from rubbish to card dealer
				PlayerList[0].MoveOneCard(CardPositionType.Rubbish,CardPositionType.Dealer,card.TransferId);
			}
			
			this.RefillCardDealerCount += 1;
		}

		#region Help Methods
		
		public CommonCardInfo ConvertCard2CommonCardInfo(Card card)
		{
			CommonCardInfo cardInfo = new CommonCardInfo();
			
			// Hidden cards are sent with template id -1 so the client cannot see the face, while
			// the transfer id stays real so the card can still be referenced.
			if (IsNeedHideFaceCard(card)) {
				cardInfo.cardTemplateId = -1;
			}
			else {
				cardInfo.cardTemplateId = card.TemplateId;
			}
			
			cardInfo.cardTransferId = card.TransferId;
			cardInfo.canActiveTypes = card.CanActionTypes;
			
			// ATK is read from the template even when the face is hidden.
			cardInfo.ATK = card.Template.ATK;
			
			cardInfo.done = card.Done;
			
			return cardInfo;
		}

		public Card ConvertCommonCardInfo2Card(CommonCardInfo cardInfo)
		{
			Card card = new Card();

			card.TemplateId = cardInfo.cardTemplateId;
			card.TransferId = cardInfo.cardTransferId;
			card.CanActionTypes = cardInfo.canActiveTypes;
			
			// ATK is copied onto the template only for visible cards; a card carrying -1 keeps its
			// template ATK as it is.
			if (cardInfo.cardTemplateId != -1) {
				card.Template.ATK = cardInfo.ATK;
			}
			
			card.Done = cardInfo.done;
			
			return card;
		}
		
		public List<CommonCardInfo> ConvertCardList2CommonCardInfo(List<Card> cards)
		{
			// Converts in input order with the same hiding rule as ConvertCard2CommonCardInfo.
			List<CommonCardInfo> list = new List<CommonCardInfo>();
			
			foreach(Card card in cards) {
				CommonCardInfo cardInfo= ConvertCard2CommonCardInfo(card);
				
				list.Add(cardInfo);
			}
			
			return list;
		}
		
		#endregion


		public bool IsHappyGameMode()
		{
			// Reads the server's current config template, not m_gameConfigId. Happy mode needs all
			// three: no gold entry cost, the Goldmode_Happy game type, and no score entry
			// condition.
			GameConfig_GameConfig cfg = GameLogicUtil.GetCurServerGameConfigTemplate();
			return cfg.EntryConditionGold == 0 && (int)NetMessageCommon.GameType.Goldmode_Happy == cfg.GameType
				&& cfg.EntryConditionConversionScore == 0;
		}

		public bool IsGuideGameMode()
		{
			// Compares only the game type of the server's current config template.
			GameConfig_GameConfig cfg = GameLogicUtil.GetCurServerGameConfigTemplate();
			return (int)NetMessageCommon.GameType.Guidemode == cfg.GameType;
		}

		public void SetPlayerAttributeKeyUseInGame(NetMessageCommon.PlayerAttributeKey key)
		{
			m_playerAttributeKeyUseInGame = key;
		}
		
		public void DebugSnapShot(string reason)
		{
			LogUtilServer.All.Debug("DebugSnapShot.  reason = " + reason + " gameGuid = " + this.Guid );
			
			// Logs a tab-separated table with one row per card, giving area number, seat, template
			// id and transfer id.
			string line = "CardPositionType\tSeatIndex\tCardTemplateId\tCardTransferId";
			LogUtilServer.All.Debug(line);
			
			foreach (Player player in this.PlayerList) {
				foreach (NetMessageCommon.CardPositionType cardPos in Enum.GetValues(typeof(NetMessageCommon.CardPositionType))) {
					// give a guide for the logic found
					if (cardPos == CardPositionType.BattleFieldAttacker
						|| cardPos == CardPositionType.BattleFieldOpponent
						|| cardPos == CardPositionType.BattleFieldStrategy
						|| cardPos == CardPositionType.Dealer
					) {
						if (player.SeatIndex != 0) {
							continue;
						}
					}
					
					List<Card> cards = player.GetCardsList(cardPos);
					
					foreach (Card card in cards) {
						line = "" + (int)cardPos
							+ "\t" + player.SeatIndex
							+ "\t" + card.TemplateId
							+ "\t" + card.TransferId
							;
						
						LogUtilServer.All.Debug(line);
					}
				}
			}
		}
		
		public NetMessageCommon.GCSyncAllGameInfo GetGCSyncAllGameInfo(int toSeatIndex)
		{
			// toSeatIndex is used directly as a list index, so it must be a valid seat whose list
			// position equals its seat index.
			Player targetPlayer = PlayerList[toSeatIndex];
			
			NetMessageCommon.GCSyncAllGameInfo msg = new NetMessageCommon.GCSyncAllGameInfo();
						
			msg.gcQuitGameAllow = new NetMessageCommon.GCQuitGameAllow();
			msg.gcQuitGameAllow.allow = QuitGameAllow.allow;
			msg.gcQuitGameAllow.forbiddenReasonStringId = QuitGameAllow.forbiddenReasonStringId;
			
			msg.selfSeatIndex = toSeatIndex;
			
			msg.gcCurTargetPlayer = new NetMessageCommon.GCCurTargetPlayer();
			msg.gcCurTargetPlayer.targetPlayerSeatIndex = CurTargetPlayerIndex;
			
			msg.gcCurPlayer = new NetMessageCommon.GCCurPlayer();
			msg.gcCurPlayer.curSeatIndex = CurPlayerIndex;
			// turnNextPlayer is false because this message restores state and does not announce a
			// turn change.
			msg.gcCurPlayer.turnNextPlayer = false;
			
			msg.gcRoundNumber = new NetMessageCommon.GCRoundNumber();
			msg.gcRoundNumber.roundNumber = RoundNumber;
			
			msg.remainInDealer = this.CardDealer.remainCount();
			
			// The pending prompts and button states are those last sent to the receiving player,
			// so a reconnecting client sees the same choices again.
			msg.gcAllowSelectOpponentCaptures = targetPlayer.LastGCAllowSelectOpponentCaptures;
			
			//player with notify button
			//NOTE: copy in WaitNormalAttackState.ExecuteSelectCampTypeNextS2CHandler
			msg.gcAllowActionsForSelectCards = targetPlayer.LastGCAllowActionsForSelectCards;
			msg.lastGCAsk = targetPlayer.LastGCAsk;
			msg.lastGCShowSelectCampPanel = targetPlayer.LastGCShowSelectCampPanel;
			//end player with notify button
			msg.lastGCPromptBox = targetPlayer.LastGCPromptBox;
			
			//设置按钮。
			foreach (ButtonType btnType in Enum.GetValues(typeof(ButtonType))) {
				NetMessageCommon.GCShowButton button = new NetMessageCommon.GCShowButton();
				
				button.type = btnType;
				button.show = targetPlayer.ShowButtonStatus[(int)btnType];
				
				msg.gcShowButtonList.Add(button);
			}
			
			//设置牌堆。
			NetMessageCommon.GCGameDealerComplete dealerComplete = new NetMessageCommon.GCGameDealerComplete();
			
			// The dealer pile is sent card by card with the normal hiding rule, and
			// IsHideCardTemplateId then masks every dealer card regardless of that rule.
			foreach (Card card in this.CardDealer.CardList) {
				CommonCardInfo cardInfo = this.ConvertCard2CommonCardInfo(card);

				if (this.IsHideCardTemplateId) {
					cardInfo.cardTemplateId = -1;
				}

				dealerComplete.dealerCardList.Add(cardInfo);
			}
			msg.gcGameDealerComplete = dealerComplete;
			
			//给每个玩家设置他们出牌的次数。
			foreach (Player player in this.PlayerList) {
				NetMessageCommon.GCPutCardTimes putCardTimes = new NetMessageCommon.GCPutCardTimes();
				putCardTimes.seatIndex = player.SeatIndex;
				putCardTimes.putCardTimes = player.PutCardTimes;
				
				msg.gcPutCardTimeList.Add(putCardTimes);
				
				//设置牌区相关的牌信息。
				foreach (NetMessageCommon.CardPositionType cardPos in Enum.GetValues(typeof(NetMessageCommon.CardPositionType))) {
					// Dealer cards are skipped here because the dealer pile was already sent in
					// gcGameDealerComplete.
					if (cardPos == NetMessageCommon.CardPositionType.Dealer) continue; 
					
					// give a guide for the logic found
					if (cardPos == CardPositionType.BattleFieldAttacker
						|| cardPos == CardPositionType.BattleFieldOpponent
						|| cardPos == CardPositionType.BattleFieldStrategy
					) {
						if (player.SeatIndex != 0) {
							continue;
						}
					}
					
					NetMessageCommon.GCSyncCardsInfo cardsInfo = new NetMessageCommon.GCSyncCardsInfo();
					
					cardsInfo.seatIndex = player.SeatIndex;
					cardsInfo.position = cardPos;
					
					List<Card> cards = player.GetCardsList(cardPos);
					foreach (Card card in cards) {
						CommonCardInfo cardInfo = this.ConvertCard2CommonCardInfo(card);

						// Other players' hands are masked with -1, while the receiver's own hand
						// keeps its real template ids.
						if ((player.SeatIndex != toSeatIndex
						     && cardPos == CardPositionType.InHand) || cardPos == CardPositionType.Dealer)
						{
							cardInfo.cardTemplateId = -1;
						}

						cardsInfo.cardList.Add(cardInfo);
					}
					
					msg.allCardsInfoList.Add(cardsInfo);
				}
				
				//设置头像和名称。
				NetMessageCommon.GCHeadIconId headIconId = new NetMessageCommon.GCHeadIconId();
				headIconId.headIconId = player.HeadIconId;
				headIconId.seatIndex = player.SeatIndex;
				msg.gcHeadIconIdList.Add(headIconId);
				
				NetMessageCommon.GCNickName nickNmae = new NetMessageCommon.GCNickName();
				nickNmae.nickName = player.NickName;
				nickNmae.seatIndex = player.SeatIndex;
				msg.gcNickNameList.Add(nickNmae);
				
				//设置奖牌数量。
				foreach (NetMessageCommon.PlayerAttributeKey attrKey in Enum.GetValues(typeof(NetMessageCommon.PlayerAttributeKey))) {
					NetMessageCommon.GCAttributeSync attrSync = new NetMessageCommon.GCAttributeSync();
					attrSync.key = attrKey;
					attrSync.value = player.PlayerAttribute[attrKey];
					attrSync.seatIndex = player.SeatIndex;
					msg.gcAttributeSyncList.Add(attrSync);
				}
				
				//设置计时器相关信息。
				NetMessageCommon.GCSyncCountdownTime syncCountdownTime = new NetMessageCommon.GCSyncCountdownTime();
				// Copies the countdown state as it is now, including whether it is running, so the
				// client can resume the same timer.
				syncCountdownTime.timeSetting = player.CountdownTimer.TimeSetting;
				syncCountdownTime.remainTime = player.CountdownTimer.RemainTime;
				syncCountdownTime.isRunning = player.CountdownTimer.IsRunning;
				syncCountdownTime.playCounter = player.CountdownTimer.PlayCounter;
				syncCountdownTime.seatIndex = player.SeatIndex;
				msg.gcSyncCountdownTimeList.Add(syncCountdownTime);
				
				//设置玩家是否托管。
				NetMessageCommon.GCTrustAi gcTrustAi = new NetMessageCommon.GCTrustAi();
				gcTrustAi.seatIndex = player.SeatIndex;
				gcTrustAi.trust = player.TrustAiRunning;
				msg.gcTrustAiList.Add(gcTrustAi);
			}
			
			//doStrategy5 需要隔2-3段时间提示玩家点击。
			//NOTE: copy in WaitNormalAttackState.ExecuteSelectCampTypeNextS2CHandler

			if (this.LastGCNormalAttackStart != null) {
				msg.lastGCNormalAttackStart = new NetMessageCommon.GCNormalAttackStart();
				msg.lastGCNormalAttackStart.seatIndex = this.LastGCNormalAttackStart.seatIndex;
				msg.lastGCNormalAttackStart.cardTransferId = this.LastGCNormalAttackStart.cardTransferId;
			}
			
			msg.gcTotalBetting = new NetMessageCommon.GCTotalBetting();
			// changeValue is 0 and showEffect is false because this is a full-state sync, not a
			// change to animate.
			msg.gcTotalBetting.changeValue = 0;
			msg.gcTotalBetting.value = this.TotalBetting;
			msg.gcTotalBetting.key = this.PlayerAttributeKeyUseInGame;
			msg.gcTotalBetting.showEffect = false;
			
			return msg;
		}
	}
}
