using System;
using System.IO;
using UnityEngine;
using Xunit;

// The client's log module on the started client: its log file under the extend data path, week-old logs pruned.
[Collection("Client")]
public class LogModuleTests
{
    [Fact]
    public void LogModule_WritesTheLogFile_AndPrunesLogsOlderThanAWeek()
    {
        string logs = Path.Combine(GameUtil.getExtendDataPath(), "logs");
        Directory.CreateDirectory(logs);
        string old = Path.Combine(logs, "five-" + DateTime.Now.AddDays(-8).ToString("yyyyMMdd") + "-000000.log");
        string recent = Path.Combine(logs, "five-" + DateTime.Now.AddDays(-6).ToString("yyyyMMdd") + "-000000.log");
        File.WriteAllText(old, "");
        File.WriteAllText(recent, "");
        GameObject host = new GameObject("LogModuleTest");
        try
        {
            LogModule module = host.AddComponent<LogModule>();
            LogUtilServer.All.Error("a line for the log file");
            EngineLoop.Frame(1f / 30f);

            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
            using (StreamReader reader = new StreamReader(new FileStream(module.Outpath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Assert.Contains("a line for the log file", reader.ReadToEnd());
            }
        }
        finally
        {
            GameObject.Destroy(host);
            EngineLoop.Frame(1f / 30f);
        }
    }
}
