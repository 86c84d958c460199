using System;
using System.Collections;
using System.Reflection;
using Xunit;

/// <summary>
/// A client with the debug overlay switched on (gamesetting OpenDebugGUI), pointed at a stand-in game server.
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

    /// <summary>Registers through the Register view, logs in through the Login view and opens the overlay.</summary>
    static void RegisterLoginAndShowDebugGui(TestClient client, string userName, string password)
    {
        client.Register(userName, password, "测试");
        client.Login(userName, password);
        client.Do("gui Debug GUI");
        client.WaitForScreen("[label] User Name : " + userName);
    }

    [Fact]
    public void Overlay_DrawsTheChosenPanel_AndAGmCommandComesBackAsItsResult()
    {
        TestClient.WithServer((client, server, port) =>
        {
            GrantHiddenGmCommand(client);
            RegisterLoginAndShowDebugGui(client, "gm1", "secret");
            string screen = client.Run("screen");
            Assert.Contains("[toggle on] SwitchServerPanel", screen);
            Assert.Contains("[toggle off] GmCommandPanel", screen);
            Assert.Contains("[button] connect to assigned gs", screen);

            client.Do("gui GmCommandPanel");
            screen = client.Run("screen");
            Assert.Contains("[toggle on] GmCommandPanel", screen);
            Assert.DoesNotContain("connect to assigned gs", screen);
            Assert.Contains("[textfield#0] input command here ...", screen);

            client.Do("gui Quick Fill : QueryServiceInfo");
            client.WaitForScreen("[textfield#0] queryServiceInfo");
            client.Do("gui Execute GM Command");
            screen = client.WaitForScreen("[label] Service Info : ");
            Assert.Contains("serverId = 1001 port = " + port, screen);
            Assert.Contains("accounts = 1 online = 1", screen);
        }, debugGui: true);
    }

    [Fact]
    public void TestPanel_EchoesTheTypedTextThroughTheServer()
    {
        TestClient.WithServer((client, server, port) =>
        {
            GrantHiddenGmCommand(client);
            RegisterLoginAndShowDebugGui(client, "echo1", "secret");
            client.Do("gui OtherPanel");
            client.Do("gui Open TestPanel UI");
            client.WaitForScreen("PG_TextTest \"click & recevie from server\"");
            client.Do("type PG_InputFieldTest hello 你好");
            client.Do("click PG_ButtonTest");
            client.WaitForScreen("PG_TextTest \"hello 你好\"");
        }, debugGui: true);
    }
}
