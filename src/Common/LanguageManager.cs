using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Common
{
    /// <summary>
    /// Localised texts by language id, read once from Config/Language.
    /// </summary>
    public static class LanguageManager
    {
        private const string LanguageResourcePath = "Config/Language";

        private static Dictionary<int, string> _contents;

        /// <summary>
        /// The text of a language id; an unknown id logs an error and gives the id itself.
        /// </summary>
        public static string ToContent(int languageId)
        {
            if (null == _contents)
            {
                var textAsset = Resources.Load<TextAsset>(LanguageResourcePath);
                if (null == textAsset)
                {
                    LogManager.LogError("Can not load ", LanguageResourcePath);
                    return languageId.ToString();
                }
                _contents = JsonConvert.DeserializeObject<Dictionary<int, string>>(textAsset.text);
            }

            string content;
            if (!_contents.TryGetValue(languageId, out content))
            {
                LogManager.LogError("No language content of id ", languageId);
                return languageId.ToString();
            }
            return content;
        }

        public static void SetText(Text text, string content)
        {
            if (null == text)
            {
                return;
            }
            text.text = content;
        }
    }
}
