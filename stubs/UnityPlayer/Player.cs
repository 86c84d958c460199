// Stand-in for the Unity player host: builds the scene (GameLauncher), runs the frame loop and takes the player's typed input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityPlayer
{
    public class Player
    {
        public const float Step = 1f / 30f;
        private const string LauncherName = "GameLauncher";

        // Sets the host paths and builds the scene: "GameLauncher" carrying GameAppLauncher.
        public Player(string dataRoot)
        {
            string resourcesRoot = FindResourcesRoot();
            Application.SetHostPaths(resourcesRoot, Path.GetFullPath(dataRoot));
            InstallSettings(Path.Combine(resourcesRoot, "Settings"), Application.persistentDataPath);
            new GameObject(LauncherName).AddComponent<GameAppLauncher>();
        }

        // As the installer would: the shipped settings go into the data path once, pointed at it.
        static void InstallSettings(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                string target = Path.Combine(to, Path.GetFileName(file));
                if (!File.Exists(target)) File.WriteAllText(target, File.ReadAllText(file).Replace("{ExtendDataPath}", to));
            }
        }

        // 002_NetMessageCommon/Resources in the repo, found upwards from the executable or the current directory.
        static string FindResourcesRoot()
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, "002_NetMessageCommon", "Resources");
                    if (Directory.Exists(path)) return path;
                }
            }
            throw new DirectoryNotFoundException("002_NetMessageCommon/Resources not found above " + AppContext.BaseDirectory);
        }

        public void Frame() { EngineLoop.Frame(Step); }

        // Runs frames for that long, paced in real time so socket replies arrive meanwhile.
        public void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Step));
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 1; i <= frames; i++)
            {
                Frame();
                int ahead = (int)(i * Step * 1000 - clock.ElapsedMilliseconds);
                if (ahead > 0) Thread.Sleep(ahead);
            }
        }

        // Types into the active input field of that name, or into OnGUI's "textfield#N"; null when done, else why not.
        public string Type(string objectName, string text)
        {
            if (objectName.StartsWith("textfield#"))
            {
                GUI.TypeText(int.Parse(objectName.Substring("textfield#".Length)), text);
            }
            else
            {
                InputField field = FindTopmost<InputField>(objectName);
                if (field == null) return "no active input field " + objectName;
                if (!field.enabled || !field.interactable) return "input field " + objectName + " is disabled";
                field.text = text;
            }
            Frame();
            return null;
        }

        // Presses the button of that name; of several, the one drawn on top (last in the tree), or "name#i" the i-th.
        public string Click(string objectName)
        {
            Button button = FindTopmost<Button>(objectName);
            if (button == null) return PressAvatar(objectName, "OnClickAvatar");
            if (!button.enabled || !button.interactable) return "button " + objectName + " is disabled";
            if (CoveredBy(button.transform) != null) return objectName + " is covered by " + CoveredBy(button.transform);
            button.onClick.Invoke();
            Frame();
            return null;
        }

        // Runs the avatar's own handler of a click, long click or release, as the pointer on the object would (the
        // stand-in casts no rays): the active avatar (card, rubbish pile) on or under the object of that name.
        public string PressAvatar(string objectName, string handler)
        {
            Transform target = FindTopmost<Transform>(objectName);
            global::Avatar avatar = target != null ? target.GetComponentInChildren<global::Avatar>() : null;
            if (avatar == null) return "no active button or avatar " + objectName;
            if (CoveredBy(target) != null) return objectName + " is covered by " + CoveredBy(target);
            typeof(global::Avatar).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(avatar, null);
            Frame();
            return null;
        }

        // Puts the pointer down on the object of that name (down: true) or lifts it: its pointer handlers, else its avatar's long click.
        public string Hold(string objectName, bool down)
        {
            Component pressed = FindTopmost<Transform>(objectName) != null ? FindTopmost<Transform>(objectName).GetComponent<IPointerDownHandler>() as Component : null;
            if (pressed == null) return PressAvatar(objectName, down ? "OnLongClickAvatar" : "OnLongClickAvatarRelease");
            if (down) ((IPointerDownHandler)pressed).OnPointerDown(new PointerEventData());
            else if (pressed is IPointerUpHandler) ((IPointerUpHandler)pressed).OnPointerUp(new PointerEventData());
            Frame();
            return null;
        }

        // Holds the pointer down on the object of that name for that long, frames running, then lifts it (a long press).
        public string Press(string objectName, float seconds)
        {
            string result = Hold(objectName, true);
            if (result != null) return result;
            Wait(seconds);
            return Hold(objectName, false);
        }

        // Clicks the OnGUI button, toggle or grid cell with that label in the next frame.
        public string Gui(string label)
        {
            bool drawn = false;
            foreach (string line in GUI.Drawn)
            {
                if (!line.StartsWith("[label]") && !line.StartsWith("[textfield") && line.EndsWith("] " + label)) drawn = true;
            }
            if (!drawn) return "no OnGUI button " + label;
            GUI.PressButton(label);
            Frame();
            return null;
        }

        // Each open view (root object other than GameLauncher) as a tree of active objects with their texts, then OnGUI's lines.
        public string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in GameObject.s_Roots.ToArray())
            {
                if (root.name != LauncherName && root.activeInHierarchy) Print(sb, root.transform, 0);
            }
            sb.AppendLine("-- OnGUI --");
            foreach (string line in GUI.Drawn) sb.AppendLine(line.Replace("\n", "\n    "));
            return sb.ToString();
        }

        static void Print(StringBuilder sb, Transform t, int depth)
        {
            GameObject go = t.gameObject;
            sb.Append(' ', depth * 2).Append(go.name);
            Button button = go.GetComponent<Button>();
            if (button != null) sb.Append(button.enabled && button.interactable ? " [button]" : " [button disabled]");
            InputField field = go.GetComponent<InputField>();
            if (field != null) sb.Append(" [input] \"").Append(Escape(field.text)).Append('"');
            Text text = go.GetComponent<Text>();
            if (text != null) sb.Append(" \"").Append(Escape(text.text)).Append('"');
            sb.AppendLine();
            foreach (Transform child in t)
            {
                if (child.gameObject.activeSelf) Print(sb, child, depth + 1);
            }
        }

        static string Escape(string s) { return (s ?? "").Replace("\n", "\\n"); }

        // The last active component T on an object of that name, in drawing order; "name#i" takes the i-th (from 0) instead.
        static T FindTopmost<T>(string objectName) where T : Component
        {
            int hash = objectName.LastIndexOf('#');
            int index = hash > 0 ? int.Parse(objectName.Substring(hash + 1)) : -1;
            string name = hash > 0 ? objectName.Substring(0, hash) : objectName;
            var found = new System.Collections.Generic.List<T>();
            foreach (GameObject root in GameObject.s_Roots.ToArray())
            {
                foreach (T c in root.GetComponentsInChildren<T>())
                {
                    if (c.gameObject.name == name) found.Add(c);
                }
            }
            if (index < 0) return found.Count > 0 ? found[found.Count - 1] : null;
            return index < found.Count ? found[index] : null;
        }

        // A view whose root carries an Image lies over the whole screen (a backdrop): the pointer lands on it, not on
        // the scene or on a view drawn before it. The covering view's name, or null.
        static string CoveredBy(Transform target)
        {
            GameObject ui = Array.Find(GameObject.s_Roots.ToArray(), root => root.name == "UIRoot");
            if (ui == null) return null;
            bool below = true;
            for (Transform t = target; t != null; t = t.parent) if (t == ui.transform) below = false;
            foreach (Transform layer in ui.transform)
            {
                foreach (Transform view in layer)
                {
                    bool holdsTarget = false;
                    for (Transform t = target; t != null; t = t.parent) if (t == view) holdsTarget = true;
                    if (holdsTarget) below = true;
                    else if (below && view.gameObject.activeInHierarchy && view.GetComponent<Image>() != null) return view.name;
                }
            }
            return null;
        }

        // One typed command; false on quit.
        public bool Execute(string line, TextWriter output)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            string result;
            try
            {
                switch (parts[0])
                {
                    case "": return true;
                    case "quit": return false;
                    case "screen": result = Screen(); break;
                    case "click": result = Click(arg); break;
                    case "gui": result = Gui(arg); break;
                    case "hold": result = Hold(arg, true); break;
                    case "release": result = Hold(arg, false); break;
                    case "press":
                        string[] nameSeconds = arg.Split(' ');
                        result = Press(nameSeconds[0], float.Parse(nameSeconds[nameSeconds.Length - 1], System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case "wait":
                        Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                        result = null;
                        break;
                    case "type":
                        string[] nameText = arg.Split(new[] { ' ' }, 2);
                        result = Type(nameText[0], nameText.Length > 1 ? nameText[1] : "");
                        break;
                    default:
                        result = "commands: type <object> <text> | click <object> | hold <object> | release <object> | press <object> <seconds> | gui <label> | wait <seconds> | screen | quit";
                        break;
                }
            }
            catch (Exception e)
            {
                result = e.GetType().Name + ": " + e.Message;
            }
            if (result != null) output.WriteLine(result.TrimEnd('\n'));
            return true;
        }

        // Usage: UnityPlayer [--data <folder>]; frames run all along, commands are taken between frames.
        public static void Main(string[] args)
        {
            string dataRoot = "PlayerData";
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data") dataRoot = args[i + 1];
            }
            Application.logMessageReceived += (condition, stack, type) =>
            {
                if (type == LogType.Error || type == LogType.Exception) Console.Error.WriteLine(type + ": " + condition);
            };
            Player player = new Player(dataRoot);
            BlockingCollection<string> commands = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) commands.Add(line);
                commands.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            while (!commands.IsCompleted)
            {
                string command;
                if (commands.TryTake(out command))
                {
                    if (!player.Execute(command, Console.Out)) break;
                }
                else
                {
                    player.Wait(Step);
                }
            }
            Environment.Exit(0);
        }
    }
}
