using System;
using GameServer;
using Xunit;

/// <summary>
/// Register, log in and the Hall, as a user does them under the player host, with the stand-in game server.
/// </summary>
public class LoginFlowTests
{
    static string Prompt(string text)
    {
        return "PG_TextPrompt \"" + text + "\"";
    }

    [Fact]
    public void Register_CreatesTheAccountAndGoesBackToLogin_ATakenNameGetsTheServersTip()
    {
        TestClient.WithServer((client, server, port) =>
        {
            client.Register("alice", "secret1", "小明");
            string screen = client.WaitForScreen("PG_InputFieldUserName [input] \"alice\"", "PG_InputFieldPassword [input] \"secret1\"", "PG_ButtonLogin [button]");
            Assert.DoesNotContain("RegisterPanel", screen);

            client.Register("alice", "other", "小红");
            screen = client.WaitForScreen(Prompt(Server.TextNameTaken));
            Assert.Contains("RegisterPanel(Clone)", screen);
        });
    }

    [Fact]
    public void Login_RightPassword_LoadingThenTheHallWithTheMoneyAndTheRoomList_AndTheNicknameOnTheAccountPage()
    {
        TestClient.WithServer((client, server, port) =>
        {
            client.RegisterAndEnterTheHall("alice");
            // Gold shows in PG_FoodCount (see HallPanelViewModule.OnCreate); a new account has the server's 1000.
            string screen = client.WaitForScreen("PG_FoodCount \"1000\"", "PG_DiamondCount \"0\"");
            Assert.DoesNotContain("LoadingPanel", screen);
            Assert.DoesNotContain("LoginPanel", screen);

            // The free rooms of the server's list, with their entry gold from the GameConfig rows, and the happy game.
            client.Do("click PG_MainBtn_Free");
            screen = client.WaitForScreen("HallRoomButton(Clone) [button]");
            Assert.Equal(3, screen.Split("HallRoomButton(Clone)").Length - 1);
            Assert.True(TestClient.HasLines(screen, "PG_Info \"Entry 100 gold\"", "PG_Info \"Entry 1000 gold\"", "PG_Info \"Happy game\""), screen);

            // The Hall shows no nickname; its info button opens the account's page, which does.
            client.Do("click PG_ReturnBtn_pvp");
            client.Do("click PG_InfoBtn");
            screen = client.WaitForScreen("AccountInfoPanel(Clone)", "PG_UserName \"alice\"", "PG_PlayerName \"小明\"", "PG_FoodCount \"1000\"");
            Assert.DoesNotContain("HallPanel", screen);
        });
    }

    [Theory]
    [InlineData("alice", "wrong", Server.TipPasswordWrong)]
    [InlineData("nobody", "secret1", Server.TipUserNotExist)]
    public void Login_Refused_ShowsTheServersTipAndStaysOnLogin(string userName, string password, string tip)
    {
        TestClient.WithServer((client, server, port) =>
        {
            client.Register("alice", "secret1", "小明");
            client.Login(userName, password);
            string screen = client.WaitForScreen(Prompt(TestClient.LocalString(tip)));
            Assert.Contains("LoginPanel(Clone)", screen);
            Assert.DoesNotContain("HallPanel", screen);
        });
    }

    [Fact]
    public void Login_ServerOfAnotherMainVersion_ShowsTheForcedUpdateScreen()
    {
        TestClient.WithServer((client, server, port) =>
        {
            client.Login("alice", "secret1");
            string screen = client.WaitForScreen("DownloadClientPanel(Clone)",
                "PG_ShowInfo \"" + TestClient.LocalString("GameVersionUpInfo") + "\"",
                "PG_ClientVersionText \"" + GameVersion.Version + "\"", "PG_ServerVersionText \"2.0.0.20180101\"");
            Assert.DoesNotContain("HallPanel", screen);
        }, serverVersion: "2.0.0.20180101");
    }

    [Fact]
    public void ServerGoesAway_InTheHall_TheDisconnectDialog_ThenBackToLogin()
    {
        // The client finds the loss through its heartbeat; one a second keeps the test short.
        TestClient.WithServer((client, server, port) =>
        {
            client.RegisterAndEnterTheHall("alice");
            server.Stop();
            client.WaitForScreen("ConfirmBoxPanel(Clone)", "PG_TextMessage \"" + TestClient.LocalString("HasDisconnected") + "\"", "PG_ButtonOk [button]");
            client.Do("click PG_ButtonOk");
            string screen = client.WaitForScreen("LoginPanel(Clone)", "PG_InputFieldUserName [input] \"alice\"", "PG_ButtonLogin [button]");
            Assert.DoesNotContain("HallPanel", screen);
            Assert.DoesNotContain("ConfirmBoxPanel", screen);
        }, heartBeatInterval: 1);
    }
}
