// Stand-in for the Unity engine: the immediate-mode GUI; OnGUI's drawing is recorded as text lines for the host.
using System.Collections.Generic;

// The player host (stubs/UnityPlayer) walks the scene's root objects.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("UnityPlayer")]

namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize { get; set; }
    }

    public class GUISkin
    {
        public GUIStyle label { get; } = new GUIStyle();
        public GUIStyle button { get; } = new GUIStyle();
        public GUIStyle toggle { get; } = new GUIStyle();
        public GUIStyle textArea { get; } = new GUIStyle();
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public static class GUI
    {
        private static readonly List<string> s_drawn = new List<string>();
        private static string s_pendingPress, s_armedPress;
        private static readonly Dictionary<int, string> s_pendingText = new Dictionary<int, string>();
        private static readonly Dictionary<int, string> s_armedText = new Dictionary<int, string>();
        private static int s_textFieldCount;

        public static Color color { get; set; } = Color.white;
        public static GUISkin skin { get; } = new GUISkin();

        // Host: what OnGUI drew in the last frame, one entry per control ("[button] Label").
        public static IReadOnlyList<string> Drawn { get { return s_drawn; } }

        // Host: the button, toggle or grid cell with this label is clicked in the next frame.
        public static void PressButton(string label) { s_pendingPress = label; }

        // Host: the index-th text field of the next frame ("[textfield#index]") gets this text.
        public static void TypeText(int index, string text) { s_pendingText[index] = text; }

        // Called by the frame loop before OnGUI: clears the record and arms the pending input.
        public static void BeginFrame()
        {
            s_drawn.Clear();
            s_textFieldCount = 0;
            s_armedPress = s_pendingPress;
            s_pendingPress = null;
            s_armedText.Clear();
            foreach (KeyValuePair<int, string> pair in s_pendingText) s_armedText[pair.Key] = pair.Value;
            s_pendingText.Clear();
        }

        public static void Label(Rect position, string text) { Record("[label] " + text); }

        internal static void Record(string line) { s_drawn.Add(line); }

        internal static bool TakePress(string label)
        {
            if (s_armedPress == null || s_armedPress != label) return false;
            s_armedPress = null;
            return true;
        }

        internal static string TextField(string text)
        {
            int index = s_textFieldCount++;
            string typed;
            if (s_armedText.TryGetValue(index, out typed))
            {
                s_armedText.Remove(index);
                text = typed;
            }
            Record("[textfield#" + index + "] " + text);
            return text;
        }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("[label] " + text); }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            GUI.Record("[button] " + text);
            return GUI.TakePress(text);
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            if (GUI.TakePress(text)) value = !value;
            GUI.Record((value ? "[toggle on] " : "[toggle off] ") + text);
            return value;
        }

        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TextField(text); }

        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                if (GUI.TakePress(texts[i])) selected = i;
            }
            for (int i = 0; i < texts.Length; i++)
            {
                GUI.Record((i == selected ? "[grid on] " : "[grid off] ") + texts[i]);
            }
            return selected;
        }
    }
}
