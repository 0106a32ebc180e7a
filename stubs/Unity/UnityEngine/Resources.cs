// Stand-in for UnityEngine.Resources and its assets: config text files become TextAssets, views
// (src/Resources/<path>.json, the plain view format) become GameObject trees; no art is shipped, so
// any other path gives null as Unity does for a missing asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
    public class Texture : Object { }
    public class AudioClip : Object { }
    public class Material : Object { public int renderQueue { get; set; } }

    public static class Resources
    {
        /// <summary>The folder the assets are read from (Resources/ beside the program).</summary>
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        public static Object Load(string path)
        {
            Object o;
            if (cache.TryGetValue(path, out o)) return o;
            string file = Path.Combine(root, path);
            // Only .txt files become TextAssets; a .json file is built as a view GameObject, while
            // Unity imports a .json file in Resources as a TextAsset.
            if (File.Exists(file + ".txt"))
                o = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            else if (File.Exists(file + ".json"))
                o = ViewLoader.Load(File.ReadAllText(file + ".json"));
            return cache[path] = o;
        }
    }

    /// <summary>Builds a GameObject tree from a view: components by type name, fields by name,
    /// references by the name of an object of the same view.</summary>
    internal static class ViewLoader
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Load(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                var built = new List<KeyValuePair<GameObject, JsonElement>>();
                GameObject root = Build(doc.RootElement, null, built);
                root.isAsset = true;
                var byName = new Dictionary<string, GameObject>();
                foreach (var pair in built) if (!byName.ContainsKey(pair.Key.name)) byName[pair.Key.name] = pair.Key;
                foreach (var pair in built)
                {
                    JsonElement comps;
                    if (!pair.Value.TryGetProperty("components", out comps)) continue;
                    foreach (JsonProperty c in comps.EnumerateObject())
                    {
                        Component comp = pair.Key.GetComponent(TypeOf(c.Name));
                        foreach (JsonProperty f in c.Value.EnumerateObject()) Set(comp, f.Name, f.Value, byName);
                    }
                }
                return root;
            }
        }

        static GameObject Build(JsonElement e, Transform parent, List<KeyValuePair<GameObject, JsonElement>> built)
        {
            GameObject g = new GameObject(e.GetProperty("name").GetString());
            built.Add(new KeyValuePair<GameObject, JsonElement>(g, e));
            JsonElement v;
            if (parent != null) g.transform.SetParentRaw(parent);
            if (e.TryGetProperty("active", out v) && !v.GetBoolean()) g.SetActive(false);
            if (e.TryGetProperty("tag", out v)) g.tag = v.GetString();
            if (e.TryGetProperty("localPosition", out v)) g.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), null);
            if (e.TryGetProperty("localScale", out v)) g.transform.localScale = (Vector3)Convert(v, typeof(Vector3), null);
            if (e.TryGetProperty("components", out v))
                foreach (JsonProperty c in v.EnumerateObject())
                {
                    Component comp = (Component)Activator.CreateInstance(TypeOf(c.Name), true);
                    comp.go = g;
                    g.components.Add(comp);
                }
            if (e.TryGetProperty("children", out v))
                foreach (JsonElement child in v.EnumerateArray()) Build(child, g.transform, built);
            return g;
        }

        internal static Type TypeOf(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            for (int pass = 0; pass < 2 && t == null; pass++)
            {
                if (pass == 1 && Assembly.GetEntryAssembly() != null)
                    foreach (AssemblyName a in Assembly.GetEntryAssembly().GetReferencedAssemblies()) Assembly.Load(a);
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
                    if (t != null && typeof(Component).IsAssignableFrom(t)) break;
                    t = null;
                }
            }
            if (t == null) throw new Exception("View names an unknown component: " + name);
            return types[name] = t;
        }

        static void Set(object target, string name, JsonElement v, Dictionary<string, GameObject> byName)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(name, flags);
                if (f != null) { f.SetValue(target, Convert(v, f.FieldType, byName)); return; }
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(v, p.PropertyType, byName)); return; }
            }
            throw new Exception("View sets an unknown field: " + target.GetType().Name + "." + name);
        }

        static object Convert(JsonElement v, Type t, Dictionary<string, GameObject> byName)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return Enum.Parse(t, v.GetString());
            if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t);
            if (t == typeof(Vector3)) return new Vector3(v[0].GetSingle(), v[1].GetSingle(), v[2].GetSingle());
            if (t == typeof(Color)) return new Color(v[0].GetSingle(), v[1].GetSingle(), v[2].GetSingle(), v.GetArrayLength() > 3 ? v[3].GetSingle() : 1f);
            if (typeof(Object).IsAssignableFrom(t))
            {
                GameObject g;
                if (!byName.TryGetValue(v.GetString(), out g)) throw new Exception("View names a missing object: " + v.GetString());
                if (t == typeof(GameObject) || t == typeof(Object)) return g;
                Component c = g.GetComponent(t);
                if (c == null) throw new Exception("Object " + g.name + " has no " + t.Name);
                return c;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement e in v.EnumerateArray()) list.Add(Convert(e, t.GetGenericArguments()[0], byName));
                return list;
            }
            throw new Exception("View cannot set a value of type " + t.Name);
        }
    }
}
