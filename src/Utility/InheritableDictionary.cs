/*
 * Wraps a protected Dictionary and makes only the indexer virtual. An override changes indexer
 * reads and writes, while Add, Remove, ContainsKey, Count and enumeration still go straight to the
 * inner dictionary.
 */
using System.Collections;
using System.Collections.Generic;

namespace Fenratro.Utility
{
    /// <summary>
    /// Dictionary whose indexer subclasses override, for example to build entries on first read.
    /// </summary>
    public class InheritableDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        protected Dictionary<TKey, TValue> dictionary;

        public InheritableDictionary()
        {
            dictionary = new Dictionary<TKey, TValue>();
        }

        public int Count => dictionary.Count;

        public virtual TValue this[TKey key]
        {
            // A missing key throws KeyNotFoundException here; the setter adds the entry or
            // overwrites it.
            get => dictionary[key];
            set => dictionary[key] = value;
        }

        public bool ContainsKey(TKey key) => dictionary.ContainsKey(key);

        public void Add(TKey key, TValue value) => dictionary.Add(key, value);

        public bool Remove(TKey key) => dictionary.Remove(key);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => dictionary.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
