/*
 * Wraps a Dictionary and raises Added after an entry goes in, and Removed with the old value after
 * one goes out, so handlers see the changed contents. Every change goes through Add or Remove by
 * key, which keeps each event paired with a real change.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Fenratro.Utility
{
    /// <summary>
    /// Dictionary that raises Added and Removed for each entry that comes or goes.
    /// </summary>
    public class EventBasedDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

        public event Action<TKey, TValue> Added;
        public event Action<TKey, TValue> Removed;

        public TValue this[TKey key]
        {
            get => dictionary[key];
            set
            {
                // Replacing a value fires Removed with the old value and then Added with the new
                // one; a new key fires only Added.
                Remove(key);
                Add(key, value);
            }
        }

        public ICollection<TKey> Keys => dictionary.Keys;
        public ICollection<TValue> Values => dictionary.Values;
        public int Count => dictionary.Count;
        public bool IsReadOnly => false;

        public void Add(TKey key, TValue value)
        {
            // A duplicate key throws here, before Added is raised.
            dictionary.Add(key, value);
            Added?.Invoke(key, value);
        }

        public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

        public void Clear()
        {
            // The keys are copied first because removing entries while enumerating the live key
            // collection would throw; Removed fires once for each entry.
            foreach (var key in new List<TKey>(dictionary.Keys))
                Remove(key);
        }

        public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)dictionary).Contains(item);

        public bool ContainsKey(TKey key) => dictionary.ContainsKey(key);

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)dictionary).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => dictionary.GetEnumerator();

        public bool Remove(TKey key)
        {
            // A missing key returns false without raising Removed; the value is read first so the
            // event can carry it.
            if (!dictionary.TryGetValue(key, out TValue value))
                return false;
            dictionary.Remove(key);
            Removed?.Invoke(key, value);
            return true;
        }

        /// <summary>
        /// Removes the entry only when both the key and the value match.
        /// </summary>
        public bool Remove(KeyValuePair<TKey, TValue> item) => Contains(item) && Remove(item.Key);

        public bool TryGetValue(TKey key, out TValue value) => dictionary.TryGetValue(key, out value);

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
