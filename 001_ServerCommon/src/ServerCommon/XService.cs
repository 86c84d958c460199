using System;
using System.Collections.Generic;
using System.Threading;

namespace ServerCommon
{
    /// <summary>
    /// A service with worker threads. Start runs OnStart; each work thread then calls
    /// OnNewWorkThread once and, in cycles, OnRun step-count times followed by a sleep of
    /// SleepTime ms, until Stop.
    /// </summary>
    public abstract class XService
    {
        private int m_sleepTime = 1;           // ms
        private int m_steppingCount = 1;
        private int m_workThreadCount = 1;
        private volatile bool m_running = false;
        private List<Thread> m_workThreads = new List<Thread>();

        public int SleepTime
        {
            get { return m_sleepTime; }
        }
        public int SteppingCount
        {
            get { return m_steppingCount; }
        }

        public abstract bool OnStart();
        public abstract void OnStop();
        public abstract void OnRun();
        public abstract XServiceType GetServiceType();
        public abstract void OnNewWorkThread(int threadId);

        /// <summary>How many OnRun calls make one cycle.</summary>
        protected virtual int OnDynamicCalculateStepCount()
        {
            return m_steppingCount;
        }

        public void SetSleepTime(int sleepTime)
        {
            m_sleepTime = sleepTime;
        }
        public void SetSteppingCount(int steppingCount)
        {
            m_steppingCount = steppingCount;
        }
        public void InitWorkThreadCount(int workThreadCount)
        {
            m_workThreadCount = workThreadCount;
        }

        public bool IsRunning()
        {
            return m_running;
        }

        /// <summary>No thread starts when OnStart returns false.</summary>
        public bool Start()
        {
            if (!OnStart())
            {
                return false;
            }
            m_running = true;
            for (int i = 0; i < m_workThreadCount; i++)
            {
                Thread thread = new Thread(WorkThread);
                thread.IsBackground = true;
                thread.Name = GetServiceType().ToString();
                m_workThreads.Add(thread);
                thread.Start();
            }
            return true;
        }

        /// <summary>OnStop runs before the threads are joined, so it can wake a thread that blocks in OnRun.</summary>
        public void Stop()
        {
            if (!m_running)
            {
                return;
            }
            m_running = false;
            OnStop();
            foreach (Thread thread in m_workThreads)
            {
                if (thread != Thread.CurrentThread)
                {
                    thread.Join();
                }
            }
            m_workThreads.Clear();
        }

        private void WorkThread()
        {
            OnNewWorkThread(Thread.CurrentThread.ManagedThreadId);
            while (m_running)
            {
                int stepCount = OnDynamicCalculateStepCount();
                for (int i = 0; i < stepCount && m_running; i++)
                {
                    try
                    {
                        OnRun();
                    }
                    catch (Exception e)
                    {
                        LogUtilServer.All.Error(GetServiceType() + " OnRun error. ", e);
                    }
                }
                Thread.Sleep(m_sleepTime);
            }
        }
    }
}
