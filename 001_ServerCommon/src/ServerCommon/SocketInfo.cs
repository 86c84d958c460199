/*
 * Holds all per-connection state that the listen service, SocketInfoManager and the worker threads
 * share for one socket. Its status moves from New to Working through BindNetContext, to WaitClose
 * through WantToClose, to Failed through SetFailed, and to Closed through close. The manager's
 * select uses the occupied flag and two arrays indexed by SocketInfoSelectorType, selector
 * counters and last-check times, to let the receiver, sender, logic and release workers take turns
 * on the same connection. OnReceiveBuffToNetMessages turns raw received bytes into messages
 * through a carry-over stream and updates heartbeat state. The second partial block keeps
 * per-selector message statistics.
 */
using System.Net;
using System.Net.Sockets;
using System;
using System.IO;
using System.Collections.Generic;
using ServerCommon;
using ClientServerCommon;
using IOCP.Server;

namespace ServerCommon
{
    public partial class SocketInfo
    {
        /// <summary>
        /// Fills every slot of both per-selector arrays with the current time and zero, and creates
        /// one statistics entry for each SocketInfoSelectorType value. Because of this, the
        /// dictionary lookups in the statistics methods cannot miss for a defined type.
        /// </summary>
        public SocketInfo()
        {
            for (int i = 0; i < m_lastSelectorCheckTime.Length; i++)
            {
                m_lastSelectorCheckTime[i] = TimeUtil.NowDateTime();
                m_socketSelectorTypeCounter[i] = 0;
            }
            lastHeartBeatTime = TimeUtil.NowDateTime();

            foreach (SocketInfoSelectorType enumItem in System.Enum.GetValues(typeof(SocketInfoSelectorType)))
            {
                m_netMessageStatistics.Add(enumItem, new NetMessageStatistics());
            }
        }

        SocketInfoManager m_socketInfoManagerRef;
        public SocketInfoManager SocketInfoManagerRef
        {
            get { return m_socketInfoManagerRef; }
            set { m_socketInfoManagerRef = value; }
        }

        public Socket socket;

        private AsyncUserToken m_asyncUserTokenRef;
        public AsyncUserToken AsyncUserTokenRef
        {
            get { return m_asyncUserTokenRef; }
        }
        public void SetAsyncUserToken(AsyncUserToken asyncUserToken)
        {
            m_asyncUserTokenRef = asyncUserToken;
        }
        // New=>Working=>WaitClose=>Closed or new, => Failed => Closed
        private SocketInfoStatus m_socketInfoStatus = SocketInfoStatus.New;
        public SocketInfoStatus SocketInfoStatus
        {
            get { return m_socketInfoStatus; }
        }

        /// <summary>
        /// Cached only once the socket reports Connected. While it is disconnected, each read
        /// builds a fresh placeholder and caches nothing, so a read after connecting still picks up
        /// the real endpoints. The C and S labels are fixed and do not follow socketInfoType.
        /// </summary>
        private string m_flag = null;
        public string flag
        {
            get
            {
                if (m_flag == null)
                {
                    // This dereferences socket, so reading flag after close() has set socket to
                    // null throws; close() reads it before.
                    if (socket.Connected)
                    {
                        m_flag = string.Format("[ socket L:{0}({1}) <-> R:{2}({3}) ] ",
                                            socket.LocalEndPoint.ToString(), "C",
                                            socket.RemoteEndPoint.ToString(), "S");
                    }
                    else
                    {
                        return string.Format("[ socket L:{0}({1}) <-> R:{2}({3}) ] ",
                                            "?", "C",
                                            "?", "S");
                    }
                }

                return m_flag;
            }
        }

        public byte[] m_receiveBuffForSocket;
        public MemoryStream tempReceiveStream;

        public int wantToRecevieBodyLength = 0;
        /// <summary>
        /// SocketInfoManager.select sets this and skips any info that has it, so a worker that took
        /// this info keeps it to itself until the flag is cleared again.
        /// </summary>
        public bool occupied = false;

        public int[] m_selectorCount = new int[System.Enum.GetNames(typeof(SocketInfoSelectorType)).Length];
        public long receiveTotalLength = 0;
        public long sendTotalLength = 0;


        public SocketInfoType socketInfoType;

        public DateTime connectTime;
        public DateTime lastHeartBeatTime;
        public bool waitLastHeartBeatReturn = false;

        public DateTime wantToCloseTime;

        /// <summary>
        /// Both per-selector arrays are sized by the number of enum names and indexed by (int)
        /// casts, which assumes SocketInfoSelectorType values run from 0 to count-1.
        /// </summary>
        public DateTime[] m_lastSelectorCheckTime = new DateTime[System.Enum.GetNames(typeof(SocketInfoSelectorType)).Length];
        public bool needCheckLastTime = true;

        private int[] m_socketSelectorTypeCounter = new int[System.Enum.GetNames(typeof(SocketInfoSelectorType)).Length];
        public int[] SocketSelectorTypeCounter
        {
            get { return m_socketSelectorTypeCounter; }
        }
        /// <summary>
        /// Cap for the selector counters: twice the number of selector types, e.g. 4 types give 8.
        /// </summary>
        public readonly int SOCKET_SELECTOR_TYPE_COUNTER_MAX_VALUE = System.Enum.GetNames(typeof(SocketInfoSelectorType)).Length * 2;
        private int m_selectedCount = 0;
        private double m_accumulativeIntervalTime = 0;
        private Guid m_guid = Guid.NewGuid();
        public Guid Guid
        {
            get { return m_guid; }
        }
        // m_bindNetContextMarkCache to write log
        private string m_bindNetContextMarkCache = null;
        public string BindNetContextMarkCache
        {
            get { return m_bindNetContextMarkCache; }
        }

        LockQueue<NetMessage> m_receiveMessageQ = new LockQueue<NetMessage>();
        public LockQueue<NetMessage> ReceiveMessageQ
        {
            get { return m_receiveMessageQ; }
        }
        LockQueue<NetMessage> m_sendMessageQ = new LockQueue<NetMessage>();
        public LockQueue<NetMessage> SendMessageQ
        {
            get { return m_sendMessageQ; }
        }

        /// <summary>
        /// The load-test send time is stamped only if unset, so a message enqueued again keeps its
        /// first stamp.
        /// </summary>
        public void SendMessageQEnqueue(NetMessage msg)
        {
            if (msg.LoadTestLogicSendTime == DateTime.MinValue)
            {
                msg.SetLoadTestLogicSendTime(TimeUtil.NowDateTime());
            }
            m_sendMessageQ.Enqueue(msg);
        }

        NetChannel m_netChannel;
        public NetChannel NetChannel
        {
            get { return m_netChannel; }
            set { m_netChannel = value; }
        }

        private double m_heartBeatIntervalTime = SocketConstant.HeartBeatIntervalTime;
        public double HeartBeatIntervalTime
        {
            get { return m_heartBeatIntervalTime; }
        }
        public void SetHeartBeatIntervalTime(double heartBeatIntervalTime)
        {
            m_heartBeatIntervalTime = heartBeatIntervalTime;
        }

        NetContext m_netContext;
        public NetContext NetContext
        {
            get { return m_netContext; }
        }

        public Dictionary<SocketInfoSelectorType, NetMessageStatistics> m_netMessageStatistics = new Dictionary<SocketInfoSelectorType, NetMessageStatistics>();

        public bool hasForceSendRemain = false;

        ClientServerCommon.MessageRegister m_messageRegisterRecevier;
        public ClientServerCommon.MessageRegister MessageRegisterRecevier
        {
            get { return m_messageRegisterRecevier; }
            set { m_messageRegisterRecevier = value; }
        }
        ClientServerCommon.MessageRegister m_messageRegisterSender;
        public ClientServerCommon.MessageRegister MessageRegisterSender
        {
            get { return m_messageRegisterSender; }
            set { m_messageRegisterSender = value; }
        }


        public string DetailFlag
        {
            get
            {
                string str = flag + " NetChannel = ";
                str += NetChannel;
                str += " NetContextMark = ";
                if (NetContext != null && NetContext.GetNetContextMark() != null)
                {
                    str += NetContext.GetNetContextMark();
                }
                else
                {
                    str += "Unknown";
                }

                return str;
            }
        }


        public void SetFailed()
        {
            m_socketInfoStatus = SocketInfoStatus.Failed;
        }

        /// <summary>
        /// WaitClose makes the info eligible for the Release selector in SocketInfoManager;
        /// wantToCloseTime starts the clock that isOverCloseDelayTime reads.
        /// </summary>
        public void WantToClose()
        {
            m_socketInfoStatus = SocketInfoStatus.WaitClose;
            wantToCloseTime = TimeUtil.NowDateTime();

            LogUtilServer.All.Info(flag + "WantToClose");
        }

        // for Time out close.
        public bool isOverCloseDelayTime()
        {
            TimeSpan timespan = TimeUtil.NowDateTime() - wantToCloseTime;
            return timespan.TotalSeconds > 20000;
        }

        /// <summary>
        /// Shutdown is attempted only on a connected socket, but Close is always called. Any
        /// exception is logged, and the finally block still nulls the socket, sets Closed and drops
        /// the context. The log line uses closeFlag because socket is null by then.
        /// </summary>
        public void close()
        {
            string closeFlag = flag;
            try
            {
                if (socket.Connected)
                {
                    socket.Shutdown(SocketShutdown.Both);
                }
                else
                {
                    LogUtilServer.All.Info(flag + "socket has been shutdown. can't shutdown again.");
                }
                socket.Close();
            }
            catch (Exception e)
            {
                LogUtilServer.All.Error("Throw on close socket : " + e.Message, e);
            }
            finally
            {
                socket = null;
                m_socketInfoStatus = SocketInfoStatus.Closed;
                m_netContext = null;
            }
            tempReceiveStream = null;

            LogUtilServer.All.Info(closeFlag + "<==== shutdown socket. real. ");
        }

        /// <summary>
        /// Links both ways: the context gets this info, and this info caches the context's mark for
        /// logging. Only a New info is promoted to Working; WaitClose, Failed or Closed are left
        /// unchanged. netContext must not be null, since it is dereferenced at once.
        /// </summary>
        public void BindNetContext(NetContext netContext, bool isServer, string reason)
        {
            netContext.SetSocketInfo(this);
            m_netContext = netContext;
            m_bindNetContextMarkCache = m_netContext.GetNetContextMark();

            if (isServer)
            {
                socketInfoType = SocketInfoType.Server;
            }
            else
            {
                socketInfoType = SocketInfoType.Client;
            }

            if (SocketInfoStatus == ServerCommon.SocketInfoStatus.New)
            {
                m_socketInfoStatus = ServerCommon.SocketInfoStatus.Working;
            }

            LogUtilServer.All.Info(flag + " BindNetContext netContext = " + m_netContext.ToString() + " reason = " + reason);
        }

        /// <summary>
        /// Client-type infos keep their context and only log when it is missing. Server-type infos
        /// clear the link on both sides.
        /// </summary>
        public void UnBindNetContext()
        {
            if (socketInfoType == SocketInfoType.Client)
            {
                if (NetContext == null)
                {
                    // ignore
                    LogUtilServer.All.Info(flag + " UnBindNetContext netContext = null. socketType == SocketType.Client");
                }
            }
            else
            {
                if (m_netContext != null)
                {
                    LogUtilServer.All.Info(flag + " UnBindNetContext netContext = " + m_netContext.ToString());
                    m_netContext.SetSocketInfo(null);
                    m_netContext = null;
                }
            }
        }

        public void ResetBindNetContextMarkCache()
        {
            if (NetContext != null)
            {
                m_bindNetContextMarkCache = NetContext.GetNetContextMark();
            }
        }

        /// <summary>
        /// Both remote getters cast RemoteEndPoint to IPEndPoint and throw once close has nulled
        /// the socket.
        /// </summary>
        public IPAddress GetRemoteIPAddress()
        {	
			return ((IPEndPoint)socket.RemoteEndPoint).Address; 
        }

        public int GetRemotePort()
        {
            return ((IPEndPoint)socket.RemoteEndPoint).Port;
        }

        /// <summary>
        /// True if the time check is disabled or if more than 0.001 s has passed since Selected
        /// last ran for this type.
        /// </summary>
        public bool SelectorCheckByLastCheckTime(SocketInfoSelectorType socketSelectorType)
        {
            if (!needCheckLastTime)
            {
                return true;
            }

            if (TimeUtil.TimeSpanInSecond(m_lastSelectorCheckTime[(int)socketSelectorType], TimeUtil.NowDateTime()) > 0.001f)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the highest counter, where the first index wins ties. If that index is this type,
        /// returns true. Otherwise bumps this type's counter, clamps the highest slot to the cap,
        /// and returns false. Example with counters [3,5,1] and type 2: the max is at index 1, so
        /// it returns false and the counters become [3,5,2].
        /// </summary>
        public bool SelectorCheckByTypeCounter(SocketInfoSelectorType socketSelectorType)
        {
            int maxValue = -1;
            int maxIndex = 0;
            for (int i = 0; i < m_socketSelectorTypeCounter.Length; i++)
            {
                if (m_socketSelectorTypeCounter[i] > maxValue)
                {
                    maxValue = m_socketSelectorTypeCounter[i];
                    maxIndex = i;
                }
            }

            if (maxIndex == ((int)socketSelectorType))
            {
                return true;
            }
            else
            {
                m_socketSelectorTypeCounter[((int)socketSelectorType)]++;
                if (m_socketSelectorTypeCounter[maxIndex] > SOCKET_SELECTOR_TYPE_COUNTER_MAX_VALUE)
                {
                    m_socketSelectorTypeCounter[maxIndex] = SOCKET_SELECTOR_TYPE_COUNTER_MAX_VALUE;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds 1 to every counter and resets the chosen type's counter to 0, so the type left
        /// waiting longest ends up with the highest value. It also stores the gap since this type
        /// was last selected. When the count passes 300000, the average gap in ms (seconds × 1000 /
        /// count) is logged and both totals reset.
        /// </summary>
        public void Selected(SocketInfoSelectorType socketSelectorType)
        {
            for (int i = 0; i < m_socketSelectorTypeCounter.Length; i++)
            {
                m_socketSelectorTypeCounter[i]++;
            }
            m_socketSelectorTypeCounter[(int)socketSelectorType] = 0;

            DateTime nowTime = TimeUtil.NowDateTime();
            double intervalTime = TimeUtil.TimeSpanInSecond(m_lastSelectorCheckTime[(int)socketSelectorType], nowTime);
            m_lastSelectorCheckTime[(int)socketSelectorType] = nowTime;

            m_selectedCount++;
            m_accumulativeIntervalTime += intervalTime;
            if (m_selectedCount > 300000)
            {
                LogUtilServer.All.Debug("SocketInfo Selected. " + flag + " socketSelectorType = " + socketSelectorType + " avgIntervalTime = " + m_accumulativeIntervalTime * 1000 / m_selectedCount);
                m_selectedCount = 0;
                m_accumulativeIntervalTime = 0;
            }
        }

        public void SetSelectorCounterValue(SocketInfoSelectorType socketSelectorType, int counterValue)
        {
            m_socketSelectorTypeCounter[(int)socketSelectorType] = counterValue;
        }

        /// <summary>
        /// For a client-type info without a context, the only difference is the extra log line
        /// before returning. The pre-send hook runs once, then each waiting message gets the
        /// context's next serial number in list order and goes through SendMessageQEnqueue. The
        /// list is cleared after the loop, not during it.
        /// </summary>
        public void CheckNetContextWaitSendMessage()
        {
            if (socketInfoType == SocketInfoType.Client)
            {
                if (NetContext == null)
                {
                    LogUtilServer.All.Info("socketType == SocketType.Client && NetContext == null.  CheckNetContextWaitSendMessage no useful. ");
                    return;
                }
            }
            if (NetContext == null) return;

            if (NetContext.WaitSendMessage.Count > 0)
            {
                NetContext.OnBeforeCheckNetContextWaitSendMessage();
                foreach (NetMessage msg in NetContext.WaitSendMessage)
                {
                    msg.SerialNumber = NetContext.IncreaseSerialNumber();

                    SendMessageQEnqueue(msg);
                    LogUtilServer.All.Debug(flag + " add NetContext.WaitSendMessage to socketInfo.SendMessageQ. msg.MessageId = " + msg.MessageId);
                }
                NetContext.WaitSendMessage.Clear();
            }
        }


        // logic:
        //     socket.received data ->  tempstream (receiveBuffToNetMessages) ->  m_receiveMessageQ 
        //                  ->    netChannel.OnReceiveNetMessage   ->  m_receiveMessageQ.empty

        // ret:
        //     return the decoded messages
        public static List<NetMessage> OnReceiveBuffToNetMessages(SocketInfo socketInfo, byte[] receiveBuffForSocket, int receiveNumber, MessageRegister messageRegister)
        {
            socketInfo.m_receiveBuffForSocket = receiveBuffForSocket;
            socketInfo.receiveTotalLength += (receiveNumber);

            LogUtilServer.All.Debug(socketInfo.flag + " receive ... size " + receiveNumber);

            List<NetMessage> messages = NetTools.writeTempReceiveBuff(socketInfo.m_receiveBuffForSocket, receiveNumber,
                                                                      ref (socketInfo.tempReceiveStream),
                                                                      socketInfo.flag, messageRegister.ProbuffRegister);

            DateTime recvTime = TimeUtil.NowDateTime();
            foreach (NetMessage msg in messages)
            {
                msg.SetLoadTestSocketRecvTime(recvTime);

                if (LogUtilServer.LogLevelSetting == NetMessageCommon.LogLevel.Debug)
                {
                    string logMsg = "RECV MSG. " + socketInfo.DetailFlag + " " + msg.ToStringDetail();
                    LogUtilServer.All.Debug(logMsg);
                    LogUtilServer.GameLogic.Debug(logMsg);
                }
                
                // A heartbeat refreshes lastHeartBeatTime, which SocketInfoManager.CanSelected
                // reads to decide when an idle client-type Sender is due.
                if (msg.MessageId == NetMessageCommon.MessageType.NET_HEART_BEAT)
                {
                    socketInfo.lastHeartBeatTime = TimeUtil.NowDateTime();
                }

                // Feedback gets its return time stamped and clears the wait flag, so the next
                // heartbeat round is no longer pending.
                if (msg.MessageId == NetMessageCommon.MessageType.NET_HEART_BEAT_FEEDBACK)
                {
                    NetMessageCommon.NetHeartBeatFeedback feedback = msg.ProbuffObject as NetMessageCommon.NetHeartBeatFeedback;
                    feedback.returnTimeStamp = TimeUtil.DateTimeToString(recvTime);
                    socketInfo.waitLastHeartBeatReturn = false;
                }
            }

            return messages;
        }

        /// <summary>
        /// Forwards to the listen service, which creates and registers a separate SocketInfo for
        /// clientSocket.
        /// </summary>
        public static void OnAcceptSocket(SocketInfo socketInfo, ClientServerCommon.SocketListenService socketListenService, Socket clientSocket)
        {
            socketListenService.OnAcceptSocket(clientSocket);
        }
    }

    partial class SocketInfo
    {
        static int m_receiveMessageCount = 0;
        static long m_receiveMessageSize = 0;

        /// <summary>
        /// Both statistics lookups depend on the constructor having added every selector type.
        /// </summary>
        public void NetMessageStatisticsRecord(SocketInfoSelectorType socketInfoSelectorType, NetMessageCommon.MessageType messageType)
        {
            m_netMessageStatistics[socketInfoSelectorType].Record(messageType);
        }
        public int NetMessageStatisticsCountInSecond(SocketInfoSelectorType socketInfoSelectorType, NetMessageCommon.MessageType messageType)
        {
            return m_netMessageStatistics[socketInfoSelectorType].CountInSecond(messageType);
        }

        /// <summary>
        /// Only the Receiver statistics are checked against the limit; messageType reports the type
        /// that was found.
        /// </summary>
        public bool NetMessageStatisticsHasOverReceiveFrequencyLimit(int limit, out NetMessageCommon.MessageType messageType)
        {
            return m_netMessageStatistics[SocketInfoSelectorType.Receiver].HasOverReceiveFrequencyLimit(limit, out messageType);
        }
    }
}
