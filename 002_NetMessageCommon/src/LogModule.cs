/*
 * Collects log lines from two sources into a static pending list: `LogUtilServer`'s callback and
 * Unity's log callback. Each `Update` writes the pending lines to a UTF-8 file and flushes it. The
 * last lines are also kept for an on-screen overlay. `Awake` sets everything up: it creates the
 * logs folder, deletes prefixed log files older than seven days, and opens a timestamped file in
 * append mode. `PauseLog` and `ResumeLog` close and reopen that file, which lets `ReadLog` read it
 * in full while lines keep queueing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NetMessageCommon;

public class LogModule : MonoBehaviour {

    /// <summary>
    /// Bounded by `LogToScreen`: it drops the oldest entry once the count exceeds 20 and then adds
    /// one, so the list holds at most 21 lines.
    /// </summary>
    private static List<string> m_showScreenText = new List<string>();
    private string              m_LogFileName = "five-";//文件名 
    private string              m_outpath;//文件路径 

    /// <summary>
    /// Read once from the `GameConfig` singleton when the component is constructed. `Update` polls
    /// for later changes.
    /// </summary>
    public LogLevel m_LogLevel = Singleton<GameConfig>.getSingleton().LogLevel;


    public string Outpath
    {
        get { return m_outpath; }
    }

    private StreamWriter m_logWriter;

    /// <summary>
    /// Static, so other code can locate the current file without a `LogModule` reference. It is set
    /// in `Awake`.
    /// </summary>
    private static string m_lastLogFilePath;

    public static string LastLogFilePath
    {
        get { return LogModule.m_lastLogFilePath; }
    }


    private void clearOverdueLog(string logBasePath, DateTime now)
    {
        clearOverdueLogByPrefix(logBasePath, 
            m_LogFileName,  now);
    }

    /// <summary>
    /// Expects names shaped as base path + prefix + an eight-character yyyyMMdd date + "-". The
    /// date is the text between the end of the prefix and the next "-". Files without that shape
    /// are skipped and logged.
    /// </summary>
    private void clearOverdueLogByPrefix(string logBasePath, string prefix, DateTime now)
    {
        string[] files = Directory.GetFiles(logBasePath);

        string sPrefix = logBasePath + prefix;

        foreach (var f in files)
        {
            int sIndex = f.IndexOf(sPrefix, 0);
            if (sIndex == -1)
            {
                continue;
            }


            // The date is taken to start right after the prefix.
            sIndex = sPrefix.Length;

            int lastToken = f.IndexOf("-", sIndex);

            // A missing "-" makes `lastToken` -1. That gives a negative gap, which the
            // eight-character check below rejects.
            if (sIndex == -1)
            {
                Debug.Log("it's not log file to clean : " + f);
                continue;
            }


            if (lastToken - sIndex != 8)
            {
                Debug.Log("it's not log file to clean : " + f);
                continue;
            }


            string date = f.Substring(sIndex, lastToken - sIndex);

            // If the eight characters are not a valid date, `ParseExact` throws a
            // `FormatException`. Nothing here catches it, so it leaves `Awake`.
            DateTime fileDateTime = DateTime.ParseExact(date, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);

            // A file dated eight days before now gives `TotalDays` 8 and is deleted. One dated
            // exactly seven days before gives 7.0 and is kept.
            if (now.Subtract(fileDateTime).TotalDays > 7)
            {
                File.Delete(f);

                Debug.Log("delete log file : " + f);
            }
        }
    }

    /// <summary>
    /// Lines only queue and show on screen here. The file write happens in the next `Update`.
    /// </summary>
    public void OnLogCallback(string log)
    {
        mWriteTxt.Add(log);

        LogToScreen(log);          
    }

    /// <summary>
    /// Order matters. `LogUtilServer` gets its base path, level and callback first. Old logs are
    /// pruned next, before the new file is named and opened. The file name is prefix +
    /// yyyyMMdd-HHmmss + ".log". Unity's callback is registered only after the writer exists, so
    /// the `Debug.Log` just before registration does not reach the file through `HandleLog`.
    /// </summary>
    void Awake()
    {        
        string outPath = GameUtil.getExtendDataPath() + "/";
        LogUtilServer.Init(outPath);
        LogUtilServer.SetLogLevel(m_LogLevel);
        LogUtilServer.SetOnLogCallback(OnLogCallback);

        string outLogPath = GameUtil.getExtendDataPath() + "/logs/";


        if (!Directory.Exists(outLogPath))
        {
            Directory.CreateDirectory(outLogPath);
        }

        DateTime now = TimeUtil.NowDateTime();

        clearOverdueLog(outLogPath, now);

        m_outpath = outLogPath + m_LogFileName + string.Format("{0:yyyyMMdd-HHmmss}", now) + ".log";
        m_lastLogFilePath = m_outpath;

        // Append mode, so reopening the same path in `ResumeLog` keeps the earlier content.
        m_logWriter = new StreamWriter(m_outpath, true, Encoding.UTF8);

        Debug.Log("create log file. path = " + m_outpath);

        Application.RegisterLogCallback(HandleLog);


        LogUtil.Info("LogModule Start Work");
        LogUtil.Info("logPath = " + Outpath);
    }

    /// <summary>
    /// Lines are written only when the writer is open. Each pass snapshots the pending lines,
    /// writes them, clears the list and flushes. If `ToArray` throws, the exception text is
    /// written, the snapshot stays empty and the list is still cleared.
    /// </summary>
    void Update()
    {
        if (Singleton<GameConfig>.getSingleton().LogLevel != m_LogLevel)
        {
            m_LogLevel = Singleton<GameConfig>.getSingleton().LogLevel;

            LogUtilServer.SetLogLevel(m_LogLevel);
        }

        if (mWriteTxt.Count > 0 && m_logWriter != null)
        {
            string[] arrLogs = new string[0];

            try
            {
               arrLogs = mWriteTxt.ToArray();
            }
            catch (Exception ex)
            {               
                m_logWriter.Write(ex.ToString());
            }

            foreach (var log in arrLogs)
            {
                // While the writer is closed by PauseLog, lines stay in the buffer until it
                // resumes.
                m_logWriter.WriteLine(log);

            }

            mWriteTxt.Clear();
            m_logWriter.Flush();
        }
    }

    /// <summary>
    /// For `Error` and `Exception` types, every stack-trace line is prefixed with "[Error]  ",
    /// shown on screen and queued after the message. Exceptions are labelled Error too.
    /// </summary>
    private void HandleLog(string logString, string stackTrace, LogType type)
    {
        mWriteTxt.Add(logString);


        LogToScreen(logString);          

        if (type == LogType.Error || type == LogType.Exception)
        {
            var s = stackTrace.Split('\n');

            for (int i = 0; i < s.Length; i++)
            {
                s[i] = "[" + LogType.Error.ToString() + "]" + "  " + s[i];
                LogToScreen(s[i]);
            }

            mWriteTxt.AddRange(s);
        }
    }

    public static void LogToScreen(string logString)
    {
        if (m_showScreenText.Count > 20)
        {
            m_showScreenText.RemoveAt(0);
        }

        m_showScreenText.Add(logString);
    }

    void OnGUI()
    {
        if (!(Singleton<GameSetting>.getSingleton().Log2Screen))
        {
            return;
        }

        GUI.color = Color.green;

        GUI.skin.label.fontSize = 24;

        int idx = 0;
        if (m_showScreenText.Count > 20)
        {
            idx = m_showScreenText.Count - 20 + 1;
        }

        string content = string.Empty;
        for (int i = idx; i < m_showScreenText.Count; i++)
        {
            content += m_showScreenText[i];

            content += "\n";
        }
        if (content != null)
        {
            GUI.Label(new Rect(0, 0, Screen.width, Screen.height - 100),
                     content);
        }
    }






    /// <summary>
    /// Calls `Update` first so the queued lines reach the file before it is closed. Later lines
    /// wait in the pending list.
    /// </summary>
    public void PauseLog(string reason)
    {
        if (m_logWriter != null)
        {
            LogUtil.Info("PauseLog. reason = " + reason);
            Update();
            m_logWriter.Close();
            m_logWriter.Dispose();
            m_logWriter = null;
        }
        else
        {
            LogUtil.Info("Want to PauseLog, but Log isn't running. reason = " + reason);
        }
    }

    /// <summary>
    /// Reopens the path chosen in `Awake` in append mode. This needs `Awake` to have run, because
    /// otherwise `m_outpath` is null.
    /// </summary>
    public void ResumeLog(string reason)
    {
        if (m_logWriter == null)
        {
            m_logWriter = new StreamWriter(m_outpath, true, Encoding.UTF8);

            LogUtil.Info("ResumeLog." + reason);
        }
        else
        {
            LogUtil.Info("Want to ResumeLog, but Log is running. reason = " + reason);
        }
    }

    /// <summary>
    /// Pausing flushes and closes the writer, so the file read here holds every line queued so far.
    /// Logging resumes afterwards.
    /// </summary>
    public string ReadLog()
    {
        PauseLog("ReadLog");
        var sr = new StreamReader(m_outpath, Encoding.UTF8);
        var content = sr.ReadToEnd();
        sr.Close();
        sr.Dispose();
        sr = null;

        ResumeLog("ReadLog");

        return content;
    }




    /// <summary>
    /// Shared by every instance. It is filled by both log callbacks and drained only by `Update`.
    /// </summary>
    private static List<string> mWriteTxt = new List<string>();

}
