using System;
using System.IO;
using System.Linq;
using Xunit;

// The client's log module as the start creates it: its log file under the extend data path, week-old logs pruned.
public class LogModuleTests
{
    [Fact]
    public void ClientStart_WritesItsLogFile_AndPrunesLogsOlderThanAWeek()
    {
        string dataRoot = Path.Combine(Path.GetTempPath(), "log-test-" + Guid.NewGuid().ToString("N"));
        try
        {
            TestClient client = new TestClient(dataRoot);
            string logs = Path.Combine(dataRoot, "PersistentData", "logs");
            Directory.CreateDirectory(logs);
            // Log names carry their date as five-yyyyMMdd-HHmmss: 8 days is past the week, 6 days
            // within it.
            string old = Path.Combine(logs, "five-" + DateTime.Now.AddDays(-8).ToString("yyyyMMdd") + "-000000.log");
            string recent = Path.Combine(logs, "five-" + DateTime.Now.AddDays(-6).ToString("yyyyMMdd") + "-000000.log");
            File.WriteAllText(old, "");
            File.WriteAllText(recent, "");

            // Gives the start time to open its log and prune.
            client.Run("wait 0.2");
            client.Stop();

            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
            // With old deleted, the only file besides recent is the one this start created.
            string started = Directory.GetFiles(logs, "five-*.log").Single(f => f != recent);
            // FileShare.ReadWrite lets the read succeed while the writer may still hold the file
            // open.
            using (StreamReader reader = new StreamReader(new FileStream(started, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Assert.Contains("LogModule Start Work", reader.ReadToEnd());
            }
        }
        finally
        {
            Directory.Delete(dataRoot, true);
        }
    }
}
