// Stand-in for the Unity engine: Application (paths under folders the host sets), Debug with its log callbacks, Screen and Input.
using System;
using System.Collections.Concurrent;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static string s_DataRoot = Path.Combine(Path.GetTempPath(), "unity-standin");
        internal static string s_ResourcesRoot = "Resources";

        // Stand-in only: where Resources are read from, and the folder under which the data paths lie.
        public static void SetHostPaths(string resourcesRoot, string dataRoot)
        {
            s_ResourcesRoot = resourcesRoot;
            s_DataRoot = dataRoot;
        }

        static string Sub(string name)
        {
            string p = Path.Combine(s_DataRoot, name);
            Directory.CreateDirectory(p);
            return p.Replace('\\', '/');
        }
        public static string persistentDataPath { get { return Sub("PersistentData"); } }
        public static string streamingAssetsPath { get { return Sub("StreamingAssets"); } }

        /// <summary>
        /// Always reports LinuxPlayer, unlike Unity, which reports the platform the player actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int targetFrameRate { get; set; } = -1;
        // Quitting and opening a browser are left to the host; both are only logged.
        public static void Quit() { Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static event LogCallback logMessageReceived;
        static LogCallback s_Registered;
        public static void RegisterLogCallback(LogCallback handler) { s_Registered = handler; }

        internal static void Deliver(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
            s_Registered?.Invoke(condition, stackTrace, type);
        }
    }

    // Logs go to the Application log callbacks; logs from other threads are held until the next frame on the main thread.
    public static class Debug
    {
        static readonly ConcurrentQueue<Tuple<string, string, LogType>> s_Queued = new ConcurrentQueue<Tuple<string, string, LogType>>();

        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogException(Exception exception) { LogException(exception, null); }
        /// <summary>
        /// The context argument is ignored here, while Unity uses it to point the console entry at
        /// that object.
        /// </summary>
        public static void LogException(Exception exception, Object context)
        {
            Emit(exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }

        static void Write(object message, LogType type)
        {
            string stack = type == LogType.Error ? Environment.StackTrace : "";
            Emit(message == null ? "Null" : message.ToString(), stack, type);
        }
        static void Emit(string condition, string stack, LogType type)
        {
            if (EngineLoop.s_MainThread != 0 && Environment.CurrentManagedThreadId != EngineLoop.s_MainThread)
                s_Queued.Enqueue(Tuple.Create(condition, stack, type));
            else
                Application.Deliver(condition, stack, type);
        }
        internal static void DrainQueued()
        {
            while (s_Queued.TryDequeue(out Tuple<string, string, LogType> t)) Application.Deliver(t.Item1, t.Item2, t.Item3);
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
        /// <summary>
        /// The fullscreen flag is ignored; only the width and height are stored.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // No pointer input reaches the stand-in: the host drives the UI by commands instead.
    public static class Input
    {
        public static bool touchSupported { get { return false; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }
}
