// Stand-in for the game's server: the tables of this server, seating, and a plain turn flow on the project's own
// GameLogic classes (Game, Player, Card, CardDealer, CardTransfer), told to the clients at each seat.
using System;
using System.Collections.Generic;
using System.Linq;
using GameLogic;
using LocalModels.Bean;
using NetMessageCommon;
using ServerCommon;

namespace GameServer
{
    public partial class Server
    {
        // Local string ids the client shows (GCQuitGameAllow.forbiddenReasonStringId).
        public const string QuitForbidden = "QuitGameForbiddenWithOtherPlayers";

        readonly List<GameTable> m_gameTables = new List<GameTable>();

        // The table of the account's seat, or null.
        GameTable TableOf(Account account)
        {
            AccountPosition position = account.Position;
            if (position == null || !AccountPositionUtil.IsPointToSeat(position))
            {
                return null;
            }
            return m_gameTables.Find(t => t.Index == position.tableIndex);
        }

        // A full match takes a new table: the humans sit in match order, AI players take the other seats, and
        // each human is pointed at its seat (GCCurPosition), from where the client walks in.
        void StartMatchedGame(Match match)
        {
            int index = 0;
            while (m_gameTables.Exists(t => t.Index == index))
            {
                index++;
            }
            GameTable table = new GameTable(this, index, match.Config, match.InviteId);
            m_gameTables.Add(table);
            for (int seat = 0; seat < match.Accounts.Count; seat++)
            {
                Account account = match.Accounts[seat];
                table.Accounts[seat] = account;
                account.Position = AccountPositionUtil.BuildPosition(m_settings.ServerId, index, seat);
                Session session = Online(account);
                if (session != null)
                {
                    session.sendMessage(new GCCurPosition { userName = account.UserName, isReloginToGame = false, targetPosition = AccountPositionUtil.CopyTo(account.Position), needChangeRoom = false, targetIp = "", targetPort = 0 });
                }
            }
            LogUtilServer.All.Info("GameTable " + index + " for " + match.Config.Id + ": " + string.Join(", ", match.Accounts.Select(a => a.UserName)));
        }

        void On(Session session, CGEnterRoom request)
        {
            GameTable table = TableOf(session.Account);
            GCEnterRoom reply = new GCEnterRoom { targetPosition = AccountPositionUtil.CopyTo(session.Account.Position), isReloginToGame = table != null && table.Game.Status == Game.GameStatus.Play };
            reply.tableIndexList.AddRange(m_gameTables.Select(t => t.Index));
            session.sendMessage(reply);
        }

        void On(Session session, CGSelectTable request)
        {
            GameTable table = m_gameTables.Find(t => t.Index == request.tableIndex);
            if (table != null)
            {
                GCTableDetailInfo reply = new GCTableDetailInfo();
                reply.userNameList.AddRange(table.Accounts.Select(a => a != null ? a.UserName : ""));
                session.sendMessage(reply);
            }
        }

        // A human takes the seat the server gave it; once every human sits, the game gets ready (one coming back to its
        // running game gets it rebuilt); another seat is refused.
        void On(Session session, CGSitDown request)
        {
            GameTable table = TableOf(session.Account);
            if (table == null || table.Accounts[request.seatIndex] != session.Account)
            {
                Refuse(session, request, "seat " + request.seatIndex + " is not this account's");
                return;
            }
            session.sendMessage(new GCSitDown { userName = session.Account.UserName, sitTableIndex = table.Index, sitSeatIndex = request.seatIndex });
            table.Seated[request.seatIndex] = true;
            if (table.Game.Status == Game.GameStatus.Init && table.Humans().All(seat => table.Seated[seat]))
            {
                table.SendAll(new GCGameServerReady { gameType = (GameType)table.Config.GameType });
            }
            table.Resync(request.seatIndex);
        }

        void On(Session session, CGGameClientReady request)
        {
            GameTable table = TableOf(session.Account);
            if (table != null)
            {
                table.ClientReady(session.Account.Position.seatIndex);
            }
        }

        void On(Session session, CGDecideSelectCardsAndAction request)
        {
            GameTable table = TableOf(session.Account);
            if (table != null && request.cardTransferIds.Count > 0)
            {
                table.Decide(session.Account.Position.seatIndex, request.actionType, request.cardTransferIds[0]);
            }
        }

        void On(Session session, CGEndTurn request)
        {
            GameTable table = TableOf(session.Account);
            if (table != null)
            {
                table.EndTurnBy(session.Account.Position.seatIndex);
            }
        }

        void On(Session session, CGTimeOut request)
        {
            GameTable table = TableOf(session.Account);
            if (table != null && request.seatIndex == session.Account.Position.seatIndex && request.playCounter == table.PlayCounter)
            {
                table.Trust(request.seatIndex, true);
            }
        }

        void On(Session session, CGTrustAi request)
        {
            GameTable table = TableOf(session.Account);
            if (table != null)
            {
                table.Trust(session.Account.Position.seatIndex, request.trust);
            }
        }

        // Leaving is allowed while no other human plays at the table: the seat goes to an AI player.
        void On(Session session, CGRequestQuitGame request)
        {
            GameTable table = TableOf(session.Account);
            if (table == null || !table.Game.QuitGameAllow.allow)
            {
                return;
            }
            int seat = session.Account.Position.seatIndex;
            table.Accounts[seat] = null;
            session.Account.Position = AccountPositionUtil.BuildPosition(m_settings.ServerId, -1, -1);
            session.sendMessage(new GCGameEnd { winnerSeatIndex = -1, otherPlayer1SeatIndex = -1, otherPlayer2SeatIndex = -1, showReport = false, abortGame = true, abortGameReason = "", hintMessage = "" });
            SendAccountInfoAndRoomList(session);
            if (table.Humans().Count == 0)
            {
                table.Game.EndGame(true, "every human left");
                m_gameTables.Remove(table);
            }
            else
            {
                table.Trust(seat, true);
            }
        }

        void UpdateTables()
        {
            foreach (GameTable table in m_gameTables.ToList())
            {
                table.Update(DateTime.Now);
            }
        }

        // The end of a game for each human: the winner takes the other seats' stakes (the row's entry gold) less
        // the tax, a first completion of the row pays its FirstCompleteReward, a win its WinStreakRewards; then the
        // report (GCGameEnd) and the account's new state.
        void GameEnded(GameTable table, int winner)
        {
            m_gameTables.Remove(table);
            GameConfig_GameConfig config = table.Config;
            GameType gameType = (GameType)config.GameType;
            int[] streakRewards = config.WinStreakRewards ?? new int[0];
            foreach (int seat in table.Humans())
            {
                Account account = table.Accounts[seat];
                long gold = 0, score = 0;
                int completed;
                account.GameConfigIdCompletedCount.TryGetValue(config.Id, out completed);
                if (completed == 0)
                {
                    gold += config.FirstCompleteReward;
                }
                account.GameConfigIdCompletedCount[config.Id] = completed + 1;
                if (seat == winner)
                {
                    gold += (long)(config.EntryConditionGold * (GameConstant.PLAYER_COUNT - 1) * (1 - config.TaxRate));
                    int streak = ++account.WinStreakCount[gameType];
                    if (streakRewards.Length > 0)
                    {
                        gold += streakRewards[Math.Min(streak, streakRewards.Length) - 1];
                    }
                    score = 10;
                }
                else
                {
                    account.WinStreakCount[gameType] = 0;
                    if (winner >= 0)
                    {
                        gold -= Math.Min(config.EntryConditionGold, account.Attributes[PlayerAttributeKey.Gold]);
                    }
                }
                account.Attributes[PlayerAttributeKey.Gold] += gold;
                account.Attributes[PlayerAttributeKey.Score] += score;
                account.Attributes[PlayerAttributeKey.Experience] += 10;
                account.Position = AccountPositionUtil.BuildPosition(m_settings.ServerId, -1, -1);

                GCGameEnd end = new GCGameEnd { winnerSeatIndex = winner, showReport = true, gameTypeWinStreakCount = account.WinStreakCount[gameType], abortGame = false, abortGameReason = "", hintMessage = "" };
                if (winner >= 0)
                {
                    end.winCardInHandList.AddRange(table.Game.ConvertCardList2CommonCardInfo(table.Game.PlayerList[winner].CardsInHand));
                    end.winCardCaptureList.AddRange(table.Game.ConvertCardList2CommonCardInfo(table.Game.PlayerList[winner].CardsCapture));
                }
                int[] others = Enumerable.Range(0, GameConstant.PLAYER_COUNT).Where(s => s != seat).ToArray();
                end.otherPlayer1SeatIndex = others[0];
                end.otherPlayer1HandCards.AddRange(table.Game.ConvertCardList2CommonCardInfo(table.Game.PlayerList[others[0]].CardsInHand));
                end.otherPlayer2SeatIndex = others[1];
                end.otherPlayer2HandCards.AddRange(table.Game.ConvertCardList2CommonCardInfo(table.Game.PlayerList[others[1]].CardsInHand));
                end.bounds.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.Gold, value = gold });
                end.bounds.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.Diamond, value = 0 });
                end.bounds.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.Score, value = score });
                end.bounds.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.Experience, value = 10 });
                end.boundsSum.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.Gold, value = gold });
                end.boundsSum.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.Diamond, value = 0 });
                end.totalMaybe.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.Gold, value = account.Attributes[PlayerAttributeKey.Gold] });
                end.totalMaybe.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.Score, value = account.Attributes[PlayerAttributeKey.Score] });
                Session session = Online(account);
                if (session != null)
                {
                    session.sendMessage(end);
                    SendAccountInfoAndRoomList(session);
                }
            }
        }

        // One game at a table: seats, the game's own state, countdowns and the AI players' moves. The rules the
        // client leaves open are the simplest (see the README).
        partial class GameTable : GameLogicBridge
        {
            readonly Server m_server;
            public readonly int Index;
            public readonly GameConfig_GameConfig Config;
            public readonly Game Game = new Game();
            public readonly Account[] Accounts = new Account[GameConstant.PLAYER_COUNT];
            public readonly bool[] Seated = new bool[GameConstant.PLAYER_COUNT];
            public int PlayCounter;
            DateTime m_turnEnd;
            DateTime m_aiMoveAt = DateTime.MaxValue;
            bool m_aiAttacked;

            public GameTable(Server server, int index, GameConfig_GameConfig config, int inviteId)
            {
                m_server = server;
                Index = index;
                Config = config;
                Game.Init(this, server.m_settings.ServerId, index, config.Id, inviteId);
                Game.SetPlayerAttributeKeyUseInGame((PlayerAttributeKey)config.PlayerAttributeKeyUseInGame);
            }

            public List<int> Humans()
            {
                return Enumerable.Range(0, Accounts.Length).Where(seat => Accounts[seat] != null).ToList();
            }

            Player Current
            {
                get { return Game.PlayerList[Game.CurPlayerIndex]; }
            }

            bool IsAi(int seat)
            {
                return Accounts[seat] == null || Game.PlayerList[seat].TrustAiRunning;
            }

            // To the human of that seat while it is online and sits (a login again stands it up until it sits again).
            public void Send(int seat, object msg)
            {
                Session session = Accounts[seat] != null ? m_server.Online(Accounts[seat]) : null;
                if (session != null && Seated[seat])
                {
                    session.sendMessage(msg);
                }
            }

            public void SendAll(object msg)
            {
                foreach (int seat in Humans())
                {
                    Send(seat, msg);
                }
            }

            public override void CurTargetPlayerS2C(int targetPlayerSeatIndex)
            {
                SendAll(new GCCurTargetPlayer { targetPlayerSeatIndex = targetPlayerSeatIndex });
            }

            public override void GCSyncCardsInfoS2C(int seatIndex, CardPositionType position, bool hideTemplateId)
            {
                foreach (int seat in Humans())
                {
                    GCSyncCardsInfo msg = new GCSyncCardsInfo { seatIndex = seatIndex, position = position };
                    msg.cardList.AddRange(Game.PlayerList[seatIndex].GetCardsList(position).Select(card => Info(card, hideTemplateId || Hidden(position, seatIndex, seat))));
                    Send(seat, msg);
                }
            }

            // What a seat may not see: the deck, and the other seats' hands.
            static bool Hidden(CardPositionType position, int owner, int receiver)
            {
                return position == CardPositionType.Dealer || (position == CardPositionType.InHand && owner != receiver);
            }

            CommonCardInfo Info(Card card, bool hidden)
            {
                CommonCardInfo info = Game.ConvertCard2CommonCardInfo(card);
                if (hidden)
                {
                    info.cardTemplateId = -1;
                }
                return info;
            }

            // Moves the cards from one pile of the seat to another, as the client's GCMoveCards does, and tells every seat.
            void Move(int seat, CardPositionType from, CardPositionType to, List<Card> cards)
            {
                List<Card> fromList = Game.PlayerList[seat].GetCardsList(from);
                cards.ForEach(card => fromList.Remove(card));
                Game.PlayerList[seat].GetCardsList(to).InsertRange(0, cards);
                foreach (int receiver in Humans())
                {
                    GCMoveCards msg = new GCMoveCards { seatIndex = seat, positionFrom = from, positionTo = to, remainInDealer = Game.CardDealer.remainCount() };
                    msg.cardInfoList.AddRange(cards.Select(card => Info(card, Hidden(to, seat, receiver))));
                    Send(receiver, msg);
                }
            }

            List<Card> Draw(int count)
            {
                return Game.CardDealer.CardList.Take(count).ToList();
            }

            void Attribute(int seat, PlayerAttributeKey key, long value, bool showEffect)
            {
                long change = value - Game.PlayerList[seat].PlayerAttribute[key];
                Game.PlayerList[seat].PlayerAttribute[key] = value;
                SendAll(new GCAttributeChange { seatIndex = seat, key = key, value = value, changeValue = change, showEffect = showEffect });
            }

            public void ClientReady(int seat)
            {
                Game.PlayerList[seat].HasClientReady = true;
                if (Game.Status != Game.GameStatus.Init || Humans().Any(s => !Game.PlayerList[s].HasClientReady))
                {
                    return;
                }
                Start();
            }

            // The deck is the Card table's rows in turn up to CARD_TOTAL_COUNT cards, shuffled; each seat gets
            // MAX_CARD_COUNT_IN_HAND.
            void Start()
            {
                foreach (Player player in Game.PlayerList.Where(p => Accounts[p.SeatIndex] == null))
                {
                    player.HasClientReady = true;
                    player.TrustAiRunning = true;
                }
                Game.StartGame();
                Game.QuitGameAllow = new GCQuitGameAllow { allow = Humans().Count == 1, forbiddenReasonStringId = Humans().Count == 1 ? "" : QuitForbidden };
                SendAll(new GCGameStart { gameType = (GameType)Config.GameType, gameGuid = Game.Guid.ToString(), gameConfigId = Config.Id });
                foreach (Player player in Game.PlayerList)
                {
                    Account account = Accounts[player.SeatIndex];
                    player.NickName = account != null ? account.NickName : RandomName.GetRandomName();
                    player.SetHeadIconId(1);
                    player.PlayerAttribute[PlayerAttributeKey.Gold] = account != null ? account.Attributes[PlayerAttributeKey.Gold] : Config.EntryConditionGold;
                    player.PlayerAttribute[PlayerAttributeKey.Energy] = 0;
                    SendAll(new GCNickName { seatIndex = player.SeatIndex, nickName = player.NickName });
                    SendAll(new GCHeadIconId { seatIndex = player.SeatIndex, headIconId = player.HeadIconId });
                    foreach (PlayerAttributeKey key in new[] { PlayerAttributeKey.Gold, PlayerAttributeKey.Energy })
                    {
                        SendAll(new GCAttributeSync { seatIndex = player.SeatIndex, key = key, value = player.PlayerAttribute[key] });
                    }
                    SendAll(new GCTrustAi { seatIndex = player.SeatIndex, trust = player.TrustAiRunning });
                }
                SendAll(Game.QuitGameAllow);
                Game.SetTotalBetting(Config.EntryConditionGold * GameConstant.PLAYER_COUNT);
                SendAll(new GCTotalBetting { key = Game.PlayerAttributeKeyUseInGame, value = Game.TotalBetting, changeValue = Game.TotalBetting, showEffect = false });

                List<Card_Card> templates = LocalModels.LocalModelManager.Instance.GetCard_CardModelInstance().GetAllElements();
                List<Card> deck = new List<Card>();
                for (int i = 0; i < GameConstant.CARD_TOTAL_COUNT; i++)
                {
                    Card card = Game.CardTransfer.TransferId2Card(i + 1);
                    card.TemplateId = templates[i % templates.Count].Id;
                    card.CanActionTypes = (int)(ActionType.Attack | ActionType.Discard) | (card.HasStrategy() ? (int)ActionType.Strategy : 0);
                    deck.Add(card);
                }
                Game.CardDealer.AddByRandomOrder(deck, false);
                GCGameDealerComplete dealer = new GCGameDealerComplete();
                dealer.dealerCardList.AddRange(Game.CardDealer.CardList.Select(card => Info(card, true)));
                SendAll(dealer);
                foreach (Player player in Game.PlayerList)
                {
                    Move(player.SeatIndex, CardPositionType.Dealer, CardPositionType.InHand, Draw(GameConstant.MAX_CARD_COUNT_IN_HAND));
                }
                Game.RoundNumber = 0;
                BeginTurn(Game.GameStartPlayerIndex);
            }

            // A turn: full energy, one card from the deck (an empty deck ends the game in a draw), the countdown,
            // then the seat discards down to MAX_CARD_COUNT_IN_HAND before it may attack or use a strategy.
            void BeginTurn(int seat)
            {
                Game.CurPlayerIndex = seat;
                if (seat == Game.GameStartPlayerIndex)
                {
                    Game.RoundNumber++;
                    SendAll(new GCRoundNumber { roundNumber = Game.RoundNumber });
                }
                SendAll(new GCCurPlayer { curSeatIndex = seat, turnNextPlayer = true });
                Player player = Current;
                if (player.CardsInHand.Exists(card => card.Done))
                {
                    player.CardsInHand.ForEach(card => card.Done = false);
                    GCSyncCardsInfoS2C(seat, CardPositionType.InHand, false);
                }
                Attribute(seat, PlayerAttributeKey.Energy, GameConstant.MAX_PLAY_ENERGY_LIMIT, true);
                player.PutCardTimes = 0;
                SendAll(new GCPutCardTimes { seatIndex = seat, putCardTimes = 0 });
                if (Game.CardDealer.remainCount() == 0)
                {
                    End(-1);
                    return;
                }
                Move(seat, CardPositionType.Dealer, CardPositionType.InHand, Draw(1));
                PlayCounter++;
                double turnTime = IsAi(seat) ? 0 : m_server.m_settings.TurnTime;
                m_turnEnd = DateTime.Now.AddSeconds(turnTime);
                SendAll(new GCSyncCountdownTime { seatIndex = seat, timeSetting = m_server.m_settings.TurnTime, remainTime = turnTime, isRunning = turnTime > 0, playCounter = PlayCounter });
                m_aiAttacked = false;
                Allow();
            }

            bool MustDiscard
            {
                get { return Current.CardsInHand.Count > GameConstant.MAX_CARD_COUNT_IN_HAND; }
            }

            // Tells the seat what it may do now (the AI player is just given its next move's time).
            void Allow()
            {
                int seat = Game.CurPlayerIndex;
                if (IsAi(seat))
                {
                    m_aiMoveAt = DateTime.Now.AddSeconds(m_server.m_settings.AiDelay);
                    return;
                }
                GCAllowActionsForSelectCards allow = new GCAllowActionsForSelectCards
                {
                    cardPositionType = CardPositionType.InHand,
                    actionTypes = (int)(MustDiscard ? ActionType.Discard : ActionType.Attack | ActionType.Strategy),
                    campTypes = -1,
                    classTypes = -1,
                    ATK_min = 0,
                    ATK_max = int.MaxValue,
                    strategyTypeEnable = false,
                };
                Current.LastGCAllowActionsForSelectCards = allow;
                Send(seat, allow);
                Send(seat, new GCShowButton { type = ButtonType.BtnEndTurn, show = !MustDiscard });
            }

            public void Decide(int seat, ActionType action, int cardTransferId)
            {
                Player player = Game.PlayerList[seat];
                Card card = player.CardsInHand.Find(c => c.TransferId == cardTransferId);
                if (Game.Status != Game.GameStatus.Play || seat != Game.CurPlayerIndex || card == null || card.Done
                    || (MustDiscard != (action == ActionType.Discard)))
                {
                    LogUtilServer.All.Info("Refused " + action + " of card " + cardTransferId + " at seat " + seat);
                    return;
                }
                switch (action)
                {
                    case ActionType.Attack:
                        if (card.Template.AttackCost > player.Energy || Target(seat) < 0)
                        {
                            return;
                        }
                        Attack(seat, card);
                        break;
                    case ActionType.Strategy:
                        if (!card.HasStrategy() || card.StrategyTemplate.StrategyCost > player.Energy)
                        {
                            return;
                        }
                        Strategy(seat, card);
                        break;
                    case ActionType.Discard:
                        Move(seat, CardPositionType.InHand, CardPositionType.Rubbish, new List<Card> { card });
                        SendAll(new GCPlayDiscardSound { seatIndex = seat, cardTemplateId = card.TemplateId, block = false });
                        break;
                    default:
                        return;
                }
                player.PutCardTimes++;
                SendAll(new GCPutCardTimes { seatIndex = seat, putCardTimes = player.PutCardTimes });
                SendAll(new GCActionDecided());
                int winner = Game.PlayerList.FindIndex(Wins);
                if (winner >= 0)
                {
                    End(winner);
                }
                else
                {
                    Allow();
                }
            }

            // The next seat after this one that holds cards in hand, or -1.
            int Target(int seat)
            {
                Player player = Game.nextPlayer(Game.PlayerList[seat]);
                for (; player.SeatIndex != seat; player = Game.nextPlayer(player))
                {
                    if (player.CardsInHand.Count > 0)
                    {
                        return player.SeatIndex;
                    }
                }
                return -1;
            }

            // The target defends with its strongest card in hand; the higher attack wins and its seat captures the
            // other card (into the rubbish pile once MAX_CARD_COUNT_IN_CAPTURE are held); equal attacks take both back.
            void Attack(int seat, Card card)
            {
                Player player = Game.PlayerList[seat];
                Attribute(seat, PlayerAttributeKey.Energy, player.Energy - card.Template.AttackCost, true);
                int target = Target(seat);
                Game.SetTargetPlayer(target);
                Card defender = Game.PlayerList[target].CardsInHand.OrderByDescending(c => c.Template.ATK).First();
                card.Done = true;
                Game.LastGCNormalAttackStart = new GCNormalAttackStart { seatIndex = seat, cardTransferId = card.TransferId };
                SendAll(Game.LastGCNormalAttackStart);
                Move(seat, CardPositionType.InHand, CardPositionType.BattleFieldAttacker, new List<Card> { card });
                Move(target, CardPositionType.InHand, CardPositionType.BattleFieldOpponent, new List<Card> { defender });
                SendAll(new GCPlayFangShouSound { seatIndex = target, cardTemplateId = defender.TemplateId, block = false });
                int compare = card.Template.ATK.CompareTo(defender.Template.ATK);
                Card captured = compare > 0 ? defender : compare < 0 ? card : null;
                SendAll(new GCAttackSkillId { cardTransferId = -1, captureCardTransferId = captured != null ? captured.TransferId : -1 });
                SendAll(new GCNormalAttackEnd { seatIndex = seat, hasCompleted = true });
                Game.LastGCNormalAttackStart = null;
                if (captured == null)
                {
                    Move(seat, CardPositionType.BattleFieldAttacker, CardPositionType.InHand, new List<Card> { card });
                    Move(target, CardPositionType.BattleFieldOpponent, CardPositionType.InHand, new List<Card> { defender });
                }
                else
                {
                    int winnerSeat = captured == defender ? seat : target;
                    Card winnerCard = captured == defender ? card : defender;
                    CardPositionType winnerField = captured == defender ? CardPositionType.BattleFieldAttacker : CardPositionType.BattleFieldOpponent;
                    CardPositionType loserField = captured == defender ? CardPositionType.BattleFieldOpponent : CardPositionType.BattleFieldAttacker;
                    Move(winnerSeat, winnerField, CardPositionType.InHand, new List<Card> { winnerCard });
                    bool room = Game.PlayerList[winnerSeat].CardsCapture.Count < GameConstant.MAX_CARD_COUNT_IN_CAPTURE;
                    Move(winnerSeat, loserField, room ? CardPositionType.Capture : CardPositionType.Rubbish, new List<Card> { captured });
                }
                Game.SetTargetPlayer(-1);
            }

            // The card's strategy, then the card to the rubbish pile: Ambush gives energy, Sow discord takes the
            // target's weakest card into the hand, Recruit draws two cards.
            void Strategy(int seat, Card card)
            {
                Player player = Game.PlayerList[seat];
                Strategy_Strategy strategy = card.StrategyTemplate;
                Attribute(seat, PlayerAttributeKey.Energy, player.Energy - strategy.StrategyCost, true);
                SendAll(new GCPlayCardEffect { seatIndex = seat, cardTransferId = card.TransferId, effectname = strategy.EffectNameTextureRes });
                Move(seat, CardPositionType.InHand, CardPositionType.Rubbish, new List<Card> { card });
                switch ((StrategyType)strategy.Id)
                {
                    case StrategyType.ShiPo:
                        Attribute(seat, PlayerAttributeKey.Energy, Math.Min(GameConstant.MAX_PLAY_ENERGY_LIMIT, player.Energy + 2), true);
                        break;
                    case StrategyType.ShiRen:
                        int target = Target(seat);
                        if (target >= 0)
                        {
                            Card taken = Game.PlayerList[target].CardsInHand.OrderBy(c => c.Template.ATK).First();
                            Move(target, CardPositionType.InHand, CardPositionType.Rubbish, new List<Card> { taken });
                            Move(seat, CardPositionType.Rubbish, CardPositionType.InHand, new List<Card> { taken });
                        }
                        break;
                    case StrategyType.YouDi:
                        Move(seat, CardPositionType.Dealer, CardPositionType.InHand, Draw(2));
                        break;
                }
            }

            // The winning combination as the report shows it: the captures full, and in hand a king of the camp
            // missing from them with three more cards of that camp (GameLogicUtil.CalculateWinCardCompose, which
            // fails when the hand holds no king).
            static bool Wins(Player player)
            {
                if (player.CardsCapture.Count < GameConstant.MAX_CARD_COUNT_IN_CAPTURE)
                {
                    return false;
                }
                List<Card> kings = new List<Card>(), others = new List<Card>();
                try
                {
                    GameLogicUtil.CalculateWinCardCompose(player.CardsCapture, player.CardsInHand, kings, others);
                }
                catch (ArgumentOutOfRangeException)
                {
                    return false;
                }
                return kings.Count > 0 && others.Count >= 3;
            }

            public void EndTurnBy(int seat)
            {
                if (Game.Status == Game.GameStatus.Play && seat == Game.CurPlayerIndex && !MustDiscard)
                {
                    EndTurn();
                }
            }

            void EndTurn()
            {
                int seat = Game.CurPlayerIndex;
                SendAll(new GCSyncCountdownTime { seatIndex = seat, timeSetting = m_server.m_settings.TurnTime, remainTime = 0, isRunning = false, playCounter = PlayCounter });
                Send(seat, new GCShowButton { type = ButtonType.BtnNone, show = false });
                Send(seat, new GCAllowActionsForSelectCards { cardPositionType = CardPositionType.InHand, actionTypes = (int)ActionType.NotGiven });
                Current.LastGCAllowActionsForSelectCards = null;
                m_aiMoveAt = DateTime.MaxValue;
                BeginTurn(Game.nextPlayer(Current).SeatIndex);
            }

            public void Trust(int seat, bool trust)
            {
                if (Game.Status != Game.GameStatus.Play || Game.PlayerList[seat].TrustAiRunning == trust)
                {
                    return;
                }
                Game.PlayerList[seat].TrustAiRunning = trust;
                SendAll(new GCTrustAi { seatIndex = seat, trust = trust });
                if (seat == Game.CurPlayerIndex)
                {
                    Allow();
                }
            }

            // The countdown of a human that sent no time-out ends a second late; AI players move in their time.
            public void Update(DateTime now)
            {
                if (Game.Status != Game.GameStatus.Play)
                {
                    return;
                }
                int seat = Game.CurPlayerIndex;
                if (!IsAi(seat) && now > m_turnEnd.AddSeconds(1))
                {
                    Trust(seat, true);
                }
                if (IsAi(seat) && now >= m_aiMoveAt)
                {
                    m_aiMoveAt = DateTime.MaxValue;
                    AiMove(seat);
                }
            }

            // The AI player discards its weakest card when it must, attacks once with its strongest card that the
            // energy pays for, and ends the turn.
            void AiMove(int seat)
            {
                Player player = Game.PlayerList[seat];
                if (MustDiscard)
                {
                    Decide(seat, ActionType.Discard, player.CardsInHand.OrderBy(c => c.Template.ATK).First().TransferId);
                    return;
                }
                Card card = player.CardsInHand.Where(c => !c.Done && c.Template.AttackCost <= player.Energy).OrderByDescending(c => c.Template.ATK).FirstOrDefault();
                if (!m_aiAttacked && card != null && Target(seat) >= 0)
                {
                    m_aiAttacked = true;
                    Decide(seat, ActionType.Attack, card.TransferId);
                    return;
                }
                EndTurn();
            }

            void End(int winner)
            {
                Game.WinPlayer = winner >= 0 ? Game.PlayerList[winner] : null;
                Game.EndGame(winner < 0, winner < 0 ? "the deck is empty" : "seat " + winner + " wins");
                m_server.GameEnded(this, winner);
            }
        }
    }
}
