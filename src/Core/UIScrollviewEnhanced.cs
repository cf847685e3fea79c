using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// A list of cells made from one prefab under content: Init takes back the cells it had, then shows
    /// one cell per index, reusing the taken-back ones first.
    /// </summary>
    public class UIScrollviewEnhanced : MonoBehaviour
    {
        public RectTransform content;

        readonly List<ReUseableCell> cells = new List<ReUseableCell>();
        readonly Stack<ReUseableCell> pool = new Stack<ReUseableCell>();

        public void Init(int count, GameObject cellPrefab)
        {
            foreach (ReUseableCell cell in cells)
            {
                cell.Clear();
                cell.gameObject.SetActive(false);
                pool.Push(cell);
            }
            cells.Clear();
            for (int i = 0; i < count; i++)
            {
                ReUseableCell cell = pool.Count > 0 ? pool.Pop() : NewCell(cellPrefab);
                cell.gameObject.SetActive(true);
                cell.Set(i);
                cells.Add(cell);
            }
        }

        ReUseableCell NewCell(GameObject cellPrefab)
        {
            ReUseableCell cell = Instantiate(cellPrefab, content, false).GetComponent<ReUseableCell>();
            cell.Init();
            return cell;
        }
    }
}
