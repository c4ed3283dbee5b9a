/*
 * Maps each key to a list of values on top of FactoryDictionary. The factory builds a key's list
 * when a value is first added to that key, and Remove drops the key once its list is empty, so a
 * key stays only while it has values.
 */
using System;
using System.Collections.Generic;
using Telriren2D.Collections;
using Assets.Telriren.UnityUtils.Extensions;

namespace Assets.Externals.Telriren.UnityUtils.Collections {
    public class MultiDictionary<TKey, TValue> : FactoryDictionary<TKey, IList<TValue>> {
        public MultiDictionary() : base(k => new List<TValue>()) {
        }

        public MultiDictionary(Func<TKey, IList<TValue>> factory) : base(factory) {
        }

        public bool IsEmpty {
            get { return Count == 0; }
        }

        public bool ContainsKey(TKey key) {
            // This one-argument TryGetValue gives the list, or null when the key is absent.
            var list = TryGetValue(key);
            // A key whose list exists but is empty counts as absent.
            return list != null && !list.IsEmpty();
        }

        /// <summary>
        /// Values may repeat for the same key; each Add appends another entry.
        /// </summary>
        public void Add(TKey key, TValue value) {
            GetOrCreate(key).Add(value);
        }

        public void Remove(TKey key, TValue value) {
            var list = TryGetValue(key);
            if (list != null) {
                list.Remove(value);
                if (list.IsEmpty()) {
                    // Removes the key itself, so ContainsKey and IsEmpty report the key as gone.
                    Remove(key);
                }
            }
        }

        /// <summary>
        /// Yields one pair per stored value, so a key holding three values appears three times.
        /// </summary>
        public IEnumerable<KeyValuePair<TKey, TValue>> Entries() {
            foreach (var key in Keys) {
                var list = this[key];
                foreach (var value in list) {
                    yield return new KeyValuePair<TKey, TValue>(key, value);
                }
            }
        }
    }
}
