// Stand-in for the game's server: the Hall's matching (rooms by GameConfig row, invite ids, competition sign-up).
using System;
using System.Collections.Generic;
using System.Linq;
using LocalModels.Bean;
using LocalModels.Model;
using NetMessageCommon;

namespace GameServer
{
    public partial class Server
    {
        // Shown by the client as is (GCMatchGameInfo.failReason).
        public const string TextEntryCondition = "You need {0} gold and {1} diamond to enter this room.";
        public const string TextInviteIdUnknown = "No game holds this invite id.";
        public const string TextInviteId = "Your invite id is {0}: share it, it is valid for {1} seconds.";

        // A game being matched: the accounts waiting for it; one with an invite id is entered by that id alone.
        class Match
        {
            public GameConfig_GameConfig Config;
            public List<Account> Accounts = new List<Account>();
            public int InviteId = -1;
            public DateTime InviteExpires;
        }

        readonly List<Match> m_matches = new List<Match>();
        readonly Random m_random = new Random();

        GameConfig_GameConfig GameConfig(int gameConfigId)
        {
            return Table<GameConfig_GameConfigModel>(GameConfig_GameConfig.data_file).GetElementById(gameConfigId);
        }

        static bool IsCompetition(GameConfig_GameConfig config)
        {
            return config.CompetitionType > (int)CompetitionType.Normal;
        }

        // Humans a game of this row waits for: a competition's players, else the game type's, at least the one asking.
        static int NeedHumans(GameConfig_GameConfig config)
        {
            if (IsCompetition(config))
            {
                return config.CompetitionNeedPlayerCount;
            }
            return Math.Max(1, GameLogic.Game.GetNeedPlayerCountForGame((GameType)config.GameType));
        }

        int WaitingCount(int gameConfigId)
        {
            return m_matches.Where(m => m.Config.Id == gameConfigId).Sum(m => m.Accounts.Count);
        }

        void On(Session session, CGMatchGame request)
        {
            Account account = session.Account;
            if (TableOf(account) != null)
            {
                Refuse(session, request, "the account plays at table " + account.Position.tableIndex);
                return;
            }
            GCMatchGameInfo reply = new GCMatchGameInfo { userName = account.UserName, gameConfigId = request.gameConfigId, failReason = "", inviteId = request.inviteId };
            Match match;
            if (request.inviteId > 0)
            {
                match = m_matches.Find(m => m.InviteId == request.inviteId && m.InviteExpires > DateTime.Now);
                if (match == null)
                {
                    reply.failReason = TextInviteIdUnknown;
                    session.sendMessage(reply);
                    return;
                }
            }
            else
            {
                GameConfig_GameConfig config = GameConfig(request.gameConfigId);
                if (config == null)
                {
                    return;
                }
                match = m_matches.Find(m => m.Config == config && m.InviteId < 0) ?? new Match { Config = config };
            }
            GameConfig_GameConfig gameConfig = match.Config;
            long gold = IsCompetition(gameConfig) ? gameConfig.CompetitionSignUpCostGold : gameConfig.EntryConditionGold;
            long diamond = IsCompetition(gameConfig) ? gameConfig.CompetitionSignUpCostDiamond : gameConfig.EntryConditionDiamond;
            if (account.Attributes[PlayerAttributeKey.Gold] < gold || account.Attributes[PlayerAttributeKey.Diamond] < diamond)
            {
                reply.failReason = string.Format(TextEntryCondition, gold, diamond);
                session.sendMessage(reply);
                return;
            }
            LeaveMatches(account);
            if (!m_matches.Contains(match))
            {
                m_matches.Add(match);
            }
            match.Accounts.Add(account);
            reply.gameConfigId = gameConfig.Id;
            reply.matched = true;
            session.sendMessage(reply);
            MatchChanged(match);
        }

        void On(Session session, CGCancelMatchGame request)
        {
            Match match = m_matches.Find(m => m.Accounts.Contains(session.Account));
            session.sendMessage(new GCCancelMatchGame { userName = session.Account.UserName, gameConfigId = request.gameConfigId, cancelled = match != null, failReason = "" });
            LeaveMatches(session.Account);
            On(session, new CGQueryMatchGameProgressing { userName = session.Account.UserName, gameConfigId = request.gameConfigId });
        }

        void On(Session session, CGQueryMatchGameProgressing request)
        {
            session.sendMessage(new GCMatchGameProgressing { userName = session.Account.UserName, gameConfigId = request.gameConfigId, signedUpPlayerCount = WaitingCount(request.gameConfigId) });
        }

        // The payer gets a private game of that row with a fresh invite id, for the row's price and time.
        void On(Session session, CGGameMatchInviteIdRequest request)
        {
            Account account = session.Account;
            GameConfig_GameConfig config = GameConfig(request.gameConfigId);
            if (config == null || config.GameMatchInviteIdEnable != 1)
            {
                return;
            }
            GCMatchGameInfo reply = new GCMatchGameInfo { userName = account.UserName, gameConfigId = config.Id, failReason = "", inviteId = -1 };
            if (account.Attributes[PlayerAttributeKey.Gold] < config.GameMatchInvitedIdCostGold + config.EntryConditionGold)
            {
                reply.failReason = string.Format(TextEntryCondition, config.GameMatchInvitedIdCostGold + config.EntryConditionGold, config.EntryConditionDiamond);
                session.sendMessage(reply);
                return;
            }
            account.Attributes[PlayerAttributeKey.Gold] -= config.GameMatchInvitedIdCostGold;
            SendAccountInfo(session);
            int inviteId;
            do
            {
                inviteId = m_random.Next(100000, 1000000);
            }
            while (m_matches.Exists(m => m.InviteId == inviteId));
            LeaveMatches(account);
            Match match = new Match { Config = config, InviteId = inviteId, InviteExpires = DateTime.Now.AddSeconds(config.GameMatchInvitedIdExpiredTime) };
            match.Accounts.Add(account);
            m_matches.Add(match);
            reply.matched = true;
            reply.inviteId = inviteId;
            reply.failReason = string.Format(TextInviteId, inviteId, config.GameMatchInvitedIdExpiredTime);
            session.sendMessage(reply);
            MatchChanged(match);
        }

        void LeaveMatches(Account account)
        {
            foreach (Match match in m_matches.Where(m => m.Accounts.Remove(account)).ToList())
            {
                if (match.Accounts.Count == 0)
                {
                    m_matches.Remove(match);
                }
                MatchChanged(match);
            }
        }

        // A full match goes to its game; the others are told of the waiting count: the competitors by
        // GCMatchGameProgressing, every player online by the room list broadcast (of rooms for several players).
        void MatchChanged(Match match)
        {
            if (match.Accounts.Count >= NeedHumans(match.Config))
            {
                m_matches.Remove(match);
                StartMatchedGame(match);
            }
            if (IsCompetition(match.Config))
            {
                foreach (Account account in match.Accounts)
                {
                    Session session = Online(account);
                    if (session != null)
                    {
                        session.sendMessage(new GCMatchGameProgressing { userName = account.UserName, gameConfigId = match.Config.Id, signedUpPlayerCount = WaitingCount(match.Config.Id) });
                    }
                }
                return;
            }
            if (NeedHumans(match.Config) == 1)
            {
                return;
            }
            GCRoomList broadcast = new GCRoomList { boardcast = true };
            broadcast.gameConfigRunTimeInfos.Add(new GameConfigRunTimeInfo { gameConfigId = match.Config.Id, wantToMatchPlayerCount = WaitingCount(match.Config.Id) });
            foreach (Session session in m_service.NetContextManager.NetContextMap.Values.Cast<Session>().Where(s => s.Account != null))
            {
                session.sendMessage(broadcast);
            }
        }
    }
}
