/*
 * Holds at most capacity entries, using a dictionary for lookup and a linked list ordered from
 * most to least recently used. Both reads and writes move an entry to the front. With capacity 2,
 * setting a and b, reading a, and then setting c evicts b.
 */
using System.Collections.Generic;

namespace DDZ.EndGame
{
    /// <summary>
    /// 最近最少使用缓存：容量满时丢弃最久未读写的一项
    /// </summary>
    public class LRUCache<TKey, TValue>
    {
        private readonly int capacity;
        private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> map = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
        private readonly LinkedList<KeyValuePair<TKey, TValue>> order = new LinkedList<KeyValuePair<TKey, TValue>>();

        public LRUCache(int capacity)
        {
            this.capacity = capacity;
        }

        public bool TryGet(TKey key, out TValue value)
        {
            if (map.TryGetValue(key, out var node))
            {
                order.Remove(node);
                order.AddFirst(node);
                value = node.Value.Value;
                return true;
            }
            value = default(TValue);
            return false;
        }

        public void Set(TKey key, TValue value)
        {
            if (map.TryGetValue(key, out var node))
            {
                order.Remove(node);
            }
            else if (map.Count >= capacity)
            {
                // Evicts the list's tail, the least recently used key, before the new entry goes
                // in.
                map.Remove(order.Last.Value.Key);
                order.RemoveLast();
            }
            map[key] = order.AddFirst(new KeyValuePair<TKey, TValue>(key, value));
        }
    }
}
