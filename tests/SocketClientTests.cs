using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ClientServerCommon;
using NetMessageCommon;
using ServerCommon;
using Xunit;

// SocketClient over SocketConnectorService against an echo server on 127.0.0.1: received messages
// become events, block-dispatch holds them, and a closed socket is reported and reconnected.
[Collection("Sockets")]
public class SocketClientTests : IDisposable
{
    /// <summary>
    /// Each context gets its own Guid mark and treats every message as authed.
    /// </summary>
    class ServerContext : NetContext
    {
        readonly string m_mark = Guid.NewGuid().ToString();
        public override void OnInit() { }
        public override string OnGetNetContextMark() { return m_mark; }
        public override bool OnIsAuthNetMessage(NetMessage msg) { return true; }
        public override void OnBeforeCheckNetContextWaitSendMessage() { }
    }

    class Recorder : EventObserver
    {
        public readonly List<EventObject> Events = new List<EventObject>();
        public void OnHandleEvent(EventObject eventObject) { Events.Add(eventObject); }
    }

    readonly SocketListenService m_server = new SocketListenService();
    readonly SocketConnectorService m_connector = new SocketConnectorService();
    readonly Thread m_serverLogic;
    volatile bool m_running = true;
    readonly int m_port;
    /// <summary>
    /// A GCTest arrives as an event whose id is its message type in GCMessageRegister.
    /// </summary>
    readonly int m_gcTestId = (int)Singleton<GCMessageRegister>.getSingleton().getMessageType(new GCTest());

    public SocketClientTests()
    {
        // Port 0 lets the system pick a free port; the listener is stopped so the service can bind
        // it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        m_port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        m_server.SetListenIpAndPort(IPAddress.Loopback, m_port);
        m_server.SetMessageRegister(new CGMessageRegister(), new GCMessageRegister());
        Assert.True(m_server.Start());
        // Answers each CGTest with GCTest "echo <request>".
        m_serverLogic = new Thread(() =>
        {
            while (m_running)
            {
                SocketInfo[] infos;
                // The list is copied under its lock and handled outside it.
                lock (m_server.SocketInfoManager.ClientSocketListLock) { infos = m_server.SocketInfoManager.ClientSocketList.ToArray(); }
                foreach (SocketInfo info in infos)
                {
                    foreach (NetMessage msg in info.ReceiveMessageQ.DequeueList())
                    {
                        // A context is bound on the socket's first message, before any reply can
                        // be sent.
                        if (info.NetContext == null) m_server.NetContextManager.Bind(new ServerContext(), info, true);
                        if (msg.ProbuffObject is CGTest test) info.NetContext.sendMessage(new GCTest { response = "echo " + test.request });
                    }
                    // Sends what the context queued.
                    info.CheckNetContextWaitSendMessage();
                }
                Thread.Sleep(1);
            }
        });
        m_serverLogic.Start();
        // The client receives GC and sends CG, the reverse of the server's register order.
        m_connector.SetMessageRegister(Singleton<GCMessageRegister>.getSingleton(), Singleton<CGMessageRegister>.getSingleton());
        Assert.True(m_connector.Start());
    }

    public void Dispose()
    {
        // The connector stops first; the logic thread is joined before the server stops under it.
        m_connector.Stop();
        m_running = false;
        m_serverLogic.Join();
        m_server.Stop();
    }

    /// <summary>
    /// Update dispatches received messages on the calling thread; returns false if the condition is
    /// still unmet after the timeout.
    /// </summary>
    static bool Pump(SocketClient client, Func<bool> condition, int timeoutMs = 10000)
    {
        var watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < timeoutMs)
        {
            client.Update();
            if (condition()) return true;
            Thread.Sleep(5);
        }
        return false;
    }

    SocketClient ConnectedClient(Recorder recorder)
    {
        SocketClient client = new SocketClient(m_connector, "unit1");
        EventSystem eventSystem = new EventSystem();
        eventSystem.subscribeEvent(m_gcTestId, recorder);
        eventSystem.subscribeEvent(EventId.SocketClosedUnexpectedly, recorder);
        client.SetSpecificEventSystem(eventSystem);
        client.SetDomainAndPort("127.0.0.1", m_port, 1001);
        Assert.True(client.Connect(false));
        Assert.True(client.HasConnected());
        return client;
    }

    [Fact]
    public void ReceivedMessageIsDispatchedAsItsMessageTypeUnlessBlocked()
    {
        Recorder recorder = new Recorder();
        SocketClient client = ConnectedClient(recorder);

        client.SendMessage(new CGTest { request = "hello" });
        Assert.True(Pump(client, () => recorder.Events.Count == 1));
        Assert.Equal(m_gcTestId, recorder.Events[0].m_eventId);
        Assert.Equal("echo hello", ((GCTest)recorder.Events[0].m_eventData).response);

        // While blocked, received messages stay queued and no event fires.
        client.SetBlockReciveDispatch(true);
        client.SendMessage(new CGTest { request = "held" });
        // Runs the full 500 ms so the echo has time to arrive if it were not held.
        Pump(client, () => false, 500);
        Assert.Single(recorder.Events);

        client.SetBlockReciveDispatch(false);
        // Unblocking dispatches the held message.
        Assert.True(Pump(client, () => recorder.Events.Count == 2));
        Assert.Equal("echo held", ((GCTest)recorder.Events[1].m_eventData).response);
        Assert.True(client.TotalReceiveLength > 0 && client.TotalSendLength > 0);
    }

    [Fact]
    public void ClosedSocketIsReportedAndWhatWasSentMeanwhileGoesOutAfterReconnect()
    {
        Recorder recorder = new Recorder();
        SocketClient client = ConnectedClient(recorder);

        // This disconnect is reported as unexpected and leaves auto-reconnect on.
        client.Disconnect(true, false);
        Assert.True(Pump(client, () => recorder.Events.Count == 1));
        Assert.Equal(EventId.SocketClosedUnexpectedly, recorder.Events[0].m_eventId);
        Assert.True(client.AutoReconnect);
        Assert.False(client.ClientWantToDisconnect);
        Assert.False(client.HasConnected());

        // Sent while disconnected; it goes out once Connect(true) succeeds.
        client.SendMessage(new CGTest { request = "queued" });
        Assert.True(client.Connect(true));
        Assert.True(Pump(client, () => recorder.Events.Count == 2));
        Assert.Equal("echo queued", ((GCTest)recorder.Events[1].m_eventData).response);

        // A disconnect the client asked for is reported too, flagged as wanted.
        client.Disconnect(false, true);
        Assert.True(Pump(client, () => recorder.Events.Count == 3));
        Assert.Equal(EventId.SocketClosedUnexpectedly, recorder.Events[2].m_eventId);
        Assert.True(client.ClientWantToDisconnect);
        Assert.False(client.AutoReconnect);
    }
}
