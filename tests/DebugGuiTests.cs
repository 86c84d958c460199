using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Loader;
using GameServer;
using Xunit;

/// <summary>
/// A client under the player host with assemblies of its own (the app keeps static state), its settings
/// pointed at a stand-in game server on 127.0.0.1 and the debug overlay switched on (gamesetting OpenDebugGUI).
/// </summary>
internal sealed class DebugGuiClient
{
    readonly Assembly m_engine, m_game;
    readonly Type m_playerType;
    readonly object m_player;

    public DebugGuiClient(string dataRoot, int port)
    {
        Context context = new Context();
        m_engine = context.LoadFromAssemblyName(new AssemblyName("UnityEngine"));
        m_game = context.LoadFromAssemblyName(new AssemblyName("Game"));
        m_playerType = context.LoadFromAssemblyName(new AssemblyName("UnityPlayer")).GetType("UnityPlayer.Player");
        m_player = Activator.CreateInstance(m_playerType, dataRoot);
        string extendDataPath = (string)m_engine.GetType("UnityEngine.Application").GetProperty("persistentDataPath").GetValue(null);
        Directory.CreateDirectory(extendDataPath);
        foreach (string file in Directory.GetFiles(Path.Combine(ResourcesRoot, "Settings")))
        {
            string text = File.ReadAllText(file).Replace("{ExtendDataPath}", extendDataPath).Replace("port=\"8000\"", "port=\"" + port + "\"")
                .Replace("<GameServerPort>8000<", "<GameServerPort>" + port + "<").Replace("<OpenDebugGUI>false<", "<OpenDebugGUI>true<");
            File.WriteAllText(Path.Combine(extendDataPath, Path.GetFileName(file)), text);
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

    public static string ResourcesRoot
    {
        get
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "002_NetMessageCommon", "Resources")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "002_NetMessageCommon", "Resources");
        }
    }

    public static Server StartServer(out int port)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Server server = new Server(new ServerSettings { Port = port, ResourcesRoot = ResourcesRoot });
        Assert.True(server.Start());
        return server;
    }

    /// <summary>A player's command; asserts it was taken (the host answers nothing).</summary>
    public void Do(string command)
    {
        StringWriter output = new StringWriter();
        m_playerType.GetMethod("Execute").Invoke(m_player, new object[] { command, output });
        Assert.True(output.ToString() == "", command + ": " + output);
    }

    public string Screen()
    {
        StringWriter output = new StringWriter();
        m_playerType.GetMethod("Execute").Invoke(m_player, new object[] { "screen", output });
        return output.ToString();
    }

    /// <summary>Runs frames (then the command, if any) until the screen holds the text, for at most 10 seconds.</summary>
    public string WaitFor(string text, string command = null)
    {
        Stopwatch clock = Stopwatch.StartNew();
        string screen = Screen();
        while (!screen.Contains(text) && clock.Elapsed < TimeSpan.FromSeconds(10))
        {
            Do("wait 0.2");
            if (command != null) Do(command);
            screen = Screen();
        }
        Assert.True(screen.Contains(text), "missing \"" + text + "\" in\n" + screen);
        return screen;
    }

    /// <summary>
    /// GmAuthorityUtil grants HiddenGmCommand (the animation, GM, load-test and other panels) to no account
    /// type, so the test grants it to SNS_Formal, the type of the stand-in server's accounts.
    /// </summary>
    public void GrantHiddenGmCommand()
    {
        Type util = m_game.GetType("GmAuthorityUtil");
        object formal = Enum.Parse(m_game.GetType("NetMessageCommon.UserAuthorType"), "SNS_Formal");
        object hidden = Enum.Parse(m_game.GetType("NetMessageCommon.GmAuthorFunctionType"), "HiddenGmCommand");
        util.GetMethod("Verify").Invoke(null, new[] { formal, hidden });
        IDictionary table = (IDictionary)util.GetField("m_gmAuthorityList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        ((IList)table[formal]).Add(hidden);
    }

    /// <summary>Registers through the Register view, logs in through the Login view and opens the overlay.</summary>
    public void RegisterLoginAndShowDebugGui(string userName, string password)
    {
        WaitFor("PG_ButtonRigist [button]");
        Do("click PG_ButtonRigist");
        Do("type PG_UserNameInputField " + userName);
        Do("type PG_PasswordInputField " + password);
        Do("type PG_NickNameInputField 测试");
        Do("click PG_RegisterButton");
        WaitFor("PG_ButtonLogin [button]");
        Do("type PG_InputFieldUserName " + userName);
        Do("type PG_InputFieldPassword " + password);
        Do("click PG_ButtonLogin");
        Do("gui Debug GUI");
        WaitFor("[label] User Name : " + userName);
    }

    /// <summary>Destroys the launcher, which closes every socket of the client.</summary>
    public void Stop()
    {
        Type gameObject = m_engine.GetType("UnityEngine.GameObject");
        object launcher = gameObject.GetMethod("Find").Invoke(null, new object[] { "GameLauncher" });
        m_engine.GetType("UnityEngine.Object").GetMethod("Destroy", new[] { m_engine.GetType("UnityEngine.Object") }).Invoke(null, new[] { launcher });
        Do("wait 0.1");
    }
}

public class DebugGuiTests
{
    /// <summary>A stand-in server and a client pointed at it (given its port); both stop afterwards.</summary>
    internal static void WithClient(Action<DebugGuiClient, int> test)
    {
        string root = Path.Combine(Path.GetTempPath(), "DebugGui-" + Guid.NewGuid().ToString("N"));
        int port;
        Server server = DebugGuiClient.StartServer(out port);
        DebugGuiClient client = null;
        try
        {
            client = new DebugGuiClient(root, port);
            test(client, port);
        }
        finally
        {
            if (client != null) client.Stop();
            server.Stop();
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }
    }

    [Fact]
    public void Overlay_DrawsTheChosenPanel_AndAGmCommandComesBackAsItsResult()
    {
        WithClient((client, port) =>
        {
            client.GrantHiddenGmCommand();
            client.RegisterLoginAndShowDebugGui("gm1", "secret");
            string screen = client.Screen();
            Assert.Contains("[toggle on] SwitchServerPanel", screen);
            Assert.Contains("[toggle off] GmCommandPanel", screen);
            Assert.Contains("[button] connect to assigned gs", screen);

            client.Do("gui GmCommandPanel");
            screen = client.Screen();
            Assert.Contains("[toggle on] GmCommandPanel", screen);
            Assert.DoesNotContain("connect to assigned gs", screen);
            Assert.Contains("[textfield#0] input command here ...", screen);

            client.Do("gui Quick Fill : QueryServiceInfo");
            client.WaitFor("[textfield#0] queryServiceInfo");
            client.Do("gui Execute GM Command");
            screen = client.WaitFor("[label] Service Info : ");
            Assert.Contains("serverId = 1001 port = " + port, screen);
            Assert.Contains("accounts = 1 online = 1", screen);
        });
    }

    [Fact]
    public void TestPanel_EchoesTheTypedTextThroughTheServer()
    {
        WithClient((client, port) =>
        {
            client.GrantHiddenGmCommand();
            client.RegisterLoginAndShowDebugGui("echo1", "secret");
            client.Do("gui OtherPanel");
            client.Do("gui Open TestPanel UI");
            client.WaitFor("PG_TextTest \"click & recevie from server\"");
            client.Do("type PG_InputFieldTest hello 你好");
            client.Do("click PG_ButtonTest");
            client.WaitFor("PG_TextTest \"hello 你好\"");
        });
    }
}
