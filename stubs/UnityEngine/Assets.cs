// Stand-in for the Unity engine: Resources over the plain prefab and text files, TextAsset, AssetBundle and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class TextAsset : Object
    {
        byte[] m_Bytes;
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return Assets.Decode(m_Bytes); } }
    }

    // Reads "<root>/<path>.prefab" as a GameObject template, "<path>.txt/.bytes/.xml/.json" as a TextAsset;
    // any other asset type (Sprite, Texture, AudioClip, Material, ...) is a blank object of that type.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(Application.s_ResourcesRoot, path);
            string prefab = full + ".prefab";
            if ((systemTypeInstance.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(systemTypeInstance)) && File.Exists(prefab))
                return Assets.FromBytes(File.ReadAllBytes(prefab), Assets.LastName(path), systemTypeInstance);
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                foreach (string ext in new[] { ".txt", ".bytes", ".xml", ".json" })
                    if (File.Exists(full + ext)) return new TextAsset(File.ReadAllBytes(full + ext)) { name = Assets.LastName(path) };
            // An asset that is not found gives a blank object of the asked type here, whereas
            // Unity's Resources.Load gives null.
            return Assets.Blank(systemTypeInstance, Assets.LastName(path));
        }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var list = new List<Object>();
            string dir = Path.Combine(Application.s_ResourcesRoot, path);
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir))
                {
                    Object o = Load(Path.Combine(path, Path.GetFileNameWithoutExtension(file)), systemTypeInstance);
                    if (o != null && !list.Exists(x => x.name == o.name)) list.Add(o);
                }
            }
            else
            {
                Object o = Load(path, systemTypeInstance);
                if (o != null) list.Add(o);
            }
            return list.ToArray();
        }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// Done at once with nothing freed, where Unity unloads unused assets in the background.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    // A bundle file holds one asset in the same plain form as under Resources (prefab text, or raw text/bytes).
    public sealed class AssetBundle : Object
    {
        byte[] m_Bytes;
        public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle { m_Bytes = binary }; }
        /// <summary>
        /// The name only becomes the result's name and is never looked up, so any name gives the
        /// one asset; Unity gives null for a name the bundle lacks.
        /// </summary>
        public Object LoadAsset(string name, Type type) { return Assets.FromBytes(m_Bytes, name, type); }
        public Object[] LoadAllAssets() { return new Object[] { new TextAsset(m_Bytes) { name = name } }; }
        /// <summary>
        /// Nothing is released here, unlike Unity, which unloads the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    // Reads file:// URLs at once and http(s):// URLs in the background; done when isDone.
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<Tuple<byte[], string>> m_Task;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                m_Task = Task.FromResult(ReadFile(url));
            else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                m_Task = Fetch(url, postData);
            else
                m_Task = Task.FromResult(Tuple.Create((byte[])null, "Unsupported URL: " + url));
        }

        static Tuple<byte[], string> ReadFile(string url)
        {
            string path = new Uri(url).LocalPath;
            try { return Tuple.Create(File.ReadAllBytes(path), (string)null); }
            catch (Exception) { return Tuple.Create((byte[])null, "Couldn't open file " + path); }
        }
        static async Task<Tuple<byte[], string>> Fetch(string url, byte[] postData)
        {
            try
            {
                HttpResponseMessage r = postData == null ? await s_Http.GetAsync(url) : await s_Http.PostAsync(url, new ByteArrayContent(postData));
                byte[] body = await r.Content.ReadAsByteArrayAsync();
                return Tuple.Create(body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
            }
            catch (Exception e) { return Tuple.Create((byte[])null, e.GetBaseException().Message); }
        }

        public string url { get; }
        public bool isDone { get { return m_Task.IsCompleted; } }
        public string error { get { return isDone ? m_Task.Result.Item2 : null; } }
        public byte[] bytes { get { return isDone && m_Task.Result.Item1 != null ? m_Task.Result.Item1 : new byte[0]; } }
        public string text { get { return Assets.Decode(bytes); } }
        public override bool keepWaiting { get { return !isDone; } }
    }

    // The plain prefab format and blank art.
    internal static class Assets
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static string Decode(byte[] b)
        {
            return new UTF8Encoding(false).GetString(b).TrimStart('\uFEFF');
        }
        internal static string LastName(string path)
        {
            int i = path.LastIndexOfAny(new[] { '/', '\\' });
            return i < 0 ? path : path.Substring(i + 1);
        }

        internal static Object Blank(Type type, string name)
        {
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type) || typeof(GameObject) == type
                || typeof(Component).IsAssignableFrom(type) || typeof(TextAsset) == type || type == typeof(Object)) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        internal static Object FromBytes(byte[] bytes, string name, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = ParsePrefab(Decode(bytes), name);
                return type.IsAssignableFrom(typeof(GameObject)) ? go : (Object)go.GetComponent(type);
            }
            if (type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(bytes) { name = name };
            return Blank(type, name);
        }

        // One object per line, two spaces of indent per level: "[~]Name : Comp1, Comp2(field=value; ...) = text".
        internal static GameObject ParsePrefab(string source, string assetName)
        {
            var stack = new List<GameObject>();
            GameObject root = null;
            foreach (string raw in source.Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                string body = line.TrimStart(' ');
                if (body.Length == 0 || body.StartsWith("#")) continue;
                int depth = (line.Length - body.Length) / 2;
                string text = null;
                int eq = body.IndexOf(" = ", StringComparison.Ordinal);
                if (eq >= 0) { text = body.Substring(eq + 3).Replace("\\n", "\n"); body = body.Substring(0, eq); }
                bool inactive = body.StartsWith("~");
                if (inactive) body = body.Substring(1);
                int colon = body.IndexOf(':');
                string objName = (colon < 0 ? body : body.Substring(0, colon)).Trim();
                var comps = new List<Type>();
                var values = new List<string>();
                if (colon >= 0)
                    foreach (string c in SplitComponents(body.Substring(colon + 1)))
                    {
                        int paren = c.IndexOf('(');
                        comps.Add(FindType((paren < 0 ? c : c.Substring(0, paren)).Trim()));
                        values.Add(paren < 0 ? null : c.Substring(paren + 1).TrimEnd(')', ' '));
                    }

                var go = new GameObject(objName, true, comps.Contains(typeof(RectTransform)));
                go.m_ActiveSelf = !inactive;
                if (depth == 0)
                {
                    if (root != null) throw new FormatException("Prefab " + assetName + " has more than one root object");
                    root = go;
                }
                else go.transform.SetParentRaw(stack[depth - 1].transform);
                if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);

                bool textSet = text == null;
                for (int i = 0; i < comps.Count; i++)
                {
                    Type t = comps[i];
                    Component c = go.AddComponent(t);
                    if (values[i] != null) SetFields(c, values[i]);
                    if (textSet) continue;
                    var p = t.GetProperty("text", typeof(string));
                    if (p != null && p.CanWrite) { p.SetValue(c, text); textSet = true; }
                }
            }
            if (root == null) throw new FormatException("Prefab " + assetName + " is empty");
            return root;
        }

        // "A, B(f=1; g=x), C" -> "A", "B(f=1; g=x)", "C": commas inside parentheses do not split.
        static List<string> SplitComponents(string list)
        {
            var result = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i <= list.Length; i++)
            {
                if (i < list.Length && list[i] == '(') depth++;
                else if (i < list.Length && list[i] == ')') depth--;
                else if (i == list.Length || (list[i] == ',' && depth == 0))
                {
                    string part = list.Substring(start, i - start).Trim();
                    if (part.Length > 0) result.Add(part);
                    start = i + 1;
                }
            }
            return result;
        }

        // Serialized field values of a component: "field=value; field=value" (string, number, bool or enum).
        static void SetFields(Component c, string assignments)
        {
            foreach (string assignment in assignments.Split(';'))
            {
                int eq = assignment.IndexOf('=');
                if (eq < 0) continue;
                string fieldName = assignment.Substring(0, eq).Trim(), value = assignment.Substring(eq + 1).Trim();
                var f = c.GetType().GetField(fieldName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (f == null) throw new FormatException("Unknown field " + fieldName + " of " + c.GetType().Name);
                f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value)
                    : Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        // A component type by simple name (or full name) from every loaded assembly.
        static Type FindType(string name)
        {
            lock (s_Types)
            {
                if (s_Types.TryGetValue(name, out Type found)) return found;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                        if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                        {
                            if (found != null && found != t) throw new FormatException("Component name " + name + " is ambiguous: " + found.FullName + ", " + t.FullName);
                            found = t;
                        }
                }
                if (found == null) throw new FormatException("Unknown component type " + name);
                s_Types[name] = found;
                return found;
            }
        }
    }
}
