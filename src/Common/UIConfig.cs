using System.Collections.Generic;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Common
{
    /// <summary>
    /// The UI table, from Config/UIConfig.json (an array of UIData rows), keyed by UIDefine.Name.
    /// </summary>
    public class UIConfig
    {
        public class UIData
        {
            /// <summary>
            /// Cache policies; the numeric value is the cache time in seconds.
            /// </summary>
            public enum UIViewCacheTypes
            {
                AddToCacheIn3Seconds = 3,
            }

            public UIDefine.Name Name;
            public UIDefine.OpenType Type;
            public SortingLayerType SortingLayerType;
            public string PrefabPath;
            public float UI3DCameraFieldOfView;
            public UIViewCacheTypes CacheType;
            /// <summary>
            /// Seconds added to the cache time; grows by 30 with each open.
            /// </summary>
            public float ExtraCacheTime;
            /// <summary>
            /// Seconds until the UI closes itself; 0 or less = never.
            /// </summary>
            public float AutoHideTime;
            public bool IsRecyleImmediatelyOnChangeScene;
        }

        private readonly Dictionary<UIDefine.Name, UIData> _rows = new Dictionary<UIDefine.Name, UIData>();

        public UIConfig()
        {
            var rows = new List<UIData>();
            JsonUtil.PopulateConfig("UIConfig", rows);
            foreach (var row in rows)
                _rows[row.Name] = row;
        }

        /// <summary>
        /// The row of the UI, or null.
        /// </summary>
        public UIData Find(UIDefine.Name name)
        {
            _rows.TryGetValue(name, out var row);
            return row;
        }
    }
}
