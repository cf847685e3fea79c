/*
 * Drives the decoration store list through EnhancedScroller. InitView pulls the scroller and the
 * template cell from UIRuntimeComponents and makes this object the scroller's delegate. After
 * that, the scroller asks here for the row count from StoreMgr.decoration_showInfo and for a fixed
 * row height. It also asks for recycled cell views, which are filled with the matching row.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
namespace DDZ.UI
{
    /// <summary>
    /// 商店各物品列表
    /// </summary>
    public class UIStoreDecorationPanel : MonoBehaviour, IEnhancedScrollerDelegate
    {
        GameObject scrollview;
        public EnhancedScroller scroller;
        EnhancedScrollerCellView itemCellView;
        Transform containerRect;
        public void InitView()
        {
            var CompoentItem = gameObject.GetComponent<UIRuntimeComponents>();
            CompoentItem.Reset();
            // Both lookups rely on the order of successive CurrentObject calls after Reset. The
            // template cell is hidden so that only the scroller's copies are visible.
            scrollview = CompoentItem.CurrentObject() as GameObject;
            itemCellView = CompoentItem.CurrentObject() as EnhancedScrollerCellView;
            scroller = scrollview.GetComponent<EnhancedScroller>();
            scroller.Delegate = this;
            itemCellView.gameObject.SetActiveEx(false);
        }
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return StoreMgr.Instance.decoration_showInfo.Count;
        }
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same fixed height of 236.
            return 236;
        }
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            var cellView = scroller.GetCellView(itemCellView) as UIStoreDecorationListItem;
            cellView.transform.localScale = Vector3.one;
            // The name joins the current bag/store type with the row index, so row 3 ends in
            // "Cell3".
            cellView.name = $"{BagMgr.Instance.bagOrStoreCurType} Cell" + dataIndex.ToString();
            cellView.SetDate(dataIndex, StoreMgr.Instance.decoration_showInfo[dataIndex]);
            cellView.gameObject.SetActiveEx(true);
            return cellView;
        }

        public void RefreshActiveCells()
        {
            // Call this after decoration_showInfo changes; visible cells re-read their rows
            // through RefreshCellView.
            scroller.RefreshActiveCellViews();
        }
    }
}
