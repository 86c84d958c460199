/*
 * A registry of NetContext objects keyed by their mark. Bind attaches a socket to the context
 * already registered under the same mark, when there is one, and otherwise registers the newcomer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ServerCommon
{
    public class NetContextManager
    {
        private Dictionary<string, NetContext> m_netContextMap = new Dictionary<string,NetContext>();
        public Dictionary<string, NetContext> NetContextMap
        {
            get
            {
                return m_netContextMap;
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the mark is already registered. A forced
        /// mark is only logged as an error and is still added.
        /// </summary>
        public void AddNetContext(NetContext netContext)
        {
            if (netContext.GetNetContextMark().Contains(NetContext.FORCE_MARK_PREFIX))
            {
                LogUtilServer.All.Error("Very serious error. Want to Add an NetContext with a invalid Mark. netContext.Mark = " + netContext.GetNetContextMark());
            }
            m_netContextMap.Add(netContext.GetNetContextMark(), netContext);
        }

        /// <summary>
        /// Returns null for an unknown mark instead of throwing.
        /// </summary>
        public NetContext GetNetContext(string netContextMark)
        {
            if (!m_netContextMap.ContainsKey(netContextMark))
            {
                return null;
            }
            else
                return m_netContextMap[netContextMark];
        }
        /// <summary>
        /// Removing a mark that is not registered changes nothing.
        /// </summary>
        public void RemoveNetContext(string netContextMark)
        {
            LogUtilServer.All.Debug("RemoveNetContext netContextMark = " + netContextMark);
            m_netContextMap.Remove(netContextMark);
        }
        public void Clear()
        {
            m_netContextMap.Clear();
        }

        /// <summary>支持  handlerMessage 的时候  看看是不是 netContext 的Auth消息 看是否有已经处于ACtive的NetContext相同的Mark</summary>
        public NetContext Bind(NetContext netContext, SocketInfo socketInfo, bool isServer)
        {
            NetContext realBindNetContext = null;

            // With no context under this mark, the passed-in one is registered and bound.
            // Otherwise the registered context wins and the passed-in one is left unused. The old
            // socket first runs CheckNetContextWaitSendMessage while still bound, then is unbound
            // before the new socket binds, so callers must use the returned context.
            if (!m_netContextMap.TryGetValue(netContext.GetNetContextMark(), out realBindNetContext))
            {
                AddNetContext(netContext);
                realBindNetContext = netContext;
            }
            else
            {
                SocketInfo oldSocketInfo = realBindNetContext.SocketInfo;
                oldSocketInfo.CheckNetContextWaitSendMessage();
                oldSocketInfo.UnBindNetContext();   //通知旧的Socket  NetContext已经结对了..
            }

            socketInfo.BindNetContext(realBindNetContext, isServer, "NetContextManager.Bind()");
            return realBindNetContext;
        }
    }

}
