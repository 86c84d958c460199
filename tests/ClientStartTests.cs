using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

/// <summary>
/// The client's start as the player host runs it: GameLauncher with GameAppLauncher, frames, typed
/// commands. Each client gets assemblies of its own, since the app and the engine keep static state.
/// </summary>
public class ClientStartTests
{
    sealed class Client
    {
        readonly Assembly m_engine;
        readonly Type m_playerType;
        readonly object m_player;

        public Client(string dataRoot, Func<string, string> gameConfigUrl)
        {
            ClientContext context = new ClientContext(AppContext.BaseDirectory);
            m_engine = context.LoadFromAssemblyName(new AssemblyName("UnityEngine"));
            m_playerType = context.LoadFromAssemblyName(new AssemblyName("UnityPlayer")).GetType("UnityPlayer.Player");
            m_player = Activator.CreateInstance(m_playerType, dataRoot);

            // The host installed the settings into this client's extend data path.
            string extendDataPath = (string)m_engine.GetType("UnityEngine.Application").GetProperty("persistentDataPath").GetValue(null);
            string gameConfigPath = Path.Combine(extendDataPath, "gameconfig.xml");
            string gameConfig = File.ReadAllText(gameConfigPath);
            int start = gameConfig.IndexOf("<GameConfigUrl>") + "<GameConfigUrl>".Length;
            int end = gameConfig.IndexOf("</GameConfigUrl>");
            File.WriteAllText(gameConfigPath, gameConfig.Substring(0, start) + gameConfigUrl(extendDataPath) + gameConfig.Substring(end));
        }

        public string Run(string command)
        {
            StringWriter output = new StringWriter();
            m_playerType.GetMethod("Execute").Invoke(m_player, new object[] { command, output });
            return output.ToString();
        }

        /// <summary>
        /// Runs frames until the screen has every line, for at most 10 seconds; the last screen.
        /// </summary>
        public string WaitForScreen(params string[] lines)
        {
            Stopwatch clock = Stopwatch.StartNew();
            string screen = Run("screen");
            while (!HasLines(screen, lines) && clock.Elapsed < TimeSpan.FromSeconds(10))
            {
                Run("wait 0.2");
                screen = Run("screen");
            }
            return screen;
        }

        /// <summary>
        /// Destroys the launcher, which closes the client's socket service.
        /// </summary>
        public void Stop()
        {
            Type gameObject = m_engine.GetType("UnityEngine.GameObject");
            object launcher = gameObject.GetMethod("Find").Invoke(null, new object[] { "GameLauncher" });
            m_engine.GetType("UnityEngine.Object").GetMethod("Destroy", new[] { m_engine.GetType("UnityEngine.Object") }).Invoke(null, new[] { launcher });
            Run("wait 0.1");
        }
    }

    sealed class ClientContext : AssemblyLoadContext
    {
        readonly string m_directory;

        public ClientContext(string directory)
        {
            m_directory = directory;
        }

        protected override Assembly Load(AssemblyName name)
        {
            if (name.Name == "Game" || name.Name == "UnityEngine" || name.Name == "UnityPlayer")
            {
                return LoadFromAssemblyPath(Path.Combine(m_directory, name.Name + ".dll"));
            }
            return null;
        }
    }

    static string ResourcesRoot()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "002_NetMessageCommon", "Resources")))
        {
            dir = dir.Parent;
        }
        return Path.Combine(dir.FullName, "002_NetMessageCommon", "Resources");
    }

    static string LocalString(string id)
    {
        foreach (string line in File.ReadAllLines(Path.Combine(ResourcesRoot(), "Tables", "LocalString_ChineseSimple.txt")))
        {
            string[] fields = line.Split('\t');
            if (fields[0] == id)
            {
                return fields[1];
            }
        }
        throw new KeyNotFoundException(id);
    }

    static bool HasLines(string screen, string[] lines)
    {
        List<string> screenLines = new List<string>();
        foreach (string line in screen.Split('\n'))
        {
            screenLines.Add(line.Trim());
        }
        return Array.TrueForAll(lines, screenLines.Contains);
    }

    static void AssertLines(string screen, params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.True(HasLines(screen, new[] { line }), "missing \"" + line + "\" in\n" + screen);
        }
    }

    [Fact]
    public void Start_ShowsLogin_EnablesItOnceTheServerListLoads_OrSaysTheConfigFailed_AndOpensRegister()
    {
        string root = Path.Combine(Path.GetTempPath(), "ClientStart-" + Guid.NewGuid().ToString("N"));
        try
        {
            // The config chain reaches the server list: Login and Register become clickable.
            Client client = new Client(Path.Combine(root, "ok"), extendDataPath => "file://" + extendDataPath + "/gameconfig.xml");
            string screen = client.WaitForScreen("PG_ButtonLogin [button]", "PG_ButtonRigist [button]");
            AssertLines(screen, "PG_InputFieldUserName [input] \"\"", "PG_InputFieldPassword [input] \"\"",
                "PG_ButtonLogin [button]", "PG_ButtonRigist [button]");
            Assert.DoesNotContain("PG_TextMessage", screen);

            Assert.Equal("", client.Run("click PG_ButtonRigist"));
            screen = client.Run("screen");
            AssertLines(screen, "PG_UserNameInputField [input] \"\"", "PG_PasswordInputField [input] \"\"",
                "PG_NickNameInputField [input] \"\"", "PG_RegisterButton [button]", "PG_CancelButton [button]");
            Assert.DoesNotContain("PG_ButtonLogin", screen);
            client.Stop();

            // The gameconfig is not there: Login stays disabled and says so.
            client = new Client(Path.Combine(root, "missing"), extendDataPath => "file://" + extendDataPath + "/no-such-gameconfig.xml");
            string failed = "PG_TextMessage \"" + LocalString("LoginPanelWaitLoadConfigFailed") + "\"";
            screen = client.WaitForScreen(failed);
            AssertLines(screen, failed, "PG_ButtonLogin [button disabled]", "PG_ButtonRigist [button disabled]");
            client.Stop();
        }
        finally
        {
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
        }
    }
}
