//
// LOG 的调用方式  系统调用LogUtilClient.Debug("")
// 这个类，使用 new LogHelper()实例化
// LogUtilClient.Debug ，LogUtiServer.Debug 使用此实例
// 以避免静态类导致的内存滞留问题
//


using System;
using NetMessageCommon;

/// <summary>
/// Builds one formatted log line per call. Each Format method returns the text, or null when the
/// message's level is filtered out, and leaves writing it to the caller.
/// </summary>
public class LogHelper
{
    /// <summary>
    /// Init replaces this with a fresh instance, so the one created here is what LogFile returns
    /// only until Init runs.
    /// </summary>
    private LogFile m_logFile = new LogFile();

    private LogLevel m_logLevelSetting;
    public LogLevel LogLevelSetting
    {
        get 
        {
            return m_logLevelSetting;
        }
    }

    private string m_logFileBasePath;
    public string LogFileBasePath
    {
        get
        {
            return m_logFileBasePath;
        }
    }

    private string m_moduleName;
    public string ModuleName 
    {
        get
        {
            return m_moduleName;
        }
    }
   public LogFile LogFile 
    { 
        get 
        { 
            return m_logFile; 
        } 
    }

    public void Init(string logFileBasePath, string moduleName,bool timeStampOnlyDate)
    {
        m_logFileBasePath = logFileBasePath;
        m_moduleName = moduleName;
       
        // 初始化日志文件
        m_logFile = new LogFile();
        m_logFile.Init(LogFileBasePath, ModuleName, timeStampOnlyDate);
    }

    public void SetLogLevel(LogLevel logLevelSetting)
    {
        m_logLevelSetting = logLevelSetting;
    }

    /// <summary>
    /// A message passes when its level is at or above the setting in LogLevel order. Until
    /// SetLogLevel runs, the setting is the enum's default value.
    /// </summary>
    protected bool fitLevel(LogLevel logLevel)
    {
        return LogLevelSetting <= logLevel;
    }

    /// <summary>
    /// 上次打点的时间
    /// </summary>
    private DateTime m_lastLogTime ;

    /// <summary>
    /// Stamps the local time plus the gap since the previous stamp, then moves m_lastLogTime to
    /// now. Each Format call that passes its level check therefore resets the reference point. The
    /// first call measures from DateTime.MinValue, so it shows a very large gap.
    /// </summary>
    private string GetTimeStamp()
    {
       
        
        DateTime now  = TimeUtil.NowDateTime().ToLocalTime();

        long diffMilliseconds = 0;
        TimeSpan ts ;
        ts = now - m_lastLogTime;
        // This holds ticks; the division by 10000 on the return line turns them into milliseconds.
        diffMilliseconds =ts.Ticks;

        m_lastLogTime = now;


        // Example: stamps 2.5 ms apart give 25000 ticks, printed as 2.5 right-aligned in a
        // ten-character field.
        return string.Format("{0:yyyy/MM/dd-HH:mm:ss-fffffff}" , m_lastLogTime )+" " + string.Format("{0,10}" ,diffMilliseconds/10000f ); 
    }


    /// <summary>
    /// Returns null, not an empty string, when Debug is filtered out.
    /// </summary>
    public string Formatdebug(object message)
    {
        if (fitLevel( LogLevel.Debug) )
        {
            return "[" + GetTimeStamp() +"] [" + GetCurrentThreadId() + "]\t" + message;
        }
        return null;
    }

    public string Formatdebug(object message, params object[] args)
    {
        if (fitLevel(LogLevel.Debug))
        {
            // message.ToString() is used as the composite format string, so a null message throws
            // and any braces in it are read as placeholders for args.
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + string.Format(message.ToString(), args);
        }
        return null;
    }

    public string FormatInfo(object message)
    {
        if (fitLevel(LogLevel.Info))
        {
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + message;
        }
        return null;
    }

    public string FormatInfo(object message, params object[] args)
    {
        if (fitLevel(LogLevel.Info))
        {
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + string.Format(message.ToString(), args);
        }
        return null;
    }

    public string FormatErrorWithoutStack(object message)
    {
        if (fitLevel(LogLevel.ErrorWithoutStack))
        {
            // The whole line, timestamp included, is wrapped in a yellow color tag pair.
            return "<color=#FFFF00>[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t[ERROR]  " + message + "</color>";
        }
        return null;
    }

    public string FormatErrorWithoutStack(object message, params object[] args)
    {
        if (fitLevel(LogLevel.ErrorWithoutStack))
        {
            // The tag is joined before formatting, so it becomes part of the format string handed
            // to string.Format.
            string errorMsg = "[ERROR]  " + message.ToString();
            return "<color=#FFFF00>[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + string.Format(errorMsg, args) + "</color>";
        }
        return null;
    }

    public string FormatError(object message)
    {
        if (fitLevel(LogLevel.Error))
        {
            // Passing true asks for file and line details. Only this single-argument overload
            // appends a stack trace, placed after a newline.
            System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(true);
            message = message + "\n";
            message = message + trace.ToString();
         
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t[ERROR]  " + message;
        }
        return null;
    }

    public string FormatError(object message, params object[] args)
    {
        if (fitLevel(LogLevel.Error))
        {
            string errorMsg = "[ERROR]  " + message.ToString();
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + string.Format(errorMsg, args);
        }
        return null;
    }

    public string FormatWarning(object message)
    {
        if (fitLevel(LogLevel.Warning))
        {
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t[WARNING]  " + message;
        }
        return null;
    }

    public string FormatWarning (object message, params object[] args)
    {
        if (fitLevel(LogLevel.Warning))
        {
            string warningMsg = "[WARNING]  " + message.ToString();
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + string.Format(warningMsg, args);
        }
        return null;
    }
    
   
    /// <summary>
    /// Uses the managed thread id, so lines written from different worker threads can be told
    /// apart.
    /// </summary>
    private int GetCurrentThreadId()
    {
        return  System.Threading.Thread.CurrentThread.ManagedThreadId;
    }
}
