using System;
using System.IO;
using UnityEngine;
using Xunit;

// The socket library keeps its listen socket and mode in statics, and the engine stand-in its scene: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The client started once in this process, as the host starts it (GameLauncher carrying GameAppLauncher), with the
// settings of Resources/Settings in a temp extend data path.
public class ClientFixture : IDisposable
{
    public readonly string DataRoot = Path.Combine(Path.GetTempPath(), "client-test-" + Guid.NewGuid().ToString("N"));

    public ClientFixture()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "002_NetMessageCommon", "Resources")))
        {
            dir = dir.Parent;
        }
        string resources = Path.Combine(dir.FullName, "002_NetMessageCommon", "Resources");
        Application.SetHostPaths(resources, DataRoot);
        string extendDataPath = Application.persistentDataPath;
        foreach (string file in Directory.GetFiles(Path.Combine(resources, "Settings")))
        {
            File.WriteAllText(Path.Combine(extendDataPath, Path.GetFileName(file)), File.ReadAllText(file).Replace("{ExtendDataPath}", extendDataPath));
        }
        new GameObject("GameLauncher").AddComponent<GameAppLauncher>();
        EngineLoop.Frame(1f / 30f);
    }

    public void Dispose()
    {
        GameObject.Destroy(GameObject.Find("GameLauncher"));
        EngineLoop.Frame(1f / 30f);
        Directory.Delete(DataRoot, true);
    }
}

[CollectionDefinition("Client", DisableParallelization = true)]
public class ClientCollection : ICollectionFixture<ClientFixture>
{
}
