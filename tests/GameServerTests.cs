using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ClientServerCommon;
using GameServer;
using NetMessageCommon;
using ServerCommon;
using Xunit;

// The game server stand-in (stubs/GameServer) driven over 127.0.0.1 by the project's SocketConnectorService.
[Collection("Sockets")]
public class GameServerTests : IDisposable
{
    readonly string m_resources = Path.Combine(Path.GetTempPath(), "gameserver-test-" + Guid.NewGuid().ToString("N"));
    readonly SocketConnectorService m_client = new SocketConnectorService();
    readonly List<object> m_received = new List<object>();
    Server m_server;
    int m_port;

    public GameServerTests()
    {
        // Room 2 opens once room 1 was completed.
        Directory.CreateDirectory(Path.Combine(m_resources, "Tables"));
        string row = "\t0\t0\t0\t0\t0\t0.05\t0\t0\t\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\tc";
        File.WriteAllText(Path.Combine(m_resources, "Tables", "GameConfig_GameConfig.txt"), "# Id\tPre...\n1\t0\t1" + row + "\n2\t1\t1" + row + "\n");
        m_client.SetMessageRegister(new GCMessageRegister(), new CGMessageRegister());
        Assert.True(m_client.Start());
    }

    void StartServer(string version = null, bool open = true)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        m_port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        m_server = new Server(new ServerSettings { Port = m_port, Version = version ?? GameVersion.Version, Open = open, ResourcesRoot = m_resources });
        Assert.True(m_server.Start());
    }

    NetContext Connect(string mark)
    {
        Assert.True(m_client.Connect(mark, "127.0.0.1", m_port));
        return m_client.NetContextManager.GetNetContext(mark);
    }

    T Ask<T>(NetContext context, object request = null) where T : class
    {
        return Ask<T>(context, m_received, request);
    }

    // Sends the request (if any) and pumps the client until a message of type T comes (the others wait in received); returns it.
    internal static T Ask<T>(NetContext context, List<object> received, object request = null) where T : class
    {
        if (request != null) context.sendMessage(request);
        var watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < 10000)
        {
            context.SocketInfo.CheckNetContextWaitSendMessage();
            received.AddRange(context.SocketInfo.ReceiveMessageQ.DequeueList().Select(m => m.ProbuffObject));
            T reply = received.OfType<T>().FirstOrDefault();
            if (reply != null)
            {
                received.Remove(reply);
                return reply;
            }
            Thread.Sleep(5);
        }
        throw new TimeoutException(typeof(T).Name);
    }

    GCLogin Login(NetContext context, string userName, string password)
    {
        Assert.True(Ask<GCSubmitClientInfo>(context, new CGSubmitClientInfo { gameVersion = GameVersion.Version }).serverIsOpen);
        return Ask<GCLogin>(context, new CGLogin { userName = userName, password = password, platform = "LinuxPlayer" });
    }

    [Fact]
    public void RegisterLoginAndTokenLogin()
    {
        StartServer();
        NetContext c1 = Connect("c1");
        var register = new CGRegister { userName = "alice", password = "pw1", nickName = "Alice", source = "test" };
        Assert.True(Ask<GCRegister>(c1, register).result);
        GCRegister taken = Ask<GCRegister>(c1, new CGRegister { userName = "alice", password = "x", nickName = "B", source = "test" });
        Assert.False(taken.result);
        Assert.Equal(Server.TextNameTaken, taken.failReason);

        GCLogin wrong = Login(c1, "alice", "x");
        Assert.False(wrong.result);
        Assert.Equal(Server.TipPasswordWrong, wrong.tips);
        GCLogin right = Login(c1, "alice", "pw1");
        Assert.True(right.result);
        Assert.False(string.IsNullOrEmpty(right.token));

        GCAccountInfo info = Ask<GCAccountInfo>(c1);
        Assert.Equal(("alice", "Alice", 1000L), (info.userName, info.nickName, info.playerAttributeKeyValues.Single(kv => kv.key == PlayerAttributeKey.Gold).value));
        Assert.Equal(2, Ask<GCRoomList>(c1).gameConfigRunTimeInfos.Count);
        GCRoomList rooms = Ask<GCRoomList>(c1, new CGRoomList());
        Assert.Equal(new[] { (1, true), (2, false) }, rooms.gameConfigRunTimeInfos.Select(r => (r.gameConfigId, r.enableEnter)));
        GCCurPosition position = Ask<GCCurPosition>(c1, new CGCurPosition { userName = "alice" });
        Assert.False(position.needChangeRoom);
        Assert.Equal((1001, -1, -1), (position.targetPosition.roomServerId, position.targetPosition.tableIndex, position.targetPosition.seatIndex));

        // A second connection gets in with the token, not with a made-up one.
        NetContext c2 = Connect("c2");
        Assert.False(Ask<GCTokenLogin>(c2, new CGTokenLogin { userName = "alice", token = "bad" }).result);
        GCTokenLogin token = Ask<GCTokenLogin>(c2, new CGTokenLogin { userName = "alice", token = right.token, isClientReconnect = true });
        Assert.True(token.result && token.isClientReconnect);
        Assert.Equal("alice", Ask<GCAccountInfo>(c2).userName);
        Assert.Equal("t1", Ask<NetHeartBeatFeedback>(c2, new NetHeartBeat { timeStamp = "t1" }).requestTimeStamp);
    }

    [Theory]
    [InlineData("1.0.1.1", true, true, "")]
    [InlineData("1.0.2.20170422", true, false, Server.TipVersion)]
    [InlineData(null, false, false, Server.TipServerClosed)]
    public void LoginFollowsServerVersionAndOpenState(string serverVersion, bool open, bool loggedIn, string tips)
    {
        StartServer(serverVersion, open);
        NetContext c1 = Connect("c1");
        Assert.True(Ask<GCRegister>(c1, new CGRegister { userName = "bob", password = "pw", nickName = "Bob", source = "test" }).result);

        GCSubmitClientInfo info = Ask<GCSubmitClientInfo>(c1, new CGSubmitClientInfo { gameVersion = GameVersion.Version });
        Assert.Equal((serverVersion ?? GameVersion.Version, open), (info.gameServerVersion, info.serverIsOpen));
        if (!open)
        {
            Assert.Equal(Server.TextServerClosed, Ask<GCSystemNotification>(c1).systemNotification.context);
        }
        GCLogin login = Ask<GCLogin>(c1, new CGLogin { userName = "bob", password = "pw", platform = "LinuxPlayer" });
        Assert.Equal((loggedIn, tips), (login.result, login.tips));
    }

    public void Dispose()
    {
        foreach (string mark in m_client.NetContextManager.NetContextMap.Keys.ToList())
        {
            if (m_client.HasConnectServer(mark)) m_client.Disconnect(mark);
        }
        m_client.Stop();
        m_server?.Stop();
        Directory.Delete(m_resources, true);
    }
}
