/*
 * Feeds rank rows to an EnhancedScroller as its delegate, using the sibling situationItem object
 * as the cell template, with each row 83 units tall. ReloadData replaces the rows and AddData
 * appends them; both record prePageCount. When the cell at index prePageCount - 1 is requested,
 * the next-page event is raised.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    public class pre_situationListComponent : DDZMonoBehaviour, IEnhancedScrollerDelegate {

        private List<PeakRaceTodayRankListItem> rankList = new List<PeakRaceTodayRankListItem>();
        private pre_situationItem itemNode;
        private EnhancedScroller scroller;
        void Awake()
        {
            // The template is looked up by name under the parent, so a situationItem object must
            // sit beside this one.
            itemNode = transform.parent.Find("situationItem").gameObject.TryAddComponent<pre_situationItem>();
            itemNode.cellIdentifier = "";
            scroller = GetComponent<EnhancedScroller>();
        }

        private int _prePageCount = -1;

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            var cellView = scroller.GetCellView(itemNode) as pre_situationItem;
            GameObjectEx.SetActiveEx(cellView.gameObject, true);
            cellView.SetData(rankList[dataIndex]);

            //请求更多数据
            if (dataIndex == _prePageCount - 1) {
                EventCenter.Instance.SendEvent(EventCode.DDZ.SITUATION_RANK_LIST_NEXT_PAGE);
            }

            return cellView;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 83;
        }
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return rankList.Count;
        }
        public void ReloadData(List<PeakRaceTodayRankListItem> list, int prePageCount) {
            rankList.Clear();
            rankList.AddRange(list);
            _prePageCount = prePageCount;

            // The first call only attaches this object as the delegate; later calls ask the
            // scroller to reload or append cells.
            if (scroller.Delegate == null) {
                scroller.Delegate = this;
            } else {
                scroller.ReloadData();
            }
        }

        public void AddData(List<PeakRaceTodayRankListItem> list, int prePageCount) {
            rankList.AddRange(list);
            _prePageCount = prePageCount;

            if (scroller.Delegate == null) {
                scroller.Delegate = this;
            } else {
                scroller.AddData();
            }
        }
    }
}
