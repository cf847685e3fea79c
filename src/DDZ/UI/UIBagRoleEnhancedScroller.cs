/*
 * Feeds EnhancedScroller for the bag's role list, reading rows from DecorationMgr.showItemInfo and
 * binding each through BagOrStoreRoleItemDataList.SetDate, which puts the cards in bag mode (0).
 * InitView must run before the scroller queries its delegate, because it assigns the delegate and
 * caches the row template that InitUi equips with the row component.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ.UI
{
    public class UIBagRoleEnhancedScroller : MonoBehaviour, IEnhancedScrollerDelegate
    {
        GameObject scrollview;
        public EnhancedScroller scroller;
        EnhancedScrollerCellView scrollerCell;
        GameObject RoleList;
        public GameObject imageBg;
        
        public void InitUi()
        {
            UIRuntimeComponents _RuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            _RuntimeComponents.Reset();
            scroller = _RuntimeComponents.CurrentObject() as EnhancedScroller;
            RoleList = _RuntimeComponents.CurrentObject() as GameObject;
            // imageBg is taken third, so the object's runtime component list must hold the
            // scroller, the row template and the background in that order.
            imageBg = _RuntimeComponents.CurrentObject() as GameObject;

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
            return Singleton<DecorationMgr>.Instance.showItemInfo.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same size, 260, whatever the dataIndex.
            return 260;
        }
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // A reused view may come back, and SetDate binds over its old cards; e.g. dataIndex 2
            // names the view "Cell2".
            BagOrStoreRoleItemDataList cellView = scroller.GetCellView(scrollerCell) as BagOrStoreRoleItemDataList;
            cellView.name = "Cell" + dataIndex.ToString();
            cellView.SetDate(Singleton<DecorationMgr>.Instance.showItemInfo[dataIndex]);
            return cellView;
        }
    }

}
