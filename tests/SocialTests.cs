using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GameServer;
using Xunit;

/// <summary>
/// Chat with gift money, friends and in-game mail between two accounts, each on a client of its own, with the
/// stand-in game server between them.
/// </summary>
public class SocialTests
{
    const string Alice = "爱丽", Bob = "鲍勃";

    static string Prompt(string text)
    {
        return "PG_TextPrompt \"" + text + "\"";
    }

    // Two clients at a stand-in server whose new accounts hold that many diamonds (the gift money).
    static void WithTwoClients(long initialDiamond, Action<TestClient, TestClient> test)
    {
        string root = Path.Combine(Path.GetTempPath(), "SocialTests-" + Guid.NewGuid().ToString("N"));
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Server server = new Server(new ServerSettings { Port = port, ResourcesRoot = TestClient.ResourcesRoot, InitialDiamond = initialDiamond });
        Assert.True(server.Start());
        TestClient alice = null, bob = null;
        try
        {
            alice = new TestClient(Path.Combine(root, "alice"), port);
            bob = new TestClient(Path.Combine(root, "bob"), port);
            test(alice, bob);
        }
        finally
        {
            if (alice != null) alice.Stop();
            if (bob != null) bob.Stop();
            server.Stop();
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }
    }

    // Runs the client's frames until no screen line starts with that text (at most 10 seconds); returns the screen.
    static string WaitUntilGone(TestClient client, string line)
    {
        Stopwatch clock = Stopwatch.StartNew();
        string screen = client.Run("screen");
        while (TestClient.HasLines(screen, line) && clock.Elapsed < TimeSpan.FromSeconds(10))
        {
            client.Do("wait 0.03");
            screen = client.Run("screen");
        }
        Assert.False(TestClient.HasLines(screen, line), "still \"" + line + "\" in\n" + screen);
        return screen;
    }

    static void OpenWorldChannel(TestClient client)
    {
        client.Do("click PG_ShowButton");
        client.WaitForScreen("PG_GroupTitleText \"【World】\"");
        client.Do("click ChatGroupItemPanel(Clone)");
        client.WaitForScreen("PG_GroupName \"【World】\"");
    }

    [Fact]
    public void Chat_LinesAndHistoryInTheWorldChannel_GiftMoneyTakenFromTheChat_AGroupOfTwo()
    {
        WithTwoClients(100, (alice, bob) =>
        {
            alice.RegisterAndEnterTheHall("alice", nickName: Alice);
            OpenWorldChannel(alice);
            alice.Do("type PG_InputField hello all");
            alice.Do("click PG_SendButton");
            alice.WaitForScreen("PG_SelfMessageText \"hello all\"");
            alice.Do("click PG_AdditionButton");
            alice.Do("type PG_TotalDiamondInputBox 30");
            alice.Do("type PG_CountInputBox 1");
            alice.Do("click PG_OKBtn");
            // The gift leaves the sender at once; the Hall shows diamonds in PG_DiamondCount.
            alice.WaitForScreen("PG_DiamondCount \"70\"", "PG_GiftInfoButton [button]");

            // Bob comes later: the group list holds only the last record, the older line comes as history.
            bob.RegisterAndEnterTheHall("bob", nickName: Bob);
            OpenWorldChannel(bob);
            bob.WaitForScreen("PG_OhterNickNameText [button] \"" + Alice + "\"", "PG_OtherMessageText \"hello all\"", "PG_GiftInfoButton [button]");
            bob.Do("click PG_GiftInfoButton");
            // The taker's name shows once his account info arrives.
            bob.WaitForScreen("GiftDetailPanel(Clone)", "PG_CountText \"30\"", "PG_NickNameText \"" + Bob + "\"", "PG_DiamondCount \"130\"");
            bob.Do("click PG_CloseButton");
            bob.Do("type PG_InputField thanks");
            bob.Do("click PG_SendButton");
            bob.WaitForScreen("PG_SelfMessageText \"thanks\"");

            // Alice sees his line, and from his name starts a chat of the two of them.
            alice.WaitForScreen("PG_OhterNickNameText [button] \"" + Bob + "\"", "PG_OtherMessageText \"thanks\"");
            alice.Do("click PG_OhterNickNameText");
            alice.WaitForScreen("OtherAccountInfoPanel(Clone)", "PG_NickName \"" + Bob + "\"", "PG_ChatButton [button]");
            alice.Do("click PG_ChatButton");
            alice.WaitForScreen("PG_GroupName \"【" + Alice + "," + Bob + "】\"");
            bob.Do("click PG_CloseButton");
            bob.WaitForScreen("PG_GroupTitleText \"【World】\"", "PG_GroupTitleText \"【" + Alice + "," + Bob + "】\"");

            // More than she holds is refused before it is sent.
            alice.Do("click PG_AdditionButton");
            alice.Do("type PG_TotalDiamondInputBox 71");
            alice.Do("type PG_CountInputBox 1");
            alice.Do("click PG_OKBtn");
            alice.WaitForScreen(Prompt(TestClient.LocalString("GiftMoneyOverOwn")), "PG_DiamondCount \"70\"");
        });
    }

    [Fact]
    public void Friends_AskedFromAChatName_AcceptedInTheList_ChatFromTheList_DeletedOnBothSides()
    {
        TestClient.WithServer(2, (clients, server, port) =>
        {
            TestClient alice = clients[0], bob = clients[1];
            alice.RegisterAndEnterTheHall("alice", nickName: Alice);
            bob.RegisterAndEnterTheHall("bob", nickName: Bob);
            OpenWorldChannel(alice);
            alice.Do("type PG_InputField hello all");
            alice.Do("click PG_SendButton");

            // The line pops up as a tip; its reply opens the chat, and her name opens her card.
            bob.WaitForScreen("ChatRecordTipsPanel(Clone)", "PG_OtherMessageText \"hello all\"");
            bob.Do("click PG_ReplyButton");
            bob.WaitForScreen("PG_GroupName \"【World】\"", "PG_OhterNickNameText [button] \"" + Alice + "\"");
            bob.Do("click PG_OhterNickNameText");
            bob.WaitForScreen("PG_NickName \"" + Alice + "\"", "PG_AddFriendButton [button]");
            bob.Do("click PG_AddFriendButton");

            alice.Do("click PG_CloseButton");
            alice.WaitForScreen("PG_Prompt_RelationShip", "PG_RelationShipButton [button]");
            alice.Do("click PG_RelationShipButton");
            alice.WaitForScreen("PG_NickNameText \"" + Bob + TestClient.LocalString("RelationShipRequestAdd") + "\"", "PG_AgreeButton [button]");
            alice.Do("click PG_AgreeButton");
            alice.WaitForScreen("PG_NickNameText \"" + Bob + "\"");

            bob.Do("click PG_CloseButton");
            bob.Do("click PG_ShowButton");
            bob.Do("click PG_RelationShipButton");
            bob.WaitForScreen("RelationShipPanel(Clone)", "PG_NickNameText \"" + Alice + "\"");

            // Choosing the friend opens the card, whose chat button opens the chat of the two.
            alice.Do("click RelationShipItemPanel(Clone)");
            alice.WaitForScreen("OtherAccountInfoPanel(Clone)", "PG_DelFriendButton [button]");
            alice.Do("click PG_ChatButton");
            alice.WaitForScreen("PG_GroupName \"【" + Alice + "," + Bob + "】\"");
            // Adding a friend to the chat picks from the list (Notify_SelectRelationShip reaches the chat as
            // SelectedFriendList): he is in it already.
            alice.Do("click PG_AddMemberButton");
            alice.WaitForScreen("RelationShipItemPanel(Clone) [button]");
            alice.Do("click RelationShipItemPanel(Clone)");
            alice.WaitForScreen(Prompt(Server.TextChatGroupSameMember));

            alice.Do("click PG_ButtonClose");
            alice.Do("click PG_CloseButton");
            alice.Do("click PG_RelationShipButton");
            alice.Do("click RelationShipItemPanel(Clone)");
            alice.Do("click PG_DelFriendButton");
            WaitUntilGone(bob, "RelationShipItemPanel(Clone)");
            alice.Do("click PG_RelationShipButton");
            alice.WaitForScreen("RelationShipPanel(Clone)");
            WaitUntilGone(alice, "RelationShipItemPanel(Clone)");
        });
    }

    [Fact]
    public void Mail_ComposedByUserId_ReadAndRepliedTo_AMailToNoAccountGoesNowhere()
    {
        TestClient.WithServer(2, (clients, server, port) =>
        {
            TestClient alice = clients[0], bob = clients[1];
            alice.RegisterAndEnterTheHall("alice", nickName: Alice);
            bob.RegisterAndEnterTheHall("bob", nickName: Bob);

            // The code tells of success as soon as it sent; to an id no account has, nothing arrives anywhere.
            alice.Do("click PG_MailBtn");
            alice.Do("click PG_WriteEmail_Btn");
            alice.Do("type PG_MailTargetId 99");
            alice.Do("type PG_Subject Lost");
            alice.Do("type PG_NewMailContent Nobody reads this");
            alice.Do("click PG_Send_Btn");
            alice.WaitForScreen(Prompt("邮件发送成功！"));
            alice.Do("click PG_ButtonClose");
            // Bob's id is 2 (his account page's PG_ID).
            alice.Do("type PG_MailTargetId 2");
            alice.Do("type PG_Subject Game tonight");
            alice.Do("type PG_NewMailContent Shall we play at eight");
            alice.Do("click PG_Send_Btn");
            alice.WaitForScreen(Prompt("邮件发送成功！"));

            bob.WaitForScreen("PG_Prompt_HasUnreadMail", "Text \"1\"");
            bob.Do("click PG_MailBtn");
            bob.Do("click PG_PlayerMsg_Btn");
            string screen = bob.WaitForScreen("MailTitleListPanel(Clone) [button]", "PG_MailTitleText \"Game tonight\"", "PG_NewMailMark");
            Assert.Equal(2, screen.Split("MailTitleListPanel(Clone)").Length);
            bob.Do("click MailTitleListPanel(Clone)");
            bob.WaitForScreen("PG_FromName \"" + Alice + "\"", "PG_MailContent_text \"Shall we play at eight\"");
            WaitUntilGone(bob, "PG_Prompt_HasUnreadMail");
            bob.Do("click PG_Reply_Btn");
            bob.WaitForScreen("PG_MailTargetId [input] \"1\"");
            bob.Do("type PG_Subject Re: Game tonight");
            bob.Do("type PG_NewMailContent Yes");
            bob.Do("click PG_Send_Btn");

            alice.Do("click PG_ButtonClose");
            alice.Do("click PG_PlayerMsg_Btn");
            alice.WaitForScreen("PG_MailTitleText \"Re: Game tonight\"");
            alice.Do("click MailTitleListPanel(Clone)");
            alice.WaitForScreen("PG_FromName \"" + Bob + "\"", "PG_MailContent_text \"Yes\"");
        });
    }
}
