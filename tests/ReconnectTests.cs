using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

/// <summary>
/// Back to a running game (the client started again, a login after Login was reset, a login at another server of
/// the process), and the server's errors the client shows, under the player host with the stand-in game server.
/// A practice game is played against two AI players; its seat 0 begins and must discard from six cards first.
/// </summary>
public class ReconnectTests
{
    // The cards of the own hand on the table in the scene, by name.
    static List<string> Hand(string screen)
    {
        int start = screen.IndexOf("PG_PlayerInfo0");
        if (start < 0)
        {
            return new List<string>();
        }
        string hand = screen.Substring(start, screen.IndexOf("PG_CaptureCardGroup", start) - start);
        return Regex.Matches(hand, @"^\s*(Card\d+)\r?$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).OrderBy(c => c).ToList();
    }

    // Runs frames until the own hand shows that many cards; returns them.
    static List<string> WaitForHand(TestClient client, int count)
    {
        Stopwatch clock = Stopwatch.StartNew();
        List<string> hand = Hand(client.Run("screen"));
        while (hand.Count != count && clock.Elapsed < TimeSpan.FromSeconds(10))
        {
            client.Do("wait 0.1");
            hand = Hand(client.Run("screen"));
        }
        Assert.Equal(count, hand.Count);
        return hand;
    }

    static List<string> StartPractice(TestClient client, string userName)
    {
        client.RegisterAndEnterTheHall(userName);
        client.Do("click PG_MainBtn_Practice");
        client.WaitForScreen("GamePanel(Clone)", "PG_EndTurnButtonMyTurnOtherAction");
        return WaitForHand(client, 6);
    }

    // Back at the table in its turn: the same cards, the countdown running; a discard is taken again.
    static void BackAtTheTable(TestClient client, List<string> hand)
    {
        client.WaitForScreen("GamePanel(Clone)", "PG_EndTurnButtonMyTurnOtherAction", "PG_CountDownText");
        Assert.Equal(hand, WaitForHand(client, 6));
        client.Do("click " + hand[0]);
        client.Do("click PG_DiscardButton");
        client.WaitForScreen("PG_EndTurnButtonMyTurnMyAction [button]");
        Assert.Equal(hand.Skip(1), WaitForHand(client, 5));
    }

    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    // A client in a data folder of its own (the settings in <folder>/PersistentData), started, then started again on it.
    static void Twice(int port, Action<TestClient, string, Action<Action<TestClient>>> test)
    {
        string root = Path.Combine(Path.GetTempPath(), "TestClient-" + Guid.NewGuid().ToString("N"));
        TestClient first = new TestClient(root, port), again = null;
        try
        {
            test(first, root, afterwards =>
            {
                first.Stop();
                again = new TestClient(root, port);
                afterwards(again);
            });
        }
        finally
        {
            (again ?? first).Stop();
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public void APlayerWhoQuitsMidGame_StartsTheClientAgainAndLogsIn_AndIsBackAtTheSameTableWithTheSameCards()
    {
        int port;
        Server server = TestClient.StartServer(out port);
        try
        {
            Twice(port, (first, root, startAgain) =>
            {
                List<string> hand = StartPractice(first, "alice");
                startAgain(again =>
                {
                    again.Login("alice", "secret1");
                    BackAtTheTable(again, hand);
                });
            });
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AFailedRequestShowsTheSystemError_ARefusedOneTheExceptionPanel_WhichStartsOverAtLogin_FromWhereThePlayerGetsBack()
    {
        TestClient.WithServer((client, server, port) =>
        {
            List<string> hand = StartPractice(client, "bob");
            object tables = client.Game.GetType("GameUtil").GetMethod("getTableDataModule").Invoke(null, null);

            // The table has no fourth seat: the server's handling fails, and the error shows.
            tables.GetType().GetMethod("SendSitDown").Invoke(tables, new object[] { 3 });
            client.WaitForScreen("SystemInfoPanel(Clone)", "PG_TextInfo \"IndexOutOfRangeException: Index was outside the bounds of the array.\\n");
            client.Do("click PG_ButtonClose");

            // Seat 1 is an AI player's: refused.
            tables.GetType().GetMethod("SendSitDown").Invoke(tables, new object[] { 1 });
            client.WaitForScreen("GCExceptionPanel(Clone)", "PG_TextInfoForUser \"" + TestClient.LocalString(Server.RequestRefused) + "\"",
                "PG_TextInfoForTech \"CGSitDown: seat 1 is not this account's\"");
            client.Do("click PG_ButtonConfirm");

            client.Login("bob", "secret1");
            BackAtTheTable(client, hand);
        });
    }

    [Fact]
    public void ALoginAtAnotherServerOfTheProcess_SendsTheClientToTheServerOfItsSeat()
    {
        int port;
        Server server = TestClient.StartServer(out port);
        int roomPort = FreePort();
        Server room = server.AddRoomServer(1002, roomPort);
        Assert.True(room.Start());
        try
        {
            Twice(port, (first, root, startAgain) =>
            {
                List<string> hand = StartPractice(first, "carol");
                // The client's server list now names the room server only.
                string list = Path.Combine(root, "PersistentData", "ServerListConfig.xml");
                File.WriteAllText(list, File.ReadAllText(list).Replace("serverId=\"1001\"", "serverId=\"1002\"").Replace("port=\"" + port + "\"", "port=\"" + roomPort + "\""));
                startAgain(again =>
                {
                    again.Login("carol", "secret1");
                    BackAtTheTable(again, hand);
                });
            });
        }
        finally
        {
            room.Stop();
            server.Stop();
        }
    }
}
