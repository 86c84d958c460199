using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>
/// The debug overlay (DebugGUI) of a client at a stand-in game server: opened from Login, its log level and
/// server list, the server info; the GM panel and the test panel behind the HiddenGmCommand check.
/// </summary>
public class DebugGuiTests
{
    /// <summary>
    /// GmAuthorityUtil grants HiddenGmCommand (the animation, GM, load-test and other panels) to no account
    /// type, so the test grants it to SNS_Formal, the type of the stand-in server's accounts.
    /// </summary>
    internal static void GrantHiddenGmCommand(TestClient client)
    {
        Type util = client.Game.GetType("GmAuthorityUtil");
        object formal = Enum.Parse(client.Game.GetType("NetMessageCommon.UserAuthorType"), "SNS_Formal");
        object hidden = Enum.Parse(client.Game.GetType("NetMessageCommon.GmAuthorFunctionType"), "HiddenGmCommand");
        util.GetMethod("Verify").Invoke(null, new[] { formal, hidden });
        IDictionary table = (IDictionary)util.GetField("m_gmAuthorityList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        ((IList)table[formal]).Add(hidden);
    }

    static string ExtendDataPath(TestClient client)
    {
        return (string)client.Game.GetType("GameUtil").GetMethod("getExtendDataPath").Invoke(null, null);
    }

    /// <summary>Runs frames until the screen holds that text anywhere (the log on screen has no lines of its own), at most 10 seconds.</summary>
    static string WaitForText(TestClient client, string text)
    {
        Stopwatch clock = Stopwatch.StartNew();
        string screen = client.Run("screen");
        while (!screen.Contains(text) && clock.Elapsed < TimeSpan.FromSeconds(10))
        {
            client.Do("wait 0.05");
            screen = client.Run("screen");
        }
        Assert.True(screen.Contains(text), "missing \"" + text + "\" in\n" + screen);
        return screen;
    }

    static string ReadLog(TestClient client)
    {
        string file = Directory.GetFiles(Path.Combine(ExtendDataPath(client), "logs"), "five-*.log").Single();
        using (StreamReader reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
        {
            return reader.ReadToEnd();
        }
    }

    [Fact]
    public void DebugGui_OpensFromLogin_LogsToScreenAtTheChosenLevel_SwitchesTheServerList_AndShowsTheServerInfo()
    {
        TestClient.WithServer((client, server, port) =>
        {
            // The list on this machine names no server yet; the debug GUI fetches it again once it does.
            string serverList = Path.Combine(ExtendDataPath(client), "ServerListConfig.xml");
            File.WriteAllText(serverList, File.ReadAllText(serverList).Replace("port=\"" + port + "\"", "port=\"1\""));
            client.WaitForScreen("PG_ButtonRigist [button]");
            client.Do("press PG_OpenDebugGUIButton 3.1");
            client.Do("gui Debug GUI");
            client.WaitForScreen("[toggle on] SwitchServerPanel", "[grid on] Debug", "[button] gsdebug", "[toggle off] ServerInfo On/Off");

            client.Do("gui Log2Screen");
            File.WriteAllText(serverList, File.ReadAllText(serverList).Replace("port=\"1\"", "port=\"" + port + "\""));
            client.Do("gui gsdebug");
            WaitForText(client, "switch server to gsdebug");
            WaitForText(client, "connect game server = [serverId = 1001, serverType = GS, internalDomain = 127.0.0.1, externalDomain = 127.0.0.1, port = " + port);
            client.Do("gui connect to assigned gs");
            WaitForText(client, "connect to assigned gs");

            // At Debug the log takes each message sent; at Info, which LogModule hands on to the socket's log, not.
            client.Register("dbg", "secret1", "小明");
            client.WaitForScreen("PG_InputFieldUserName [input] \"dbg\"");
            client.Do("gui Info");
            client.Login("dbg", "secret1");
            client.WaitForScreen("GuideLeadPanel(Clone)");
            string log = ReadLog(client);
            Assert.Contains(log.Split('\n'), line => line.Contains("SEND MSG") && line.Contains("CGRegister(503)"));
            Assert.DoesNotContain(log.Split('\n'), line => line.Contains("SEND MSG") && line.Contains("CGLogin(505)"));

            client.Do("gui ServerInfo On/Off");
            client.WaitForScreen("[label] Domain : 127.0.0.1  Port : " + port + " ID : 1001", "[label] Status : Working", "[label] IP[] = [127.0.0.1]");
        });
    }

    [Fact]
    public void GmCommands_ChangeMoneyInTheHall_QueryTheServiceAndTheGames_EndTheGame_AndKickAPlayer()
    {
        TestClient.WithServer(2, (clients, server, port) =>
        {
            TestClient gm = clients[0], bob = clients[1];
            GrantHiddenGmCommand(gm);
            gm.RegisterAndEnterTheHall("gm");
            bob.RegisterAndEnterTheHall("bob");
            gm.Do("gui Debug GUI");
            gm.Do("gui GmCommandPanel");
            gm.WaitForScreen("[toggle on] GmCommandPanel", "[textfield#0] input command here ...");

            gm.Do("gui Quick Fill : Gold");
            gm.WaitForScreen("[textfield#0] changePlayerAttribute", "[textfield#1] Gold;1000");
            gm.Do("type textfield#1 Gold;2500");
            gm.Do("gui Execute GM Command");
            gm.WaitForScreen("PG_FoodCount \"2500\"");

            gm.Do("gui Quick Fill : Global Change Other Player Gold");
            gm.Do("type textfield#1 bob;Diamond;77");
            gm.Do("gui Execute GM Command");
            gm.Do("wait 0.1");
            bob.WaitForScreen("PG_DiamondCount \"77\"", "PG_FoodCount \"1000\"");

            gm.Do("gui Quick Fill : QueryServiceInfo");
            gm.Do("gui Execute GM Command");
            string screen = gm.WaitForScreen("[label] Service Info : ");
            Assert.Contains("serverId = 1001 port = " + port, screen);
            Assert.Contains("accounts = 2 online = 2", screen);

            // The GM plays a practice game; the others are idle.
            gm.Do("click PG_MainBtn_Practice");
            gm.WaitForScreen("GamePanel(Clone)");
            gm.Do("gui Quick Fill : QueryGlobalGameInfo");
            gm.Do("gui Execute GM Command");
            screen = gm.WaitForScreen("[label] Player Statistic");
            Assert.Contains("OffLine : 0\n    Idle : 1\n", screen);
            Assert.Contains("gameType = SingleGame gold = 0 diamond = 0  count = 1", screen);

            gm.Do("gui Quick Fill : EndGame");
            gm.WaitForScreen("[textfield#1] true;0");
            gm.Do("type textfield#1 false;0");
            gm.Do("gui Execute GM Command");
            gm.WaitForScreen("ReportPanel(Clone)", "PG_CloseButton [button]");

            gm.Do("gui Quick Fill : Global Kick User");
            gm.Do("type textfield#1 bob");
            gm.Do("gui Execute GM Command");
            gm.Do("wait 0.1");
            bob.WaitForScreen("ConfirmBoxPanel(Clone)", "PG_TextMessage \"" + TestClient.LocalString("HasDisconnected") + "\"");
        }, debugGui: true, heartBeatInterval: 1);
    }

    [Fact]
    public void TestPanel_EchoesTheTypedTextThroughTheServer_HeldWhileTheSocketIsPaused()
    {
        TestClient.WithServer((client, server, port) =>
        {
            GrantHiddenGmCommand(client);
            client.Register("echo1", "secret", "测试");
            client.Login("echo1", "secret");
            client.Do("gui Debug GUI");
            client.WaitForScreen("[label] User Name : echo1");
            client.Do("gui OtherPanel");
            client.Do("gui Open TestPanel UI");
            client.WaitForScreen("PG_TextTest \"click & recevie from server\"");
            client.Do("type PG_InputFieldTest hello 你好");
            client.Do("click PG_ButtonTest");
            client.WaitForScreen("PG_TextTest \"hello 你好\"");

            // The switch panel's socket pause holds what the server sends until it is turned off.
            client.Do("gui SwitchPanel");
            client.Do("gui Turn OnOff Socket Pause");
            client.Do("type PG_InputFieldTest paused");
            client.Do("click PG_ButtonTest");
            client.Do("wait 0.5");
            Assert.Contains("PG_TextTest \"hello 你好\"", client.Run("screen"));
            client.Do("gui Turn OnOff Socket Pause");
            client.WaitForScreen("PG_TextTest \"paused\"");
        }, debugGui: true);
    }
}
