using System.Collections.Generic;
using ClientServerCommon;
using ServerCommon;

/// <summary>
/// One connection to a game server, known by its mark on the shared SocketConnectorService.
/// Sends go through the mark's NetContext, so what is sent while the socket is down goes out
/// after the next connect. Update, on the main thread, flushes the sends and turns every received
/// message into an event (id = its MessageType value, data = the protobuf object) on the specific
/// event system if one is set, else on the global one.
/// </summary>
public class SocketClient
{
    private SocketConnectorService m_socketConnectorService;
    private string m_netContextMark;
    private string m_serverDomain;
    private int m_serverPort;
    private int m_serverId;
    private EventSystem m_specificEventSystem;
    private bool m_blockReciveDispatch = false;
    private bool m_autoReconnect = false;
    private bool m_clientWantToDisconnect = false;
    // The socket of the last successful connect, until it is seen closed.
    private SocketInfo m_connectedSocketInfo;
    // Received but not yet dispatched, oldest first.
    private List<NetMessage> m_receivedMessages = new List<NetMessage>();

    public SocketClient(SocketConnectorService socketConnectorService, string netContextMark)
    {
        m_socketConnectorService = socketConnectorService;
        m_netContextMark = netContextMark;
    }

    public string ServerDomain
    {
        get { return m_serverDomain; }
    }

    public int ServerPort
    {
        get { return m_serverPort; }
    }

    public int ServerId
    {
        get { return m_serverId; }
    }

    public EventSystem SpecificEventSystem
    {
        get { return m_specificEventSystem; }
    }

    /// <summary>Set by the last Connect or Disconnect; read by whoever reconnects.</summary>
    public bool AutoReconnect
    {
        get { return m_autoReconnect; }
    }

    /// <summary>True from a Disconnect that the client asked for until the next Connect.</summary>
    public bool ClientWantToDisconnect
    {
        get { return m_clientWantToDisconnect; }
    }

    /// <summary>Seconds, measured from the heartbeat feedback.</summary>
    public double HeartBeatDelayTime
    {
        get;
        set;
    }

    public long TotalReceiveLength
    {
        get { return CurrentSocketInfo == null ? 0 : CurrentSocketInfo.receiveTotalLength; }
    }

    public long TotalSendLength
    {
        get { return CurrentSocketInfo == null ? 0 : CurrentSocketInfo.sendTotalLength; }
    }

    private NetContext NetContext
    {
        get { return m_socketConnectorService.NetContextManager.GetNetContext(m_netContextMark); }
    }

    private SocketInfo CurrentSocketInfo
    {
        get { return NetContext == null ? null : NetContext.SocketInfo; }
    }

    public void SetSpecificEventSystem(EventSystem eventSystem)
    {
        m_specificEventSystem = eventSystem;
    }

    public void SetDomainAndPort(string domain, int port, int serverId)
    {
        m_serverDomain = domain;
        m_serverPort = port;
        m_serverId = serverId;
    }

    public bool Connect(bool autoReconnect)
    {
        m_autoReconnect = autoReconnect;
        m_clientWantToDisconnect = false;
        if (!m_socketConnectorService.Connect(m_netContextMark, m_serverDomain, m_serverPort))
        {
            return false;
        }
        m_connectedSocketInfo = CurrentSocketInfo;
        return true;
    }

    /// <summary>
    /// Asks the socket to close once its queued sends are out; Update then raises
    /// SocketClosedUnexpectedly, which reads AutoReconnect and ClientWantToDisconnect.
    /// </summary>
    public void Disconnect(bool autoReconnect, bool clientWantToDisconnect)
    {
        m_autoReconnect = autoReconnect;
        m_clientWantToDisconnect = clientWantToDisconnect;
        m_socketConnectorService.Disconnect(m_netContextMark);
    }

    public bool HasConnected()
    {
        return m_socketConnectorService.HasConnectServer(m_netContextMark);
    }

    public SocketInfoStatus GetSocketInfoStatus()
    {
        return m_socketConnectorService.ConnectStatus(m_netContextMark);
    }

    public void SetAuthCompleted()
    {
        m_socketConnectorService.SetAuthCompleted(m_netContextMark);
    }

    /// <summary>
    /// Dropped with an error when this mark never connected.
    /// </summary>
    public void SendMessage(object msg)
    {
        NetContext netContext = NetContext;
        if (netContext == null)
        {
            LogUtilServer.All.Error("SocketClient didn't connect, message dropped. mark = " + m_netContextMark + " msg = " + msg);
            return;
        }
        netContext.sendMessage(msg);
    }

    /// <summary>While blocked, received messages wait; the close event is not held back.</summary>
    public void SetBlockReciveDispatch(bool block)
    {
        m_blockReciveDispatch = block;
    }

    /// <summary>
    /// Set while the server replays a game's cached messages; they are dispatched without waiting
    /// for a block, since the table does not animate them.
    /// </summary>
    public bool IsSyncCachedMessage
    {
        get;
        set;
    }

    public void Update()
    {
        SocketInfo socketInfo = CurrentSocketInfo;
        if (socketInfo != null)
        {
            // A closing socket still takes what was sent before Disconnect.
            if (socketInfo.SocketInfoStatus == SocketInfoStatus.Working || socketInfo.SocketInfoStatus == SocketInfoStatus.WaitClose)
            {
                socketInfo.CheckNetContextWaitSendMessage();
            }
            m_receivedMessages.AddRange(socketInfo.ReceiveMessageQ.DequeueList());
        }

        // A handler may block dispatch, so the rest waits for a later Update; so does all while the debug GUI's
        // socket pause is on.
        while ((!m_blockReciveDispatch || IsSyncCachedMessage) && !MonoSingleton<DebugGUI>.getSingleton().m_turnOnOffSocketPause && m_receivedMessages.Count > 0)
        {
            NetMessage msg = m_receivedMessages[0];
            m_receivedMessages.RemoveAt(0);
            DispatchEvent((int)msg.MessageId, msg.ProbuffObject, m_specificEventSystem);
        }

        // Raised once the socket is really closed, so a reconnect from a handler rebinds cleanly.
        if (m_connectedSocketInfo != null && m_connectedSocketInfo.SocketInfoStatus == SocketInfoStatus.Closed)
        {
            m_connectedSocketInfo = null;
            DispatchEvent(EventId.SocketClosedUnexpectedly, null, m_specificEventSystem);
        }
    }

    /// <summary>To the given event system, or to the global one when it is null.</summary>
    public static void DispatchEvent(int eventId, object eventData, EventSystem eventSystem)
    {
        if (eventSystem == null)
        {
            eventSystem = Singleton<EventSystem>.getSingleton();
        }
        eventSystem.dispatchEvent(new EventObject(eventId, eventData));
    }
}
