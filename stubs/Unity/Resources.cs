// Stand-in for Unity's Resources (with prefab view files) and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    // Assets come from the Resources folder beside the executable: text from "<path>.*", prefabs from
    // "<path>.prefab" view files (see View), anything else is a blank placeholder named after the path.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset))
            {
                var f = TextFile(path);
                return f == null ? null : new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
            }
            var key = type.Name + ":" + path;
            if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
            {
                if (!cache.TryGetValue("prefab:" + path, out var o) || o.destroyed)
                    cache["prefab:" + path] = o = View.Load(Path.Combine(Root, path + ".prefab"), Path.GetFileName(path));
                var g = (GameObject)o;
                return type == typeof(GameObject) ? g : g.comps.FirstOrDefault(type.IsInstanceOfType);
            }
            if (!cache.TryGetValue(key, out var a))
            {
                cache[key] = a = (Object)Activator.CreateInstance(type, true);
                a.name = Path.GetFileName(path);
            }
            return a;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).Select(Path.GetFileName).Where(f => !f.EndsWith(".meta")).Select(f => f.Split('.')[0]).Distinct()
                .OrderBy(f => f, StringComparer.Ordinal).Select(f => Load<T>(path + "/" + f)).Where(o => o != null).ToArray();
        }

        static string TextFile(string path)
        {
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            var n = Path.GetFileName(full) + ".";
            return !Directory.Exists(dir) ? null : Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault(f => Path.GetFileName(f).StartsWith(n) && !f.EndsWith(".prefab") && !f.EndsWith(".meta"));
        }
    }

    /*
     * View file (.prefab): the plainest form of a prefab, one line a node:
     *     path | Comp1 Comp2 | Comp1.field=value Comp2.field=value | inactive
     * path: names under the root joined by '/', "." or empty for the root itself, "name#k" for the k-th (0-based)
     *   sibling of that name; missing nodes along the path are created in file order.
     * components: type names, engine ones (Text, Toggle, ToggleGroup...) or the game's own (namespace optional).
     * fields: public fields or properties of a component on that node. A value runs up to the next word holding '='
     *   (so text may have spaces); numbers, true/false, enum names, comma-separated lists; a node path (from the root)
     *   for GameObject, Transform and component fields; a Resources path for Sprite, AudioClip and other assets.
     * inactive: the node starts inactive. Trailing parts may be left out; blank lines and '#' lines are skipped.
     */
    static class View
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Load(string file, string name)
        {
            var root = new GameObject(name, false) { asset = true };
            if (!File.Exists(file)) return root;
            var sets = new List<(GameObject, string, string)>();
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                var part = line.Split('|').Select(p => p.Trim()).ToArray();
                var g = PlayerLoop.Resolve(root.transform, part[0], true).gameObject;
                if (part.Length > 1)
                    foreach (var c in part[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    {
                        var t = FindType(c);
                        if (t == null) Debug.LogError(file + ": no component type " + c);
                        else if (!g.comps.Any(x => x.GetType() == t)) g.AddComponent(t);
                    }
                if (part.Length > 2)
                    foreach (var w in part[2].Split(' ', StringSplitOptions.RemoveEmptyEntries))
                        if (w.Contains('=')) sets.Add((g, w.Substring(0, w.IndexOf('=')), w.Substring(w.IndexOf('=') + 1)));
                        else if (sets.Count > 0) sets[^1] = (sets[^1].Item1, sets[^1].Item2, sets[^1].Item3 + " " + w);
                if (part.Length > 3 && part[3] == "inactive") g.activeSelf = false;
            }
            foreach (var (g, member, value) in sets)
            {
                var dot = member.LastIndexOf('.');
                var comp = g.comps.FirstOrDefault(c => c.GetType().Name == member.Substring(0, Math.Max(dot, 0)) || c.GetType().FullName == member.Substring(0, Math.Max(dot, 0)));
                var f = comp?.GetType().GetField(member.Substring(dot + 1));
                var p = f == null ? comp?.GetType().GetProperty(member.Substring(dot + 1)) : null;
                if (f == null && p?.SetMethod == null)
                {
                    Debug.LogError(file + ": cannot set " + member + " on " + g.name);
                    continue;
                }
                var v = Value(value, f?.FieldType ?? p.PropertyType, root.transform);
                if (f != null) f.SetValue(comp, v);
                else p.SetValue(comp, v);
            }
            return root;
        }

        static object Value(string s, Type t, Transform root)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = s.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => Value(x.Trim(), e, root)).ToArray();
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
                foreach (var i in items) list.Add(i);
                if (!t.IsArray) return list;
                var arr = Array.CreateInstance(e, items.Length);
                list.CopyTo(arr, 0);
                return arr;
            }
            if (t == typeof(GameObject)) return PlayerLoop.Resolve(root, s, true).gameObject;
            if (typeof(Component).IsAssignableFrom(t))
            {
                var n = PlayerLoop.Resolve(root, s, true);
                return t.IsInstanceOfType(n) ? n : n.gameObject.comps.FirstOrDefault(t.IsInstanceOfType);
            }
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(s, t);
            return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        static Type FindType(string n)
        {
            if (types.TryGetValue(n, out var t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a == typeof(View).Assembly ? 0 : 1).SelectMany(Types)
                .FirstOrDefault(x => typeof(Component).IsAssignableFrom(x) && (x.Name == n || x.FullName == n));
            return types[n] = t;
        }

        internal static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); }
        }
    }

    // Kept as JSON in $UNITY_PLAYERPREFS, or PlayerPrefs.json beside the executable, so values survive a restart.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> data;
        static string FilePath => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") is string p && p != "" ? p : Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, string> Data => data ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));

        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static string GetString(string key) => Data.TryGetValue(key, out var v) ? v : "";

        public static void SetString(string key, string value)
        {
            Data[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            if (Data.Remove(key)) Save();
        }
    }
}
