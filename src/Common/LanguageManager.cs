/*
 * Maps language ids to localised texts. The table is filled once from the Language config on the
 * first ToContent call and is kept for the rest of the process.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace com.bribevex.Common
{
    /// <summary>
    /// Localised texts by language id, read once from Config/Language.
    /// </summary>
    public static class LanguageManager
    {
        private static Dictionary<int, string> _contents;

        public static string ToContent(int languageId)
        {
            if (null == _contents)
            {
                _contents = new Dictionary<int, string>();
                JsonUtil.PopulateConfig("Language", _contents);
            }
            // An id that is not in the table throws KeyNotFoundException. If the config is
            // missing, the table stays empty and is not reloaded.
            return _contents[languageId];
        }

        public static void SetText(Text text, string content)
        {
            text.text = content;
        }
    }
}
