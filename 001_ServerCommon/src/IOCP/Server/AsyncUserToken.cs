/*
 * Holds the per-connection state for asynchronous socket I/O: one receive and one send
 * SocketAsyncEventArgs, each tied to its own fixed byte array, two growable DynamicBufferManager
 * buffers, the connected socket, and back references to the owning SocketInfo and
 * AsyncIOCPController. The constructor links both event args to this token. The socket and both
 * back references start null and are filled in later through ConnectSocket, SetSocketInfo and
 * SetAsyncIOCPServer.
 */
using System.Net.Sockets;
using System.Threading;
using ServerCommon;
using ClientServerCommon;

namespace IOCP.Server
{
    public class AsyncUserToken
    {
        private SocketInfo m_socketInfoRef;
        public SocketInfo SocketInfoRef
        {
            get { return m_socketInfoRef; }
        }
        private AsyncIOCPController m_asyncIOCPServer;
        public AsyncIOCPController AsyncIOCPServer
        {
            get { return m_asyncIOCPServer; }
        }
        /// <summary>
        /// A semaphore with one slot that starts free, so at most one caller holds it between
        /// WaitOne and Release; the setter can swap in another instance.
        /// </summary>
        private Semaphore m_sendBuffSemaphore = new Semaphore(1, 1);
        public Semaphore SendBuffSemaphore
        {
            get
            {
                return m_sendBuffSemaphore;
            }
            set
            {
                m_sendBuffSemaphore = value;
            }
        }

        private SocketAsyncEventArgs _receiveEventArgs;
        public SocketAsyncEventArgs ReceiveEventArgs
        {
            get
            {
                return _receiveEventArgs;
            }
            set
            {
                _receiveEventArgs = value;
            }
        }

        private SocketAsyncEventArgs _sendEventArgs;
        public SocketAsyncEventArgs SendEventArgs
        {
            get
            {
                return _sendEventArgs;
            }
            set
            {
                _sendEventArgs = value;
            }
        }

        private byte[] _asyncReceiveBuffer;
        private byte[] _asyncSendBuffer;

        private DynamicBufferManager _receiveBuffer;
        private DynamicBufferManager _sendBuffer;

        private Socket _connectSocket;
        public Socket ConnectSocket
        {
            get
            {
                return _connectSocket;
            }
            set
            {
                _connectSocket = value;
            }
        }

        public DynamicBufferManager ReceiveBuffer
        {
            get
            {
                return _receiveBuffer;
            }
            set
            {
                _receiveBuffer = value;
            }
        }
        public DynamicBufferManager SendBuffer
        {
            get
            {
                return _sendBuffer;
            }
            set
            {
                _sendBuffer = value;
            }
        }

        /// <summary>
        /// ReceiveBufferSize sizes both fixed arrays, the send array as well as the receive array.
        /// The two dynamic buffers instead start at SocketParam.SEND_BUFF_LEN bytes each and grow
        /// on demand.
        /// </summary>
        public AsyncUserToken(int ReceiveBufferSize)
        {
            _connectSocket = null;

            _receiveEventArgs = new SocketAsyncEventArgs();
            // Setting UserToken to this lets a completion handler that only receives the
            // SocketAsyncEventArgs get back to the owning token.
            _receiveEventArgs.UserToken = this;
            _asyncReceiveBuffer = new byte[ReceiveBufferSize];
            // SetBuffer covers the whole array from offset 0, so one receive can fill up to
            // ReceiveBufferSize bytes.
            _receiveEventArgs.SetBuffer(this._asyncReceiveBuffer, 0, this._asyncReceiveBuffer.Length);
            _sendEventArgs = new SocketAsyncEventArgs();
            _sendEventArgs.UserToken = this;
            _asyncSendBuffer = new byte[ReceiveBufferSize];
            _sendEventArgs.SetBuffer(this._asyncSendBuffer, 0, this._asyncSendBuffer.Length);

            _receiveBuffer = new DynamicBufferManager(SocketParam.SEND_BUFF_LEN);
            _sendBuffer = new DynamicBufferManager(SocketParam.SEND_BUFF_LEN);
        }

        public void SetSocketInfo(SocketInfo socketInfo)
        {
            m_socketInfoRef = socketInfo;
        }

        public void SetAsyncIOCPServer(AsyncIOCPController asyncIOCPServer)
        {
            m_asyncIOCPServer = asyncIOCPServer;
        }
    }
}
