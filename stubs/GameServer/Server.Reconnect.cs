// Stand-in for the game's server: a player coming back to its running game (its login keeps the seat, the sit-down
// resyncs the table), room servers in the same process that share the accounts (the room change), and the errors the
// client shows: GCException for a request the account's state doesn't allow, GCSystemErrorInfo for a request whose
// handling failed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameLogic;
using NetMessageCommon;

namespace GameServer
{
    public partial class Server
    {
        // Local string id of the client's exception panel (GCException.messageForUserStringId).
        public const string RequestRefused = "ServerRefusedRequest";

        // The other stand-ins of this process (AddRoomServer); all share the accounts and pump one at a time.
        readonly List<Server> m_roomServers = new List<Server>();
        readonly object m_pumpLock = new object();

        Server(ServerSettings settings, Server first) : this(settings)
        {
            m_accounts = first.m_accounts;
            m_pumpLock = first.m_pumpLock;
        }

        // Another stand-in in this process, on that port with that server id, with this one's other settings and its
        // accounts: an account seated at one of them that logs in at another is sent to its seat's server
        // (GCCurPosition.needChangeRoom). Started by the caller.
        public Server AddRoomServer(int serverId, int port)
        {
            ServerSettings settings = new ServerSettings();
            foreach (FieldInfo field in typeof(ServerSettings).GetFields())
            {
                field.SetValue(settings, field.GetValue(m_settings));
            }
            settings.ServerId = serverId;
            settings.Port = port;
            Server room = new Server(settings, this);
            foreach (Server other in m_roomServers.Concat(new[] { this }).ToList())
            {
                other.m_roomServers.Add(room);
                room.m_roomServers.Add(other);
            }
            return room;
        }

        // The stand-in of that server id in this process, or null.
        Server ServerOf(int serverId)
        {
            return serverId == m_settings.ServerId ? this : m_roomServers.Find(s => s.m_settings.ServerId == serverId);
        }

        int PortOf(int serverId)
        {
            Server server = ServerOf(serverId);
            return server != null ? server.m_settings.Port : m_settings.Port;
        }

        // Where a login puts the account: at its seat while that table plays on (the seat stands up: the table's
        // messages wait for the sit-down that rebuilds the game at the client), else in this server's hall.
        AccountPosition LoginPosition(Account account)
        {
            Server server = account.Position != null ? ServerOf(account.Position.roomServerId) : null;
            GameTable table = server != null ? server.TableOf(account) : null;
            if (table != null)
            {
                table.Seated[account.Position.seatIndex] = false;
                return account.Position;
            }
            return AccountPositionUtil.BuildPosition(m_settings.ServerId, -1, -1);
        }

        // A client reconnecting with its token (isClientReconnect) doesn't ask for its position: at a playing table it is
        // told its seat, as if it had asked, and walks in again.
        void ClientReconnected(Session session, CGTokenLogin request)
        {
            if (request.isClientReconnect && AccountPositionUtil.IsPointToSeat(LoginPosition(session.Account)))
            {
                Handle(session, new CGCurPosition { userName = session.Account.UserName });
            }
        }

        // A request the account's state doesn't allow; the client's exception panel shows it and starts over at Login.
        void Refuse(Session session, object request, string reason)
        {
            session.sendMessage(new GCException { messageForUserStringId = RequestRefused, messageForTech = request.GetType().Name + ": " + reason });
        }

        // A request whose handling failed: the client's system info panel shows the error and can mail it.
        void ReportSystemError(Session session, object request, Exception e)
        {
            e = e.GetBaseException();
            SystemErrorInfo info = new SystemErrorInfo
            {
                info = e.GetType().Name + ": " + e.Message,
                source = e.Source ?? "",
                stack = e.StackTrace ?? "",
                comment = "Handling " + request.GetType().Name + " failed at server " + m_settings.ServerId + ".",
            };
            session.sendMessage(new GCSystemErrorInfo { userName = session.Account != null ? session.Account.UserName : "", systemErrorInfo = info });
        }

        partial class GameTable
        {
            // A human sitting down again at its running game gets the table rebuilt: between GCSyncCachedMessage true
            // and false, the game's start (its type and row) and the whole game as the seat sees it (the deck hidden,
            // the end-turn button and the countdown as they stand).
            public void Resync(int seat)
            {
                if (Game.Status != Game.GameStatus.Play)
                {
                    return;
                }
                Game.IsHideCardTemplateId = true;
                foreach (Player player in Game.PlayerList)
                {
                    bool counting = player.SeatIndex == Game.CurPlayerIndex && !IsAi(player.SeatIndex);
                    double remain = counting ? Math.Max(0, (m_turnEnd - DateTime.Now).TotalSeconds) : 0;
                    player.CountdownTimer.SyncFromServer(new GCSyncCountdownTime { seatIndex = player.SeatIndex, timeSetting = m_server.m_settings.TurnTime, remainTime = remain, isRunning = remain > 0, playCounter = PlayCounter });
                    player.ShowButtonStatus[(int)ButtonType.BtnEndTurn] = player.LastGCAllowActionsForSelectCards != null && !MustDiscard;
                }
                Send(seat, new GCSyncCachedMessage { flag = true });
                Send(seat, new GCGameStart { gameType = (GameType)Config.GameType, gameGuid = Game.Guid.ToString(), gameConfigId = Config.Id });
                Send(seat, Game.GetGCSyncAllGameInfo(seat));
                Send(seat, new GCSyncCachedMessage { flag = false });
            }
        }
    }
}
