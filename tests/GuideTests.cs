using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

/// <summary>
/// The guide as the client runs it under the player host: server messages reach GameDataModule
/// as the socket client dispatches them, a trigger starts its guide from the Trigger and Guide
/// tables, and the guide views show until the player presses OK. Each test gets assemblies of its
/// own, since the app and the engine keep static state.
/// </summary>
public class GuideTests : IDisposable
{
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

    readonly string m_root = Path.Combine(Path.GetTempPath(), "Guide-" + Guid.NewGuid().ToString("N"));
    readonly Assembly m_engine;
    readonly Assembly m_game;
    readonly Type m_playerType;
    readonly object m_player;

    public GuideTests()
    {
        ClientContext context = new ClientContext(AppContext.BaseDirectory);
        m_engine = context.LoadFromAssemblyName(new AssemblyName("UnityEngine"));
        m_game = context.LoadFromAssemblyName(new AssemblyName("Game"));
        m_playerType = context.LoadFromAssemblyName(new AssemblyName("UnityPlayer")).GetType("UnityPlayer.Player");
        m_player = Activator.CreateInstance(m_playerType, m_root);

        // The shipped settings; no gameconfig to download, so the client stays off the network.
        string extendDataPath = (string)m_engine.GetType("UnityEngine.Application").GetProperty("persistentDataPath").GetValue(null);
        Directory.CreateDirectory(extendDataPath);
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "002_NetMessageCommon")))
        {
            dir = dir.Parent;
        }
        string settings = Path.Combine(dir.FullName, "002_NetMessageCommon", "Resources", "Settings");
        foreach (string file in Directory.GetFiles(settings))
        {
            string text = File.ReadAllText(file).Replace("{ExtendDataPath}", extendDataPath);
            File.WriteAllText(Path.Combine(extendDataPath, Path.GetFileName(file)), text.Replace("/gameconfig.xml<", "/no-gameconfig.xml<"));
        }
        Frames(2);
    }

    public void Dispose()
    {
        Type gameObject = m_engine.GetType("UnityEngine.GameObject");
        object launcher = gameObject.GetMethod("Find").Invoke(null, new object[] { "GameLauncher" });
        m_engine.GetType("UnityEngine.Object").GetMethod("Destroy", new[] { m_engine.GetType("UnityEngine.Object") }).Invoke(null, new[] { launcher });
        Frames(2);
        Directory.Delete(m_root, true);
    }

    void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            m_playerType.GetMethod("Frame").Invoke(m_player, null);
        }
    }

    string Screen()
    {
        return (string)m_playerType.GetMethod("Screen").Invoke(m_player, null);
    }

    void Click(string objectName)
    {
        Assert.Null(m_playerType.GetMethod("Click").Invoke(m_player, new object[] { objectName }));
    }

    /// <summary>
    /// A server message handed on as the socket client does: the event of its EventId name.
    /// Enum fields are given by member name.
    /// </summary>
    void Receive(string message, params (string name, object value)[] fields)
    {
        Type type = m_game.GetType("NetMessageCommon." + message);
        object msg = Activator.CreateInstance(type);
        foreach ((string name, object value) in fields)
        {
            PropertyInfo property = type.GetProperty(name);
            property.SetValue(msg, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, (string)value) : value);
        }
        int eventId = (int)m_game.GetType("EventId").GetField(message).GetValue(null);
        m_game.GetType("GameUtil").GetMethod("DispatchEvent", new[] { typeof(int), typeof(object) }).Invoke(null, new[] { eventId, msg });
        Frames(1);
    }

    dynamic Singleton(string typeName)
    {
        Type singleton = m_game.GetType("Singleton`1").MakeGenericType(m_game.GetType(typeName));
        return singleton.GetMethod("getSingleton").Invoke(null, null);
    }

    static void AssertLines(string screen, params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.True(Array.Exists(screen.Split('\n'), p => p.Trim() == line), "missing \"" + line + "\" in\n" + screen);
        }
    }

    [Fact]
    public void ServerTriggers_ShowTheTutorialDialogs_HoldServerMessages_UntilOkEndsTheGuide()
    {
        Receive("GCGameServerReady", ("gameType", "Pvp"));
        Receive("GCGameStart", ("gameType", "Pvp"), ("gameConfigId", 4001));
        dynamic guide = Singleton("GuideHandlerManager");

        // Game start: the welcome dialog; its OK shows after 3 s and ends the guide.
        Receive("GCTrigger", ("triggerType", "TriggerTypeGameStart"));
        string screen = Screen();
        AssertLines(screen, "PG_ContentTitle \"Welcome\"", "PG_ContentDetail \"Capture the cards of your opponents to win. Press OK to begin.\"");
        Assert.DoesNotContain("PG_CloseDlgBtn", screen);
        Assert.Equal(1, (int)guide.CurGuideTemplateId);
        Assert.True((bool)guide.BlockReciveDispatch);
        Frames(95);
        Click("PG_CloseDlgBtn");
        Frames(1);
        Assert.DoesNotContain("GuideDialogPanel", Screen());
        Assert.Equal(-1, (int)guide.CurGuideTemplateId);
        Assert.False((bool)guide.BlockReciveDispatch);

        // Dealing done: the next dialog.
        Receive("GCTrigger", ("triggerType", "TriggerTypeDealerEnd"));
        Frames(1);
        AssertLines(Screen(), "PG_ContentTitle \"Your cards\"");
        Assert.True((bool)guide.BlockReciveDispatch);
        Frames(95);
        Click("PG_CloseDlgBtn");
        Frames(1);
        screen = Screen();
        Assert.DoesNotContain("GuideDialogPanel", screen);
        Assert.False((bool)guide.BlockReciveDispatch);
    }

    [Theory]
    [InlineData("Pvp", 4001, 0, "TriggerTypeTurnEnd", 4)]
    [InlineData("Guidemode", 4001, 0, "TriggerTypeGameStart", -1)]
    [InlineData("Pvp", 1001, 0, "TriggerTypeGameStart", -1)]
    [InlineData("Pvp", 4001, 1, "TriggerTypeGameStart", -1)]
    public void Trigger_StartsTheGuideOfItsTypeAndGameConfig_OnlyWhenSwitchedOnAndTheSeatMatches(string serverGameType, int gameConfigId, int curSeat, string triggerType, int startedGuide)
    {
        Receive("GCGameServerReady", ("gameType", serverGameType));
        Receive("GCGameStart", ("gameType", serverGameType), ("gameConfigId", gameConfigId));
        Receive("GCCurPlayer", ("curSeatIndex", curSeat));

        Receive("GCTrigger", ("triggerType", triggerType));
        Assert.Equal(startedGuide, (int)Singleton("GuideHandlerManager").CurGuideTemplateId);
        Assert.Equal(startedGuide > 0, Screen().Contains("GuideDialogPanel"));
    }
}
