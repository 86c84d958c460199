using System;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

/// <summary>
/// The Hall's modes, matching, invite ids and competitions, as players do them under the player host with the
/// stand-in game server. The players have cleared beginner stage 1: a new account is held in the beginner stages.
/// </summary>
public class HallTests
{
    static void EnterTheHall(TestClient client, Server server, string userName)
    {
        client.Register(userName, "secret1", "小明");
        client.WaitForScreen("PG_InputFieldUserName [input] \"" + userName + "\"");
        server.CompleteGame(userName, 5001);
        client.Login(userName, "secret1");
        client.WaitForScreen("GuideLeadPanel(Clone)", "PG_CloseButton [button]");
        client.Do("click PG_CloseButton");
        client.WaitForScreen("HallPanel(Clone)", "PG_MainBtn_Free [button]");
    }

    static string Prompt(string text)
    {
        return "PG_TextPrompt \"" + text + "\"";
    }

    [Fact]
    public void Modes_FreeRoomsAndInviteId_MatchingShowsAtEachPlayer_AWrongIdAndTooLittleGoldAreRefused()
    {
        TestClient.WithServer(2, (clients, server, port) =>
        {
            TestClient alice = clients[0], bob = clients[1];
            EnterTheHall(alice, server, "alice");
            EnterTheHall(bob, server, "bob");

            // Beginner stages, with the way back once stage 1 is cleared; the stages 7 and 8 are not open.
            alice.Do("click PG_MainBtn_Newer");
            string screen = alice.WaitForScreen("PG_StageButtonHolder", "PG_ReturnBtn_newer [button]");
            Assert.Equal(3, Regex.Matches(screen, "StageRoomButton\\(Clone\\)").Count);
            alice.Do("click PG_ReturnBtn_newer");
            alice.Do("click PG_StageBack7Btn");
            alice.WaitForScreen("PG_Tips", "Text \"暂未开启，敬请期待！\"");

            // Alice pays 50 gold for an invite id to the 100-gold room and waits there.
            alice.Do("click PG_MainBtn_Free");
            alice.WaitForScreen("HallRoomButton(Clone) [button]");
            alice.Do("click PG_InviteIdButton#0");
            alice.Do("click PG_ButtonOk");
            screen = alice.WaitForScreen("PG_FoodCount \"950\"", "PG_TextPrompt \"Your invite id is ");
            string inviteId = Regex.Match(screen, "Your invite id is (\\d+)").Groups[1].Value;
            alice.Do("click PG_ButtonClose");
            alice.WaitForScreen("PG_Green1");

            // An id too long for a number asks again and a wrong id is refused; the right one brings bob into alice's
            // game, and she sees two players waiting.
            bob.Do("click PG_ShowInputInviteIdBtn");
            bob.Do("type PG_InviteIdInput 12345678901");
            bob.Do("click PG_OKBtn");
            bob.WaitForScreen(Prompt("Please enter an invite id."));
            bob.Do("click PG_ButtonClose");
            bob.Do("type PG_InviteIdInput 1");
            bob.Do("click PG_OKBtn");
            bob.WaitForScreen(Prompt(Server.TextInviteIdUnknown));
            bob.Do("click PG_ButtonClose");
            bob.Do("click PG_ShowInputInviteIdBtn");
            bob.Do("type PG_InviteIdInput " + inviteId);
            bob.Do("click PG_OKBtn");
            alice.WaitForScreen("PG_Green2");

            // 950 gold doesn't open the 1000-gold room.
            alice.Do("click HallRoomButton(Clone)#1");
            alice.WaitForScreen(Prompt(string.Format(Server.TextEntryCondition, 1000, 0)));
        });
    }

    [Fact]
    public void Competitions_DetailAwardAndRule_SignUpCountsAtEachCompetitor_CancelTakesItBack()
    {
        TestClient.WithServer(2, (clients, server, port) =>
        {
            TestClient alice = clients[0], bob = clients[1];
            foreach (TestClient client in clients)
            {
                string userName = client == alice ? "alice" : "bob";
                EnterTheHall(client, server, userName);
                client.Do("click PG_MainBtn_Competetion");
                client.WaitForScreen("PG_ReturnBtn_competition_to_hall [button]", "PG_Info \"Gold competition\"");
            }

            // Only the gold competitions are open.
            alice.Do("click HallRoomButton(Clone)#1");
            alice.WaitForScreen("Text \"该比赛类型尚未开放\"");
            foreach (TestClient client in clients)
            {
                client.Do("click HallRoomButton(Clone)#0");
                client.WaitForScreen("CompetitionRoomButton(Clone) [button]", "PG_Price_Text \"Gold competition: 100 gold\"", "PG_info_text1 \"First prize: 180 gold\"");
                client.Do("click CompetitionRoomButton(Clone)");
                client.WaitForScreen("PG_Detail_Title_Text \"Gold competition: 100 gold\"", "PG_MemberCnt_Text \"Needs 3 players\"", "PG_Joined_Member \"Players: 0/3\"");
            }
            alice.Do("click PG_Award_Btn");
            alice.WaitForScreen("PG_Rule_Info_Detail \"" + TestClient.LocalString("AwardMethodIntroduce") + "\"");
            alice.Do("click PG_Rule_Info_Close_Btn");
            alice.Do("click PG_Rule_Btn");
            alice.WaitForScreen("PG_Rule_Info_Detail \"" + TestClient.LocalString("CompetitionRuleIntroduce") + "\"");
            alice.Do("click PG_Rule_Info_Close_Btn");

            alice.Do("click PG_Joint_Btn");
            alice.WaitForScreen("PG_Joined_Member \"Players: 1/3\"", "PG_JointCancel_Btn [button]");
            bob.Do("click PG_Joint_Btn");
            alice.WaitForScreen("PG_Joined_Member \"Players: 2/3\"");
            alice.Do("click PG_JointCancel_Btn");
            bob.WaitForScreen("PG_Joined_Member \"Players: 1/3\"");
            alice.WaitForScreen("PG_Joined_Member \"Players: 1/3\"", "PG_DetailClose_Btn [button]");
        });
    }
}
