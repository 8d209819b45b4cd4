// Stand-in for the Unity engine's Resources: assets are files under EngineHost.ResourcesPath (src/Resources copied
// next to the binaries). Prefabs are "<path>.prefab.json" (format in README); art and sound are empty placeholder files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Loads assets from plain files, picking the file by the extension for the requested type, and
    /// caches each asset per file and type. Unlike Unity, only a fixed set of kinds is known, and
    /// only prefabs and text are read. A material is always blank, and a render texture is always
    /// 256 by 256.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        static readonly (string ext, Type type)[] s_kinds =
        {
            (".prefab.json", typeof(GameObject)), (".json", typeof(TextAsset)), (".bytes", typeof(TextAsset)),
            (".mat", typeof(Material)), (".png", typeof(Sprite)), (".renderTexture", typeof(RenderTexture)), (".wav", typeof(AudioClip)),
        };

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>The asset at the path (no extension) of the given type, or null. A prefab is returned as a template outside the scene.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (var (ext, type) in s_kinds)
            {
                if (!systemTypeInstance.IsAssignableFrom(type)) continue;
                var file = FindFile(path + ext);
                if (file == null) continue;
                var key = file + "|" + type.Name;
                if (s_cache.TryGetValue(key, out var cached) && cached) return cached;
                var asset = Create(file, type);
                // A loaded prefab keeps the name from its JSON, or "GameObject" if it has none,
                // whereas Unity names a prefab after its file.
                if (type != typeof(GameObject)) asset.name = Path.GetFileName(path);
                return s_cache[key] = asset;
            }
            return null;
        }

        internal static void ClearCache() => s_cache.Clear();

        static string FindFile(string relative)
        {
            var file = Path.Combine(EngineHost.ResourcesPath, relative);
            return File.Exists(file) ? file : null;
        }

        static Object Create(string file, Type type)
        {
            var bytes = File.ReadAllBytes(file);
            if (type == typeof(GameObject)) return PrefabLoader.Build(System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'), file);
            if (type == typeof(TextAsset)) return new TextAsset(bytes);
            if (type == typeof(Material)) return new Material();
            if (type == typeof(RenderTexture)) return new RenderTexture(256, 256);
            // Sound is not decoded: every clip, placeholder or not, lasts 1 s.
            if (type == typeof(AudioClip)) return new AudioClip { length = 1 };
            // PNG header: width and height are big-endian at bytes 16 and 20 (0 x 0 for an empty placeholder).
            int Be(int at) => bytes.Length >= at + 4 ? bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3] : 0;
            // Only the size is taken from the PNG header and no pixels are read, so unlike Unity a
            // sprite here has no image data.
            var tex = new Texture2D(Be(16), Be(20)) { name = Path.GetFileNameWithoutExtension(file) };
            return new Sprite { texture = tex };
        }
    }

    /// <summary>Builds a prefab template from the .prefab.json format.</summary>
    static class PrefabLoader
    {
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        internal static GameObject Build(string json, string file)
        {
            var fields = new List<(Component, JProperty)>();
            try
            {
                var root = Node(JObject.Parse(json), null, fields);
                foreach (var (c, f) in fields) Set(c, f.Name, f.Value, root);
                return root;
            }
            catch (Exception e) when (!(e is InvalidDataException))
            {
                throw new InvalidDataException("Prefab " + file + ": " + e.Message, e);
            }
        }

        static GameObject Node(JObject n, Transform parent, List<(Component, JProperty)> fields)
        {
            var go = new GameObject((string)n["name"] ?? "GameObject", true, (bool?)n["rect"] ?? false)
            {
                _activeSelf = (bool?)n["active"] ?? true,
                tag = (string)n["tag"] ?? "Untagged",
                layer = (int?)n["layer"] ?? 0,
            };
            var t = go.transform;
            if (parent != null) t.SetParent(parent, false);
            if (n["position"] != null) t._localPosition = (Vector3)Value(n["position"], typeof(Vector3), null);
            foreach (JObject c in n["components"] ?? new JArray())
            {
                var comp = go.AddComponent(FindType((string)c["type"]));
                foreach (var p in ((JObject)c["fields"] ?? new JObject()).Properties()) fields.Add((comp, p));
            }
            foreach (JObject child in n["children"] ?? new JArray()) Node(child, go.transform, fields);
            return go;
        }

        static Type FindType(string name)
        {
            if (s_types.TryGetValue(name, out var t)) return t;
            t = typeof(Object).Assembly.GetType(name) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
            if (t == null || !typeof(Component).IsAssignableFrom(t)) throw new InvalidDataException("unknown component type " + name);
            return s_types[name] = t;
        }

        static void Set(Component c, string name, JToken value, GameObject root)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = c.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, all);
                if (f != null) { f.SetValue(c, Value(value, f.FieldType, root)); return; }
                var p = t.GetProperty(name, all);
                if (p != null && p.CanWrite) { p.SetValue(c, Value(value, p.PropertyType, root)); return; }
            }
            throw new InvalidDataException(c.GetType().FullName + " has no field " + name);
        }

        /// <summary>"@path" is the object at that path under the prefab root ("@" the root); "res:path" loads an asset.</summary>
        static object Value(JToken v, Type t, GameObject root)
        {
            if (v.Type == JTokenType.String && typeof(Object).IsAssignableFrom(t))
            {
                var s = (string)v;
                if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), t);
                if (!s.StartsWith("@")) throw new InvalidDataException("bad reference " + s);
                var tr = root.transform.Find(s.Substring(1)) ?? throw new InvalidDataException("no object at " + s);
                return t == typeof(GameObject) ? tr.gameObject : (object)tr.GetComponent(t) ?? throw new InvalidDataException("no " + t.Name + " at " + s);
            }
            if (v is JArray a && t == typeof(Vector3)) return new Vector3((float)a[0], (float)a[1], (float)a[2]);
            return v.ToObject(t);
        }
    }
}
