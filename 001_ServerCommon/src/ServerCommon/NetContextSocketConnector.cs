/*
 * A client-side NetContext for an outgoing connection. It stores the target server address, treats
 * every message as an auth message, and leaves the init and pre-check hooks empty.
 */
using ClientServerCommon;

namespace ServerCommon
{
    /// <summary>
    /// 仅仅供Client的Connector 主动连接SOCKET使用
    /// </summary>
    public class NetContextSocketConnector: NetContext
    {
        private string m_clientMark = null;

        private string m_serverIP = null;
        public string ServerIP
        {
            get
            {
                return m_serverIP;
            }
        }
        private int m_serverPort = 0;
        public int ServerPort
        {
            get
            {
                return m_serverPort;
            }
        }

        public override void OnInit()
        {
        }

        /// <summary>
        /// Until SetClientMark supplies a non-null mark, the mark is "OnlyOne", so every connector
        /// without a client mark shares one key in NetContextManager. Because the base class caches
        /// the mark, SetClientMark after the first GetNetContextMark only takes effect after
        /// ResetNetContextMark.
        /// </summary>
        public override string OnGetNetContextMark()
        {
            if (null == m_clientMark)
            {
                return NET_CONTEXT_MARK_ONLY_ONE;
            }
            else
            {
                return m_clientMark;
            }
        }

        public override bool OnIsAuthNetMessage(NetMessage msg)
        {
            return true;
        }

        public void SetClientMark(string clientMark)
        {
            m_clientMark = clientMark;
        }

        /// <summary>
        /// Only stores the address; nothing here opens a connection.
        /// </summary>
        public void SetServerIpAndPort(string ip, int port)
        {
            m_serverIP = ip;
            m_serverPort = port;
        }

        public override void OnBeforeCheckNetContextWaitSendMessage()
        {
        }
    }
}
