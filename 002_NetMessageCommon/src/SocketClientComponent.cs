using System.Collections.Generic;
using ClientServerCommon;
using ServerCommon;
using UnityEngine;

/// <summary>
/// Owns the SocketConnectorService and its SocketClients, one per mark. Its Update pumps the game's
/// own client (load-test units pump theirs), so destroying the component stops network events;
/// OnDestroy closes every connection.
/// </summary>
public class SocketClientComponent : MonoBehaviour
{
    private static readonly string GameSocketClientMark = NetContext.NET_CONTEXT_MARK_ONLY_ONE;

    private SocketConnectorService m_socketConnectorService;
    private Dictionary<string, SocketClient> m_socketClients = new Dictionary<string, SocketClient>();

    void Awake()
    {
        m_socketConnectorService = new SocketConnectorService();
        m_socketConnectorService.SetMessageRegister(Singleton<GCMessageRegister>.getSingleton(), Singleton<CGMessageRegister>.getSingleton());
        m_socketConnectorService.Start();
    }

    void Update()
    {
        GetSocketClient().Update();
    }

    void OnDestroy()
    {
        List<SocketInfo> socketInfos;
        lock (m_socketConnectorService.SocketInfoManager.ClientSocketListLock)
        {
            socketInfos = new List<SocketInfo>(m_socketConnectorService.SocketInfoManager.ClientSocketList);
        }
        // Stop only marks the sockets; they are closed here once the workers have ended.
        m_socketConnectorService.Stop();
        foreach (SocketInfo socketInfo in socketInfos)
        {
            if (socketInfo.socket != null)
            {
                socketInfo.close();
            }
        }
    }

    /// <summary>The game's own connection.</summary>
    public SocketClient GetSocketClient()
    {
        return GetOrCreateSocketClient(GameSocketClientMark);
    }

    public SocketClient GetOrCreateSocketClient(string netContextMark)
    {
        SocketClient socketClient;
        if (!m_socketClients.TryGetValue(netContextMark, out socketClient))
        {
            socketClient = new SocketClient(m_socketConnectorService, netContextMark);
            m_socketClients.Add(netContextMark, socketClient);
        }
        return socketClient;
    }
}
