// Stand-in for Wintellect.PowerCollections: MultiDictionary and Set, the members the game calls.
using System.Collections;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    /// <summary>
    /// A dictionary with several values per key; a key whose last value goes is removed.
    /// </summary>
    public class MultiDictionary<TKey, TValue>
    {
        private readonly bool _allowDuplicateValues;
        private readonly Dictionary<TKey, List<TValue>> _dictionary = new Dictionary<TKey, List<TValue>>();

        public MultiDictionary(bool allowDuplicateValues)
        {
            _allowDuplicateValues = allowDuplicateValues;
        }

        /// <summary>
        /// The key's values (empty when absent).
        /// </summary>
        public ICollection<TValue> this[TKey key]
        {
            get
            {
                List<TValue> values;
                return _dictionary.TryGetValue(key, out values) ? values.AsReadOnly() : (ICollection<TValue>)new TValue[0];
            }
        }

        public void Add(TKey key, TValue value)
        {
            List<TValue> values;
            if (!_dictionary.TryGetValue(key, out values))
            {
                _dictionary.Add(key, values = new List<TValue>());
            }
            if (_allowDuplicateValues || !values.Contains(value))
            {
                values.Add(value);
            }
        }

        public bool Contains(TKey key, TValue value)
        {
            List<TValue> values;
            return _dictionary.TryGetValue(key, out values) && values.Contains(value);
        }

        public bool ContainsKey(TKey key)
        {
            return _dictionary.ContainsKey(key);
        }

        public bool Remove(TKey key)
        {
            return _dictionary.Remove(key);
        }

        /// <summary>
        /// Removes one occurrence of the value.
        /// </summary>
        public bool Remove(TKey key, TValue value)
        {
            List<TValue> values;
            if (!_dictionary.TryGetValue(key, out values) || !values.Remove(value))
            {
                return false;
            }
            if (values.Count == 0)
            {
                _dictionary.Remove(key);
            }
            return true;
        }

        public void Clear()
        {
            _dictionary.Clear();
        }
    }

    /// <summary>
    /// An unordered set; Add returns true when an equal item was already there.
    /// </summary>
    public class Set<T> : IEnumerable<T>
    {
        private readonly HashSet<T> _items = new HashSet<T>();

        public int Count
        {
            get { return _items.Count; }
        }

        public bool Add(T item)
        {
            return !_items.Add(item);
        }

        public bool Contains(T item)
        {
            return _items.Contains(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
