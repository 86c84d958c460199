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
            client.Step();
            screen = client.Run("screen");
        }
        Assert.True(check(screen), screen);
        return screen;
    }

    /// <summary>The head panel of a side of the game panel (side 0 is the player's own).</summary>
    static string Head(string screen, int side)
    {
        string head = screen.Substring(screen.IndexOf("PlayerHeadPanel0" + side + "(Clone)", StringComparison.Ordinal));
        return head.Substring(0, head.IndexOf("\n      PG_", StringComparison.Ordinal));
    }

    /// <summary>WaitUntil at the first client, with frames running at the others too, so they all go on.</summary>
    static string WaitUntilAtAll(TestClient[] clients, Func<string, bool> check)
    {
        return WaitUntil(clients[0], s =>
        {
            foreach (TestClient other in clients.Skip(1))
            {
                other.Step();
            }
            return check(s);
        });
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
        string name = Regex.Match(screen, "PG_Text \"What should <color=#\\w{6}>([^<]*)</color> do\\?\"").Groups[1].Value;
        client.Do("click " + button);
        return name;
    }

    /// <summary>Three players matched into the 100-gold room (they cleared beginner stage 1), each walked to its seat.</summary>
    static void SeatThree(TestClient[] clients, Server server)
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
        // Frames run at each client in turn while they walk to their seats; alice, first to sit, plays first.
        WaitUntilAtAll(clients, s => s.Contains("PG_EndTurnButtonMyTurnOtherAction") && Cards(s, 0, "PG_HandCardGroup").Count == 6);
    }

    /// <summary>The seat's turn, with its cards dealt and drawn: the end-turn button or the discard before it.</summary>
    static string WaitForTurn(TestClient client, int cards)
    {
        return WaitUntil(client, s => s.Contains("PG_EndTurnButtonMyTurn") && Cards(s, 0, "PG_HandCardGroup").Count == cards);
    }

    [Fact]
    public void PracticeGame_DiscardAttackRefusalEndTurn_TheEndWithReportSettleAndMoney_ThenAQuitGame()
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

            // The turn ends; the AI players play theirs, and a turn let to run out hands alice's seat to the AI too,
            // which play the game to its end.
            alice.Do("click PG_EndTurnButtonMyTurnMyAction");
            alice.WaitForScreen("PG_EndTurnButtonOtherTurn");
            screen = WaitUntil(alice, s => s.Contains("ReportPanel(Clone)"), 60);
            bool won = screen.Contains("PG_WinnerText \"你的获胜牌型\"");
            alice.Do("click PG_CloseButton");
            screen = alice.WaitForScreen("SettlePanel(Clone)", "PG_ReturnButton [button]");
            // A practice game stakes nothing; its first completion pays 50 gold, a win the first streak step too.
            Assert.Contains(won ? "PG_NumMoneyUp \"+60\"" : "PG_NumMoneyUp \"+50\"", screen);
            alice.Do("click PG_ReturnButton");
            if (won)
            {
                alice.WaitForScreen("StreakWinReportPanel(Clone)", "PG_Award_value \"10\"");
                alice.Do("click PG_CloseButton");
            }
            string gold = won ? "1060" : "1050";
            alice.WaitForScreen("HallPanel(Clone)", "PG_FoodCount \"" + gold + "\"");
            alice.Do("click PG_InfoBtn");
            alice.WaitForScreen("AccountInfoPanel(Clone)", won ? "PG_Record \"胜1 负0 平0\"" : "PG_Record \"胜0 负1 平0\"");
            alice.Do("click PG_ReturnBtn");

            // A second game is left through the in-battle settings: back in the Hall, the money as it was.
            alice.Do("click PG_MainBtn_Practice");
            alice.WaitForScreen("GameControlPanel(Clone)", "PG_SettingButton [button]");
            alice.Do("click PG_SettingButton");
            alice.Do("click PG_QuitBtn");
            screen = alice.WaitForScreen("HallPanel(Clone)", "PG_FoodCount \"" + gold + "\"");
            Assert.DoesNotContain("GamePanel", screen);
        }, configure: settings => { Quick(settings); settings.AiDelay = 0.05; settings.DebugDealer = true; });
    }

    [Fact]
    public void PvpGame_ThreePlayersMatchedIntoOneRoom_EachSeesTheOthersMoves_ATurnRunOutIsTrustedToTheAiUntilTakenBack()
    {
        TestClient.WithServer(3, (clients, server, port) =>
        {
            // Alice's discard lies on the rubbish pile at every table.
            TestClient alice = clients[0], bob = clients[1], carol = clients[2];
            SeatThree(clients, server);
            string screen = alice.Run("screen");
            string discarded = Cards(screen, 0, "PG_HandCardGroup")[0];
            Act(alice, discarded, "PG_DiscardButton");
            foreach (TestClient client in clients)
            {
                WaitUntil(client, s => s.Contains("GameTableInScene(Clone)") && Rubbish(s).Contains(discarded + "\n"));
            }

            // Bob lets his turn run out: the AI plays it, the others' tables show him trusted, and he takes his seat back.
            alice.WaitForScreen("PG_EndTurnButtonMyTurnMyAction [button]");
            alice.Do("click PG_EndTurnButtonMyTurnMyAction");
            WaitUntil(bob, s => s.Contains("PG_CancelTrustBackImg") && s.Contains("PG_EndTurnButtonOtherTurn"));
            WaitUntil(alice, s => Head(s, 1).Contains("PG_TrustFlag"));
            Assert.Contains("PG_TrustFlag", Head(bob.Run("screen"), 0));
            bob.Do("click PG_TrustCancelButton");
            WaitUntil(bob, s => !s.Contains("PG_CancelTrustBackImg") && !Head(s, 0).Contains("PG_TrustFlag"), 1);
        }, configure: settings => { settings.TurnTime = 3; settings.AiDelay = 0.02; });
    }

    /// <summary>
    /// A Pvp game dealt in the Card table's order (Card&lt;n&gt; is row (n - 1) % 12): alice holds Wei Lord (Card1),
    /// Wei Archer (Card2), bob Shu Advisor (Card6, Sow discord), Wu Sailor (Card8), Wu Scout (Card9, Recruit) and
    /// Han Emperor (Card10), carol Han Guard (Card12), Wei Lord (Card13) and Wei Strategist (Card15).
    /// </summary>
    [Fact]
    public void PvpGame_QuickChatPromptBoxCampOpponentCaptureAndDiscardCapture_EachChoiceReachesTheTable()
    {
        TestClient.WithServer(3, (clients, server, port) =>
        {
            TestClient alice = clients[0], bob = clients[1], carol = clients[2];
            SeatThree(clients, server);

            // Alice: a quick chat shows at her head at the others' tables; the battle status; her Wei Lord loses
            // to bob's Han Emperor, and the prompt box that tells her is answered.
            Act(alice, "Card2", "PG_DiscardButton");
            alice.WaitForScreen("PG_EndTurnButtonMyTurnMyAction [button]");
            alice.Do("click PlayerHeadPanel00(Clone)");
            alice.Do("click QuickChatMsg(Clone)#1");
            WaitUntil(bob, s => s.Contains("PG_QuickChatMsg"));
            WaitUntil(carol, s => s.Contains("PG_QuickChatMsg"));
            alice.Do("click PG_DealerHolder");
            alice.WaitForScreen("BattleStatusPanel(Clone)");
            alice.Do("click PG_CloseButton");
            Act(alice, "Card1", "PG_AttackButton");
            alice.WaitForScreen("PromptBoxPanel(Clone)", "PG_TextMessage \"小明 captured your Wei Lord.\"");
            alice.Do("click PG_ButtonOk");
            Assert.DoesNotContain("PromptBoxPanel", alice.Run("screen"));
            alice.Do("click PG_EndTurnButtonMyTurnMyAction");

            // Bob: Sow discord's camp Wei takes carol's weakest Wei card; his Han Emperor captures her Wei Lord.
            WaitForTurn(bob, 6);
            Act(bob, "Card8", "PG_DiscardButton");
            bob.WaitForScreen("PG_EndTurnButtonMyTurnMyAction [button]");
            Act(bob, "Card6", "PG_StrategyButton");
            bob.WaitForScreen("SelectCampPanel(Clone)", "PG_CampButtonWei [button]");
            bob.Do("click PG_CampButtonWei");
            string screen = WaitUntil(bob, s => Cards(s, 0, "PG_HandCardGroup").Contains("Card15"));
            Act(bob, "Card10", "PG_AttackButton");
            WaitUntil(bob, s => Cards(s, 0, "PG_CaptureCardGroup").Contains("Card13"));
            bob.Do("click PG_EndTurnButtonMyTurnMyAction");

            // Carol: her Han Guard loses to alice's Shu Lord, which captures it.
            WaitForTurn(carol, 4);
            Act(carol, "Card12", "PG_AttackButton");
            WaitUntil(alice, s => Cards(s, 0, "PG_CaptureCardGroup").Contains("Card12"));
            carol.Do("click PG_EndTurnButtonMyTurnMyAction");
            WaitForTurn(alice, 5);
            alice.Do("click PG_EndTurnButtonMyTurnMyAction");

            // Bob: Recruit takes the capture alice holds; a third capture is one too many and he gives one up.
            WaitForTurn(bob, 6);
            Act(bob, "Card20", "PG_DiscardButton");
            bob.WaitForScreen("PG_EndTurnButtonMyTurnMyAction [button]");
            Act(bob, "Card9", "PG_StrategyButton");
            WaitUntil(bob, s => Regex.IsMatch(s, "Card12\n\\s+PG_CardInCapture\n(\\s+PG_Front\n)?\\s+PG_CanSelect"));
            bob.Do("click Card12");
            WaitUntil(bob, s => Cards(s, 0, "PG_HandCardGroup").Contains("Card12") && Cards(s, 1, "PG_CaptureCardGroup").Count == 0);
            Act(bob, "Card10", "PG_AttackButton");
            screen = bob.WaitForScreen("DiscardCapturePanel(Clone)");
            Assert.Equal(3, Regex.Matches(screen, "CardInCapturePanel\\(Clone\\)").Count);
            bob.Do("click CardInCapturePanel(Clone)#0");
            WaitUntil(bob, s => Cards(s, 0, "PG_CaptureCardGroup").Count == 2 && s.Contains("PG_EndTurnButtonMyTurnMyAction [button]"));
        }, configure: settings => { settings.TurnTime = 60; settings.DebugDealer = true; });
    }

    /// <summary>
    /// Three competitors; alice, with the GM rights granted inside the test, ends both rounds in a draw with the GM
    /// command: the first waits for the next in the Hall's promotion panel, the last ends the competition.
    /// </summary>
    [Fact]
    public void CompetitionGame_ADrawnRoundWaitsInThePromotion_TheLastRoundRanksByCaptures_TheFirstTakesThePrize_TheOthersAreKnockedOut()
    {
        TestClient.WithServer(3, (clients, server, port) =>
        {
            TestClient alice = clients[0];
            DebugGuiTests.GrantHiddenGmCommand(alice);
            string[] names = { "alice", "bob", "carol" };
            for (int i = 0; i < 3; i++)
            {
                clients[i].RegisterAndEnterTheHall(names[i]);
                clients[i].Do("click PG_MainBtn_Competetion");
                clients[i].Do("click HallRoomButton(Clone)#0");
                clients[i].WaitForScreen("CompetitionRoomButton(Clone) [button]");
                clients[i].Do("click CompetitionRoomButton(Clone)");
                clients[i].Do("click PG_Joint_Btn");
            }
            WaitUntilAtAll(clients, s => s.Contains("GamePanel(Clone)"));
            alice.Do("gui Debug GUI");
            alice.Do("gui GmCommandPanel");
            alice.Do("gui Quick Fill : EndGame");
            alice.Do("type textfield#1 false;0");
            alice.Do("gui Execute GM Command");
            foreach (TestClient client in clients)
            {
                client.WaitForScreen("ReportPanel(Clone)", "PG_draw_title");
                client.Do("click PG_CloseButton");
                client.WaitForScreen("HallPanel(Clone)", "PG_Promo_Title_Text \"Gold competition: 100 gold\"", "PG_Promo_Award_Btn [button]");
            }

            // The next round starts by itself; drawn too, it is the last: the competitors rank by captures, then by
            // seats: alice takes the first prize, 60% of the 300 sign-up gold, bob and carol are knocked out with
            // 30% and 10%.
            WaitUntilAtAll(clients, s => s.Contains("GamePanel(Clone)"));
            alice.Do("gui Execute GM Command");
            string[] reports = { "PG_win_title", "PG_fail_title", "PG_fail_title" };
            string[] lines = { "PG_Award_value \"+180\"", "PG_Ranking \"2\"", "PG_Ranking \"3\"" };
            string[] gold = { "1080", "990", "930" };
            for (int i = 0; i < 3; i++)
            {
                clients[i].WaitForScreen("ReportPanel(Clone)");
                clients[i].Do("click PG_CloseButton");
                clients[i].WaitForScreen("CompetitionReportPanel(Clone)", reports[i], lines[i]);
                clients[i].Do("click PG_CloseButton");
                clients[i].WaitForScreen("HallPanel(Clone)", "PG_FoodCount \"" + gold[i] + "\"");
            }
        }, debugGui: true, configure: settings => settings.TurnTime = 60);
    }

    [Fact]
    public void HappyGame_EndsWithItsAward()
    {
        TestClient.WithServer(1, (clients, server, port) =>
        {
            TestClient alice = clients[0];
            alice.RegisterAndEnterTheHall("alice");
            alice.Do("click PG_MainBtn_Free");
            alice.WaitForScreen("PG_Info \"Happy game\"");
            alice.Do("click HallRoomButton(Clone)#2");
            WaitUntil(alice, s => s.Contains("ReportPanel(Clone)"), 60);
            alice.Do("click PG_CloseButton");
            // Dealt in the Card table's order, an AI player wins: no award for alice.
            alice.WaitForScreen("HappyGameAwardPanel(Clone)", "PG_AwardMessage \"" + string.Format(TestClient.LocalString("GiveGoldVocherText"), 0) + "\"");
            alice.Do("click PG_ReturnButton");
            alice.WaitForScreen("HallPanel(Clone)");
        }, configure: settings => { settings.TurnTime = 1; settings.AiDelay = 0.01; settings.DebugDealer = true; });
    }
}
