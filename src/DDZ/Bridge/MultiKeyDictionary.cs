/*
 * Two-level map from an outer key and an inner key to a value, built as a dictionary of inner
 * dictionaries. Add, TryGetValue, ContainsKey and Remove take both keys and drop an inner map once
 * it is empty. The indexer returns the whole inner map for one outer key.
 */
using System;
using System.Collections.Generic;

namespace DDZ.Bridge
{
    public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
    {

        /// <summary>
        /// Reading a missing outer key creates and stores an empty inner map, so a lookup through
        /// this indexer adds an entry and raises Count. This indexer hides the base one only when
        /// called through this type.
        /// </summary>
        public new Dictionary<T2, T3> this[T1 key]
        {
            get
            {
                if (!base.ContainsKey(key))
                {
                    base.Add(key, new Dictionary<T2, T3>());
                }
                base.TryGetValue(key, out Dictionary<T2, T3> dictionary);
                return dictionary;
            }
        }

        /// <summary>
        /// Unlike the indexer, checks without creating an inner map.
        /// </summary>
        public bool ContainsKey(T1 key1, T2 key2)
        {
            base.TryGetValue(key1, out Dictionary<T2, T3> dictionary);
            if (dictionary == null)
            {
                return false;
            }
            return dictionary.ContainsKey(key2);
        }

        public bool TryGetValue(T1 key1, T2 key2, out T3 v)
        {
            if (!base.TryGetValue(key1, out Dictionary<T2, T3> dictionary))
            {
                v = default;
                return false;
            }
            return dictionary.TryGetValue(key2, out v);
        }

        /// <summary>
        /// A duplicate pair is logged and the stored value kept, not overwritten.
        /// </summary>
        public void Add(T1 key1, T2 key2, T3 v)
        {
            if (!base.TryGetValue(key1, out Dictionary<T2, T3> dictionary))
            {
                dictionary = new Dictionary<T2, T3>();
                dictionary.Add(key2, v);
                base.Add(key1, dictionary);
            }
            else
            {
                if (!dictionary.ContainsKey(key2))
                {
                    dictionary.Add(key2, v);
                }
                else
                {
                    UnityEngine.Debug.LogError(" 存在 相同 的键值！！！");
                }
            }
        }

        public void Remove(T1 key1, T2 key2)
        {
            if (base.TryGetValue(key1, out Dictionary<T2, T3> dictionary))
            {
                dictionary.Remove(key2);
                // Drops the outer key once its last inner entry is gone, so Count covers only
                // outer keys that still hold values.
                if (dictionary.Count <= 0)
                {
                    base.Remove(key1);
                }
            }
        }

    }
}
