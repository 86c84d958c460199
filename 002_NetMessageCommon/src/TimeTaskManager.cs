/*
 * A singleton queue of timed events. addTimeTask only stages a task. update dispatches every due
 * task from the queue, which is sorted by ExpireTime, and removes them. It then merges the staged
 * tasks, applying the replace rules and a sorted insert. A task added during an update, including
 * from a dispatched handler, is not seen until the next update, even if it is already due.
 * clearAll empties the queue but not the staging list.
 */
using System.Collections.Generic;

public class TimeTaskManager
{
    private List<TimeTask> m_listTimeTask;

    private List<TimeTask> m_listTempAddTimeTask = new List<TimeTask>();

    protected TimeTaskManager()
    {
        m_listTimeTask = new List<TimeTask>();
    }

    public static TimeTaskManager Instance
    {
        get { return instance; }
    }

    public double getFirstOneExpireTime(short eventId)
    {
        // The queue is sorted ascending, so the first match has the earliest expiry. -1 means no
        // task with that id is queued.
        for (int z = 0; z < m_listTimeTask.Count; z++)
        {
            if (eventId == m_listTimeTask[z].EventId)
            {
                return m_listTimeTask[z].ExpireTime;
            }
        }

        return -1;
    }

    public List<double> getAllExpireTime(short eventId)
    {
        List<double> list = new List<double>();

        for (int z = 0; z < m_listTimeTask.Count; z++)
        {
            if (eventId == m_listTimeTask[z].EventId)
            {
                list.Add(m_listTimeTask[z].ExpireTime);
            }
        }

        return list;
    }

    public void addTimeTask(double expireTime,int eventId,object eventData,bool replaceByEventId = true,bool replaceByEventData = true,NetMessageCommon.LogLevel logLevel = NetMessageCommon.LogLevel.Debug)
    {
        TimeTask task = new TimeTask();

        task.ExpireTime = expireTime;
        task.EventId = eventId;
        task.EventData = eventData;
        task.logLevel = logLevel;
        task.ReplaceByEventId = replaceByEventId;
        task.ReplaceByEventData = replaceByEventData;

        m_listTempAddTimeTask.Add(task);
    }

    private void addTimeTask2TempList(TimeTask timeTask)
    {
        // 将超时之前添加的回调删除
        int removeCount = 0;
        // With both flags set, only tasks with the same id and the same data reference are
        // removed: id 5 with data X replaces an earlier id 5 with X but not id 5 with Y. With only
        // the id flag, every id 5 task is removed. With neither flag, nothing is removed.
        if (timeTask.ReplaceByEventData && timeTask.ReplaceByEventId)
        {
            removeCount = m_listTimeTask.RemoveAll(p => p.EventId == timeTask.EventId && p.EventData == timeTask.EventData);
        }
        else if (timeTask.ReplaceByEventId)
        {
            removeCount = m_listTimeTask.RemoveAll(p => p.EventId == timeTask.EventId);
        }
        else if (timeTask.ReplaceByEventData)
        {
            removeCount = m_listTimeTask.RemoveAll(p => p.EventData == timeTask.EventData);
        }

        if (removeCount > 0)
        {
            LogUtil.Info("Time task replace. id = " + timeTask.EventId + " count = "+removeCount);
        }

        int i = 0;
        for (; i < m_listTimeTask.Count; i++)
        {
            // The task goes before the first one expiring at the same time or later. For expiries
            // [10,20,20,30], a new 20 is inserted at index 1, ahead of the existing 20s.
            if (m_listTimeTask[i].ExpireTime >= timeTask.ExpireTime)
            {
                break;
            }
        }

        m_listTimeTask.Insert(i, timeTask);

        logTaskInfo("add", timeTask);
    }

    public void logTaskInfo(string reason,TimeTask timeTask)
    {
        LogUtil.InfoOrDebug("Time task " + reason + ". id = " + timeTask.EventId + " expire time = " + TimeUtil.Double2DateTime(timeTask.ExpireTime).ToLocalTime(), timeTask.logLevel);
    }

    public void update()
    {
        double now = TimeUtil.Now();

        List<int> tempIndexList = null;

        for (int i = 0; i < m_listTimeTask.Count; i++)
        {
            // Sorting lets the loop stop at the first task not yet due.
            if (m_listTimeTask[i].ExpireTime <= now)
            {
                logTaskInfo("excute",m_listTimeTask[i]);
                int oldCount = m_listTimeTask.Count;
                GameUtil.DispatchEvent(m_listTimeTask[i].EventId, m_listTimeTask[i].EventData);
                // addTimeTask from a handler only touches the staging list, so the count stays the
                // same. A change means the queue was modified during dispatch, and the collected
                // indexes may then point at other tasks.
                if(m_listTimeTask.Count != oldCount)
                {
                    LogUtil.Error("非常严重的错误！ 发现请立刻通知技术");
                }

                if (tempIndexList == null)
                {
                    tempIndexList = new List<int>();
                }
                
                tempIndexList.Add(i);
            }
            else
            {
                break;
            }
        }
               

        if (tempIndexList != null)
        {
            // Indexes are removed from last to first, for example 2, 1, 0, so each removal leaves
            // the earlier indexes in place.
            for (int j = tempIndexList.Count - 1; j >= 0;j-- )
            {
                m_listTimeTask.RemoveAt(tempIndexList[j]);
            }
        }
        

        // Merging after the removal means replace rules only act on tasks still waiting.
        foreach (TimeTask task in m_listTempAddTimeTask)
        {
            addTimeTask2TempList(task);
        }

        m_listTempAddTimeTask.Clear();
    }

    public void clearAll()
    {
        m_listTimeTask.Clear();
    }

    /// <summary>
    /// Created by the static initializer. The protected constructor keeps other code from making
    /// more instances.
    /// </summary>
    protected static TimeTaskManager instance = new TimeTaskManager();
}  
