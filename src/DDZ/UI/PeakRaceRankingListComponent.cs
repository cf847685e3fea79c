/*
 * Feeds an EnhancedScroller with a rank list that grows page by page, acting as its delegate.
 * ReloadData replaces the contents and records them as page 1. AddData appends later pages, each
 * page only once. While the scroller pulls cells, reaching the first row of the last loaded page
 * raises UI_PEAKRACE_RANKLISTNEXTPAGE.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    public class PeakRaceRankingListComponent : DDZMonoBehaviour, IEnhancedScrollerDelegate
    {
        PeakRaceRankingListItem itemNode;
        EnhancedScroller scroller;
        List<PeakRaceRankListItem> rankList = new List<PeakRaceRankListItem>();
        List<int> pageList = new List<int>();
        /// <summary>
        /// Page size used for the next-page trigger. It is -1 until ReloadData and again after
        /// ClearData.
        /// </summary>
        int perPageCount = -1;
        void Awake()
        {
            itemNode = transform.Find("itemNode").GetComponent<PeakRaceRankingListItem>();
            scroller = gameObject.GetComponent<EnhancedScroller>();
        }

        PeakRaceRankListType rankListType;

        /// <summary>
        /// The given list is taken to be page 1. The first call only assigns the delegate; later
        /// calls reload the scroller explicitly.
        /// </summary>
        public void ReloadData(List<PeakRaceRankListItem> lis, int count, PeakRaceRankListType type)
        {
            rankList.Clear();
            pageList.Clear();
            rankList.AddRange(lis);
            pageList.Add(1);
            perPageCount = count;
            rankListType = type;
            if (scroller.Delegate == null)
            {
                scroller.Delegate = this;
                return;
            }
            scroller.ReloadData();
        }

        public void AddData(List<PeakRaceRankListItem> lis,int page)
        {
            // A page delivered twice is ignored. For example, if page 2 arrives again, its rows
            // are not appended a second time.
            if(pageList.Contains(page))
            {
                return;
            }
            rankList.AddRange(lis);

            pageList.Add(page);
            
            if (scroller.Delegate == null)
            {
                scroller.Delegate = this;
                return;
            }
            scroller.AddData();
        }

        public void ClearData()
        {
            scroller.ClearAll();
            rankList.Clear();
            pageList.Clear();
            perPageCount = -1;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            PeakRaceRankingListItem listItem = scroller.GetCellView(itemNode) as PeakRaceRankingListItem;

            listItem.gameObject.SetActiveEx(true);
            listItem.UpdateInfo(rankList[dataIndex], rankListType);
            // With 20 rows loaded and 10 per page, this fires at index 10. After ClearData, a
            // perPageCount of -1 gives Count + 1, an index that cannot be reached, so no request
            // is raised.
            if(dataIndex == (rankList.Count - perPageCount))
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAKRACE_RANKLISTNEXTPAGE);
            }
            return listItem;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {

            // Every row has the same fixed height.
            return 80f;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return rankList.Count;
        }

    }
}
