/*
 * Holds one scheduled event for TimeTaskManager. ExpireTime is a TimeUtil time value that is
 * compared with TimeUtil.Now() and converted for logging. EventId and EventData are what is
 * dispatched when the time comes. The two replace flags choose which queued tasks a new task
 * removes, and logLevel sets how its log lines are written.
 */
using System;
using NetMessageCommon;

public class TimeTask
{
    private double expireTime;
    private string name;
    private DateTime startTime;
    private int eventId;
    private object eventData;

    /// <summary>
    /// Read by TimeTaskManager only when a staged task is merged into its queue.
    /// </summary>
    private bool replaceByEventId;
    private bool replaceByEventData;

    public LogLevel logLevel = LogLevel.Debug;
    
    public TimeTask()
    {
        // StartTime is set at construction and has no setter.
        startTime = TimeUtil.NowDateTime();
    }

    public double ExpireTime{
        get{return expireTime;}
        set{expireTime = value;}
    }

    public String Name{
        get{return name;}
        set{name = value;}
    }

    public DateTime StartTime
    {
        get { return startTime; }
    }

    public int EventId
    {
         get { return eventId; }
        set { eventId = value; }
    }
   
    public object EventData
    {
         get { return eventData; }
        set { eventData = value; }
    }

    public bool ReplaceByEventId
    {
        get { return replaceByEventId; }
        set { replaceByEventId = value; }
    }

    public bool ReplaceByEventData
    {
        get { return replaceByEventData; }
        set { replaceByEventData = value; }
    }
}
