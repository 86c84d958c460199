using System;
using NetMessageCommon;

/// <summary>
/// The shared loggers: All takes every line and hands it to the OnLogCallback too; GameLogic keeps
/// the message traffic in a file of its own. Each is a LogHelper writing through its LogFile.
/// </summary>
public static class LogUtilServer
{
    public class Logger : LogHelper
    {
        private readonly bool m_toCallback;

        public Logger(bool toCallback)
        {
            m_toCallback = toCallback;
        }

        public void Debug(object message)
        {
            Write(Formatdebug(message));
        }

        public void Info(object message)
        {
            Write(FormatInfo(message));
        }

        public void InfoFormat(string format, params object[] args)
        {
            // Without args the text is taken as is, so braces in it are not read as a format.
            Write(args.Length == 0 ? FormatInfo(format) : FormatInfo(format, args));
        }

        public void Error(object message)
        {
            Write(FormatError(message));
        }

        public void Error(object message, Exception exp)
        {
            Write(FormatError(message + " " + exp));
        }

        private void Write(string line)
        {
            // null: the level is filtered out.
            if (line == null)
            {
                return;
            }

            LogFile.WriteLine(line);

            Action<string> callback = ms_onLogCallback;
            if (m_toCallback && callback != null)
            {
                callback(line);
            }
        }
    }

    public static readonly Logger All = new Logger(true);
    public static readonly Logger GameLogic = new Logger(false);

    private static Action<string> ms_onLogCallback;

    public static LogLevel LogLevelSetting
    {
        get { return All.LogLevelSetting; }
    }

    /// <summary>
    /// Opens the day's files All-yyyyMMdd.log and GameLogic-yyyyMMdd.log under logFileBasePath.
    /// </summary>
    public static void Init(string logFileBasePath)
    {
        All.Init(logFileBasePath, "All", true);
        GameLogic.Init(logFileBasePath, "GameLogic", true);
    }

    public static void SetLogLevel(LogLevel logLevel)
    {
        All.SetLogLevel(logLevel);
        GameLogic.SetLogLevel(logLevel);
    }

    public static void SetOnLogCallback(Action<string> onLogCallback)
    {
        ms_onLogCallback = onLogCallback;
    }
}
