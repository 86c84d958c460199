// Stand-in for the game's server: system notifications (GCSystemNotification), sent by the GM command
// globalSystemNotification or typed on the server's console.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using NetMessageCommon;
using ServerCommon;

namespace GameServer
{
    public partial class Server
    {
        public const string NotifyUsage = "globalSystemNotification <SIMPLE|GlobalSystemNotification|MaintainAnnouncementType>;<title>;<context>[;<userName>]";

        readonly ConcurrentQueue<string> m_commands = new ConcurrentQueue<string>();

        // A console line, "<GM command> <params>" as the debug GUI's GM panel sends them; the logic thread runs it.
        public void Command(string line)
        {
            m_commands.Enqueue(line);
        }

        void RunCommands()
        {
            string line;
            while (m_commands.TryDequeue(out line))
            {
                string[] parts = line.Trim().Split(new[] { ' ' }, 2);
                if (parts[0] == "globalSystemNotification")
                {
                    Console.WriteLine(GlobalSystemNotification(parts.Length > 1 ? parts[1] : ""));
                }
                else if (parts[0] != "")
                {
                    Console.WriteLine("Unknown command " + parts[0] + ". Known: " + NotifyUsage);
                }
            }
        }

        // "<type>;<title>;<context>[;<userName>]": the notification goes to that account while it is online,
        // or with no user name to every logged-in session. Returns what was done.
        string GlobalSystemNotification(string gmParams)
        {
            string[] p = (gmParams ?? "").Split(';');
            SystemNotificationType type;
            if (p.Length < 3 || !Enum.TryParse(p[0], out type) || !Enum.IsDefined(typeof(SystemNotificationType), type))
            {
                return "Usage: " + NotifyUsage;
            }
            string userName = p.Length > 3 ? p[3] : "";
            List<Session> targets = m_service.NetContextManager.NetContextMap.Values.Cast<Session>()
                .Where(s => s.Account != null && s.SocketInfo != null && s.SocketInfo.SocketInfoStatus != SocketInfoStatus.Closed)
                .Where(s => userName == "" || s.Account.UserName == userName).ToList();
            foreach (Session session in targets)
            {
                SystemNotification notification = new SystemNotification { title = p[1], context = p[2], systemNotificationType = type };
                session.sendMessage(new GCSystemNotification { systemNotification = notification });
            }
            return type + " notification sent to " + targets.Count + " session(s).";
        }
    }
}
