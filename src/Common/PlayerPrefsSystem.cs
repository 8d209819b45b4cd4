/*
 * Wraps Unity PlayerPrefs with typed get and set helpers. These funnel through two generic methods
 * that choose the PlayerPrefs call from the value's runtime type. Arrays are spread over one key
 * per element, with the index appended to the key. Their length is not stored, so readers must
 * pass the count. Setters flush PlayerPrefs after writing unless told not to.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class PlayerPrefsSystem : Singleton<PlayerPrefsSystem>
    {
        public void Clear()
        {
            PlayerPrefs.DeleteAll();
        }

        public void Save()
        {
            PlayerPrefs.Save();
        }

        public void DeletePref(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        public bool HasPref(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public void SetInt(string key, int value, bool isSaveImmediately = true)
        {
            SetValue(key, value, isSaveImmediately);
        }

        public int GetInt(string key, int defaultValue = -1)
        {
            return GetValue(key, defaultValue);
        }

        public void SetFloat(string key, float value, bool isSaveImmediately = true)
        {
            SetValue(key, value, isSaveImmediately);
        }

        public float GetFloat(string key, float defaultValue = 0)
        {
            return GetValue(key, defaultValue);
        }

        public void SetString(string key, string value, bool isSaveImmediately = true)
        {
            SetValue(key, value, isSaveImmediately);
        }

        public string GetString(string key, string defaultValue = "")
        {
            return GetValue(key, defaultValue);
        }

        public void SetValueList(string key, int[] value, bool isSaveImmediately = true)
        {
            SetValueArray(key, value, isSaveImmediately);
        }

        public int[] GetValueList(string key, int count, int defaultValue = -1)
        {
            return GetValueArray(key, count, defaultValue);
        }

        public void SetValueList(string key, float[] value, bool isSaveImmediately = true)
        {
            SetValueArray(key, value, isSaveImmediately);
        }

        public float[] GetValueList(string key, int count, float defaultValue = 0)
        {
            return GetValueArray(key, count, defaultValue);
        }

        public void SetValueList(string key, string[] value, bool isSaveImmediately = true)
        {
            SetValueArray(key, value, isSaveImmediately);
        }

        public string[] GetValueList(string key, int count, string defaultValue = "")
        {
            return GetValueArray(key, count, defaultValue);
        }

        private void SetValue<T>(string key, T value, bool isSaveImmediately = true)
        {
            // value must not be null, because its runtime type picks the PlayerPrefs call. A type
            // other than int, float or string stores nothing, yet the flush below still runs when
            // requested.
            System.Type valueType = value.GetType();
            if (typeof(int) == valueType)
            {
                PlayerPrefs.SetInt(key, (int)(object)value);
            }
            else if (typeof(float) == valueType)
            {
                PlayerPrefs.SetFloat(key, (float)(object)value);
            }
            else if(typeof(string) == valueType)
            {
                PlayerPrefs.SetString(key, (string)(object)value);
            }
            if(isSaveImmediately)
            {
                Save();
            }
        }

        private T GetValue<T>(string key, T defaultValue)
        {
            object result = defaultValue;
            // The default value's runtime type picks the reader, so it must not be null; for any
            // other type the default is returned without reading.
            System.Type valueType = defaultValue.GetType();
            if (typeof(int) == valueType)
            {
                result = PlayerPrefs.GetInt(key, (int)(object)defaultValue);
            }
            else if(typeof(float) == valueType)
            {
                result = PlayerPrefs.GetFloat(key, (float)(object)defaultValue);
            }
            else if(typeof(string) == valueType)
            {
                result = PlayerPrefs.GetString(key, (string)(object)defaultValue);
            }
            return (T)result;
        }

        private void SetValueArray<T>(string key, T[] value, bool isSaveImmediately = true)
        {
            // A null array writes nothing and skips the flush.
            if(null == value)
            {
                return;
            }
            for (int i = 0; i < value.Length; i++)
            {
                // Elements are written without flushing and saved once afterwards; e.g. key "slot"
                // with three values fills "slot0", "slot1" and "slot2". Writing fewer elements
                // than an earlier call leaves the higher-numbered keys in place.
                SetValue(key + i, value[i], false);
            }
            if(isSaveImmediately)
            {
                Save();
            }
        }

        private T[] GetValueArray<T>(string key, int count, T defaultValue)
        {
            // A count of zero or less returns null, not an empty array.
            if(count <= 0)
            {
                return null;
            }
            T[] value = new T[count];
            for(int i = 0; i < count; i++)
            {
                // Missing element keys come back as defaultValue, so a count larger than what was
                // stored pads the result with defaults.
                value[i] = GetValue(key + i, defaultValue);
            }
            return value;
        }
    }
}
