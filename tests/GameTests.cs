using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

/// <summary>
/// Games as players play them under the player host: from the Hall's match to the end, on the in-scene table.
/// </summary>
public class GameTests
{
    // Short turns and quick AI players keep a whole game within seconds.
    static void Quick(ServerSettings settings)
    {
        settings.TurnTime = 3;
        settings.AiDelay = 0.02;
    }

    /// <summary>The cards of a seat's pile on the in-scene table (side 0 is the player's own), as the screen names them.</summary>
    static List<string> Cards(string screen, int side, string pile)
    {
        string table = screen.Substring(screen.IndexOf("GameTableInScene(Clone)", StringComparison.Ordinal));
        string seat = table.Substring(table.IndexOf("PG_PlayerInfo" + side, StringComparison.Ordinal));
        string group = seat.Substring(seat.IndexOf(pile, StringComparison.Ordinal));
        group = group.Substring(0, Regex.Match(group, "\n    PG_\\w+\n").Index);
        return Regex.Matches(group, "\\bCard\\d+\\b").Cast<Match>().Select(m => m.Value).ToList();
    }

    /// <summary>Runs frames until the screen passes the check, for at most that long; asserts it came, and returns that screen.</summary>
    static string WaitUntil(TestClient client, Func<string, bool> check, double seconds = 10)
    {
        Stopwatch clock = Stopwatch.StartNew();
        string screen = client.Run("screen");
        while (!check(screen) && clock.Elapsed < TimeSpan.FromSeconds(seconds))
        {
            client.Do("wait 0.1");
            screen = client.Run("screen");
        }
        Assert.True(check(screen), screen);
        return screen;
    }

    static string Rubbish(string screen)
    {
        return screen.Substring(screen.IndexOf("  PG_Rubbish\n", StringComparison.Ordinal));
    }

    /// <summary>Presses the card and answers its action panel with that button; returns the card's name from the panel.</summary>
    static string Act(TestClient client, string card, string button)
    {
        client.Do("click " + card);
        string screen = client.WaitForScreen("SelectActionPanel(Clone)", button + " [button]");
        string name = Regex.Match(screen, "PG_Text \"[^#]*#\\w{6}([^\"]*?) do\\?\"").Groups[1].Value;
        client.Do("click " + button);
        return name;
    }

    [Fact]
    public void PracticeGame_DiscardAttackRefusalEndTurnTimeOutAndTrust_TheEndWithReportSettleAndMoney_ThenAQuitGame()
    {
        TestClient.WithServer(1, (clients, server, port) =>
        {
            TestClient alice = clients[0];
            alice.RegisterAndEnterTheHall("alice");
            alice.Do("click PG_MainBtn_Practice");

            // Five cards each, and the turn's draw makes six: the first thing is a discard, to the rubbish pile.
            alice.WaitForScreen("GamePanel(Clone)", "PG_EndTurnButtonMyTurnOtherAction", "PG_UserName \"小明\"");
            string screen = WaitUntil(alice, s => Cards(s, 0, "PG_HandCardGroup").Count == 6);
            List<string> hand = Cards(screen, 0, "PG_HandCardGroup");
            Assert.Equal(5, Cards(screen, 1, "PG_HandCardGroup").Count);
            Act(alice, hand[0], "PG_DiscardButton");
            screen = alice.WaitForScreen("PG_EndTurnButtonMyTurnMyAction [button]");
            Assert.Contains(hand[0], Rubbish(screen));
            alice.Do("click PG_RubbishCardBook");
            screen = alice.WaitForScreen("RubbishCardPanel(Clone)");
            Assert.Single(Regex.Matches(screen, "CardInHandPanel\\(Clone\\)"));
            alice.Do("click PG_CloseButton");

            // A card's detail shows while it is held.
            alice.Do("hold " + hand[1]);
            alice.WaitForScreen("CardDetailPanel(Clone)");
            alice.Do("release " + hand[1]);

            // An opponent's card in hand is not the player's to choose: the client offers nothing for it.
            alice.Do("click " + Cards(screen, 1, "PG_HandCardGroup")[0]);
            Assert.DoesNotContain("SelectActionPanel", alice.Run("screen"));

            // An attack costs energy and puts the two cards face to face; one of them is captured or both go back.
            Act(alice, hand[1], "PG_AttackButton");
            screen = alice.WaitForScreen("PG_HPDownEffect");
            Assert.Matches("PG_Energy \"[0-4]\"", screen);

            // The turn ends; the AI players play theirs; then a turn let to run out hands the seat to the AI until
            // the player takes it back, and the next one plays the game to its end.
            alice.Do("click PG_EndTurnButtonMyTurnMyAction");
            alice.WaitForScreen("PG_EndTurnButtonOtherTurn");
            alice.WaitForScreen("PG_TrustCancelButton [button]", "PG_CancelTrustBackImg", "PG_EndTurnButtonOtherTurn");
            alice.Do("click PG_TrustCancelButton");
            WaitUntil(alice, s => !s.Contains("PG_CancelTrustBackImg"));
            screen = WaitUntil(alice, s => s.Contains("ReportPanel(Clone)"), 60);
            bool won = screen.Contains("PG_WinnerText \"你的获胜牌型\"");
            alice.Do("click PG_CloseButton");
            screen = alice.WaitForScreen("SettlePanel(Clone)", "PG_ReturnButton [button]");
            long gold = long.Parse(Regex.Match(screen, "PG_NumMoneyUp \"\\+?(-?\\d+)\"").Groups[1].Value);
            Assert.True(won ? gold > 50 : gold == 50, screen);
            alice.Do("click PG_ReturnButton");
            if (won)
            {
                alice.WaitForScreen("StreakWinReportPanel(Clone)");
                alice.Do("click PG_CloseButton");
            }
            alice.WaitForScreen("HallPanel(Clone)", "PG_FoodCount \"" + (1000 + gold) + "\"");

            // A second game is left through the in-battle settings: back in the Hall, the money as it was.
            alice.Do("click PG_MainBtn_Practice");
            alice.WaitForScreen("GameControlPanel(Clone)", "PG_SettingButton [button]");
            alice.Do("click PG_SettingButton");
            alice.Do("click PG_QuitBtn");
            screen = alice.WaitForScreen("HallPanel(Clone)", "PG_FoodCount \"" + (1000 + gold) + "\"");
            Assert.DoesNotContain("GamePanel", screen);
        }, configure: Quick);
    }

    [Fact]
    public void PvpGame_ThreePlayersMatchedIntoOneRoom_EachSeesTheOthersMoves()
    {
        TestClient.WithServer(3, (clients, server, port) =>
        {
            string[] names = { "alice", "bob", "carol" };
            for (int i = 0; i < 3; i++)
            {
                clients[i].Register(names[i], "secret1", "小明");
                clients[i].WaitForScreen("PG_InputFieldUserName [input] \"" + names[i] + "\"");
                server.CompleteGame(names[i], 5001);
                clients[i].Login(names[i], "secret1");
                clients[i].WaitForScreen("GuideLeadPanel(Clone)", "PG_CloseButton [button]");
                clients[i].Do("click PG_CloseButton");
                clients[i].WaitForScreen("PG_MainBtn_Free [button]");
                clients[i].Do("click PG_MainBtn_Free");
                clients[i].WaitForScreen("HallRoomButton(Clone) [button]");
                clients[i].Do("click HallRoomButton(Clone)#0");
            }

            // Each player walks to its seat (frames run at each client in turn); alice sits first and plays first:
            // her discard lies on the rubbish pile at every table.
            WaitUntil(clients[0], s =>
            {
                clients[1].Do("wait 0.05");
                clients[2].Do("wait 0.05");
                return s.Contains("PG_EndTurnButtonMyTurnOtherAction") && Cards(s, 0, "PG_HandCardGroup").Count == 6;
            });
            string screen = clients[0].Run("screen");
            string discarded = Cards(screen, 0, "PG_HandCardGroup")[0];
            Act(clients[0], discarded, "PG_DiscardButton");
            foreach (TestClient client in clients)
            {
                WaitUntil(client, s => s.Contains("GameTableInScene(Clone)") && Rubbish(s).Contains(discarded + "\n"));
            }
        }, configure: Quick);
    }
}
