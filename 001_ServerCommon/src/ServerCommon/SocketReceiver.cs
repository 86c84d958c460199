/*
 * Runs as a worker service that, on each pass, takes one socket chosen for receiving from the
 * shared SocketInfoManager and applies heartbeat timeouts to it. It then reads whatever bytes are
 * waiting and decodes them into NetMessage objects, which are appended to that socket's
 * ReceiveMessageQ. Both Set overloads must be called before the service runs: the step count and
 * every pass use the manager, and decoding uses the message register. The occupied flag is cleared
 * in a finally block, so the socket can be picked again whether the pass succeeds, returns early
 * or throws.
 */
using System.Net.Sockets;
using System;
using System.Collections.Generic;
using ClientServerCommon;
using System.Threading;

namespace ServerCommon
{
    public class SocketReceiver : XService
    {
        private SocketInfoManager socketInfoManager;
        private MessageRegister messageRegister;


        /// <summary>
        /// Seconds between heartbeats. The server-side timeout is this value times
        /// HeartBeatLimitPeriod, and SetHeartBeatIntervalTime overrides the constant.
        /// </summary>
        private double m_heartBeatIntervalTime = SocketConstant.HeartBeatIntervalTime;
        public override XServiceType GetServiceType()
        {
            return XServiceType.SocketReceiver;
        }

        public override bool OnStart()
        {
            return true;
        }

        public override void OnStop()
        {
        }

        /// <summary>
        /// Returns the client socket count floored at 1. For example, 0 sockets give 1 and 5
        /// sockets give 5, so the value never reaches zero.
        /// </summary>
        protected override int OnDynamicCalculateStepCount()
        {
            int clientSocketCount = socketInfoManager.ClientSocketList.Count;
            int capticyLimit = Math.Max(1, clientSocketCount);
            return capticyLimit;
        }
        /// <summary>
        /// Counts passes since the last one that received data, including passes that found no
        /// socket. It is logged and reset to zero when bytes arrive.
        /// </summary>
        int m_hitCount = 0;

        public override void OnRun()
        {
            SocketInfo socketInfo = socketInfoManager.select(SocketInfoSelectorType.Receiver, System.Threading.Thread.CurrentThread.ManagedThreadId);
            m_hitCount++;
            if (socketInfo == null)
            {
                return;
            }

            try
            {
                if (socketInfo.socketInfoType == SocketInfoType.Server) // 服务端 才能用心跳机制
                {
                    // Server side: if no heartbeat has been recorded for longer than
                    // HeartBeatLimitPeriod times the interval, the socket is marked failed. For
                    // instance, a limit of 3 with an interval of 10 fails it after 30 seconds of
                    // silence. The pass still goes on to read.
                    if (TimeUtil.TimeSpanInSecond(socketInfo.lastHeartBeatTime,TimeUtil.NowDateTime()) > SocketConstant.HeartBeatLimitPeriod *m_heartBeatIntervalTime )
                    {
                        socketInfo.SetFailed();
                        LogUtilServer.All.Error("HeartBeat TimeOut. server close this socket. "+socketInfo.flag);
                    }
                }
                
                if (socketInfo.socketInfoType == SocketInfoType.Client) // 客户端
                {
                    // Client side: while waitLastHeartBeatReturn stays set, the socket fails once
                    // more than HeartBeatFeedbackTimeOut seconds have passed since the last
                    // heartbeat was sent.
                    if (socketInfo.waitLastHeartBeatReturn == true)
                    {
                        if (TimeUtil.TimeSpanInSecond(socketInfo.lastHeartBeatTime, TimeUtil.NowDateTime()) > SocketConstant.HeartBeatFeedbackTimeOut)
                        {
                            socketInfo.SetFailed();
                            LogUtilServer.All.Error("HeartBeatFeedback TimeOut. client close this socket. "+socketInfo.flag);
                        }
                    }
                }


                DateTime start = TimeUtil.NowDateTime();
                int receiveNumber;
                byte[] receiveBuff = ReadReceiveBuff(socketInfo, out receiveNumber);
                // Null means there was nothing to read or the socket was just failed. Returning
                // here still runs the finally block.
                if (receiveBuff == null) {
                    return;
                }

                if (receiveNumber > 0)
                {
                    LogUtilServer.All.Debug("Hint count. Recevie threadId = " + System.Threading.Thread.CurrentThread.ManagedThreadId + " hitCount = " + m_hitCount);
                    m_hitCount = 0;
                    // receiveNumber bounds the decode, because in the direct-read path the buffer
                    // is larger than the bytes actually read.
                    List<NetMessage> tmpReceiveMessageList = SocketInfo.OnReceiveBuffToNetMessages(socketInfo, receiveBuff, receiveNumber, messageRegister);
                    DateTime end = TimeUtil.NowDateTime();
                    CommonDll.CommonUtils.Profermance.ProfermanceStatisticsManger.Instance.AddRecord("Receive Start -> End", (TimeUtil.TimeSpanInSecond(start, end)) * 1000);

                    socketInfo.ReceiveMessageQ.EnqueueList(tmpReceiveMessageList);
                    foreach (var item in tmpReceiveMessageList)
                    {
                        socketInfo.NetMessageStatisticsRecord(SocketInfoSelectorType.Receiver, item.MessageId);
                    }
                }

            }
            catch (Exception exp)
            {
                LogUtilServer.All.Error(exp.Message, exp);
                LogUtilServer.All.Info(socketInfo.flag+" shutdown socket ... SocketReceiver");
                socketInfo.SetFailed();
            }
            finally {
                // Must run on every exit from the try; a socket left occupied would not be
                // selected again.
                socketInfo.occupied = false;
            }
        }

        public void Set(SocketInfoManager socketInfoManager)
        {
            this.socketInfoManager = socketInfoManager;
        }

        public void Set(MessageRegister messageRegister)
        {
            this.messageRegister = messageRegister;
        }

        public void SetHeartBeatIntervalTime(double heartBeatIntervalTime) {
            m_heartBeatIntervalTime = heartBeatIntervalTime;
        }

        public override void OnNewWorkThread(int threadId)
        {
            socketInfoManager.RegisterThread(threadId);
        }
      
        /// <summary>
        /// Client sockets, and every socket in Select mode, read from the socket directly.
        /// AsyncEvent mode drains a buffer instead. receiveNumber stays -1 when nothing is read.
        /// </summary>
        private byte[] ReadReceiveBuff(SocketInfo socketInfo,out int receiveNumber) {
            receiveNumber = -1;
            if (socketInfo.socketInfoType == SocketInfoType.Client || SocketConstant.SocketModuleType == SocketModuleType.Select)
            {
                // Checking Available first keeps Receive from blocking a worker thread on a socket
                // that has no data.
                if (socketInfo.socket.Available == 0)
                {
                    return null;
                }

                byte[] receiveBuff = new byte[SocketParam.RECEIVE_BUFF_LEN];

                receiveNumber = socketInfo.socket.Receive(receiveBuff);
                // Zero bytes from Receive is treated as the peer having shut down, so the socket
                // is failed and null is returned.
                if (receiveNumber>0)
                {
                    return receiveBuff ;
                }
                else
                {
                    LogUtilServer.All.Info("socket receive complete, and client shutdown socket.");
                    LogUtilServer.All.Info(socketInfo.flag + " shutdown socket ... SocketReceiver.");
                    socketInfo.SetFailed();
                    return null;
                }
            }
            else if (SocketConstant.SocketModuleType == SocketModuleType.AsyncEvent)
            {
                // The copy and the Clear happen under one lock on ReceiveBuffer. Anything else
                // that locks the same object therefore can't add bytes between them and have those
                // bytes wiped.
                lock (socketInfo.AsyncUserTokenRef.ReceiveBuffer)
                {
                    receiveNumber = socketInfo.AsyncUserTokenRef.ReceiveBuffer.GetDataCount();
                    if (receiveNumber>0)
                    {
                        byte[] receiveBuff = new byte[receiveNumber];
                        Array.Copy(socketInfo.AsyncUserTokenRef.ReceiveBuffer.Buffer, receiveBuff, receiveNumber);
                        socketInfo.AsyncUserTokenRef.ReceiveBuffer.Clear();
                        return receiveBuff;
                    }
                }
                return null;
            }
            return null;
        }

    }
}
