// Stand-in for the game's server: the debug GUI's GM commands whose answer the client reads or shows (attribute
// changes, the global game info, kick user, end game); queryServiceInfo and globalSystemNotification are in OnGm.
using System;
using System.Linq;
using GameLogic;
using NetMessageCommon;
using ServerCommon;

namespace GameServer
{
    public partial class Server
    {
        // The GM command of a logged-in account (params split by ';', as the GM panel's quick fills write them);
        // false for a command the stand-in doesn't know.
        bool Gm(Session session, CGGM request)
        {
            string[] p = (request.gmParams ?? "").Split(';');
            switch (request.gmCommand)
            {
                case "changePlayerAttribute":
                    // <key>;<value>: the sender's own attribute
                    ChangeAttribute(session.Account, p[0], p.Length > 1 ? p[1] : "");
                    return true;
                case "globalChangePlayerAttribute":
                    // <userName>;<key>;<value>
                    Account other;
                    if (m_accounts.TryGetValue(p[0], out other) && p.Length > 2)
                    {
                        ChangeAttribute(other, p[1], p[2]);
                    }
                    return true;
                case "queryGlobalGameInfo":
                    session.sendMessage(GlobalGameInfo(session.Account));
                    return true;
                case "globalKickuser":
                    // <userName>: that account's connection is closed
                    Account kicked;
                    Session kickedSession = m_accounts.TryGetValue(p[0], out kicked) ? Online(kicked) : null;
                    if (kickedSession != null)
                    {
                        kickedSession.SocketInfo.WantToClose();
                    }
                    return true;
                case "endGame":
                    // <win>;<seatIndex>: the sender's game ends at once, won by that seat, or drawn when <win> is false
                    GameTable table = TableOf(session.Account);
                    bool win;
                    int seat;
                    if (table != null && bool.TryParse(p[0], out win) && int.TryParse(p.Length > 1 ? p[1] : "", out seat) && seat >= 0 && seat < table.Accounts.Length)
                    {
                        table.EndByGm(win ? seat : -1);
                    }
                    return true;
            }
            return false;
        }

        // Sets the attribute to the value and sends the account its new state while it is online.
        void ChangeAttribute(Account account, string keyName, string valueText)
        {
            PlayerAttributeKey key;
            long value;
            if (!Enum.TryParse(keyName, out key) || !long.TryParse(valueText, out value))
            {
                LogUtilServer.All.Info("GM attribute change needs <key>;<value>: " + keyName + ";" + valueText);
                return;
            }
            account.Attributes[key] = value;
            Session session = Online(account);
            if (session != null)
            {
                SendAccountInfo(session);
            }
        }

        // Accounts offline, online and not at a table, and the humans at the tables of each GameConfig row.
        GCQueryGlobalGameInfo GlobalGameInfo(Account asking)
        {
            GCQueryGlobalGameInfo info = new GCQueryGlobalGameInfo { userName = asking.UserName };
            int online = m_accounts.Values.Count(a => Online(a) != null);
            int playing = m_accounts.Values.Count(a => Online(a) != null && TableOf(a) != null);
            info.offLienPlayerCount = m_accounts.Count - online;
            info.idlePlayerCount = online - playing;
            foreach (IGrouping<int, GameTable> tables in m_gameTables.GroupBy(t => t.Config.Id))
            {
                info.gameConfigIds.Add(tables.Key);
                info.playerCountOfGameRooms.Add(tables.Sum(t => t.Humans().Count));
            }
            return info;
        }

        partial class GameTable
        {
            // The GM command endGame: the game in play ends now (winner -1: a draw), with the results as usual; a
            // winner must hold the winning combination, which the report shows.
            internal void EndByGm(int winner)
            {
                if (Game.Status == Game.GameStatus.Play && (winner < 0 || Wins(Game.PlayerList[winner])))
                {
                    End(winner);
                }
            }
        }
    }
}
