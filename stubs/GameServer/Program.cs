// Stand-in for the game's server: the console start; settings from the command line.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        // Usage: GameServer [--port 8000] [--version 1.0.1.20170422] [--closed] [--server-id 1001]
        //                   [--gold 1000] [--diamond 0] [--resources <002_NetMessageCommon/Resources>] [--log <folder>]
        public static int Main(string[] args)
        {
            ServerSettings settings = new ServerSettings();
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
                    case "--diamond": settings.InitialDiamond = long.Parse(value); i++; break;
                    case "--resources": settings.ResourcesRoot = value; i++; break;
                    case "--log": LogUtilServer.Init(value); i++; break;
                    default: Console.Error.WriteLine("Unknown option " + args[i]); return 2;
                }
            }
            settings.ResourcesRoot = settings.ResourcesRoot ?? FindResourcesRoot();

            Server server = new Server(settings);
            if (!server.Start())
            {
                Console.Error.WriteLine("GameServer could not listen on 127.0.0.1:" + settings.Port);
                return 1;
            }
            Console.WriteLine("GameServer on 127.0.0.1:{0} id {1} version {2} {3}. Ctrl+C stops.", settings.Port, settings.ServerId, settings.Version, settings.Open ? "open" : "closed");
            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.Wait();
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
