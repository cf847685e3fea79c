/*
 * Feeds EnhancedScroller for the bag's prop grid. InitView caches the scroller and the row
 * template, gives the template a BagPropItemDataList and makes this object the delegate. The
 * scroller then sizes the list from DecorationMgr.showItemInfo, one fixed-height row per entry,
 * and binds each row returned by GetCellView to its entry. InitView must run before the scroller
 * asks its delegate for data.
 */
using System;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ.UI
{
    public class UIBagPropEnhancedScroller : MonoBehaviour, IEnhancedScrollerDelegate
    {

        GameObject scrollview;
        public EnhancedScroller scroller;
        EnhancedScrollerCellView scrollerCell;
        GameObject propList;
        public GameObject emptyContent;
        public void InitUi()
        {
            UIRuntimeComponents _RuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            _RuntimeComponents.Reset();
            scroller = _RuntimeComponents.CurrentObject() as EnhancedScroller;
            propList = _RuntimeComponents.CurrentObject() as GameObject;
            emptyContent = _RuntimeComponents.CurrentObject() as GameObject;

            // The template receives the row component here, so every view the scroller creates
            // from it carries one.
            propList.AddComponent<BagPropItemDataList>();
        }

        public void InitView()
        {
            InitUi();

            scroller.Delegate = this;
            scrollerCell = propList.GetComponent<EnhancedScrollerCellView>();
        }
        
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return Singleton<DecorationMgr>.Instance.showItemInfo.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same size, 320, whatever the dataIndex.
            return 320;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // EnhancedScroller hands back a reused view when one is free, so SetDate binds over
            // whatever the view showed before. The name carries the index, e.g. dataIndex 3 gives
            // "Cell3".
            BagPropItemDataList cellView = scroller.GetCellView(scrollerCell) as BagPropItemDataList;
            cellView.name = "Cell" + dataIndex.ToString();
            cellView.SetDate(Singleton<DecorationMgr>.Instance.showItemInfo[dataIndex]);
            return cellView;
        }
    }
}
