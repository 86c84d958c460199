/*
 * Runs a TCP listening endpoint as a service and feeds every accepted connection to shared worker
 * threads. OnStart opens the listener in one of two ways, chosen by
 * SocketConstant.SocketModuleType: a blocking socket in Select mode, or an AsyncIOCPController in
 * AsyncEvent mode. It then starts the release, receiver and sender workers, which all share one
 * SocketInfoManager. In Select mode each OnRun call accepts one client, and OnAcceptSocket wraps
 * it in a SocketInfo before adding it to that manager, where the workers pick it up. The setters'
 * values are read only in OnStart or in OnAcceptSocket, so they affect only starts or accepts that
 * come after them.
 */
using IOCP.Server;
using ServerCommon;
using System.Net;
using System.Net.Sockets;
using System;

namespace ClientServerCommon
{
    public class SocketListenService : XService
    {        
        IPAddress m_ip;
        int m_listenPort;
        private Socket m_listenSocket;
        MessageRegister messageRegisterRecevier;
        MessageRegister messageRegisterSender;
        NetChannel m_netChannel;

        AsyncIOCPController m_iocpServer;

        public NetChannel NetChannel
        {
            get { return m_netChannel; }
        }

        /// <summary>
        /// Backlog passed to Listen; only the Select path uses it.
        /// </summary>
        int m_maxBackLog = 10;

        SocketReceiver socketRecevier = new SocketReceiver();
        SocketSender socketSender = new SocketSender();
        SocketRelease socketRelease = new SocketRelease();
        SocketInfoManager m_socketInfoManager = new SocketInfoManager();
        public SocketInfoManager SocketInfoManager
        {
            get { return m_socketInfoManager; }
        }

        NetContextManager m_netContextManager = new NetContextManager();
        public NetContextManager NetContextManager 
        {
            get { return m_netContextManager; } 
        }

        /// <summary>
        /// Defaults to SocketConstant.HeartBeatIntervalTime until SetHeartBeatIntervalTime changes
        /// it. It is handed to the receiver in OnStart and copied into each SocketInfo in
        /// OnAcceptSocket, so a later change reaches only connections accepted after it.
        /// </summary>
        private double m_heartBeatIntervalTime = SocketConstant.HeartBeatIntervalTime;
        public double HeartBeatIntervalTime
        {
            get { return m_heartBeatIntervalTime; }
        }

        public void SetListenIpAndPort(IPAddress ip, int port)
        {
            m_ip = ip;
            m_listenPort = port;
        }
        public void SetMessageRegister(MessageRegister recevier, MessageRegister sender)
        {
            messageRegisterRecevier = recevier;
            messageRegisterSender = sender;
        }

        public void SetNetChannel(NetChannel netChannel)
        {
            m_netChannel = netChannel;
        }

        public void InitWorkThreadCountForSenderAndReceiver(int countOfSender, int countOfReceiver)
        {
            socketSender.InitWorkThreadCount(countOfSender);
            socketRecevier.InitWorkThreadCount(countOfReceiver);
        }


        public override bool OnStart()
        {
            LogUtilServer.All.Info(">>> SocketServer Starting");
            try
            {
                // Wired before the listener opens, so the manager already has its context manager
                // when the workers start.
                SocketInfoManager.NetContextManagerRef = NetContextManager;

                LogUtilServer.All.Info("Socket Bind. IP = " + m_ip + " PORT = " + m_listenPort);
                if (SocketConstant.SocketModuleType == ServerCommon.SocketModuleType.Select)
                {
                    m_listenSocket = new Socket(System.Net.Sockets.AddressFamily.InterNetwork,
                                                System.Net.Sockets.SocketType.Stream,
                                                System.Net.Sockets.ProtocolType.Tcp);
                    m_listenSocket.Bind(new IPEndPoint(m_ip, m_listenPort));
                    // 1000 ms, from SocketParam.SOCKET_TIME_OUT.
                    m_listenSocket.ReceiveTimeout = SocketParam.SOCKET_TIME_OUT;
                    // Linger enabled with 10 seconds: Close may block up to 10 s while unsent data
                    // is flushed.
                    LingerOption lingerOption = new LingerOption(true, 10);
                    m_listenSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, lingerOption);
                    m_listenSocket.Listen(m_maxBackLog);
                }
                else if (SocketConstant.SocketModuleType == ServerCommon.SocketModuleType.AsyncEvent)
                {
                    m_iocpServer = new AsyncIOCPController(SocketInfoType.Server);
                    m_iocpServer.InitServer(this, m_ip, m_listenPort, 1024);
                    m_iocpServer.StartServer();
                    // Taken from the controller, so the success log and the failure cleanup below
                    // use the same socket in both modes.
                    m_listenSocket = m_iocpServer.m_listenSocket;
                }

                LogUtilServer.All.Info("Binding success. " + m_listenSocket.LocalEndPoint.ToString());
            }
            catch (Exception e)
            {
                LogUtilServer.All.Error("SocketServer.Init() error", e);
                // m_listenSocket may still hold a socket from an earlier start of this service.
                if (m_listenSocket != null)
                {
                    m_listenSocket.Close();
                }
                return false;
            }



            // The release worker is started on every OnStart. The receiver and sender are started
            // only if not already running, but their Set calls still rebind a running worker to
            // this manager and register.
            socketRelease.Set(SocketInfoManager); // register socket release listener
            socketRelease.SetSleepTime(this.SleepTime);
            socketRelease.SetSteppingCount(this.SteppingCount);
            socketRelease.Start();

            socketRecevier.Set(SocketInfoManager);   // register socket recevier listener
            socketRecevier.SetHeartBeatIntervalTime(this.HeartBeatIntervalTime);
            socketRecevier.Set(messageRegisterRecevier);
            if (!socketRecevier.IsRunning())
            {
                socketRecevier.SetSleepTime(this.SleepTime);
                socketRecevier.SetSteppingCount(this.SteppingCount);
                socketRecevier.Start();
            }

            
            socketSender.Set(SocketInfoManager);    // register socket sender listener
            socketSender.Set(messageRegisterSender);
            if (!socketSender.IsRunning())
            {
                socketSender.SetSleepTime(this.SleepTime);
                socketSender.SetSteppingCount(this.SteppingCount);
                socketSender.Start();
            }
            LogUtilServer.All.Info(">>> SocketServer Started");
            return true;
        }

        /// <summary>
        /// Shutdown order: the listener first, then the receiver and sender workers. Next, every
        /// SocketInfo is marked WaitClose and the list is cleared, and the manager's OnStop polls
        /// until the list is empty. The release worker stops last.
        /// </summary>
        public override void OnStop()
        {
            LogUtilServer.All.Info(">>> SocketServer Stop...");

            LogUtilServer.All.Info(">>> SocketServer listen socket Force Stop  ...");
            // Only Select mode nulls m_listenSocket, which makes a later OnRun return early; in
            // AsyncEvent mode the controller's Stop handles the listener.
            if (SocketConstant.SocketModuleType == ServerCommon.SocketModuleType.Select)
            {
                m_listenSocket.Close();
                m_listenSocket = null;
            }
            else if (SocketConstant.SocketModuleType == ServerCommon.SocketModuleType.AsyncEvent)
            {
                m_iocpServer.Stop();
            }
            LogUtilServer.All.Info(">>> SocketServer listen socket Force Stoped listen socket");


            LogUtilServer.All.Info(">>> SocketServer all client Stop ... ");
            
            socketRecevier.Stop();
            socketSender.Stop();

            SocketInfoManager.CloseAll();
            SocketInfoManager.OnStop();

            LogUtilServer.All.Info(">>> SocketServer all client Stoped");

            socketRelease.Stop();
        }

        /// <summary>
        /// In Select mode Accept blocks until a client connects, so each call accepts at most one
        /// connection. In AsyncEvent mode this does nothing, because accepting is left to the
        /// controller. Accept errors are logged and swallowed so the service loop keeps running.
        /// </summary>
        public override void OnRun()
        {
            if (SocketConstant.SocketModuleType == ServerCommon.SocketModuleType.Select)
            {
                if (m_listenSocket == null)
                {
                    LogUtilServer.All.Info("SocketListenService.m_listenSocket == null");
                    return;
                }

                Socket clientSocket = null;
                try
                {
                    clientSocket = m_listenSocket.Accept();

                    OnAcceptSocket(clientSocket);
                }
                catch (Exception e)
                {
                    LogUtilServer.All.Error("socket accept error. ", e);
                }
            }
        }

        public override XServiceType GetServiceType()
        {
            return XServiceType.SocketListenService;
        }


        public void SetHeartBeatIntervalTime(double heartBeatIntervalTime)
        {
            m_heartBeatIntervalTime = heartBeatIntervalTime;
        }

        public override void OnNewWorkThread(int threadId)
        {

        }

        /// <summary>
        /// Public so SocketInfo.OnAcceptSocket and the async controller path can reuse it. The new
        /// SocketInfo stays in status New until BindNetContext is called; it is already in the
        /// manager when returned, so workers can select it immediately.
        /// </summary>
        public SocketInfo OnAcceptSocket(Socket clientSocket)
        {            
            clientSocket.ReceiveTimeout = 1000; // ms
            // Receive buffer is set to 10 bytes, with a blocking 1000 ms receive timeout.
            clientSocket.ReceiveBufferSize = 10;
            clientSocket.Blocking = true;

            SocketInfo info = new SocketInfo();
            info.SocketInfoManagerRef = SocketInfoManager;
            info.socket = clientSocket;
            info.connectTime = TimeUtil.NowDateTime();
            info.NetChannel = m_netChannel;
            info.MessageRegisterRecevier = messageRegisterRecevier;
            info.MessageRegisterSender = messageRegisterSender;
            info.SetHeartBeatIntervalTime(this.HeartBeatIntervalTime);

            LogUtilServer.All.Info(info.flag + "====> socket accept. " + clientSocket.AddressFamily);
            SocketInfoManager.Add(info);

            return info;
        }
    }
}
