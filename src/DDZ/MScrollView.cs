using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// A scroll list filled from one item template: InitForLoop makes count items under content,
    /// column to a row, and hands each to refresh with its index.
    /// </summary>
    public class MScrollView : ScrollRect
    {
        public class ItemInfo
        {
            public GameObject itemGO;
            public int itemIndex;
        }

        private readonly List<GameObject> items = new List<GameObject>();
        private int columns = 1;
        private Action onScrollToEnd;

        /// <summary>
        /// Fills the list. resetPosition false keeps the scroll place (a page added to a list);
        /// onScrollToEnd runs when the list is scrolled to its end.
        /// </summary>
        public void InitForLoop(GameObject item, int column, int count, Action<ItemInfo> refresh, bool resetPosition = true, Action onScrollToEnd = null)
        {
            columns = Math.Max(1, column);
            this.onScrollToEnd = onScrollToEnd;
            onValueChanged.RemoveListener(CheckScrollEnd);
            if (onScrollToEnd != null)
                onValueChanged.AddListener(CheckScrollEnd);
            Transform parent = content != null ? content : transform;
            for (int i = 0; i < count; i++)
            {
                if (i >= items.Count)
                {
                    GameObject go = Instantiate(item, parent);
                    go.name = item.name + i;
                    items.Add(go);
                }
                items[i].SetActive(true);
                refresh?.Invoke(new ItemInfo { itemGO = items[i], itemIndex = i });
            }
            for (int i = count; i < items.Count; i++)
                items[i].SetActive(false);
            if (resetPosition)
            {
                if (vertical)
                    verticalNormalizedPosition = 1f;
                if (horizontal)
                    horizontalNormalizedPosition = 0f;
            }
        }

        /// <summary>
        /// Scrolls so that the row of item index comes into view.
        /// </summary>
        public void ScrollToForLoop(int index, float duration)
        {
            int rows = (ActiveCount() + columns - 1) / columns;
            float position = rows <= 1 ? 0f : Mathf.Clamp01((float)(Math.Max(0, index) / columns) / (rows - 1));
            if (vertical)
                verticalNormalizedPosition = 1f - position;
            else
                horizontalNormalizedPosition = position;
        }

        public void Clear()
        {
            foreach (GameObject go in items)
            {
                if (go != null)
                    Destroy(go);
            }
            items.Clear();
        }

        private int ActiveCount()
        {
            int n = 0;
            foreach (GameObject go in items)
            {
                if (go != null && go.activeSelf)
                    n++;
            }
            return n;
        }

        private void CheckScrollEnd(Vector2 position)
        {
            bool atEnd = vertical ? verticalNormalizedPosition <= 0f : horizontalNormalizedPosition >= 1f;
            if (atEnd)
                onScrollToEnd?.Invoke();
        }
    }
}
