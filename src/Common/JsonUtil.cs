using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// JSON of the saved settings (through the engine's JsonUtility) and of the config tables.
    /// </summary>
    public static class JsonUtil
    {
        /// <summary>
        /// Returns null, and logs, when the content is not valid JSON for the type.
        /// </summary>
        public static object ImportFromJsonContent(string content, Type type)
        {
            try
            {
                return JsonUtility.FromJson(content, type);
            }
            catch (Exception ex)
            {
                LogManager.LogError("JSON解析失败 ", type, " ", ex.Message);
                return null;
            }
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonUtility.ToJson(obj, prettyPrint);
        }

        /// <summary>
        /// Fills target (an object, or a list for an array file) from Resources "Config/name";
        /// enums are written by name. A missing file is logged and leaves target as it is.
        /// </summary>
        internal static void PopulateConfig(string name, object target)
        {
            var asset = Resources.Load<TextAsset>("Config/" + name);
            if (asset == null)
            {
                LogManager.LogError("找不到配置 Config/", name);
                return;
            }
            JsonConvert.PopulateObject(asset.text, target, new JsonSerializerSettings { Converters = { new StringEnumConverter() } });
        }
    }
}
