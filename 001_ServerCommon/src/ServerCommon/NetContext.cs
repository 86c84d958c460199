/*
 * An abstract per-peer context that is kept apart from any single socket; it queues outgoing
 * messages, tracks auth state and a cached mark, and links to whichever SocketInfo is attached.
 * sendMessage wraps an object in a NetMessage and appends it to WaitSendMessage. It can also add
 * the message to the prior list, and to CachedSendMessage when caching is on. Failed sends collect
 * in SendFailedNetMessageList. Subclasses supply the mark, the auth test and two hooks, and the
 * mark is computed once and cached until reset.
 */
using System;
using System.Collections.Generic;
using ClientServerCommon;
using NetMessageCommon;

namespace ServerCommon
{
    public abstract class NetContext
    {
        /// <summary>NetContext 中不要包含 ClientSessionData.GetChannelName() / SessionNumber 任何类型的ID</summary>
        private Guid guid = Guid.NewGuid();
        public Guid Guid
        {
            get
            {
                return guid;
            }
        }

        /// <summary> NetContext 的构造时间，严格来说是第一个Auth消息的构造时间</summary>
        private DateTime m_createTimeStamp = TimeUtil.NowDateTime();
        public DateTime CreateTimeStamp
        {
            get
            {
                return m_createTimeStamp;
            }
        }


        /// <summary>
        /// 供SendMessage后回填MSG发送失败后回填  
        /// 主要是解决  SocketInfo.Close后，在NetContext之前的sendMesssage并未加入m_waitSendMesssage 
        /// 这部分MESSAGE无法发送出去的   CheckNetContextWaitSendMessage解决不了这部分发送失败问题
        /// 增加  sendMessage的时候进行CHECK 
        /// 这部分只处理发送失败  不再.Add后执行SendMessage的 !m_fristAuthMsg 验证消息. GetInfo.SendInAuthingNetMessageList处理这种情况
        /// </summary>
        private SocketInfo m_socketInfo;
        public SocketInfo SocketInfo
        {
            get
            {
                return m_socketInfo;
            }
        }

        /// <summary>
        /// The main outgoing queue. sendMessage and sendCachedMessage append to it, and the Clear
        /// methods empty it fully or by timestamp.
        /// </summary>
        private List<NetMessage> m_waitSendMessage = new List<NetMessage>();
        public List<NetMessage> WaitSendMessage
        {
            get
            {
                return m_waitSendMessage;
            }
        }


        /// <summary>
        /// Off by default. While it is on, each sendMessage call without dontCacheForce also
        /// records its message in CachedSendMessage.
        /// </summary>
        private bool m_isCacheSendMessage = false;
        public bool IsCacheSendMessage
        {
            get
            {
                return m_isCacheSendMessage;
            }
        }

        private List<NetMessage> m_cachedSendMessage = new List<NetMessage>();
        /// <summary>已经发送但未接受确认消息处理完毕的消息  目前服务器替换GmuLogic使用的是一个NetContext / 基于TCP长连接的设计，我们不假设消息一定会处理完毕</summary>
        public List<NetMessage> CachedSendMessage
        {
            get
            {
                return m_cachedSendMessage;
            }
        }

        /// <summary>
        /// Holds messages sent with priorBeforeSendFailedMessage set; the same instances also sit
        /// in WaitSendMessage.
        /// </summary>
        private List<NetMessage> m_priorSendMessageBeforeSendFailMessage = new List<NetMessage>();
        public List<NetMessage> PriorSendMessageBeforeSendFailMessage
        {
            get
            {
                return m_priorSendMessageBeforeSendFailMessage;
            }
        }

        private int m_currentSerialNumber = 0;
        public int CurrentSerialNumber
        {
            get
            {
                return m_currentSerialNumber;
            }
        }
        /// <summary>
        /// Increments first and returns the new value, so the first call returns 1.
        /// </summary>
        public int IncreaseSerialNumber()
        {
            return m_currentSerialNumber = m_currentSerialNumber + 1;
        }

        /// <summary>
        /// The setter replaces the whole list, so code still holding the old reference keeps
        /// working on the old list.
        /// </summary>
        private List<NetMessage> m_sendFailedNetMessageList = new List<NetMessage>();
        public List<NetMessage> SendFailedNetMessageList
        {
            get
            {
                return m_sendFailedNetMessageList;
            }
            set
            {
                m_sendFailedNetMessageList = value;
            }
        }

        /// <summary>
        /// 代表该SocketInfo正处于验证状态  ForceClose的时候需要用到   验证完消息以后需要把该标记设置为false
        /// 否则会导致Message处理不成功  该位置需要注意 false CLIENT模式下需要注意下 关于Net.ActiveSession
        /// </summary>    
        private bool m_inAuthing = true;
        public bool InAuthing
        {
            get
            {
                return m_inAuthing;
            }
        }
        /// <summary>
        /// Re-enters the auth state and restamps CreateTimeStamp, so the creation time then shows
        /// the latest auth start rather than construction.
        /// </summary>
        public void SetInAuthingStart()
        {
            this.m_inAuthing = true;
            m_createTimeStamp = TimeUtil.NowDateTime();
        }
        public void SetInAuthingCompleted()
        {
            this.m_inAuthing = false;
        }
        private List<NetMessage> m_sendInAuthingNetMessageList = new List<NetMessage>();
        public List<NetMessage> SendInAuthingNetMessageList
        {
            get
            {
                return m_sendInAuthingNetMessageList;
            }
            set
            {
                m_sendInAuthingNetMessageList = value;
            }
        }


        public abstract void OnInit();
        /// <summary>
        /// Called by GetNetContextMark and ResetNetContextMark; the result becomes the key under
        /// which NetContextManager stores this context.
        /// </summary>
        public abstract string OnGetNetContextMark();
        public abstract bool OnIsAuthNetMessage(NetMessage msg);
        /// <summary>检测到失败消息队列前执行   支持消息上下文 比如某一些消息需要连同后续消息上下文处理后删除 而不再Add回去</summary>

        public abstract void OnBeforeCheckNetContextWaitSendMessage();   

        /// <summary>
        /// Looks up msg's registered MessageType, stamps the load-test send time and appends the
        /// message to WaitSendMessage. The same NetMessage instance may also go into the prior list
        /// and, when caching is on and dontCacheForce is false, into CachedSendMessage, so clearing
        /// one list leaves it in the others.
        /// </summary>
        public void sendMessage(object msg, bool dontCacheForce = false, bool priorBeforeSendFailedMessage = false)
        {
            MessageType msgType = GetMessageType(msg);

            NetMessage netMsg = new NetMessage(msgType, msg, 0);
            netMsg.SetLoadTestLogicSendTime(TimeUtil.NowDateTime());

            LogUtilServer.All.Debug("ADD MSG by sendMessage. " + netMsg.ToString());
            WaitSendMessage.Add(netMsg);

            if (priorBeforeSendFailedMessage)
            {
                m_priorSendMessageBeforeSendFailMessage.Add(netMsg);
            }
            if (IsCacheSendMessage && !dontCacheForce)
            {
                m_cachedSendMessage.Add(netMsg);
            }
        }

        /// <summary>
        /// Appends in order and logs each message at Info level; an empty list adds nothing.
        /// </summary>
        public void AddRangeSendFailedNetMessage(List<NetMessage> netMessages)
        {
            foreach (NetMessage msg in netMessages)
            {
                string logStr = "send fail message to add failed list. " + msg.ToStringDetail();
                LogUtilServer.All.Info(logStr);
                SendFailedNetMessageList.Add(msg);
            }
        }

        /// <summary>
        /// Builds the same NetMessage as sendMessage but queues nothing and sets no send time.
        /// </summary>
        public NetMessage ConvertProtobuffMsgToNetMessage(object msg)
        {
            MessageType msgType = GetMessageType(msg);
            NetMessage netMsg = new NetMessage(msgType, msg, 0);
            return netMsg;
        }

        /// <summary>
        /// Re-queues messages that are already built, without caching them again or changing their
        /// timestamps.
        /// </summary>
        public void sendCachedMessage(List<NetMessage> netMessageList)
        {
            WaitSendMessage.AddRange(netMessageList);
        }


        /// <summary>
        /// Calling ToString computes and caches the mark through GetNetContextMark if it is not
        /// cached yet.
        /// </summary>
        public override string ToString()
        {
            string retString = string.Format("[NetContext] [ Guid = {0} GetClientMark() = {1}]",
                                                CommonUtil.ToStringWithNull(Guid),
                                                CommonUtil.ToStringWithNull(GetNetContextMark())
                                                );
            return retString;
        }

        public void TurnOnCacheSendMessage()
        {
            m_isCacheSendMessage = true;
        }
        public void TurnOffCacheSendMessage()
        {
            m_isCacheSendMessage = false;
        }
        public void ClearCacheSendMessage()
        {
            LogUtilServer.All.Info("ClearCacheSendMessage. NetContextMark = " + GetNetContextMark());
            foreach (NetMessage msg in this.CachedSendMessage)
            {
                LogUtilServer.All.Info("CLEAR MSG in Cache Send. " + msg.ToString());
            }
            CachedSendMessage.Clear();
        }
        public void ClearWaitSendMessage()
        {
            LogUtilServer.All.Info("ClearWaitSendMessage. NetContextMark = " + GetNetContextMark());
            foreach (NetMessage msg in this.WaitSendMessage)
            {
                LogUtilServer.All.Info("CLEAR MSG in Wait Send. " + msg.ToString());
            }
            WaitSendMessage.Clear();
        }
        /// <summary>客户端模式有的时候需要清除某个时间戳之前的WaitSend的消息   这个需要策划去看 UILoadReport的时候需要</summary>
        public void ClearWaitSendMessageBeforeTimeStamp(DateTime timeStamp)
        {
            // Removes only messages whose GenerateTime is strictly earlier than timeStamp; one
            // generated at exactly timeStamp stays. Logging runs in its own pass before RemoveAll,
            // because the list cannot be changed while foreach enumerates it.
            LogUtilServer.All.Info("ClearWaitSendMessageBeforeTimeStamp. NetContextMark = " + GetNetContextMark() + " timeStamp = " + timeStamp);
            foreach (NetMessage msg in this.WaitSendMessage)
            {
                if (timeStamp.CompareTo(msg.GenerateTime) > 0)
                {
                    LogUtilServer.All.Info("CLEAR MSG in Wait Send. " + msg.ToString());
                }
            }
            WaitSendMessage.RemoveAll(p => timeStamp.CompareTo(p.GenerateTime) > 0);
        }
        public void ForceClearSendFailedNetMessageList()
        {
            LogUtilServer.All.Info("ForceClearSendFailedNetMessageList. NetContextMark = " + GetNetContextMark());
            foreach (NetMessage msg in this.SendFailedNetMessageList)
            {
                LogUtilServer.All.Info("CLEAR MSG by ForceClearSendFailedNetMessageList. " + msg.ToString());
            }
            SendFailedNetMessageList.Clear();
        }

        public MessageType GetMessageType(object msg)
        {
            MessageType msgType = SocketInfo.MessageRegisterSender.getMessageType(msg);
            return msgType;
        }

        private string m_mark = null; 
        /// <summary>
        /// The mark that NetContextSocketConnector falls back to when no client mark is set.
        /// </summary>
        public static readonly string NET_CONTEXT_MARK_ONLY_ONE = "OnlyOne";
        public static readonly string FORCE_MARK_PREFIX = "ForceMark:";

        /// <summary>
        /// The first non-null result of OnGetNetContextMark is cached, so later changes in the
        /// subclass are ignored until ResetNetContextMark. A null result is not cached, and the
        /// hook runs again on the next call.
        /// </summary>
        public string GetNetContextMark()   //当前只有在SOCKET关闭的时候才会重置 所以可以用于回收互动连接资源   慎用
        {
            if (null == m_mark)
            {
                m_mark = OnGetNetContextMark();
            }
            return m_mark;
        }
        /// <summary>
        /// Forced marks carry the "ForceMark:" prefix, which NetContextManager.AddNetContext logs
        /// as an error; a later ResetNetContextMark replaces the forced mark.
        /// </summary>
        public void ForceSetNetContextMark(string mark)
        {
            m_mark = FORCE_MARK_PREFIX + mark;
        }
        /// <summary>  专门用 针对companion   userId变化的时候   </summary>
        public void ResetNetContextMark()
        {
            // Unlike GetNetContextMark, this always asks the subclass again. It throws on null and
            // leaves m_mark null in that case. Otherwise it tells the attached SocketInfo, if
            // there is one, to reset its bind cache.
            m_mark = OnGetNetContextMark();
            if (null == m_mark)
            {
                throw new Exception("Reset Mark Failed.");
            }
            if (null != SocketInfo)
            {
                SocketInfo.ResetBindNetContextMarkCache();
            }
        }

        public void SetSocketInfo(SocketInfo socketInfo)
        {
            m_socketInfo = socketInfo;
        }
    }
}
