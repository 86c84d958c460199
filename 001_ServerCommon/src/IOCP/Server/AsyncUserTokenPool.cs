/*
 * Keeps idle AsyncUserToken objects in a LIFO stack for reuse; Push and Pop lock the stack, while
 * Count reads it without the lock.
 */
using System;
using System.Collections.Generic;

namespace IOCP.Server
{
    public class AsyncUserTokenPool
    {
        private Stack<AsyncUserToken> m_pool;

        /// <summary>
        /// The capacity only presizes the stack and does not limit how many tokens it can hold.
        /// </summary>
        public AsyncUserTokenPool(int capacity)
        {
            m_pool = new Stack<AsyncUserToken>(capacity);
        }

        public void Push(AsyncUserToken item)
        {
            if (item == null) { throw new ArgumentNullException("Items added to a SocketAsyncEventArgsPool cannot be null"); }
            lock (m_pool)
            {
                m_pool.Push(item);
            }
        }

        /// <summary>
        /// Stack&lt;T&gt;.Pop throws InvalidOperationException when the pool is empty.
        /// </summary>
        public AsyncUserToken Pop()
        {
            lock (m_pool)
            {
                return m_pool.Pop();
            }
        }
        
        public int Count
        {
            get { return m_pool.Count; }
        }
    }
}
