// Stand-in for Spine's ExposedList: a list whose item array is open to the reader.
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
    public class ExposedList<T> : IEnumerable<T>
    {
        public T[] Items = new T[4];
        public int Count;

        public ExposedList() { }
        /// <summary>
        /// A zero or negative capacity gives one slot here, where Spine throws on a negative
        /// capacity.
        /// </summary>
        public ExposedList(int capacity) { Items = new T[System.Math.Max(1, capacity)]; }
        public T this[int index] { get => Items[index]; set => Items[index] = value; }
        public void Add(T item)
        {
            if (Count == Items.Length) System.Array.Resize(ref Items, Items.Length * 2);
            Items[Count++] = item;
        }
        public void Clear(bool clearArray = true) { if (clearArray) System.Array.Clear(Items, 0, Count); Count = 0; }
        public IEnumerator<T> GetEnumerator() { for (int i = 0; i < Count; i++) yield return Items[i]; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
