using System;
using ServerCommon;
using System.Net;
using System.Net.Sockets;

namespace ClientServerCommon
{
    /// <summary>
    /// 客户端
    /// </summary>
    public class SocketConnectorService : XService
    {
        #region 属性
        /// <summary>
        /// 接收 Message 的工作线程
        /// </summary>
        public SocketReceiver SocketRecevier
        {
            get { return socketRecevier; }
        }
        /// <summary>
        /// Message 发送, 工作线程
        /// </summary>
        public SocketSender SocketSender
        {
            get { return socketSender; }
        }
        public NetChannel NetChannel
        {
            get { return m_netChannel; }
        }
        public NetContextSocketConnector NetContextSocketConnector
        {
            get { return m_netContextSocketConnector; ; }
        }
        public SocketInfoManager SocketInfoManager
        {
            get { return m_socketInfoManager; }
        }
        public NetContextManager NetContextManager
        {
            get { return m_netContextManager; }
        }
        /// <summary>
        /// hertbeat time
        /// </summary>
        public double HeartBeatIntervalTime
        {
            get { return m_heartBeatIntervalTime; }
        }
        #endregion
        #region 设置
        /// <summary>
        /// Call before OnStart. These registers are handed to the workers in OnStart and copied
        /// onto every SocketInfo created in OnConnectSocket.
        /// </summary>
        public void SetMessageRegister(MessageRegister recevier, MessageRegister sender)
        {
            messageRegisterRecevier = recevier;
            messageRegisterSender = sender;
        }
        /// <summary>
        /// 设置评论通道模块
        /// </summary>
        public void SetNetChannel(NetChannel netChannel)
        {
            m_netChannel = netChannel;
        }
        /// <summary>
        /// 设置连接上下文
        /// </summary>
        public void SetNetContextSocketConnector(NetContextSocketConnector netContextSocketConnector)
        {
            m_netContextSocketConnector = netContextSocketConnector;
        }
        #endregion
        #region 连接domain
        /// <summary>
        /// 连接一个 Server
        /// </summary>
        public bool Connect(string netContextMark, string domain, int port)
        {
            IPAddress[] ips = CommonUtil.GetHostAddresses(domain);
            if (ips.Length <= 0)
            {
                LogUtilServer.All.Error("DNS parse failed. " + domain);
                return false;
            }
            LogUtilServer.All.Info("DNS parse : " + domain);
            foreach (IPAddress ip in ips)
            {
                LogUtilServer.All.Info("  ip = " + ip.ToString());
            }
            //尝试连接ips列表中所有ip直到连接成功
            foreach (IPAddress ip in ips)
            {
                LogUtilServer.All.Info("  try to connect ip = " + ip.ToString());
                if (ConnectByIp(netContextMark, ip, port) == true)
                {
                    LogUtilServer.All.Info("  connect success. ip = " + ip.ToString()); 
                    return true;
                }
                LogUtilServer.All.Info("  connect failed. ip = " + ip.ToString());
            }
            LogUtilServer.All.Info("Connect failed. domain = " + domain);
            return false;
        }
        /// <summary>
        /// 连接一个 Server
        /// ip port 根据 ipAddress 的版本决定
        /// </summary>
        private bool ConnectByIp(string netContextMark, IPAddress ipAddress, int port)
        {
			m_connecting = true;
			
			LogUtilServer.All.Info(">>> SocketClient Connect");
			
			Socket socket;
			SocketInfo socketInfo;
			try
			{
				socket = null;
				// The socket family must match the address family, or connecting to an endpoint of
				// the other family fails.
				if (ipAddress.AddressFamily == AddressFamily.InterNetworkV6)
				{
					socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp); //IPv6
				}
				else
				{
					socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); //IPv4
				}
				LogUtilServer.All.Info("Socket Connect IP["+ipAddress.ToString()+"] PORT["+port.ToString()+"] AddressFamily["+ipAddress.AddressFamily.ToString()+"]");
				
				socket.Connect(new IPEndPoint(ipAddress, port));
				// Any exception from connecting or from binding the context is caught below, and
				// the address counts as failed.
				socketInfo = OnConnectSocket(socket, netContextMark, ipAddress.ToString(), port);
			}
			catch(Exception e)
			{
				LogUtilServer.All.Error("socket connect failed. ", e);
				m_connecting = false;
				return false;
			}
			
            return true;
        }
        /// <summary>
        /// Only requests closing. HasDisconnectCompleted sees completion once the status reaches
        /// Closed or SocketInfo is gone.
        /// </summary>
        public void Disconnect(string netContextMark)
        {
            NetContext netContextSocketConnector = NetContextManager.GetNetContext(netContextMark);
            if (netContextSocketConnector != null)
            {
                if (netContextSocketConnector.SocketInfo != null)
                {
                    netContextSocketConnector.SocketInfo.WantToClose();
                }
                else
                {
                    LogUtilServer.All.Error("netContext.SocketInfo == null, may be closed ago. netContextMark = " + netContextMark);
                }
                ((NetContextSocketConnector)netContextSocketConnector).SetClientMark(netContextMark);
            }
            else
            {
                LogUtilServer.All.Error("Didn't find. netContextMark = " + netContextMark);
            }
        }

        /// <summary>
        /// The mark must already be bound to a NetContextSocketConnector by a successful connect.
        /// </summary>
        public void SetAuthCompleted(string netContextMark)
        {
            NetContextSocketConnector connector = (NetContextSocketConnector)NetContextManager.GetNetContext(netContextMark);
            connector.SetInAuthingCompleted();
        }
        #endregion
        public bool HasConnectServer(string netContextMark)
        {
            NetContext netContextSocketConnector = NetContextManager.GetNetContext(netContextMark);
            if (netContextSocketConnector == null) return false;
            if (netContextSocketConnector.SocketInfo == null) return false;
            return netContextSocketConnector.SocketInfo.SocketInfoStatus == SocketInfoStatus.Working;
        }
        /// <summary>
        /// m_connecting is one flag shared by every mark. A connect in progress on any mark makes
        /// all marks report New, even those with a working SocketInfo.
        /// </summary>
        public SocketInfoStatus ConnectStatus(string netContextMark)
        {
            NetContext netContextSocketConnector = NetContextManager.GetNetContext(netContextMark);
            if (netContextSocketConnector == null || netContextSocketConnector.SocketInfo == null || m_connecting == true)
            {
                return SocketInfoStatus.New;
            }
            return netContextSocketConnector.SocketInfo.SocketInfoStatus;
        }
         
        /// <summary>
        /// 是否已断开一个 Server
        /// </summary>
        private bool HasDisconnectCompleted(string netContextMark)
        {
            NetContext netContextSocketConnector = NetContextManager.GetNetContext(netContextMark);
            // A context with no SocketInfo counts as disconnected.
            if (netContextSocketConnector.SocketInfo == null || netContextSocketConnector.SocketInfo.SocketInfoStatus == SocketInfoStatus.Closed)
            {
                return true;
            }
            return false;
        }
        #region XService 成员
        /// <summary>
        /// 开始线程
        /// </summary>
        public override bool OnStart()
        {
            LogUtilServer.All.Info(">>> SocketClient Starting");
            // Set before any worker starts, so the workers see the context manager from their
            // first pass.
            SocketInfoManager.NetContextManagerRef = NetContextManager;

            //启动 Socket 的接收线程
            socketRecevier.Set(SocketInfoManager);
            //设置消息处理器
            socketRecevier.Set(messageRegisterRecevier);
            //接收指令, 处理包集合
            socketRecevier.SetHeartBeatIntervalTime(HeartBeatIntervalTime);
            // The heartbeat interval is read here only once. Later calls to
            // SetHeartBeatIntervalTime do not reach the running receiver.
            socketRecevier.SetSleepTime(SleepTime);
            socketRecevier.SetSteppingCount(SteppingCount);
            socketRecevier.Start();

            //启动 Socket 的发送线程
            socketSender.Set(SocketInfoManager);
            //设置消息处理器
            socketSender.Set(messageRegisterSender);

            socketSender.SetSleepTime(SleepTime);
            socketSender.SetSteppingCount(SteppingCount);
            socketSender.Start();

            socketRelease.Set(SocketInfoManager);
            socketRelease.SetSleepTime(SleepTime);
            socketRelease.SetSteppingCount(SteppingCount);
            socketRelease.Start();

            //启动 IOCP
            m_asyncIOCPController = new IOCP.Server.AsyncIOCPController(SocketInfoType.Client);
            m_asyncIOCPController.InitClient(this, 1);

            LogUtilServer.All.Info(">>> SocketClient Started");
            return true;
        }
        /// <summary>
        /// 关闭线程
        /// </summary>
        public override void OnStop()
        {
            LogUtilServer.All.Info(">>> SocketClient Closing");

            //轮询 Socket 断开
            socketRecevier.Stop();
            socketSender.Stop();

            //关闭所有连接
            SocketInfoManager.CloseAll();
            SocketInfoManager.OnStop();

            LogUtilServer.All.Info(">>> SocketServer all client Stoped");

            // The release worker is stopped only after CloseAll and SocketInfoManager.OnStop.
            socketRelease.Stop();
            LogUtilServer.All.Info(">>> SocketClient Close");
        }
        public override void OnRun()
        {
        }
        public override XServiceType GetServiceType()
        {
            return XServiceType.SocketConnector;
        }
        #endregion
        /// <summary>
        /// Set HeartBeatInterval
        /// </summary>
        public void SetHeartBeatIntervalTime(double heartBeatIntervalTime)
        {
            m_heartBeatIntervalTime = heartBeatIntervalTime;
        }
        public override string ToString()
        {
            return CommonUtil.GetObjectPropertyValueToString(this);
        }

        public override void OnNewWorkThread(int threadId)
        {
        }
        public SocketInfo OnConnectSocket(Socket clientSocket, string netContextMark, string ip, int port)
        {
            SocketInfo socketInfoClient = new SocketInfo();
            socketInfoClient.SocketInfoManagerRef = SocketInfoManager;
            socketInfoClient.socket = clientSocket;
            socketInfoClient.NetChannel = m_netChannel;
            socketInfoClient.MessageRegisterSender = messageRegisterSender;
            socketInfoClient.MessageRegisterRecevier = messageRegisterRecevier;
            socketInfoClient.SetHeartBeatIntervalTime(HeartBeatIntervalTime);

            // Reuses the context already registered for this mark, or creates one carrying the
            // mark.
            NetContextSocketConnector netContextSocketConnector = (NetContextSocketConnector)NetContextManager.GetNetContext(netContextMark);
            if (netContextSocketConnector == null)
            {
                netContextSocketConnector = new NetContextSocketConnector();
                netContextSocketConnector.SetClientMark(netContextMark);
            }
            // The authing state and server address are set on the object Bind returns, not on the
            // one passed in.
            NetContextSocketConnector temp = (NetContextSocketConnector)NetContextManager.Bind(netContextSocketConnector, socketInfoClient, false);
            temp.SetInAuthingStart();
            temp.SetServerIpAndPort(ip, port);
            // The SocketInfo is added to the manager only after its context is bound.
            SocketInfoManager.Add(socketInfoClient);
            // Clears the flag set in ConnectByIp on the success path.
            m_connecting = false;
            return socketInfoClient;
        }
        
        #region fields
        private IOCP.Server.AsyncIOCPController m_asyncIOCPController;
        private MessageRegister messageRegisterRecevier;
        private MessageRegister messageRegisterSender;
        private NetChannel m_netChannel;
        private NetContextSocketConnector m_netContextSocketConnector;
        /// <summary>
        /// Socket消息解析, 接收工作线程 
        /// </summary>
        SocketReceiver socketRecevier = new SocketReceiver();
        /// <summary>
        /// Socket指令封装发送, 工作线程
        /// </summary>
        SocketSender socketSender = new SocketSender();
        SocketRelease socketRelease = new SocketRelease();

        SocketInfoManager m_socketInfoManager = new SocketInfoManager();
        NetContextManager m_netContextManager = new NetContextManager();
        /// <summary>
        /// Defaults to SocketConstant.HeartBeatIntervalTime until SetHeartBeatIntervalTime is
        /// called.
        /// </summary>
        double m_heartBeatIntervalTime = SocketConstant.HeartBeatIntervalTime;
        private bool m_connecting = false;
        #endregion
    }
}
