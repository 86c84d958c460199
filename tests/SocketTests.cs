using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ClientServerCommon;
using NetMessageCommon;
using ServerCommon;
using Xunit;

// Socket server and client (SocketListenService, SocketConnectorService) over 127.0.0.1.
[Collection("Sockets")]
public class SocketTests
{
    // Server-side context of one player; its mark is the first word of the player's CGTest.
    class MarkNetContext : NetContext
    {
        readonly string m_mark;
        public MarkNetContext(string mark) { m_mark = mark; }
        public override void OnInit() { }
        public override string OnGetNetContextMark() { return m_mark; }
        public override bool OnIsAuthNetMessage(NetMessage msg) { return true; }
        public override void OnBeforeCheckNetContextWaitSendMessage() { }
    }

    internal static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static SocketInfo[] Infos(SocketInfoManager manager)
    {
        lock (manager.ClientSocketListLock) { return manager.ClientSocketList.ToArray(); }
    }

    static bool WaitFor(Func<bool> condition, Action pump, int timeoutMs = 10000)
    {
        var watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < timeoutMs)
        {
            pump?.Invoke();
            if (condition()) return true;
            Thread.Sleep(5);
        }
        return false;
    }

    // The game-logic side of a server: binds a context by mark on the first CGTest, answers
    // CGTest with GCTest and heartbeats with their feedback, and queues what the contexts send.
    sealed class EchoServer : IDisposable
    {
        public readonly SocketListenService Service = new SocketListenService();
        public readonly int Port = FreePort();
        public readonly Dictionary<string, SocketInfo> InfoByRequest = new Dictionary<string, SocketInfo>();
        readonly Thread m_logic;
        volatile bool m_running = true;

        public EchoServer(SocketModuleType mode, double heartBeatIntervalTime)
        {
            SocketConstant.SocketModuleType = mode;
            Service.SetListenIpAndPort(IPAddress.Loopback, Port);
            Service.SetMessageRegister(new CGMessageRegister(), new GCMessageRegister());
            Service.SetHeartBeatIntervalTime(heartBeatIntervalTime);
            Assert.True(Service.Start());
            m_logic = new Thread(() => { while (m_running) { Pump(); Thread.Sleep(1); } });
            m_logic.Start();
        }

        void Pump()
        {
            foreach (SocketInfo info in Infos(Service.SocketInfoManager))
            {
                foreach (NetMessage msg in info.ReceiveMessageQ.DequeueList())
                {
                    if (msg.ProbuffObject is CGTest test)
                    {
                        lock (InfoByRequest) { InfoByRequest[test.request] = info; }
                        if (info.NetContext == null)
                        {
                            Service.NetContextManager.Bind(new MarkNetContext(test.request.Split(' ')[0]), info, true);
                        }
                        info.NetContext.sendMessage(new GCTest { response = "echo " + test.request });
                    }
                    else if (msg.ProbuffObject is NetHeartBeat beat && info.NetContext != null)
                    {
                        info.NetContext.sendMessage(new NetHeartBeatFeedback { requestTimeStamp = beat.timeStamp });
                    }
                }
                info.CheckNetContextWaitSendMessage();
            }
        }

        public SocketInfo InfoOf(string request)
        {
            lock (InfoByRequest) { return InfoByRequest[request]; }
        }

        public void Dispose()
        {
            m_running = false;
            m_logic.Join();
            Service.Stop();
            SocketConstant.SocketModuleType = SocketModuleType.AsyncEvent;
        }
    }

    // The game-logic side of a client, pumped by the test thread.
    sealed class TestClient : IDisposable
    {
        public readonly SocketConnectorService Service = new SocketConnectorService();
        public readonly List<string> Responses = new List<string>();
        public int Feedbacks;

        public TestClient(double heartBeatIntervalTime)
        {
            Service.SetMessageRegister(new GCMessageRegister(), new CGMessageRegister());
            Service.SetHeartBeatIntervalTime(heartBeatIntervalTime);
            Assert.True(Service.Start());
        }

        public NetContext Connect(string mark, int port)
        {
            Assert.True(Service.Connect(mark, "127.0.0.1", port));
            return Service.NetContextManager.GetNetContext(mark);
        }

        public void Pump()
        {
            foreach (SocketInfo info in Infos(Service.SocketInfoManager))
            {
                foreach (NetMessage msg in info.ReceiveMessageQ.DequeueList())
                {
                    if (msg.ProbuffObject is GCTest test) Responses.Add(test.response);
                    if (msg.ProbuffObject is NetHeartBeatFeedback) Feedbacks++;
                }
                info.CheckNetContextWaitSendMessage();
            }
        }

        public bool WaitResponses(int count)
        {
            return WaitFor(() => Responses.Count >= count, Pump);
        }

        public void Dispose()
        {
            foreach (string mark in Service.NetContextManager.NetContextMap.Keys.ToList())
            {
                if (Service.HasConnectServer(mark)) Service.Disconnect(mark);
            }
            WaitFor(() => Service.SocketInfoManager.ClientSocketList.Count == 0, null, 3000);
            Service.Stop();
        }
    }

    [Theory]
    [InlineData(SocketModuleType.AsyncEvent)]
    [InlineData(SocketModuleType.Select)]
    public void ServerAndClientExchangeTestMessages(SocketModuleType mode)
    {
        using var server = new EchoServer(mode, 30);
        using var client = new TestClient(30);
        NetContext context = client.Connect("c1", server.Port);
        Assert.True(client.Service.HasConnectServer("c1"));
        for (int i = 0; i < 5; i++)
        {
            context.sendMessage(new CGTest { request = "p1 hello" + i });
        }

        Assert.True(client.WaitResponses(5));
        Assert.Equal(Enumerable.Range(0, 5).Select(i => "echo p1 hello" + i), client.Responses);
        // Flood check: the server counted the five CGTest within one second.
        SocketInfo serverInfo = server.InfoOf("p1 hello0");
        Assert.Equal(SocketInfoStatus.Working, serverInfo.SocketInfoStatus);
        Assert.True(serverInfo.NetMessageStatisticsHasOverReceiveFrequencyLimit(4, out MessageType floodType));
        Assert.Equal(new CGMessageRegister().getMessageType(new CGTest()), floodType);
        Assert.False(serverInfo.NetMessageStatisticsHasOverReceiveFrequencyLimit(5, out _));
    }

    [Theory]
    [InlineData(SocketModuleType.AsyncEvent)]
    [InlineData(SocketModuleType.Select)]
    public void IdleConnectionStaysUpOnHeartbeats(SocketModuleType mode)
    {
        // Interval 1 s: the server drops a connection silent for 3 s (HeartBeatLimitPeriod).
        using var server = new EchoServer(mode, 1);
        using var client = new TestClient(1);
        NetContext context = client.Connect("c1", server.Port);
        context.sendMessage(new CGTest { request = "p1 hi" });
        Assert.True(client.WaitResponses(1));

        WaitFor(() => false, client.Pump, 4000);

        Assert.True(client.Feedbacks >= 2);
        Assert.True(client.Service.HasConnectServer("c1"));
        Assert.Equal(SocketInfoStatus.Working, server.InfoOf("p1 hi").SocketInfoStatus);
    }

    [Theory]
    [InlineData(SocketModuleType.AsyncEvent, true)]
    [InlineData(SocketModuleType.AsyncEvent, false)]
    [InlineData(SocketModuleType.Select, true)]
    [InlineData(SocketModuleType.Select, false)]
    public void ClosingOneSideIsSeenByTheOther(SocketModuleType mode, bool clientCloses)
    {
        // Select mode reads only when data is available, so a closed client is seen by the
        // heartbeat limit (3 x 1 s); AsyncEvent sees the end of the receive itself.
        using var server = new EchoServer(mode, mode == SocketModuleType.Select ? 1 : 30);
        using var client = new TestClient(1);
        NetContext context = client.Connect("c1", server.Port);
        context.sendMessage(new CGTest { request = "p1 hi" });
        Assert.True(client.WaitResponses(1));
        SocketInfo serverInfo = server.InfoOf("p1 hi");
        SocketInfo clientInfo = context.SocketInfo;

        if (clientCloses)
        {
            client.Service.Disconnect("c1");
            Assert.True(WaitFor(() => serverInfo.SocketInfoStatus == SocketInfoStatus.Closed, client.Pump));
        }
        else
        {
            serverInfo.WantToClose();
            Assert.True(WaitFor(() => clientInfo.SocketInfoStatus == SocketInfoStatus.Closed, client.Pump));
            Assert.False(client.Service.HasConnectServer("c1"));
        }
        Assert.True(WaitFor(() => server.Service.SocketInfoManager.ClientSocketList.Count == 0, null));
    }

    [Fact]
    public void CachedMessagesAreResentAfterReconnectWithTheSameMark()
    {
        using var server = new EchoServer(SocketModuleType.AsyncEvent, 30);
        using var client = new TestClient(30);
        NetContext context = client.Connect("c1", server.Port);
        context.TurnOnCacheSendMessage();
        context.sendMessage(new CGTest { request = "p1 cached" });
        context.sendMessage(new CGTest { request = "p1 uncached" }, true);
        Assert.True(client.WaitResponses(2));
        Assert.Equal(new[] { "p1 cached" }, context.CachedSendMessage.Select(m => ((CGTest)m.ProbuffObject).request));

        SocketInfo firstInfo = context.SocketInfo;
        client.Service.Disconnect("c1");
        Assert.True(WaitFor(() => firstInfo.SocketInfoStatus == SocketInfoStatus.Closed, client.Pump));
        Assert.Same(context, client.Connect("c1", server.Port));
        Assert.NotSame(firstInfo, context.SocketInfo);
        context.sendCachedMessage(context.CachedSendMessage);

        Assert.True(client.WaitResponses(3));
        Assert.Equal("echo p1 cached", client.Responses[2]);
    }

    [Fact]
    public void FailedMessagesAreResentFirstOnceAuthIsCompleted()
    {
        using var server = new EchoServer(SocketModuleType.AsyncEvent, 30);
        using var client = new TestClient(30);
        NetContext context = client.Connect("c1", server.Port);
        var failed = context.ConvertProtobuffMsgToNetMessage(new CGTest { request = "p1 failed" });
        context.AddRangeSendFailedNetMessage(new List<NetMessage> { failed });

        // While authing, the failed list waits.
        context.sendMessage(new CGTest { request = "p1 new1" });
        Assert.True(client.WaitResponses(1));
        client.Service.SetAuthCompleted("c1");
        context.sendMessage(new CGTest { request = "p1 new2" });

        Assert.True(client.WaitResponses(3));
        Assert.Equal(new[] { "echo p1 new1", "echo p1 failed", "echo p1 new2" }, client.Responses);
        Assert.Empty(context.SendFailedNetMessageList);
    }

    [Fact]
    public void ServerRebindsTheContextOfAMarkToTheNewestSocket()
    {
        using var server = new EchoServer(SocketModuleType.AsyncEvent, 30);
        using var client = new TestClient(30);
        NetContext a = client.Connect("a", server.Port);
        NetContext b = client.Connect("b", server.Port);
        a.sendMessage(new CGTest { request = "p1 from-a" });
        Assert.True(client.WaitResponses(1));
        b.sendMessage(new CGTest { request = "p1 from-b" });
        Assert.True(client.WaitResponses(2));

        SocketInfo infoA = server.InfoOf("p1 from-a"), infoB = server.InfoOf("p1 from-b");
        NetContext bound = Assert.Single(server.Service.NetContextManager.NetContextMap.Values);
        Assert.Equal("p1", bound.GetNetContextMark());
        Assert.Same(infoB, bound.SocketInfo);
        Assert.Same(bound, infoB.NetContext);
        Assert.Null(infoA.NetContext);
        Assert.Equal(new[] { "echo p1 from-a", "echo p1 from-b" }, client.Responses);
    }
}
