// Stand-in for the Unity engine's JsonUtility (on Newtonsoft.Json) and PlayerPrefs (a JSON file in persistentDataPath).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Serializes what Unity serializes: public fields and [SerializeField] non-public fields, no properties; a type
    /// derived from a dictionary through those fields only. An ISerializationCallbackReceiver is told before it is
    /// written and after it is read.
    /// </summary>
    public static class JsonUtility
    {
        sealed class FieldResolver : DefaultContractResolver
        {
            protected override JsonContract CreateContract(Type type)
            {
                var contract = type.BaseType != null && typeof(IDictionary).IsAssignableFrom(type.BaseType)
                    ? CreateObjectContract(type) : base.CreateContract(type);
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(type))
                {
                    contract.OnSerializingCallbacks.Add((o, c) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
                    contract.OnDeserializedCallbacks.Add((o, c) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }
                return contract;
            }

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var chain = new List<Type>();
                for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
                return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    .Select(f =>
                    {
                        var p = CreateProperty(f, memberSerialization);
                        p.Readable = p.Writable = true;
                        return p;
                    }).ToList();
            }
        }

        static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        public static string ToJson(object obj, bool prettyPrint = false)
            => obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_settings);

        /// <summary>
        /// Unity's FromJson accepts only a plain class or struct type and throws ArgumentException
        /// for a primitive or array type, but this stub hands any type to Json.NET.
        /// </summary>
        public static object FromJson(string json, Type type)
            => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, s_settings);
    }

    /// <summary>Key/value store kept in memory and written to &lt;persistentDataPath&gt;/PlayerPrefs.json on Save and on quit.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_data;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Data
        {
            get
            {
                if (s_data != null) return s_data;
                s_data = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var p in JObject.Parse(File.ReadAllText(FilePath)).Properties())
                        s_data[p.Name] = p.Value.Type == JTokenType.Integer ? (int)p.Value : p.Value.Type == JTokenType.Float ? (float)p.Value : (object)(string)p.Value;
                return s_data;
            }
        }

        /// <summary>
        /// Unity's PlayerPrefs has no such member. Dropping the cache makes the next access reload
        /// the file and discards any changes not yet saved.
        /// </summary>
        internal static void ClearCache() => s_data = null;

        public static void SetInt(string key, int value) => Data[key] = value;
        public static void SetFloat(string key, float value) => Data[key] = value;
        public static void SetString(string key, string value) => Data[key] = value ?? "";
        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) => Data.Remove(key);
        public static void DeleteAll() => Data.Clear();

        public static void Save()
        {
            if (s_data == null) return;
            var o = new JObject();
            foreach (var p in s_data) o[p.Key] = JToken.FromObject(p.Value);
            File.WriteAllText(FilePath, o.ToString());
        }
    }
}
