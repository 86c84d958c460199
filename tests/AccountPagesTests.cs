using System.Collections.Generic;
using System.Linq;
using GameServer;
using NetMessageCommon;
using Xunit;

/// <summary>
/// The Hall's ranking, account info and card catalogue, as a user opens them under the player host, with the
/// stand-in game server. Accounts get gold, statistics and items through the server's SetAttribute and GiveItem.
/// </summary>
public class AccountPagesTests
{
    /// <summary>The texts of one ranking column, row by row, as the screen shows them.</summary>
    static List<string> Column(string screen, int column)
    {
        // The prefix ends in the opening quote, so column 1 does not also pick up a PG_Column10
        // line.
        string start = "PG_Column" + column + " \"";
        // A row line reads PG_Column2 "鲍勃". The prefix and the closing quote are cut off to leave
        // the text.
        return screen.Split('\n').Select(line => line.Trim()).Where(line => line.StartsWith(start)).Select(line => line.Substring(start.Length).TrimEnd('"')).ToList();
    }

    /// <summary>Logs an account in and closes the guide's lead into the Hall.</summary>
    static void LoginAndEnterTheHall(TestClient client, string userName)
    {
        client.Login(userName, "secret1");
        client.WaitForScreen("GuideLeadPanel(Clone)", "PG_CloseButton [button]");
        client.Do("click PG_CloseButton");
        client.WaitForScreen("HallPanel(Clone)", "PG_MainBtn_Free [button]");
    }

    [Fact]
    public void Ranking_EachTabListsTheAccountsByItsKey_SixToAPage()
    {
        TestClient.WithServer((client, server, port) =>
        {
            // These register in order before alice and zoe, so their user ids run bob 1 to frank
            // 5, alice 6 and zoe 7. Ties sort by these ids.
            string[] others = { "bob 鲍勃", "carol 卡罗", "dave 大卫", "erin 艾琳", "frank 法兰" };
            foreach (string names in others)
            {
                client.Register(names.Split(' ')[0], "secret1", names.Split(' ')[1]);
            }
            client.Register("alice", "secret1", "爱丽丝");
            // Waits until alice's registration has come back to the login screen, so every account
            // exists before SetAttribute.
            client.WaitForScreen("PG_InputFieldUserName [input] \"alice\"");
            server.SetAttribute("bob", PlayerAttributeKey.Gold, 500);
            server.SetAttribute("carol", PlayerAttributeKey.Gold, 8000);
            server.SetAttribute("alice", PlayerAttributeKey.Gold, 3000);
            server.SetAttribute("bob", PlayerAttributeKey.Score, 300);
            server.SetAttribute("carol", PlayerAttributeKey.Score, 40);
            server.SetAttribute("bob", PlayerAttributeKey.WINCOUNT, 1);
            server.SetAttribute("bob", PlayerAttributeKey.FAILCOUNT, 3);
            server.SetAttribute("carol", PlayerAttributeKey.WINCOUNT, 2);
            server.SetAttribute("carol", PlayerAttributeKey.FAILCOUNT, 1);
            // Zoe registers after the attributes are set and is the one logged in, so she alone
            // gets PG_SelfMark.
            client.Register("zoe", "secret1", "佐伊");
            LoginAndEnterTheHall(client, "zoe");

            // Seven accounts: six on the first page, the last on the second; ties go by user id.
            client.Do("click PG_HeroBtn");
            // The PG_Column0 "1" wait makes sure the rows have arrived, not just the panel.
            string screen = client.WaitForScreen("RankingPanel(Clone)", "PG_Tab_Score_BackImg", "ColumnName4 \"积分\"", "PG_Column0 \"1\"", "PG_NextButton [button]");
            Assert.Equal(new[] { "鲍勃", "卡罗", "大卫", "艾琳", "法兰", "爱丽丝" }, Column(screen, 2));
            Assert.Equal(new[] { "300", "40", "0", "0", "0", "0" }, Column(screen, 4));
            // The first page offers no previous button, and the last page offers no next button.
            Assert.DoesNotContain("PG_PrevButton", screen);
            client.Do("click PG_NextButton");
            screen = client.WaitForScreen("PG_PrevButton [button]");
            Assert.Equal(new[] { "7" }, Column(screen, 0));
            Assert.Equal(new[] { "佐伊" }, Column(screen, 2));
            Assert.Contains("PG_SelfMark", screen);
            Assert.DoesNotContain("PG_NextButton", screen);

            client.Do("click PG_Tab_Gold");
            screen = client.WaitForScreen("PG_Tab_Gold_BackImg", "ColumnName3 \"金币\"", "PG_Column3 \"8000\"");
            // Accounts without set gold show 1000. Bob's 500 sorts last, onto page 2.
            Assert.Equal(new[] { "8000", "3000", "1000", "1000", "1000", "1000" }, Column(screen, 3));
            Assert.Equal(new[] { "卡罗", "爱丽丝", "大卫", "艾琳", "法兰", "佐伊" }, Column(screen, 2));
            client.Do("click PG_NextButton");
            screen = client.WaitForScreen("PG_Column2 \"鲍勃\"");
            Assert.Equal(new[] { "500" }, Column(screen, 3));

            client.Do("click PG_Tab_Exp");
            screen = client.WaitForScreen("PG_Tab_Exp_BackImg", "ColumnName4 \"胜率\"", "PG_Column4 \"66%\"");
            // The tab sorts by win rate, not by games. Bob has more games (4) but 1 of 4 (25%)
            // ranks under carol's 2 of 3. Carol's rate shows as 66%, cut down rather than rounded
            // to 67.
            Assert.Equal(new[] { "卡罗", "鲍勃" }, Column(screen, 2).Take(2));
            Assert.Equal(new[] { "3", "4" }, Column(screen, 3).Take(2));
            Assert.Equal("25%", Column(screen, 4)[1]);
        });
    }

    [Fact]
    public void AccountInfo_ShowsTheAccountsStatistics_ADefaultCardIsKeptAcrossLogins_AndCancelled()
    {
        // Two clients share one server, so the second login sees what the first stored there.
        TestClient.WithServer(2, (clients, server, port) =>
        {
            clients[0].Register("alice", "secret1", "小明");
            clients[0].WaitForScreen("PG_InputFieldUserName [input] \"alice\"");
            server.SetAttribute("alice", PlayerAttributeKey.WINCOUNT, 2);
            server.SetAttribute("alice", PlayerAttributeKey.FAILCOUNT, 1);
            // Four private cards (item 3, the Han Guard): three a page.
            for (int i = 0; i < 4; i++)
            {
                server.GiveItem("alice", 3);
            }
            LoginAndEnterTheHall(clients[0], "alice");
            clients[0].Do("click PG_InfoBtn");
            // Alice is the first account on this server, so her id is 1. The win rate text keeps a
            // trailing space.
            string screen = clients[0].WaitForScreen("AccountInfoPanel(Clone)", "PG_UserName \"alice\"", "PG_ID \"1\"", "PG_PlayerName \"小明\"",
                "PG_Coin \"1000\"", "PG_WinStat \"66% \"", "PG_Record \"胜2 负1 平0\"", "PG_WinStreak \"单机赛0   玩家赛0\"");
            // Splitting on the name and subtracting one counts its occurrences.
            Assert.Equal(3, screen.Split("CardInHandPanel(Clone)").Length - 1);
            Assert.DoesNotContain("PG_NoCardMsg", screen);
            Assert.DoesNotContain("PG_DefaultCardMsg", screen);
            clients[0].Do("click PG_CardRightArrawBtn");
            // The second page holds only the fourth card.
            Assert.Equal(1, clients[0].Run("screen").Split("CardInHandPanel(Clone)").Length - 1);
            // Back to the first page, so the click below lands on a card there.
            clients[0].Do("click PG_CardLeftArrawBtn");

            clients[0].Do("click CardInHandPanel(Clone)");
            // Without a default card set, only the set button is offered.
            screen = clients[0].WaitForScreen("PG_CardDetailPanel [button]", "PG_SetlUseCard [button]");
            Assert.DoesNotContain("PG_CancelUseCard", screen);
            clients[0].Do("click PG_SetlUseCard");
            screen = clients[0].WaitForScreen("PG_DefaultCardMsg \"默认出场：Han Guard\"");
            Assert.DoesNotContain("PG_CardDetailPanel", screen);

            // Logged in anew from another client, the server's account still has it; cancelling drops it.
            LoginAndEnterTheHall(clients[1], "alice");
            clients[1].Do("click PG_InfoBtn");
            clients[1].WaitForScreen("PG_DefaultCardMsg \"默认出场：Han Guard\"");
            clients[1].Do("click CardInHandPanel(Clone)");
            clients[1].WaitForScreen("PG_CardDetailPanel [button]", "PG_CancelUseCard [button]");
            clients[1].Do("click PG_CancelUseCard");
            // Once the answer is in, the card offers to be set again.
            screen = clients[1].WaitForScreenRepeating("click CardInHandPanel(Clone)", "PG_SetlUseCard [button]");
            Assert.DoesNotContain("PG_DefaultCardMsg", screen);
        });
    }

    [Fact]
    public void CardCatalogue_ShowsEachCampsPublicCards_TheDetailCard_AndTheRulePages()
    {
        TestClient.WithServer((client, server, port) =>
        {
            // Wei is shown first.
            client.RegisterAndEnterTheHall("alice");
            client.Do("click PG_DealerBtn");
            // Wei: strategist (a strategy, its cost), archer, lord (the king's board), by attack.
            string screen = client.WaitForScreen("CardInfoPanel(Clone)", "PG_CardGroup", "PG_NextPage [button]");
            Assert.DoesNotContain("HallPanel", screen);
            // Three Wei public cards. Only the strategist shows a cost, and only the lord shows a
            // class board.
            Assert.Equal(3, screen.Split("CardInHandPanel(Clone)").Length - 1);
            Assert.Equal(1, screen.Split("PG_CostNum").Length - 1);
            Assert.Equal(1, screen.Split("PG_ClassBoard").Length - 1);

            // Han: minister and emperor; the guard is a private card and isn't listed.
            client.Do("click PG_HanCampBtn");
            screen = client.Run("screen");
            // Han lists two cards. The guard is item 3, given privately, so it does not appear.
            Assert.Equal(2, screen.Split("CardInHandPanel(Clone)").Length - 1);
            Assert.DoesNotContain("PG_CostNum", screen);

            client.Do("click CardInHandPanel(Clone)");
            client.WaitForScreen("PG_DetailCardPanel [button]", "PG_DetailCardImg [button]");
            // Clicking the detail image closes the detail panel.
            client.Do("click PG_DetailCardImg");
            Assert.DoesNotContain("PG_DetailCardPanel", client.Run("screen"));

            client.Do("click PG_WinConditionBtn");
            screen = client.Run("screen");
            Assert.Contains("PG_WinConditionPanel", screen);
            // A rule page replaces the card group and its paging.
            Assert.DoesNotContain("PG_CardGroup", screen);
            Assert.DoesNotContain("PG_NextPage", screen);
            client.Do("click PG_CardStructBtn");
            screen = client.Run("screen");
            Assert.Contains("PG_CardStructInfoPanel", screen);
            Assert.DoesNotContain("PG_WinConditionPanel", screen);
            // Choosing a camp closes the rule page and lists Wu's three cards.
            client.Do("click PG_WuCampBtn");
            screen = client.Run("screen");
            Assert.Equal(3, screen.Split("CardInHandPanel(Clone)").Length - 1);
            Assert.DoesNotContain("PG_CardStructInfoPanel", screen);

            client.Do("click PG_ReturnBtn");
            client.WaitForScreen("HallPanel(Clone)", "PG_DealerBtn [button]");
        });
    }
}
