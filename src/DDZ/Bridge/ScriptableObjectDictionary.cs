/*
 * Generic key/value store that Unity can serialize: the public keys and values lists are the saved
 * form, paired by index, and the protected dictionary is a lookup cache rebuilt from them on first
 * use. Target, the indexer and the query methods build the cache if it is null. The indexer
 * setter, Add and Remove change the lists and the cache together so both stay in step.
 */
using System.Collections.Generic;
using System.Linq;
using DDZ.Bridge;
using System;
using UnityEngine;


namespace DDZ.Bridge
{
    //　支持反序列化的　泛型字典
    [System.Serializable]
    public class ScriptableObjectDictionary<TKey, TValue>
    {
        /// <summary>
        /// Not serialized (protected, no SerializeField), so it is null after loading and the first
        /// access rebuilds it from the lists.
        /// </summary>
        protected Dictionary<TKey, TValue> dictionary;

        [SerializeField] public List<TKey> keys = new List<TKey>();
        [SerializeField] public List<TValue> values = new List<TValue>();

        public ScriptableObjectDictionary() { }
        public ScriptableObjectDictionary(Dictionary<TKey, TValue> dic)
        {
            Target = dic;
        }

        /// <summary>
        /// The getter hands out the cache itself. Writes made directly to it do not reach the keys
        /// and values lists, so they are not part of the saved form. The setter keeps the given
        /// dictionary and copies its keys and values; passing null throws.
        /// </summary>
        public Dictionary<TKey, TValue> Target
        {
            get
            {
                if (dictionary == null)
                {
                    UpdateDictionary();
                }
                return dictionary;
            }
            set
            {
                dictionary = value;
                keys = dictionary.Keys.ToList();
                values = dictionary.Values.ToList();
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                if (dictionary == null)
                {
                    UpdateDictionary();
                }
                // A missing key throws KeyNotFoundException, as with a plain Dictionary.
                return dictionary[key];
            }
            set
            {
                if (dictionary == null)
                {
                    UpdateDictionary();
                }
                if (dictionary.ContainsKey(key))
                {
                    dictionary[key] = value;
                    // The key's position in the keys list locates the value stored beside it.
                    int index = keys.IndexOf(key);
                    if (index != -1)
                    {
                        values[index] = value;
                    }
                }
                else
                {
                    dictionary.Add(key, value);
                    keys.Add(key);
                    values.Add(value);
                }
            }
        }

        // 反序列化，将List中数据存储到Dictionary中
        // 字典无法被序列化存储，所以采用的List类型的变量进行存储，
        // 每次加载的时候还原为字典类型
        private void UpdateDictionary()
        {
            dictionary = new Dictionary<TKey, TValue>();
            // Pairs entries only up to the shorter list, so unmatched trailing items are ignored;
            // 3 keys and 2 values load 2 entries. A repeated key keeps the value from its later
            // position.
            for (int i = 0; i < Mathf.Min(keys.Count, values.Count); i++)
            {
                TKey key = keys[i];
                dictionary[key] = values[i];
            }
        }

        public void Add(TKey key, TValue value)
        {
            // Duplicates are checked against the list, so this works before the cache exists; if
            // the cache is built, it gets the entry too.
            if (!keys.Contains(key))
            {
                keys.Add(key);
                values.Add(value);
                if (dictionary != null)
                {
                    dictionary.Add(key, value);
                }
            }
            else
            {
                Debug.LogError("Duplicate key: " + key);
            }
        }

        /// <summary>
        /// Removes the pair at the key's first position in the lists and from the cache if built;
        /// an absent key does nothing.
        /// </summary>
        public void Remove(TKey key)
        {
            int index = keys.IndexOf(key);
            if (index >= 0)
            {
                keys.RemoveAt(index);
                values.RemoveAt(index);
                if (dictionary != null)
                {
                    dictionary.Remove(key);
                }
            }
        }

        public TValue GetValue(TKey key)
        {
            return Target[key];
        }

        public bool TryGetValue(TKey key, out TValue v)
        {
            return Target.TryGetValue(key, out v);
        }

        public bool ContainsKey(TKey key)
        {
            return Target.ContainsKey(key);
        }


    }
}
