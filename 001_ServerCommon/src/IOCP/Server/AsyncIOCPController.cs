using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using ServerCommon;
using ClientServerCommon;

namespace IOCP.Server
{
    /// <summary>
    /// Accepts and receives with SocketAsyncEventArgs for the AsyncEvent mode. Received bytes go
    /// into the connection's AsyncUserToken.ReceiveBuffer, where SocketReceiver picks them up.
    /// </summary>
    public class AsyncIOCPController
    {
        public Socket m_listenSocket;

        /// <summary>
        /// Stamped on every SocketInfo this controller accepts.
        /// </summary>
        private SocketInfoType m_socketInfoType;
        private SocketListenService m_socketListenService;
        private SocketConnectorService m_socketConnectorService;
        /// <summary>
        /// Used as both the token pool size and the listen backlog.
        /// </summary>
        private int m_numConnections;
        private AsyncUserTokenPool m_asyncUserTokenPool;
        // tokens with a connection whose receive is still running
        private List<AsyncUserToken> m_busyTokens = new List<AsyncUserToken>();
        // tokens whose receive has ended; they go back to the pool once their SocketInfo is Closed
        private List<AsyncUserToken> m_endedTokens = new List<AsyncUserToken>();

        public AsyncIOCPController(SocketInfoType socketInfoType)
        {
            m_socketInfoType = socketInfoType;
        }

        /// <summary>
        /// Binds but does not listen; StartServer must follow. Only this path makes m_listenSocket,
        /// which StartServer and Stop need.
        /// </summary>
        public void InitServer(SocketListenService socketListenService, IPAddress ip, int port, int numConnections)
        {
            m_socketListenService = socketListenService;
            InitPool(numConnections);
            m_listenSocket = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            m_listenSocket.Bind(new IPEndPoint(ip, port));
        }

        /// <summary>
        /// Client side: only the token pool is built, no listen socket.
        /// </summary>
        public void InitClient(SocketConnectorService socketConnectorService, int numConnections)
        {
            m_socketConnectorService = socketConnectorService;
            InitPool(numConnections);
        }

        private void InitPool(int numConnections)
        {
            m_numConnections = numConnections;
            m_asyncUserTokenPool = new AsyncUserTokenPool(numConnections);
            // One token per connection, each with its own receive buffer; Completed is hooked once
            // here, not on every accept.
            for (int i = 0; i < numConnections; i++)
            {
                AsyncUserToken token = new AsyncUserToken(SocketParam.RECEIVE_BUFF_LEN);
                token.SetAsyncIOCPServer(this);
                token.ReceiveEventArgs.Completed += OnReceiveCompleted;
                m_asyncUserTokenPool.Push(token);
            }
        }

        public void StartServer()
        {
            m_listenSocket.Listen(m_numConnections);
            // One SocketAsyncEventArgs is reused for every accept.
            SocketAsyncEventArgs acceptEventArgs = new SocketAsyncEventArgs();
            acceptEventArgs.Completed += OnAcceptCompleted;
            StartAccept(acceptEventArgs);
        }

        /// <summary>Closes the listen socket and every connection still receiving.</summary>
        public void Stop()
        {
            m_listenSocket.Close();
            // Closing a socket can end its receive, which removes the token from m_busyTokens, so
            // a copy is iterated.
            List<AsyncUserToken> busyTokens;
            lock (m_busyTokens)
            {
                busyTokens = new List<AsyncUserToken>(m_busyTokens);
            }
            foreach (AsyncUserToken token in busyTokens)
            {
                try
                {
                    // Shutdown throws on a socket that is already disconnected; that is ignored so
                    // Close still runs.
                    token.ConnectSocket.Shutdown(SocketShutdown.Both);
                }
                catch (Exception)
                {
                }
                token.ConnectSocket.Close();
            }
        }

        private void StartAccept(SocketAsyncEventArgs e)
        {
            try
            {
                // AcceptAsync returns false when it finished at once and raises no Completed
                // event, so that result is handled here. The loop keeps the stack flat when many
                // accepts finish at once. AcceptSocket is reset because a non-null one would be
                // used for the new connection.
                do
                {
                    e.AcceptSocket = null;
                } while (!m_listenSocket.AcceptAsync(e) && ProcessAccept(e));
            }
            catch (ObjectDisposedException)
            {
                // listen socket closed by Stop
            }
        }

        /// <summary>
        /// Accepting goes on only while ProcessAccept says so.
        /// </summary>
        private void OnAcceptCompleted(object sender, SocketAsyncEventArgs e)
        {
            if (ProcessAccept(e))
            {
                StartAccept(e);
            }
        }

        /// <summary>Returns false when accepting has to end (listen socket closed).</summary>
        private bool ProcessAccept(SocketAsyncEventArgs e)
        {
            if (e.SocketError != SocketError.Success)
            {
                // OperationAborted comes from the closed listen socket; any other error is logged
                // and accepting goes on.
                if (e.SocketError == SocketError.OperationAborted)
                {
                    return false;
                }
                LogUtilServer.All.Error("AsyncIOCPController accept error. " + e.SocketError);
                return true;
            }

            try
            {
                // Any failure from here on closes the accepted socket, and accepting continues.
                AsyncUserToken token = PopToken();
                token.ConnectSocket = e.AcceptSocket;
                // The lock keeps the workers from selecting the SocketInfo before its token is set.
                SocketInfoManager socketInfoManager = m_socketListenService.SocketInfoManager;
                lock (socketInfoManager.ClientSocketListLock)
                {
                    SocketInfo socketInfo = m_socketListenService.OnAcceptSocket(e.AcceptSocket);
                    socketInfo.socketInfoType = m_socketInfoType;
                    socketInfo.SetAsyncUserToken(token);
                    token.SetSocketInfo(socketInfo);
                }
                // Registered before the first receive, because EndReceive can run inside
                // StartReceive and removes it again.
                lock (m_busyTokens)
                {
                    m_busyTokens.Add(token);
                }
                StartReceive(token);
            }
            catch (Exception exp)
            {
                LogUtilServer.All.Error("AsyncIOCPController accept failed. ", exp);
                e.AcceptSocket.Close();
            }
            return true;
        }

        private AsyncUserToken PopToken()
        {
            lock (m_endedTokens)
            {
                // Walks backwards so RemoveAt never shifts an entry not yet visited. Tokens whose
                // SocketInfo is not Closed yet stay for a later accept.
                for (int i = m_endedTokens.Count - 1; i >= 0; i--)
                {
                    if (m_endedTokens[i].SocketInfoRef.SocketInfoStatus == SocketInfoStatus.Closed)
                    {
                        m_asyncUserTokenPool.Push(m_endedTokens[i]);
                        m_endedTokens.RemoveAt(i);
                    }
                }
            }
            AsyncUserToken token = m_asyncUserTokenPool.Pop();
            // Drops bytes left by the token's previous connection.
            token.ReceiveBuffer.Clear();
            return token;
        }

        private void StartReceive(AsyncUserToken token)
        {
            // ReceiveAsync returns false when data is already there and raises no Completed event,
            // so it is handled in this loop until a receive is pending or the connection ends. It
            // throws once the socket is closed, which also ends the receive.
            try
            {
                while (!token.ConnectSocket.ReceiveAsync(token.ReceiveEventArgs))
                {
                    if (!ProcessReceive(token.ReceiveEventArgs))
                    {
                        return;
                    }
                }
            }
            catch (Exception)
            {
                // socket already closed
                EndReceive(token);
            }
        }

        private void OnReceiveCompleted(object sender, SocketAsyncEventArgs e)
        {
            if (ProcessReceive(e))
            {
                // e.UserToken has to be the AsyncUserToken; ProcessReceive casts it.
                StartReceive((AsyncUserToken)e.UserToken);
            }
        }

        /// <summary>Returns false when the connection has ended.</summary>
        private bool ProcessReceive(SocketAsyncEventArgs e)
        {
            AsyncUserToken token = (AsyncUserToken)e.UserToken;
            // Zero bytes means the peer closed the connection.
            if (e.SocketError != SocketError.Success || e.BytesTransferred <= 0)
            {
                EndReceive(token);
                return false;
            }
            // Whoever reads ReceiveBuffer has to lock the same object.
            lock (token.ReceiveBuffer)
            {
                token.ReceiveBuffer.WriteBuffer(e.Buffer, e.Offset, e.BytesTransferred);
            }
            return true;
        }

        /// <summary>The peer closed or the socket failed: the SocketInfo fails unless it was closed here already.</summary>
        private void EndReceive(AsyncUserToken token)
        {
            SocketInfo socketInfo = token.SocketInfoRef;
            if (socketInfo.SocketInfoStatus != SocketInfoStatus.Closed)
            {
                LogUtilServer.All.Info(socketInfo.flag + " AsyncIOCPController receive ended.");
                socketInfo.SetFailed();
            }
            // The two locks are taken one after the other, never nested.
            lock (m_busyTokens)
            {
                m_busyTokens.Remove(token);
            }
            lock (m_endedTokens)
            {
                m_endedTokens.Add(token);
            }
        }
    }
}
