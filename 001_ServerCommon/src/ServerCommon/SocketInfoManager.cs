/*
 * Holds the shared list of live SocketInfos and hands them out to worker threads. Each worker
 * registers its thread id and then calls select with its selector type. select scans from just
 * after that thread's last position, skips occupied or ineligible entries per CanSelected, marks
 * the chosen entry occupied and stores the new position. Add, Remove, CloseAll, RegisterThread and
 * select all lock ClientSocketListLock.
 */
using System.Net.Sockets;
using System;
using System.Collections.Generic;
using ServerCommon;

namespace ServerCommon
{
    public class SocketInfoManager
    {        
        /// <summary>
        /// Exposes the live list itself; callers that iterate it should hold ClientSocketListLock,
        /// as the methods here do.
        /// </summary>
        public List<SocketInfo> ClientSocketList
        {
            get { return m_clientSocketList; }
        }
        List<SocketInfo> m_clientSocketList = new List<SocketInfo>();
        public object ClientSocketListLock = new object();

        NetContextManager m_netContextManagerRef;
        public NetContextManager NetContextManagerRef
        {
            get { return m_netContextManagerRef; }
            set { m_netContextManagerRef = value; }
        }

        /// <summary>
        /// Per-thread cursor for select's round-robin scan.
        /// </summary>
        private Dictionary<int, int> m_selectLastIndexs = new Dictionary<int, int>();   // key = threadId,  value = lastIndex


        /// <summary>
        /// Must run before the thread's first select; otherwise GetSelectLastIndex throws, and
        /// select catches it, logs and returns null. Registering the same id twice makes
        /// Dictionary.Add throw.
        /// </summary>
        public void RegisterThread(int threadId)
        {
            lock (ClientSocketListLock)
            {
                LogUtilServer.All.Info("RegisterThread. threadId = " + threadId.ToString());
                m_selectLastIndexs.Add(threadId, 0);

                foreach (KeyValuePair<int, int> kvp in m_selectLastIndexs)
                {
                    LogUtilServer.All.Info("  key = " + kvp.Key.ToString() + " value = " + kvp.Value.ToString());
                }
            }
        }

        private int GetSelectLastIndex(int threadId)
        {
            return m_selectLastIndexs[threadId];
        }

        private void SetSelectLastIndex(int threadId, int index)
        {
            m_selectLastIndexs[threadId] = index;
        }


        /// <summary>
        /// Polls the count without the lock, sleeping 1 ms each round.
        /// </summary>
        public void OnStop()
        {
            // wait all socket is closed
            while (m_clientSocketList.Count > 0)
            {
                System.Threading.Thread.Sleep(1);
            }
            LogUtilServer.All.Info(">>> SocketServer stop all client socket");
        }

        /// <summary>
        /// Only marks each info WaitClose; no socket is closed here. Once the list is cleared,
        /// select no longer returns those infos for any type.
        /// </summary>
        public void CloseAll()
        {
            lock (ClientSocketListLock)
            {
                foreach (SocketInfo info in m_clientSocketList)
                {
                    info.WantToClose();

                    LogUtilServer.All.Info("SocketInfoManager.CloseAll(). shutdown socket ...   " + info.flag);
                }

                m_clientSocketList.Clear();
            }
        }

        public void Add(SocketInfo info)
        {
            lock (ClientSocketListLock)
            {
                m_clientSocketList.Add(info);
            }
        }

        public void Remove(SocketInfo info)
        {
            lock (ClientSocketListLock)
            {
                m_clientSocketList.Remove(info);
            }
        }

        /// <summary>
        /// Receiver skips a Failed info only when its async receive buffer is empty, so buffered
        /// data is still drained; this needs AsyncUserTokenRef to be set. Sender never takes a
        /// Failed info. With an empty queue, a client-type info is skipped until more than
        /// HeartBeatIntervalTime seconds have passed since lastHeartBeatTime, while a server-type
        /// info is still returned. LogicProcesser always passes. Release takes only WaitClose or
        /// Failed infos.
        /// </summary>
        private bool CanSelected(SocketInfoSelectorType type, SocketInfo socketInfo)
        {
            if (type == SocketInfoSelectorType.Receiver)
            {
                if (socketInfo.SocketInfoStatus == SocketInfoStatus.Failed)                    // socket has been failed
                {
                    if (socketInfo.AsyncUserTokenRef.ReceiveBuffer.GetDataCount() == 0)       // no buffer
                    {
                        return false;
                    }
                }        	                            
            }
            else if (type == SocketInfoSelectorType.Sender)
            {
                if (socketInfo.SocketInfoStatus == SocketInfoStatus.Failed)                    // socket has been failed
                {
                    return false;
                }

                if (socketInfo.SendMessageQ.Count == 0)
                {
                    if (socketInfo.socketInfoType == SocketInfoType.Client)
                    {
                        if (TimeUtil.TimeSpanInSecond(socketInfo.lastHeartBeatTime, TimeUtil.NowDateTime()) <= socketInfo.HeartBeatIntervalTime)
                        {
                            return false;
                        }                        
                    }
                }                    
            }
            else if (type == SocketInfoSelectorType.LogicProcesser)
            {
                
            }
            else if (type == SocketInfoSelectorType.Release)
            {
                if (socketInfo.SocketInfoStatus != SocketInfoStatus.WaitClose
                    && socketInfo.SocketInfoStatus != SocketInfoStatus.Failed)              // socket has been failed
                {
                    return false;
                }
            }


            return true;
        }

        /// <summary>
        /// Starts one past the thread's last index, wrapping to 0 past the end, and scans only to
        /// the end of the list. On a miss the stored index equals Count, so the next call starts at
        /// 0. Example: with 5 infos and a last index of 2, it scans 3 and 4; if neither fits, it
        /// stores 5 and the next call starts at 0.
        /// </summary>
        public SocketInfo select(SocketInfoSelectorType type, int threadId)
        {
            lock (ClientSocketListLock)
            {
                int index = -1;
                try
                {
                    int typeInt = (int)type;
                    index = GetSelectLastIndex(threadId);
                    int from = ((index + 1 < m_clientSocketList.Count) ? (index + 1) : 0);
                    for (index = from; index < m_clientSocketList.Count; index++)  // Start at from, find toNext empty socket
                    {
                        SocketInfo socketInfo = m_clientSocketList[index];
                        if (socketInfo.occupied)
                        {
                            continue;
                        }

                        if (!CanSelected(type, socketInfo))
                        {
                            continue;
                        }

                        // Counters and check time are updated before the info is marked occupied
                        // and the cursor is saved, all under the lock.
                        socketInfo.Selected(type);

                        socketInfo.occupied = true;

                        SetSelectLastIndex(threadId, index);

                        return socketInfo;
                    }

                    SetSelectLastIndex(threadId, index);

                    return null;
                }
                catch (Exception e)
                {
                    LogUtilServer.All.Info("type = " + type + " threadId = " + threadId + " i = " + index);
                    LogUtilServer.All.Info("m_selectLastIndexs.Count = " + m_selectLastIndexs.Count.ToString());

                    foreach( KeyValuePair<int, int> kvp in m_selectLastIndexs )
                    {
                        LogUtilServer.All.Info("  key = " + kvp.Key.ToString() + " value = " + kvp.Value.ToString());
                    }

                    LogUtilServer.All.Error(e.Message, e);
                    return null;
                }
            }
        }
    }
}
