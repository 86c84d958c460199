/*
 * Runs as a worker service that, on each pass, takes one socket selected for sending, gathers the
 * messages due on it into one list and writes them as a single encoded package. A server socket in
 * WaitClose just drains its queue. Otherwise a client may get a heartbeat, client connections
 * still authenticating hold back non-auth messages, and authenticated sockets first replay failed
 * and held-back messages. A failed send returns the list to the NetContext for later replay, and
 * occupied is cleared on every exit so the socket can be selected again.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using ClientServerCommon;
using NetMessageCommon;


namespace ServerCommon
{
    public class SocketSender : XService
    {
        private SocketInfoManager socketInfoManager;
        private MessageRegister messageRegister;
        int m_hitCount = 0;
        public override bool OnStart()
        {
            return true;
        }

        public override void OnStop()
        {
        }

        /// <summary>
        /// Same rule as the receiver: the client socket count, never below 1.
        /// </summary>
        protected override int OnDynamicCalculateStepCount()
        {
            int clientSocketCount = socketInfoManager.ClientSocketList.Count;
            int capticyLimit = Math.Max(1, clientSocketCount);
            return capticyLimit;
        }
        public override void OnRun()
        {
            SocketInfo socketInfo = socketInfoManager.select(SocketInfoSelectorType.Sender, System.Threading.Thread.CurrentThread.ManagedThreadId);
            if (socketInfo == null)
            {
                return;
            }

            NetContext netContext = socketInfo.NetContext;

            // 准备要发送的所有消息. 组成一合并发包
            List<NetMessage> netMessageList = new List<NetMessage>();

            try
            {
                
                // 服务端， 如果是waitClose 状态，发送所有消息，然后关闭
                if (socketInfo.socketInfoType == SocketInfoType.Server && socketInfo.SocketInfoStatus == SocketInfoStatus.WaitClose)
                {
                    // This branch does not need netContext, so a closing server socket flushes its
                    // queue even without one.
                    netMessageList.AddRange(socketInfo.SendMessageQ.DequeueList());  
                }
                else
                {
                    // Without a context nothing else can be gathered, so the socket is released
                    // for a later pass.
                    if (netContext==null )
                    {
                        socketInfo.occupied = false;
                        return;
                    }
                    //心跳
                    if (socketInfo.socketInfoType == SocketInfoType.Client)
                    {
                        // Once more than HeartBeatIntervalTime seconds have passed, a heartbeat
                        // goes first in the list. Restamping lastHeartBeatTime restarts the
                        // interval, and the flag set here is what the receiver times against
                        // HeartBeatFeedbackTimeOut.
                        if (TimeUtil.TimeSpanInSecond(socketInfo.lastHeartBeatTime, TimeUtil.NowDateTime()) > socketInfo.HeartBeatIntervalTime)
                        {
                            socketInfo.lastHeartBeatTime = TimeUtil.NowDateTime();
                            socketInfo.waitLastHeartBeatReturn = true;

                            NetHeartBeat netHeartBeat = new  NetHeartBeat();
                            netHeartBeat.timeStamp = TimeUtil.DateTimeToString(TimeUtil.NowDateTime());
                            NetMessage netMessageHeartBeat = socketInfo.NetContext.ConvertProtobuffMsgToNetMessage(netHeartBeat);
                            netMessageHeartBeat.SetLoadTestLogicSendTime(TimeUtil.NowDateTime());
                            netMessageList.Add(netMessageHeartBeat);
                        } 
                    }
                    
                    if (netContext.InAuthing)
                    {
                        // 所有的消息 处理开始
                        netMessageList.AddRange( socketInfo.SendMessageQ.DequeueList());

                        // 重定位正在认证的socket下发送的消息，目的是缓存不属于 NetMessageAuth 内的消息 

                        if (netContext.SocketInfo.socketInfoType == SocketInfoType.Client)
                        {
                            // Every message is tested, including any heartbeat added above.
                            // Rejected ones move to SendInAuthingNetMessageList and are removed in
                            // a second loop, because removing inside the foreach would throw
                            // InvalidOperationException.
                            List<NetMessage> removeNetMessageList = null;
                            foreach (NetMessage netMessage in netMessageList)
                            {
                                if (!netContext.OnIsAuthNetMessage(netMessage))
                                {
                                    netContext.SendInAuthingNetMessageList.Add(netMessage);
                                    if (removeNetMessageList == null)
                                    {
                                        removeNetMessageList = new List<NetMessage>();
                                    }
                                    removeNetMessageList.Add (netMessage);
                                    LogUtilServer.All.Info("Cache NetMessage In Authing. "+ netMessage.ToStringDetail ());
                                }
                            } 
                            if (removeNetMessageList != null)
                            {
                                foreach (NetMessage netMessage in removeNetMessageList)
                                {
                                    netMessageList.Remove (netMessage);
                                } 
                            }
                        }
                    }
                    else // 已经认证的
                    {
                        // Becomes true only when the failed list is non-empty and
                        // PriorSendMessageBeforeSendFailMessage has entries.
                        bool jumpRequestReloginSuccess = false; // 如果是先发送了具有建议 的消息，需要一个标记，以避免在下一步删除掉相应的消息

                        // Order in the package: priority messages, then failed messages, then
                        // messages held during authentication, then the newly dequeued queue. Each
                        // held list is cleared once it has been copied.
                        if (netContext.SendFailedNetMessageList.Count > 0)
                        {
                            foreach (NetMessage netMessage in netContext.PriorSendMessageBeforeSendFailMessage)
                            {
                                netMessageList.Add(netMessage);
                                jumpRequestReloginSuccess = true;
                            }
                            LogUtilServer.All.Info("Resend send failed message. count = " + netContext.SendFailedNetMessageList.Count);
                            netMessageList.AddRange(netContext.SendFailedNetMessageList);
                            netContext.SendFailedNetMessageList.Clear();
                        }

                        if(netContext.SendInAuthingNetMessageList.Count >0)
                        {
                            LogUtilServer.All.Info("Resend send cache message in authing. count = " + netContext.SendInAuthingNetMessageList.Count);
                            netMessageList.AddRange(netContext.SendInAuthingNetMessageList);
                            netContext.SendInAuthingNetMessageList.Clear();
                        }


                       List<NetMessage> socketSendMessageQDeququeList = socketInfo.SendMessageQ.DequeueList();

                       /*****************************************************************************
                        *  如果 先发送了具有建议 RequestRelogin 的消息 （PriorSendMessageBeforeSendFailMessage形式）， 
                        *  在下一步处理中会有重复的消息（因为 也会从  socketInfo.SendMessageQ.DequeueList()) 中 取出 ）
                        *  而这里不能使用从ListA中减去未一个ListB 的想发，因为NetMessage 对象相同，多个 NetMessage 的属性也相同，匹配条件为两对象的名柄相同
                        *  处理方式为 将属于ListB的由socketInfo.SendMessageQ.DequeueList())产生的消息 从Listd 中移除
                        *  在列表B中的消息，是发送失败的重发消息 这时将socketInfo.SendMessageQ.DequeueList())产生的消息合并到 netMessageList  中*****************************************************************************/
                       if (jumpRequestReloginSuccess)
                       {
                           foreach (NetMessage netMessage in netContext.PriorSendMessageBeforeSendFailMessage)
                           {
                               socketSendMessageQDeququeList.Remove(netMessage);
                           } 
                       }
                       // Cleared on every authenticated pass, even when the failed list was empty
                       // and these messages were not added.
                       netContext.PriorSendMessageBeforeSendFailMessage.Clear();
                       netMessageList.AddRange(socketSendMessageQDeququeList);

                    }
                }

                //把socket用完，不然会阻塞
                if (netMessageList.Count == 0)
                {
                    socketInfo.occupied = false;
                    return;
                }

                SendNetMessageList(socketInfo, netMessageList); ;
            }
            catch (Exception exp)
            {
                LogUtilServer.All.Error(socketInfo.flag + "Throw in sending : " + exp.Message, exp);
                // The whole gathered list, including bytes that may already have gone out, is
                // handed back to the NetContext for replay.
                socketInfo.SetFailed();
                if (netMessageList != null)
                {
                    if (netContext != null)
                    {
                        netContext.AddRangeSendFailedNetMessage(netMessageList);
                    }
                }

            }
            // socket is free now 
            socketInfo.occupied = false;
        }

        /// <summary>
        /// Encodes every message into one stream, writes it and counts the bytes actually sent. A
        /// short write fails the socket and moves the list to the failed list. A full write records
        /// timing and statistics, then clears the list.
        /// </summary>
        private void SendNetMessageList(SocketInfo socketInfo,List<NetMessage> netMessageList)
        {
            DateTime start = TimeUtil.NowDateTime();
            Socket sk = null;
            sk = socketInfo.socket;
            MemoryStream sr = ClientServerCommon.NetTools.encodeNetMessage2StreamSendPackage(netMessageList, this.messageRegister.ProbuffRegister);
            
            
            sr.Position = 0;

            if (sr.Length > 0)
            {
                LogUtilServer.All.Debug("Hint count. Send threadId = " + System.Threading.Thread.CurrentThread.ManagedThreadId + " hitCount = " + m_hitCount);
                m_hitCount = 0;
            }


            int count = 0;
            // Allows Length / SEND_SAFE_VALUE + 1 attempts, each sending every byte not yet sent
            // starting at offset count. For example, a package 2.5 times SEND_SAFE_VALUE long gets
            // 2 + 1 = 3 attempts. The loop stops when all bytes are out or the attempts run out.
            for (int sendTryTime = (int)(sr.Length / SocketParam.SEND_SAFE_VALUE) + 1; count < sr.Length && sendTryTime > 0; )
            {
                int sendDiffSize = (int)(sr.Length - count);
                byte[] byteToSend = new byte[sendDiffSize];
                sr.Position = count;
                sr.Read(byteToSend, 0, sendDiffSize);

                // 使用最基本的 send(data) . 试试看
                int sendNumber = sk.Send(byteToSend);
                
                int sendNumberIndex2 = sk.Send(byteToSend,0,0,SocketFlags.None);
               
                // Send returns how many bytes were accepted, which can be fewer than offered, so
                // the next attempt resumes from the new offset.
                count += sendNumber;
                socketInfo.sendTotalLength += sendNumber;

                sendTryTime--;
            }

            // The attempts ran out with bytes still unsent, so the whole list is queued for
            // replay, not just the unsent tail.
            if (count < sr.Length)
            {
                LogUtilServer.All.Error(socketInfo.flag + " didn't send all msg data.");
                socketInfo.SetFailed();

                socketInfo.NetContext.AddRangeSendFailedNetMessage(netMessageList);
            }
            else  // All SuccessFully
            {
                DateTime sendOK = TimeUtil.NowDateTime();
                CommonDll.CommonUtils.Profermance.ProfermanceStatisticsManger.Instance.AddRecord("Send Start -> End", (TimeUtil.TimeSpanInSecond(start, sendOK)) * 1000);

                foreach (var item in netMessageList)
                {
                    CommonDll.CommonUtils.Profermance.ProfermanceStatisticsManger.Instance.AddRecord("Send Logic -> Socket", (TimeUtil.TimeSpanInSecond(item.LoadTestLogicSendTime, sendOK)) * 1000);
                    // Per-message detail strings are built only when the global level is Debug.
                    if (LogUtilServer.LogLevelSetting == LogLevel.Debug)
                    {
                        string sendMsgFormat = "SEND MSG. " + socketInfo.DetailFlag + item.ToStringDetail();
                        LogUtilServer.All.Debug(sendMsgFormat);
                        LogUtilServer.GameLogic.Debug(sendMsgFormat);
                    }
                    socketInfo.NetMessageStatisticsRecord(SocketInfoSelectorType.Sender, item.MessageId);
                }

                // Clears the caller's list in place, so after a successful send it holds nothing
                // left to replay.
                netMessageList.Clear();
                LogUtilServer.All.Debug(socketInfo.flag + " send ... size " + count);
            }
        }

    
        // 强制发送所有消息
        public void ForceSendRemainMessage(SocketInfo socketInfo)
        {
            List<NetMessage> netMessageList ;
           
            try
            {
                 // Sends only what is in SendMessageQ and skips heartbeat, authentication and
                 // replay handling. It doesn't touch occupied, and on failure the dequeued
                 // messages are not saved for replay.
                 netMessageList = socketInfo.SendMessageQ.DequeueList();
                if (netMessageList.Count == 0)
                {
                    return;
                }

                SendNetMessageList(socketInfo, netMessageList);
            }
            catch (Exception exp)
            {
                LogUtilServer.All.Error(exp.Message, exp);
                socketInfo.SetFailed();
            }
        }

        public override XServiceType GetServiceType()
        {
            return XServiceType.SocketSender;
        }
        /// <summary>
        /// Both Set overloads must run before the service starts: OnRun and the step count use the
        /// manager, and encoding uses the register's ProbuffRegister.
        /// </summary>
        public void Set(SocketInfoManager socketInfoManager)
        {
            this.socketInfoManager = socketInfoManager;
        }

        public void Set(MessageRegister messageRegister)
        {
            this.messageRegister = messageRegister;
        }

        public override void OnNewWorkThread(int threadId)
        {
            socketInfoManager.RegisterThread(threadId);
        }
    }
}
