/*
 * Feeds EnhancedScroller for the store's role list from StoreMgr.decoration_showInfo, binding each
 * row through SetStoreDate so its cards run in store mode (1). InitView wires the delegate and the
 * row template. RefreshActiveCells asks the scroller to refresh the visible rows, which reaches
 * BagOrStoreRoleItemDataList.RefreshCellView and binds each row again from StoreMgr by dataIndex.
 */
using System;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ.UI
{
    public class UIStoreRoleEnhancedScroller : MonoBehaviour, IEnhancedScrollerDelegate
    {
        GameObject scrollview;
        public EnhancedScroller scroller;
        EnhancedScrollerCellView scrollerCell;
        GameObject RoleList;

        public void InitUi()
        {
            UIRuntimeComponents _RuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            _RuntimeComponents.Reset();
            scroller = _RuntimeComponents.CurrentObject() as EnhancedScroller;
            RoleList = _RuntimeComponents.CurrentObject() as GameObject;

            RoleList.AddComponent<BagOrStoreRoleItemDataList>();
        }
        public void InitView()
        {
            InitUi();

            scroller.Delegate = this;
            scrollerCell = RoleList.GetComponent<EnhancedScrollerCellView>();
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return MonoSingleton<StoreMgr>.Instance.decoration_showInfo.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same size, 260, matching the bag role list.
            return 260;
        }
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // A reused view may come back, and SetStoreDate binds over its old cards; e.g.
            // dataIndex 4 names the view "Cell4".
            BagOrStoreRoleItemDataList cellView = scroller.GetCellView(scrollerCell) as BagOrStoreRoleItemDataList;
            cellView.name = "Cell" + dataIndex.ToString();
            cellView.SetStoreDate(MonoSingleton<StoreMgr>.Instance.decoration_showInfo[dataIndex]);
            return cellView;
        }
        public void RefreshActiveCells()
        {
            // Only the rows currently shown are refreshed, and the cell count is not read again by
            // this call.
            scroller.RefreshActiveCellViews();
        }
    }
}
