using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Loader;
using GameServer;
using Xunit;

/// <summary>
/// A client as the player host runs it (GameLauncher with GameAppLauncher, frames, typed commands), with
/// Game, UnityEngine and UnityPlayer loaded afresh for each client, since the app and the engine keep static state.
/// </summary>
public sealed class TestClient
{
    public static readonly string ResourcesRoot = FindResourcesRoot();

    readonly Assembly m_engine;
    readonly Type m_playerType;
    readonly object m_player;

    /// <summary>This client's Game assembly.</summary>
    public Assembly Game { get; private set; }

    /// <summary>
    /// Settings edits: port, the stand-in server's port (0 keeps the shipped one); gameConfigFile, the file of the
    /// extend data path that GameConfigUrl names; debugGui, gamesetting OpenDebugGUI; heartBeatInterval, this
    /// client's SocketConstant.HeartBeatIntervalTime in seconds (0 keeps the default).
    /// </summary>
    public TestClient(string dataRoot, int port = 0, string gameConfigFile = null, bool debugGui = false, double heartBeatInterval = 0)
    {
        Context context = new Context();
        m_engine = context.LoadFromAssemblyName(new AssemblyName("UnityEngine"));
        Game = context.LoadFromAssemblyName(new AssemblyName("Game"));
        m_playerType = context.LoadFromAssemblyName(new AssemblyName("UnityPlayer")).GetType("UnityPlayer.Player");
        if (heartBeatInterval > 0)
        {
            Game.GetType("ServerCommon.SocketConstant").GetField("HeartBeatIntervalTime").SetValue(null, heartBeatInterval);
        }
        m_player = Activator.CreateInstance(m_playerType, dataRoot);

        // The host installed the settings into the extend data path; nothing reads them before the first frame.
        string extendDataPath = (string)m_engine.GetType("UnityEngine.Application").GetProperty("persistentDataPath").GetValue(null);
        foreach (string file in Directory.GetFiles(extendDataPath, "*.xml"))
        {
            string text = File.ReadAllText(file);
            if (port != 0) text = text.Replace("port=\"8000\"", "port=\"" + port + "\"").Replace("<GameServerPort>8000<", "<GameServerPort>" + port + "<");
            if (gameConfigFile != null) text = text.Replace("/gameconfig.xml</GameConfigUrl>", "/" + gameConfigFile + "</GameConfigUrl>");
            if (debugGui) text = text.Replace("<OpenDebugGUI>false<", "<OpenDebugGUI>true<");
            File.WriteAllText(file, text);
        }
    }

    sealed class Context : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            if (name.Name == "Game" || name.Name == "UnityEngine" || name.Name == "UnityPlayer")
            {
                return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
            }
            return null;
        }
    }

    static string FindResourcesRoot()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "002_NetMessageCommon", "Resources")))
        {
            dir = dir.Parent;
        }
        return Path.Combine(dir.FullName, "002_NetMessageCommon", "Resources");
    }

    /// <summary>The shipped LocalString row's text.</summary>
    public static string LocalString(string id)
    {
        foreach (string line in File.ReadAllLines(Path.Combine(ResourcesRoot, "Tables", "LocalString_ChineseSimple.txt")))
        {
            string[] fields = line.Split('\t');
            if (fields[0] == id)
            {
                return fields[1];
            }
        }
        throw new KeyNotFoundException(id);
    }

    /// <summary>The host's answer to a typed command ("" when it was taken without output).</summary>
    public string Run(string command)
    {
        StringWriter output = new StringWriter();
        m_playerType.GetMethod("Execute").Invoke(m_player, new object[] { command, output });
        return output.ToString();
    }

    /// <summary>A player's command; asserts it was taken (the host answers nothing).</summary>
    public void Do(string command)
    {
        string output = Run(command);
        Assert.True(output == "", command + ": " + output);
    }

    /// <summary>Whether each line begins some line of the screen (leading spaces aside).</summary>
    public static bool HasLines(string screen, params string[] lines)
    {
        List<string> screenLines = new List<string>();
        foreach (string line in screen.Split('\n'))
        {
            screenLines.Add(line.TrimStart().TrimEnd('\r'));
        }
        return Array.TrueForAll(lines, line => screenLines.Exists(s => s.StartsWith(line, StringComparison.Ordinal)));
    }

    public string WaitForScreen(params string[] lines)
    {
        return WaitForScreenRepeating(null, lines);
    }

    /// <summary>
    /// A few frames, then a short sleep for the sockets: the client's own delays and clips run four times as fast
    /// as real time, which keeps the tests short.
    /// </summary>
    public void Step()
    {
        for (int i = 0; i < 4; i++)
        {
            m_playerType.GetMethod("Frame").Invoke(m_player, null);
        }
        System.Threading.Thread.Sleep(30);
    }

    /// <summary>
    /// Runs steps (the command after each, if any) until the screen has every line, for at most 10 seconds;
    /// asserts it came, and returns that screen.
    /// </summary>
    public string WaitForScreenRepeating(string command, params string[] lines)
    {
        Stopwatch clock = Stopwatch.StartNew();
        string screen = Run("screen");
        while (!HasLines(screen, lines) && clock.Elapsed < TimeSpan.FromSeconds(10))
        {
            Step();
            if (command != null) Do(command);
            screen = Run("screen");
        }
        foreach (string line in lines)
        {
            Assert.True(HasLines(screen, line), "missing \"" + line + "\" in\n" + screen);
        }
        return screen;
    }

    /// <summary>Fills in and sends the Register view, from the Login view once Register is enabled.</summary>
    public void Register(string userName, string password, string nickName)
    {
        WaitForScreen("PG_ButtonRigist [button]");
        Do("click PG_ButtonRigist");
        Do("type PG_UserNameInputField " + userName);
        Do("type PG_PasswordInputField " + password);
        Do("type PG_NickNameInputField " + nickName);
        Do("click PG_RegisterButton");
    }

    /// <summary>Logs in through the Login view once Login is enabled.</summary>
    public void Login(string userName, string password)
    {
        WaitForScreen("PG_ButtonLogin [button]");
        Do("type PG_InputFieldUserName " + userName);
        Do("type PG_InputFieldPassword " + password);
        Do("click PG_ButtonLogin");
    }

    /// <summary>A new account goes Loading, GuideLead, then the Hall (GCCurPosition: no seat, no game yet).</summary>
    public void RegisterAndEnterTheHall(string userName, string password = "secret1", string nickName = "小明")
    {
        Register(userName, password, nickName);
        Login(userName, password);
        WaitForScreen("LoadingPanel(Clone)");
        WaitForScreen("GuideLeadPanel(Clone)", "PG_CloseButton [button]");
        Do("click PG_CloseButton");
        WaitForScreen("HallPanel(Clone)", "PG_MainBtn_Free [button]");
    }

    /// <summary>Destroys the launcher, which closes every socket of the client.</summary>
    public void Stop()
    {
        Type gameObject = m_engine.GetType("UnityEngine.GameObject");
        object launcher = gameObject.GetMethod("Find").Invoke(null, new object[] { "GameLauncher" });
        m_engine.GetType("UnityEngine.Object").GetMethod("Destroy", new[] { m_engine.GetType("UnityEngine.Object") }).Invoke(null, new[] { launcher });
        Run("wait 0.1");
    }

    /// <summary>A stand-in game server on a free 127.0.0.1 port, of that version (default: the client's), its settings changed by configure.</summary>
    public static Server StartServer(out int port, string version = null, Action<ServerSettings> configure = null)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // The server's game classes read their tables through this process's engine stand-in.
        UnityEngine.Application.SetHostPaths(ResourcesRoot, Path.GetDirectoryName(UnityEngine.Application.persistentDataPath));
        ServerSettings settings = new ServerSettings { Port = port, ResourcesRoot = ResourcesRoot };
        if (version != null) settings.Version = version;
        if (configure != null) configure(settings);
        Server server = new Server(settings);
        Assert.True(server.Start());
        return server;
    }

    /// <summary>A stand-in server and a client in a temp folder pointed at it; both stop and the folder goes afterwards.</summary>
    public static void WithServer(Action<TestClient, Server, int> test, string serverVersion = null, bool debugGui = false, double heartBeatInterval = 0)
    {
        WithServer(1, (clients, server, port) => test(clients[0], server, port), serverVersion, debugGui, heartBeatInterval);
    }

    /// <summary>A stand-in server and that many clients, each in a temp folder of its own.</summary>
    public static void WithServer(int count, Action<TestClient[], Server, int> test, string serverVersion = null, bool debugGui = false, double heartBeatInterval = 0, Action<ServerSettings> configure = null)
    {
        string root = Path.Combine(Path.GetTempPath(), "TestClient-" + Guid.NewGuid().ToString("N"));
        int port;
        Server server = StartServer(out port, serverVersion, configure);
        List<TestClient> clients = new List<TestClient>();
        try
        {
            for (int i = 0; i < count; i++)
            {
                clients.Add(new TestClient(Path.Combine(root, i.ToString()), port, debugGui: debugGui, heartBeatInterval: heartBeatInterval));
            }
            test(clients.ToArray(), server, port);
        }
        finally
        {
            clients.ForEach(client => client.Stop());
            server.Stop();
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }
    }
}
