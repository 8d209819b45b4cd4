using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Server id -> role info of the account on that server, saved with SystemSetting. The engine's
    /// JsonUtility writes no dictionary, so the entries are saved as a list of keys and a list of values.
    /// </summary>
    [Serializable]
    public class AccountServerDataSerializableDictionary : Dictionary<int, SystemSetting.AccountServerData>, ISerializationCallbackReceiver
    {
        [SerializeField]
        private List<int> _keys = new List<int>();

        [SerializeField]
        private List<SystemSetting.AccountServerData> _values = new List<SystemSetting.AccountServerData>();

        public void OnBeforeSerialize()
        {
            _keys.Clear();
            _values.Clear();
            foreach (var pair in this)
            {
                _keys.Add(pair.Key);
                _values.Add(pair.Value);
            }
        }

        public void OnAfterDeserialize()
        {
            Clear();
            for (int i = 0; i < _keys.Count; i++)
            {
                this[_keys[i]] = _values[i];
            }
        }
    }
}
