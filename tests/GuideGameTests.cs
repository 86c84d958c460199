using System.Linq;
using Xunit;

/// <summary>
/// The guide game as a new player goes through it, on the client's start with the stand-in server: the lead, the
/// guide game's dialogs and hints, clicks stopped outside the dialog while a step shows, the award, and no guide at
/// the next login.
/// </summary>
public class GuideGameTests
{
    // A guide step: its dialog, OK once it shows (3 s), and the dialog gone.
    static void Step(TestClient client, string title, params string[] more)
    {
        client.WaitForScreen(new[] { "PG_ContentTitle \"" + title + "\"", "PG_CloseDlgBtn [button]" }.Concat(more).ToArray());
        client.Do("click PG_CloseDlgBtn");
    }

    [Fact]
    public void NewAccount_FollowsTheGuideGameToItsEnd_GetsTheAward_AndIsNotLedToTheGuideAgain()
    {
        TestClient.WithServer(2, (clients, server, port) =>
        {
            TestClient client = clients[0];
            client.RegisterAndEnterTheHall("dora");
            client.Do("click PG_GuideBtn");

            Step(client, "Welcome");
            Step(client, "Your cards");
            // Six cards: the hint marks the Wei Lord (Card1); the dialog covers the table, so the Han Emperor stays.
            client.WaitForScreen("PG_ContentTitle \"Too many cards\"", "GuideHintFinger(Clone)");
            Assert.Equal("Card2 is covered by GuideDialogPanel(Clone)", client.Run("click Card2").Trim());
            Step(client, "Too many cards");
            client.Do("click Card1");
            client.WaitForScreen("PG_DiscardButton [button]");
            client.Do("click PG_DiscardButton");
            // The card is on its way: clicks stop until the next step shows.
            Assert.Equal("Card2 is covered by GuidClickPreventPanel(Clone)", client.Run("click Card2").Trim());

            Step(client, "Attack", "GuideHintFinger(Clone)");
            client.Do("click Card2");
            client.WaitForScreen("PG_AttackButton [button]");
            client.Do("click PG_AttackButton");
            Step(client, "Captured", "GuideHintFinger(Clone)");
            client.Do("click Card3");
            client.WaitForScreen("PG_AttackButton [button]");
            client.Do("click PG_AttackButton");

            // Two captures and the Han and Wu cards in hand win; the first guide game pays its award.
            client.WaitForScreen("ReportPanel(Clone)", "PG_win_title");
            client.Do("click PG_CloseButton");
            client.WaitForScreen("PG_Award_Content \"Tutorial complete: 100 gold.\"");
            client.Do("click PG_ReturnButton");
            client.WaitForScreen("HallPanel(Clone)", "PG_FoodCount \"1100\"");

            // Logging in again: the Hall, no lead.
            clients[1].Login("dora", "secret1");
            clients[1].WaitForScreen("HallPanel(Clone)", "PG_FoodCount \"1100\"");
            clients[1].Do("wait 0.5");
            Assert.DoesNotContain("GuideLeadPanel", clients[1].Run("screen"));
        });
    }
}
