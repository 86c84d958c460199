using System.Collections.Generic;

namespace ServerCommon
{
    /// <summary>
    /// Queue shared between threads; every call takes the queue's lock.
    /// </summary>
    public class LockQueue<T>
    {
        private Queue<T> m_queue = new Queue<T>();

        public int Count
        {
            // The count can be stale by the time the caller uses it.
            get { lock (m_queue) { return m_queue.Count; } }
        }

        public void Enqueue(T item)
        {
            lock (m_queue)
            {
                m_queue.Enqueue(item);
            }
        }

        /// <summary>
        /// The whole list goes in under one lock, so DequeueList sees all of it or none.
        /// </summary>
        public void EnqueueList(List<T> items)
        {
            lock (m_queue)
            {
                foreach (T item in items)
                {
                    m_queue.Enqueue(item);
                }
            }
        }

        /// <summary>Takes every queued item, oldest first.</summary>
        public List<T> DequeueList()
        {
            lock (m_queue)
            {
                // Copy and Clear run under the same lock, so no item is lost or taken twice.
                List<T> items = new List<T>(m_queue);
                m_queue.Clear();
                return items;
            }
        }
    }
}
