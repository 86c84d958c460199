using System;
using System.IO;
using System.Text;

/// <summary>
/// A module's log file: basePath + moduleName + "-" + time stamp + ".log", where the stamp is
/// yyyyMMdd, or yyyyMMdd-HHmmss for a file per launch. Lines are appended and flushed at once.
/// </summary>
public class LogFile
{
    private StreamWriter m_writer;

    public void Init(string basePath, string moduleName, bool timeStampOnlyDate)
    {
        string timeStamp = string.Format(timeStampOnlyDate ? "{0:yyyyMMdd}" : "{0:yyyyMMdd-HHmmss}", TimeUtil.NowDateTime());
        Directory.CreateDirectory(basePath);

        FileStream stream = new FileStream(Path.Combine(basePath, moduleName + "-" + timeStamp + ".log"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        m_writer = new StreamWriter(stream, Encoding.UTF8);
        m_writer.AutoFlush = true;
    }

    /// <summary>
    /// Before Init there is no file and the line is dropped.
    /// </summary>
    public void WriteLine(string line)
    {
        if (m_writer == null)
        {
            return;
        }

        lock (this)
        {
            m_writer.WriteLine(line);
        }
    }
}
