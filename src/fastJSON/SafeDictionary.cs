/*
 * Wraps a Dictionary so that every lookup, count, indexer read or write, and add runs under one
 * private lock, serializing concurrent calls on the same instance.
 */
using System.Collections.Generic;

namespace fastJSON
{
    sealed class SafeDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _Dictionary;
        readonly object _Padlock = new object();

        public SafeDictionary(int capacity)
        {
            _Dictionary = new Dictionary<TKey, TValue>(capacity);
        }

        public SafeDictionary()
        {
            _Dictionary = new Dictionary<TKey, TValue>();
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (_Padlock)
            {
                // Returns false and the default value for a missing key, without throwing.
                return _Dictionary.TryGetValue(key, out value);
            }
        }

        public int Count
        {
            get
            {
                lock (_Padlock)
                {
                    return _Dictionary.Count;
                }
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                lock (_Padlock)
                {
                    // Reading a missing key throws KeyNotFoundException; use TryGetValue when the
                    // key may be absent.
                    return (_Dictionary[key]);
                }
            }
            set
            {
                lock (_Padlock)
                {
                    _Dictionary[key] = value;
                }
            }
        }

        public void Add(TKey key, TValue value)
        {
            lock (_Padlock)
            {
                // The first value wins: a duplicate Add keeps the existing entry, while the
                // indexer setter replaces it.
                if (_Dictionary.ContainsKey(key) == false)
                    _Dictionary.Add(key, value);
            }
        }
    }
}
