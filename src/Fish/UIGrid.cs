/*
 * Manages the children of a GridLayoutGroup. The first child found in Awake serves as a template,
 * and other children are clones or loaded prefabs tracked under an integer key. Copy(0) shows the
 * template itself, Copy(n) clones it, and Load instantiates a prefab; both record the object
 * through SetItem, which also resizes the RectTransform so it fits all children. Clear destroys
 * children from the last one down and, unless it clears everything, hides the template for reuse.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 网格容器组件 容纳其他子节点
    /// </summary>
    public class UIGrid : MonoBehaviour
    {
        private GridLayoutGroup grid;
        private GameObject original;
        /// <summary>
        /// Keys are positions; gaps below the highest key are filled with null, so itemCount counts
        /// those gaps.
        /// </summary>
        private Dictionary<int, GameObject> items = new Dictionary<int, GameObject>();
        
        void Awake()
        {
            grid = transform.GetComponent<GridLayoutGroup>();
            if (transform.childCount > 0)
            {
                original = transform.GetChild(0).gameObject;
            }
        }

        public int itemCount
        {
            get
            {
                return items.Count;
            }
        }

        public GameObject GetItem(int index)
        {
            if (items.ContainsKey(index))
            {
                return items[index];
            }

            return null;
        }

        public void RemoveAt(int index)
        {
            // The key must exist or the indexer throws; the other keys are not shifted after
            // removal.
            Destroy(items[index]);
            items.Remove(index);
        }

        public void Clear(bool clearAll = false)
        {
            // 清理需要显示的容器，如果是全部清理则包含0下标，否则从1开始
            var start = clearAll ? -1 : 0;
            for (int i = transform.childCount-1; i > start; i--)
            {
                // DestroyImmediate removes the child at once, so children added right after the
                // clear get indices from the reduced childCount.
                DestroyImmediate(transform.GetChild(i).gameObject);
                // Keys are removed by child index, which matches items only when keys were
                // assigned in sibling order.
                items.Remove(i);
            }

            // 如果清多余的，则需要隐藏0下标
            if (!clearAll && original != null)
            {
                original.SetActive(false);
            }
        }

        public GameObject Copy(int index, bool setItem = true)
        {
            if (original == null)
            {
                return null;
            }

            // Key 0 is the template itself: it is shown and returned without being recorded in
            // items.
            if (index == 0)
            {
                original.SetActive(true);
                return original;
            }

            var instance = Instantiate(original, transform);

            if (setItem)
            {
                SetItem(index, instance);
            }

            return instance;
        }

        public GameObject Load(string bundleName, string prefabName, int index = -1)
        {
            var go = Asset.LoadPrefab(transform, bundleName, prefabName, true);
            // An index of -1 uses transform.childCount - 1 as the key.
            SetItem(index == -1 ? (transform.childCount - 1) : index, go);
            return go;
        }

        void SetItem(int index, GameObject go)
        {
            // With 2 entries, SetItem(5, go) stores null at keys 2, 3 and 4 and go at 5, giving
            // itemCount 6.
            if (index > items.Count)
            {
                for (int i = items.Count; i < index; i ++)
                {
                    items[i] = null;
                }
            }

            items[index] = go;

            // 计算并设置grid大小
            RectTransform rect = transform.GetComponent<RectTransform>();
            if (grid.startAxis == GridLayoutGroup.Axis.Vertical)
            {
                // Rows are how many cells fit in the current height, unless the row count is
                // fixed; columns are the children divided by rows, rounded up.
                var rows = (int)(rect.rect.height / grid.cellSize.y);
                if (grid.constraint == GridLayoutGroup.Constraint.FixedRowCount)
                {
                    rows = grid.constraintCount;
                }
                var cols = Mathf.CeilToInt((float)rect.childCount / rows);
                Vector2 pos = rect.anchoredPosition;
                Vector2 offsetMax = rect.offsetMax;
                // With 7 children, 3 rows, cell width 100, spacing 10 and left padding 5, cols = 3
                // and offsetMax.x becomes 3*110 + 10 = 340.
                rect.offsetMax = new Vector2((grid.cellSize.x + grid.spacing.x) * cols + grid.padding.left * 2, offsetMax.y);
                // Changing an offset moves anchoredPosition, so the saved position is put back to
                // keep the content where it was.
                rect.anchoredPosition = pos;
            }
            else
            {
                var cols = (int)(rect.rect.width / grid.cellSize.x);
                if (grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
                {
                    cols = grid.constraintCount;
                }
                var rows = Mathf.CeilToInt((float)rect.childCount / cols);
                Vector2 pos = rect.anchoredPosition;
                Vector2 offsetMin = rect.offsetMin;
                // Mirrors the vertical case: the bottom offset goes down by rows times (cell
                // height + spacing), plus twice the top padding.
                rect.offsetMin = new Vector2(offsetMin.x, -(grid.cellSize.y + grid.spacing.y) * rows - grid.padding.top * 2);
                rect.anchoredPosition = pos;
            }
        }
    }
}
