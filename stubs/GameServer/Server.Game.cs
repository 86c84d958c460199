// Stand-in for the game's server: the tables of this server, seating, and a plain turn flow on the project's own
// GameLogic classes (Game, Player, Card, CardDealer, CardTransfer), told to the clients at each seat.
using System;
using System.Collections.Generic;
using System.Linq;
using GameLogic;
using LocalModels.Bean;
using LocalModels.Model;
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
            StartTable(match.Config, match.Accounts, match.InviteId, 1);
        }

        // A competition's first round takes its sign-up costs.
        void StartTable(GameConfig_GameConfig config, List<Account> accounts, int inviteId, int round)
        {
            int index = 0;
            while (m_gameTables.Exists(t => t.Index == index))
            {
                index++;
            }
            GameTable table = new GameTable(this, index, config, inviteId) { Round = round };
            m_gameTables.Add(table);
            for (int seat = 0; seat < accounts.Count; seat++)
            {
                Account account = accounts[seat];
                if (IsCompetition(config) && round == 1)
                {
                    account.Attributes[PlayerAttributeKey.Gold] -= config.CompetitionSignUpCostGold;
                    account.Attributes[PlayerAttributeKey.Diamond] -= config.CompetitionSignUpCostDiamond;
                }
                table.Accounts[seat] = account;
                account.Position = AccountPositionUtil.BuildPosition(m_settings.ServerId, index, seat);
                Session session = Online(account);
                if (session != null)
                {
                    session.sendMessage(new GCCurPosition { userName = account.UserName, isReloginToGame = false, targetPosition = AccountPositionUtil.CopyTo(account.Position), needChangeRoom = false, targetIp = "", targetPort = 0 });
                }
            }
            LogUtilServer.All.Info("Table " + index + " for " + config.Id + " round " + round + ": " + string.Join(", ", accounts.Select(a => a.UserName)));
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
                table.SendAll(new GCGameServerReady { gameType = GameType.Pvp }); // the game server's type: every table here is a Pvp table
            }
            table.Resync(request.seatIndex);
        }

        // Hands the request to the table of the account's seat, if it sits at one.
        void AtTable(Session session, Action<GameTable, int> action)
        {
            GameTable table = TableOf(session.Account);
            if (table != null)
            {
                action(table, session.Account.Position.seatIndex);
            }
        }

        void On(Session session, CGGameClientReady request)
        {
            AtTable(session, (table, seat) => table.ClientReady(seat));
        }

        void On(Session session, CGDecideSelectCardsAndAction request)
        {
            if (request.cardTransferIds.Count > 0)
            {
                AtTable(session, (table, seat) => table.Decide(seat, request.actionType, request.cardTransferIds[0]));
            }
        }

        void On(Session session, CGEndTurn request)
        {
            AtTable(session, (table, seat) => table.EndTurnBy(seat));
        }

        void On(Session session, CGTimeOut request)
        {
            AtTable(session, (table, seat) =>
            {
                if (request.seatIndex == seat && request.playCounter == table.PlayCounter)
                {
                    table.Trust(seat, true);
                }
            });
        }

        void On(Session session, CGTrustAi request)
        {
            AtTable(session, (table, seat) => table.Trust(seat, request.trust));
        }

        void On(Session session, CGSelectCamp request)
        {
            AtTable(session, (table, seat) => table.SelectCamp(seat, request.campSelected));
        }

        void On(Session session, CGDecideSelectOpponentCapture request)
        {
            AtTable(session, (table, seat) => table.TakeCapture(seat, request.seatIndex, request.cardTransferId));
        }

        void On(Session session, CGPromptBoxConfirm request)
        {
            AtTable(session, (table, seat) => table.Game.PlayerList[seat].LastGCPromptBox = null);
        }

        // A quick chat phrase shows at the player's head at every seat of the table.
        void On(Session session, CGQuickChat request)
        {
            AtTable(session, (table, seat) => table.SendAll(new GCShowQuickChatMsg { seatIndex = seat, selectIndex = request.selectIndex }));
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
            foreach (Tuple<DateTime, GameTable> next in m_nextRounds.Where(n => n.Item1 <= DateTime.Now).ToList())
            {
                m_nextRounds.Remove(next);
                StartTable(next.Item2.Config, next.Item2.Humans().Select(seat => next.Item2.Accounts[seat]).ToList(), next.Item2.Game.InviteId, next.Item2.Round + 1);
            }
        }

        // A drawn competition round is played again after this many seconds, up to this many rounds.
        const double NextRoundWait = 5;
        const int CompetitionRounds = 2;

        partial class Account
        {
            // The happy games' awards of the day (GOLD_VOCHER_PER_DAY_LIMIT).
            public DateTime HappyAwardDay;
            public long HappyAwardToday;
        }

        // The end of a game for each human: the winner takes the other seats' stakes (the row's entry gold) less
        // the tax, a first completion of the row pays its FirstCompleteReward, a win its WinStreakRewards, a happy
        // game's win GOLD_VOCHER_REWARD_PERWIN up to GOLD_VOCHER_PER_DAY_LIMIT a day; then the report (GCGameEnd),
        // a competition's result, and the account's new state.
        void GameEnded(GameTable table, int winner)
        {
            m_gameTables.Remove(table);
            GameConfig_GameConfig config = table.Config;
            GameType gameType = (GameType)config.GameType;
            int[] streakRewards = config.WinStreakRewards ?? new int[0];
            bool nextRound = IsCompetition(config) && winner < 0 && table.Round < CompetitionRounds;
            // Competitors rank by the win, then by captures.
            List<int> ranking = Enumerable.Range(0, GameConstant.PLAYER_COUNT).OrderBy(s => s == winner ? 0 : 1).ThenByDescending(s => table.Game.PlayerList[s].CardsCapture.Count).ToList();
            foreach (int seat in table.Humans())
            {
                Account account = table.Accounts[seat];
                long gold = 0, score = 0;
                int streakReward = 0;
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
                        streakReward = streakRewards[Math.Min(streak, streakRewards.Length) - 1];
                        gold += streakReward;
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
                long happyAward = 0;
                if (gameType == GameType.Goldmode_Happy && seat == winner)
                {
                    if (account.HappyAwardDay != DateTime.Today)
                    {
                        account.HappyAwardDay = DateTime.Today;
                        account.HappyAwardToday = 0;
                    }
                    happyAward = Math.Min(GameConstant.GOLD_VOCHER_REWARD_PERWIN, GameConstant.GOLD_VOCHER_PER_DAY_LIMIT - account.HappyAwardToday);
                    account.HappyAwardToday += happyAward;
                    gold += happyAward;
                }
                int rank = ranking.IndexOf(seat) + 1;
                long prize = 0;
                if (IsCompetition(config) && !nextRound)
                {
                    Competition_DistributionBonusOfFixed bonus = Table<Competition_DistributionBonusOfFixedModel>(Competition_DistributionBonusOfFixed.data_file).GetAllElements().Find(b => b.CompetitionNeedPlayerCount == config.CompetitionNeedPlayerCount);
                    prize = bonus == null ? 0 : (long)(config.CompetitionSignUpCostGold * config.CompetitionNeedPlayerCount * bonus.AwardRates[rank - 1]);
                    gold += prize;
                }
                account.Attributes[PlayerAttributeKey.Gold] += gold;
                account.Attributes[PlayerAttributeKey.Score] += score;
                account.Attributes[PlayerAttributeKey.Experience] += 10;
                account.Attributes[winner < 0 ? PlayerAttributeKey.DRAWCOUNT : seat == winner ? PlayerAttributeKey.WINCOUNT : PlayerAttributeKey.FAILCOUNT] += 1;
                account.Position = AccountPositionUtil.BuildPosition(m_settings.ServerId, -1, -1);

                GCGameEnd end = new GCGameEnd { winnerSeatIndex = winner, showReport = true, gameTypeWinStreakCount = account.WinStreakCount[gameType],
                    gameTypeWinStreakRewardGold = streakReward, gameType = gameType, gameConfigId = config.Id, abortGame = false, abortGameReason = "", hintMessage = "" };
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
                GuideEnded(config, account, completed, end);
                end.boundsSum.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.Gold, value = gold });
                end.boundsSum.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.Diamond, value = 0 });
                end.totalMaybe.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.Gold, value = account.Attributes[PlayerAttributeKey.Gold] });
                end.totalMaybe.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.Score, value = account.Attributes[PlayerAttributeKey.Score] });
                if (gameType == GameType.Goldmode_Happy)
                {
                    end.bounds.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.ACCOUNT_ADD, value = happyAward });
                }
                Session session = Online(account);
                if (session != null)
                {
                    session.sendMessage(end);
                    if (IsCompetition(config))
                    {
                        GCCompetitionResult result = new GCCompetitionResult { userName = account.UserName, gameConfigId = config.Id, ranking = rank, isWeedOut = !nextRound && rank > 1,
                            matchScore = table.Game.PlayerList[seat].CardsCapture.Count, currentNumberOfGame = table.Round, hasNextRound = nextRound, playerCountNeedForNextRound = nextRound ? table.Humans().Count : 0 };
                        result.bonusPlayerAttributeKeyValues.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.Gold, value = prize });
                        result.bonusPlayerAttributeKeyValues.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.CurScore, value = result.matchScore });
                        session.sendMessage(result);
                    }
                    SendAccountInfoAndRoomList(session);
                }
            }
            if (nextRound)
            {
                m_nextRounds.Add(Tuple.Create(DateTime.Now.AddSeconds(NextRoundWait), table));
            }
        }

        // Drawn competition rounds waiting to be played again by the same competitors.
        readonly List<Tuple<DateTime, GameTable>> m_nextRounds = new List<Tuple<DateTime, GameTable>>();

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
            public int Round;
            DateTime m_turnEnd;
            DateTime m_aiMoveAt = DateTime.MaxValue;
            bool m_aiAttacked;

            // A choice the current seat owes before it plays on: which capture to give up once it holds one
            // too many, the camp of Sow discord, the opponent's capture of Recruit.
            enum Choice { None, DiscardCapture, Camp, OpponentCapture }
            Choice m_choice;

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

            // The deck is the Card table's rows in turn up to CARD_TOTAL_COUNT cards, shuffled unless the row or the
            // server says DebugDealer; each seat gets MAX_CARD_COUNT_IN_HAND.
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
                    card.CanActionTypes = (int)(ActionType.Selected | ActionType.Attack | ActionType.Discard) | (card.HasStrategy() ? (int)ActionType.Strategy : 0);
                    deck.Add(card);
                }
                if (Config.DebugDealer || m_server.m_settings.DebugDealer)
                {
                    Game.CardDealer.CardList.AddRange(deck);
                }
                else
                {
                    Game.CardDealer.AddByRandomOrder(deck, false);
                }
                GuideStart();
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
                m_aiAttacked = false;
                Countdown();
                Allow();
            }

            // The current seat's countdown: a human's turn time (none for an AI player).
            void Countdown()
            {
                int seat = Game.CurPlayerIndex;
                PlayCounter++;
                double turnTime = IsAi(seat) ? 0 : m_server.m_settings.TurnTime;
                m_turnEnd = DateTime.Now.AddSeconds(turnTime);
                SendAll(new GCSyncCountdownTime { seatIndex = seat, timeSetting = m_server.m_settings.TurnTime, remainTime = turnTime, isRunning = turnTime > 0, playCounter = PlayCounter });
            }

            // The Strategy table's rows.
            const int Ambush = 1, Recruit = 3, SowDiscord = 9;

            bool MustDiscard
            {
                get { return Current.CardsInHand.Count > GameConstant.MAX_CARD_COUNT_IN_HAND; }
            }

            // Tells the seat what it may do now (the AI player is just given its next move's time): a choice it
            // owes, else the discard or its actions.
            void Allow()
            {
                int seat = Game.CurPlayerIndex;
                if (IsAi(seat))
                {
                    m_aiMoveAt = DateTime.Now.AddSeconds(m_server.m_settings.AiDelay);
                    return;
                }
                if (m_choice == Choice.Camp)
                {
                    Current.LastGCShowSelectCampPanel = new GCShowSelectCampPanel { StrategyId = SowDiscord };
                    Send(seat, Current.LastGCShowSelectCampPanel);
                    return;
                }
                if (m_choice == Choice.OpponentCapture)
                {
                    Current.LastGCAllowSelectOpponentCaptures = new GCAllowSelectOpponentCaptures { isAllow = true };
                    Send(seat, Current.LastGCAllowSelectOpponentCaptures);
                    return;
                }
                if (m_choice == Choice.DiscardCapture)
                {
                    Send(seat, new GCShowDiscardCaptureView());
                }
                GCAllowActionsForSelectCards allow = new GCAllowActionsForSelectCards
                {
                    cardPositionType = m_choice == Choice.DiscardCapture ? CardPositionType.Capture : CardPositionType.InHand,
                    actionTypes = (int)(m_choice == Choice.DiscardCapture ? ActionType.Selected : MustDiscard ? ActionType.Discard : ActionType.Attack | ActionType.Strategy),
                    campTypes = -1,
                    classTypes = -1,
                    ATK_min = 0,
                    ATK_max = int.MaxValue,
                    strategyTypeEnable = false,
                };
                Current.LastGCAllowActionsForSelectCards = allow;
                Send(seat, allow);
                Send(seat, new GCShowButton { type = ButtonType.BtnEndTurn, show = !MustDiscard && m_choice == Choice.None });
                Trigger(TriggerType.TriggerTypeSelectOneCard);
            }

            public void Decide(int seat, ActionType action, int cardTransferId)
            {
                Player player = Game.PlayerList[seat];
                if (Game.Status == Game.GameStatus.Play && seat == Game.CurPlayerIndex && m_choice == Choice.DiscardCapture && action == ActionType.Selected)
                {
                    Card capture = player.CardsCapture.Find(c => c.TransferId == cardTransferId);
                    if (capture != null)
                    {
                        m_choice = Choice.None;
                        Move(seat, CardPositionType.Capture, CardPositionType.Rubbish, new List<Card> { capture });
                        Continue();
                    }
                    return;
                }
                Card card = player.CardsInHand.Find(c => c.TransferId == cardTransferId);
                if (Game.Status != Game.GameStatus.Play || seat != Game.CurPlayerIndex || card == null || card.Done || m_choice != Choice.None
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
                Continue();
            }

            // After an action or a choice: the game ends with a winner, else the seat goes on.
            void Continue()
            {
                SendAll(new GCActionDecided());
                int winner = m_choice == Choice.None ? Game.PlayerList.FindIndex(Wins) : -1;
                if (winner >= 0)
                {
                    End(winner);
                }
                else
                {
                    Allow();
                }
            }

            // Sow discord's camp: the next seat's weakest card of it comes into the hand.
            public void SelectCamp(int seat, CampType camp)
            {
                if (Game.Status != Game.GameStatus.Play || seat != Game.CurPlayerIndex || m_choice != Choice.Camp)
                {
                    return;
                }
                m_choice = Choice.None;
                Game.PlayerList[seat].LastGCShowSelectCampPanel = null;
                int target = Target(seat);
                Card taken = target < 0 ? null : Game.PlayerList[target].CardsInHand.Where(c => c.Template.Camp == (int)camp).OrderBy(c => c.Template.ATK).FirstOrDefault();
                if (taken != null)
                {
                    Take(seat, target, CardPositionType.InHand, taken);
                }
                Continue();
            }

            // Recruit's choice: the opponent's capture comes into the hand.
            public void TakeCapture(int seat, int owner, int cardTransferId)
            {
                Card capture = Game.PlayerList[owner].CardsCapture.Find(c => c.TransferId == cardTransferId);
                if (Game.Status != Game.GameStatus.Play || seat != Game.CurPlayerIndex || m_choice != Choice.OpponentCapture || owner == seat || capture == null)
                {
                    return;
                }
                m_choice = Choice.None;
                Game.PlayerList[seat].LastGCAllowSelectOpponentCaptures = null;
                Send(seat, new GCAllowSelectOpponentCaptures { isAllow = false });
                Take(seat, owner, CardPositionType.Capture, capture);
                Continue();
            }

            // Another seat's card into this seat's hand: by the rubbish pile, as a move names one seat's piles.
            void Take(int seat, int owner, CardPositionType from, Card card)
            {
                Move(owner, from, CardPositionType.Rubbish, new List<Card> { card });
                Move(seat, CardPositionType.Rubbish, CardPositionType.InHand, new List<Card> { card });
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
            // other card (with one capture too many, the current human chooses one to give up, others give up their
            // weakest); equal attacks take both back. A human whose card is captured is told in a prompt box.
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
                    Move(winnerSeat, loserField, CardPositionType.Capture, new List<Card> { captured });
                    List<Card> captures = Game.PlayerList[winnerSeat].CardsCapture;
                    if (captures.Count > GameConstant.MAX_CARD_COUNT_IN_CAPTURE && winnerSeat == seat && !IsAi(seat))
                    {
                        m_choice = Choice.DiscardCapture;
                    }
                    else if (captures.Count > GameConstant.MAX_CARD_COUNT_IN_CAPTURE)
                    {
                        Move(winnerSeat, CardPositionType.Capture, CardPositionType.Rubbish, new List<Card> { captures.OrderBy(c => c.Template.ATK).First() });
                    }
                    int loserSeat = winnerSeat == seat ? target : seat;
                    if (Accounts[loserSeat] != null && !IsAi(loserSeat))
                    {
                        Game.PlayerList[loserSeat].LastGCPromptBox = new GCPromptBox { message = GameLocalString.getStringTF("YourCardCaptured", captured.Template.Name, Game.PlayerList[winnerSeat].NickName) };
                        Send(loserSeat, Game.PlayerList[loserSeat].LastGCPromptBox);
                    }
                }
                Game.SetTargetPlayer(-1);
            }

            // The card's strategy, with its effect and start sound, then the card to the rubbish pile: Ambush gives
            // energy, Sow discord asks for a camp (SelectCamp), Recruit for an opponent's capture (TakeCapture) or,
            // with none, draws two cards.
            void Strategy(int seat, Card card)
            {
                Player player = Game.PlayerList[seat];
                Strategy_Strategy strategy = card.StrategyTemplate;
                Attribute(seat, PlayerAttributeKey.Energy, player.Energy - strategy.StrategyCost, true);
                SendAll(new GCPlayCardEffect { seatIndex = seat, cardTransferId = card.TransferId, effectname = strategy.EffectNameTextureRes });
                if (!string.IsNullOrEmpty(strategy.StartSound))
                {
                    SendAll(new GCPlaySound { seatIndex = seat, soundPath = strategy.StartSound, block = false });
                }
                Move(seat, CardPositionType.InHand, CardPositionType.Rubbish, new List<Card> { card });
                switch (strategy.Id)
                {
                    case Ambush:
                        Attribute(seat, PlayerAttributeKey.Energy, Math.Min(GameConstant.MAX_PLAY_ENERGY_LIMIT, player.Energy + 2), true);
                        break;
                    case SowDiscord:
                        m_choice = Choice.Camp;
                        break;
                    case Recruit:
                        if (Game.GetOpponentCapturesCount(player) > 0)
                        {
                            m_choice = Choice.OpponentCapture;
                        }
                        else
                        {
                            Move(seat, CardPositionType.Dealer, CardPositionType.InHand, Draw(2));
                        }
                        break;
                }
            }

            // The winning combination as the report shows it: the captures full, and in hand (by
            // GameLogicUtil.CalculateWinCardCompose) a Finance-class lead of
            // the main camp or Han and three more cards of them of another template (see the README).
            static bool Wins(Player player)
            {
                if (player.CardsCapture.Count < GameConstant.MAX_CARD_COUNT_IN_CAPTURE)
                {
                    return false;
                }
                List<Card> kings = new List<Card>(), others = new List<Card>();
                GameLogicUtil.CalculateWinCardCompose(player.CardsCapture, player.CardsInHand, kings, others);
                return kings.Count > 0 && others.Count >= 3;
            }

            public void EndTurnBy(int seat)
            {
                if (Game.Status == Game.GameStatus.Play && seat == Game.CurPlayerIndex && !MustDiscard && m_choice == Choice.None)
                {
                    EndTurn();
                }
            }

            void EndTurn()
            {
                int seat = Game.CurPlayerIndex;
                Trigger(TriggerType.TriggerTypeTurnEnd);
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
                    // A player who takes the seat back in its own turn gets the turn's time again.
                    if (!trust)
                    {
                        Countdown();
                    }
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
                switch (m_choice)
                {
                    case Choice.DiscardCapture:
                        Decide(seat, ActionType.Selected, player.CardsCapture.OrderBy(c => c.Template.ATK).First().TransferId);
                        return;
                    case Choice.Camp:
                        SelectCamp(seat, (CampType)RandomUtil.Random((int)CampType.Wei, (int)CampType.Wu));
                        return;
                    case Choice.OpponentCapture:
                        Player owner = Game.PlayerList.First(p => p != player && p.CardsCapture.Count > 0);
                        TakeCapture(seat, owner.SeatIndex, owner.CardsCapture[0].TransferId);
                        return;
                }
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
