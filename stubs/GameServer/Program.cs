// Stand-in for the game's server: the console start; settings from the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        // Usage: GameServer [--port 8000] [--version 1.0.1.20170422] [--closed] [--server-id 1001]
        //                   [--gold 1000] [--diamond 0] [--turn-time 50] [--ai-delay 1] [--debug-dealer] [--discuss-url <url>] [--console]
        //                   [--resources <002_NetMessageCommon/Resources>] [--log <folder>] [--cdkey KEY=itemId:count[,itemId:count...]]...
        //                   [--room-server <serverId>:<port>]...
        // --room-server: another stand-in in this process on that port with that server id (the other settings alike),
        // sharing the accounts, so that a login at one of them is sent to the server of its seat (a room change).
        // --console: lines of standard input are GM commands run as the server's operator (Server.NotifyUsage);
        // off by default, since a program reading its terminal is stopped when started in the background.
        public static int Main(string[] args)
        {
            ServerSettings settings = new ServerSettings();
            bool console = false;
            List<string> cdKeys = new List<string>();
            List<string> roomServers = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--port": settings.Port = int.Parse(value); i++; break;
                    case "--version": settings.Version = value; i++; break;
                    case "--closed": settings.Open = false; break;
                    case "--server-id": settings.ServerId = int.Parse(value); i++; break;
                    case "--gold": settings.InitialGold = long.Parse(value); i++; break;
                    case "--turn-time": settings.TurnTime = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture); i++; break;
                    case "--ai-delay": settings.AiDelay = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture); i++; break;
                    case "--debug-dealer": settings.DebugDealer = true; break;
                    case "--discuss-url": settings.DiscussUrl = value; i++; break;
                    case "--console": console = true; break;
                    case "--diamond": settings.InitialDiamond = long.Parse(value); i++; break;
                    case "--resources": settings.ResourcesRoot = value; i++; break;
                    case "--log": LogUtilServer.Init(value); i++; break;
                    case "--cdkey": cdKeys.Add(value); i++; break;
                    case "--room-server": roomServers.Add(value); i++; break;
                    default: Console.Error.WriteLine("Unknown option " + args[i]); return 2;
                }
            }
            settings.ResourcesRoot = settings.ResourcesRoot ?? FindResourcesRoot();
            // The game's own classes read the tables through the engine's Resources.
            UnityEngine.Application.SetHostPaths(settings.ResourcesRoot, Path.Combine(Path.GetTempPath(), "GameServer"));

            Server server = new Server(settings);
            cdKeys.ForEach(server.AddCdKey);
            if (!server.Start())
            {
                Console.Error.WriteLine("GameServer could not listen on 127.0.0.1:" + settings.Port);
                return 1;
            }
            Console.WriteLine("GameServer on 127.0.0.1:{0} id {1} version {2} {3}. Ctrl+C stops.", settings.Port, settings.ServerId, settings.Version, settings.Open ? "open" : "closed");
            List<Server> rooms = new List<Server>();
            foreach (string roomServer in roomServers)
            {
                string[] idPort = roomServer.Split(':');
                Server room = server.AddRoomServer(int.Parse(idPort[0]), int.Parse(idPort[1]));
                if (!room.Start())
                {
                    Console.Error.WriteLine("GameServer could not listen on 127.0.0.1:" + idPort[1]);
                    rooms.ForEach(r => r.Stop());
                    server.Stop();
                    return 1;
                }
                rooms.Add(room);
                Console.WriteLine("Room server on 127.0.0.1:{0} id {1}, sharing the accounts.", idPort[1], idPort[0]);
            }
            if (console)
            {
                Thread reader = new Thread(() => { string line; while ((line = Console.ReadLine()) != null) server.Command(line); });
                reader.IsBackground = true;
                reader.Start();
            }
            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.Wait();
            rooms.ForEach(room => room.Stop());
            server.Stop();
            return 0;
        }

        // 002_NetMessageCommon/Resources in the repo, found upwards from the current directory or the executable.
        static string FindResourcesRoot()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, "002_NetMessageCommon", "Resources");
                    if (Directory.Exists(path)) return path;
                }
            }
            return "Resources";
        }
    }
}
