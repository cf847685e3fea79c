/*
 * Hands out integer ids from the inclusive range min to max. Each Alloc takes the front of the
 * free list. Freed ids are appended at the end, so they are reused only after the ids still
 * waiting ahead of them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    //自增ID分配器
    public class IDAllocator
    {
        private int min;
        private int max;

        private List<int> freeIds = new List<int>();
        private List<int> usedIds = new List<int>();

        public IDAllocator(int min, int max)
        {
            this.min = min;
            this.max = max;
            for (int id = min; id <= max; id++)
            {
                freeIds.Add(id);
            }
        }

        public void Reset()
        {
            freeIds.Clear();
            usedIds.Clear();
            for (int id = min; id <= max; id++)
            {
                freeIds.Add(id);
            }
        }

        /// <summary>
        /// Returns 0 when no id is left. Example: for range 1..3, Alloc gives 1 then 2; after
        /// Free(1) the free list is [3, 1], so the next Alloc gives 3.
        /// </summary>
        public int Alloc()
        {
            if (freeIds.Count == 0)
            {
                return 0;
            }
            int id = freeIds[0];
            freeIds.RemoveAt(0);

            usedIds.Add(id);

            return id;
        }

        /// <summary>
        /// Accepts any id, even one never allocated or outside the range; duplicates are not added
        /// to the free list twice.
        /// </summary>
        public void Free(int id)
        {
            int index = usedIds.IndexOf(id);
            if (index != -1)
            {
                usedIds.RemoveAt(index);
            }
            if (!freeIds.Contains(id))
            {
                freeIds.Add(id);
            }
        }
    }
}
