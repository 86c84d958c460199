/*
 * Keeps a `ClientData` record in shared memory, under the key `typeof(ClientData).Name`, and runs
 * batch files. The record holds a running-client counter and an auto-entry flag. Every method that
 * changes the record reads the whole record, changes one or two fields, and writes it back with
 * `SetShareMem`. `ExecuteBat` starts a file through the OS shell and blocks until it exits.
 */
using System;
using System.Diagnostics;


public class ClientDebugRuntime
{
    public ClientDebugRuntime()
    {
    }

    public void IncreaseRunningClientCount()
    {
        // `typeof(ClientData).Name` evaluates to "ClientData", so every method here reads and
        // writes the same shared entry.
        ClientData tmpData = ProcessMessageUtil.GetShareMem<ClientData>(typeof(ClientData).Name);
        tmpData.runningCount++;
        ProcessMessageUtil.SetShareMem<ClientData>(typeof(ClientData).Name, tmpData);
    }

    public void ClearRunningClientCount()
    {
        ClientData tmpData = ProcessMessageUtil.GetShareMem<ClientData>(typeof(ClientData).Name);
        tmpData.runningCount = 0;
        ProcessMessageUtil.SetShareMem<ClientData>(typeof(ClientData).Name, tmpData);
    }

    public int GetRunningClientCount()
    {
        ClientData tmpData = ProcessMessageUtil.GetShareMem<ClientData>(typeof(ClientData).Name);
        return tmpData.runningCount;
    }

    public bool IsAutoEntryGame()
    {
        ClientData tmpData = ProcessMessageUtil.GetShareMem<ClientData>(typeof(ClientData).Name);
        return tmpData.autoEntryGame;
    }

    public void StartAutoEntryGame()
    {
        // Starting auto entry also zeroes the counter, so counting begins afresh while the flag is
        // set.
        ClientData tmpData = ProcessMessageUtil.GetShareMem<ClientData>(typeof(ClientData).Name);
        tmpData.autoEntryGame = true;
        tmpData.runningCount = 0;
        ProcessMessageUtil.SetShareMem<ClientData>(typeof(ClientData).Name, tmpData);
    }

    public void CompletedAutoEntryGame()
    {
        ClientData tmpData = ProcessMessageUtil.GetShareMem<ClientData>(typeof(ClientData).Name);
        tmpData.autoEntryGame = false;
        ProcessMessageUtil.SetShareMem<ClientData>(typeof(ClientData).Name, tmpData);
    }



    /// <summary>
    /// The path is joined with "/". `UseShellExecute` lets the OS shell open the file, and
    /// `WaitForExit` blocks the calling thread until the process ends. Any exception is printed to
    /// the console and swallowed, so the caller gets no sign of failure.
    /// </summary>
    public void ExecuteBat(string batDirPath, string batFileName)
    {
        Process proc = null;
        try
        {
            proc = new Process();
            proc.StartInfo.WorkingDirectory = batDirPath;
            proc.StartInfo.FileName = batDirPath + "/" + batFileName;
            proc.StartInfo.Arguments = string.Empty;
            proc.StartInfo.CreateNoWindow = false;
            proc.StartInfo.UseShellExecute = true;
            proc.Start();
            proc.WaitForExit();
        }
        catch (Exception e)
        {
            Console.WriteLine("Exception Occurred :{0},{1}", e.Message, e.StackTrace.ToString());
        }
    }
}
