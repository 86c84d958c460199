/*
 * Works as a worker service that closes sockets already marked WaitClose or Failed and removes
 * them from the SocketInfoManager. Each pass takes one socket selected for release. A WaitClose
 * socket that still has outgoing messages queued is only logged and left open. The finally block
 * clears occupied, so a later pass can try that socket again.
 */
using System;
using System.Net.Sockets;
using ClientServerCommon;

namespace ServerCommon
{
    class SocketRelease : XService
    {
        private SocketInfoManager socketInfoManager;


        public override XServiceType GetServiceType()
        {
            return XServiceType.SocketRelease;
        }

        public override bool OnStart()
        {
            return true;
        }

        public override void OnStop()
        {
        }

        public override void OnRun()
        {
            SocketInfo socketInfo = socketInfoManager.select(SocketInfoSelectorType.Release, System.Threading.Thread.CurrentThread.ManagedThreadId);

            if (socketInfo == null)
            {
                return;
            }

            try
            {
                // 只操作 失效的socket ， 不然引用计数会减一次，恢复不过来

                if (socketInfo.SocketInfoStatus != SocketInfoStatus.WaitClose 

                    && socketInfo.SocketInfoStatus != SocketInfoStatus.Failed
                    )
                {
                    // Returning inside the try still reaches finally, so occupied is cleared for
                    // sockets of any other status.
                    return;
                }

                //连接没有失效 并且 消息队列有数据 则放回处理队列

                if (socketInfo.SocketInfoStatus==SocketInfoStatus.Failed
                    || socketInfo.isOverCloseDelayTime ()                                        // 如果在置关闭以后，发送了消息，case 是 服务端提示 登录超时，并且已经关闭连接，客户端无法察觉。 处理方案是强制关闭
                    ||
                    (socketInfo.SendMessageQ.Count== 0 
                    && (socketInfo.NetContext == null
                    || (socketInfo.NetContext != null &&  socketInfo.NetContext.WaitSendMessage.Count == 0 ))) )
                {
                    // Reached when the socket failed, when its close delay has run out, or when
                    // neither SendMessageQ nor the NetContext's WaitSendMessage holds anything. A
                    // null NetContext counts as nothing waiting.
                    socketInfo.close();

                    if (socketInfo.NetContext != null)
                    {
                        // 在socket release 的时候 将NetContext.SocketInfo  置为null ， 让 NetContext 不再与  socketInfo 关联。 如果 以后又复用 NetContext ， SetSocketInfo就很容易了

                        
                        LogUtilServer.All.Debug(socketInfo.flag + "set socketInfo.NetContext = null");
                        socketInfo.NetContext.SetSocketInfo (null );
                    }
                    socketInfoManager.Remove(socketInfo );
                }
                else
                {
                    LogUtilServer.All.Info(socketInfo.flag +" can't close socket. have wait send message");
                }

            }
            catch(Exception exp)
            {
                LogUtilServer.All.Error("" +socketInfo.flag +" close socket Exception : " ,  exp);
            }
            finally
            {
                socketInfo.occupied = false;
            }
        }

        /// <summary>
        /// Must be called before the service runs, because OnRun and OnNewWorkThread both use the
        /// manager.
        /// </summary>
        public void Set(SocketInfoManager socketInfoManager)
        {
            this.socketInfoManager = socketInfoManager;
        }
        public override void OnNewWorkThread(int threadId)
        {
            socketInfoManager.RegisterThread(threadId);
        }
    }
}
