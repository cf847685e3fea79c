/*
 * Supplies the EnhancedScroller that shows the waiting players' heads, acting as its delegate. The
 * cell count comes from MatchMgr.matchWaitingInfos, each cell is a fixed 74 units, and cells are
 * recycled from the headPre prefab. InitView must run first, since it sets the delegate and loads
 * the data. RefreshScrollerData reloads the scroller after the waiting list changes.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ.UI
{
    public class UIMatchSignHeadsCom : MonoBehaviour, IEnhancedScrollerDelegate
    {
        private GameObject scrollview;
        private EnhancedScroller scroller;
        private EnhancedScrollerCellView headsDataPrefab;

        public void InitView()
        {
            scrollview = transform.Find("scroller").gameObject;
            scroller = scrollview.GetComponent<EnhancedScroller>();
            // The delegate has to be set before ReloadData, because the scroller asks it for the
            // count, the sizes and the cells.
            scroller.Delegate = this;
            headsDataPrefab = transform.Find("prefab/headPre").GetComponent<EnhancedScrollerCellView>();

            ReloadScrollerData();
        }

        public void RefreshScrollerData()
        {
            scroller.ReloadData();
        }

        private void ReloadScrollerData()
        {
            scroller.ReloadData();
        }

        //返回数据数量
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // Each entry of matchWaitingInfos becomes one cell row.
            return MonoSingleton<MatchMgr>.Instance.matchWaitingInfos.Count;
        }

        //返回cell宽高
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same height whatever the dataIndex.
            return 74f;
        }

        // 获得cell视图，在以下情况将调用这个方法：
        // 1. 滚动移动时需要cell视图。调用这个方法重用cellview。
        // 2. 假如它一个新的cell()而不是回收
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // GetCellView on the scroller hands back a recycled instance or a new copy of the
            // prefab. The prefab must carry UIMatchSignHeadsDataItem, or the cast yields null.
            UIMatchSignHeadsDataItem cellView = scroller.GetCellView(headsDataPrefab) as UIMatchSignHeadsDataItem;
            cellView.name = "Cell " + dataIndex.ToString();            
            return cellView;
        }

        //离开该场景后，取消绑定和删除一些值（要不然返回就会补满列表）
        private void OnDestroy()
        {
            // Detaching the delegate and clearing the cells on destroy stops a later return to the
            // view from filling the list with the old cells.
            if (scroller != null)
            {
                scroller.Delegate = null;
                scroller.ClearAll();
                scroller = null;
            }
        }

    }
}
