/*
 * Feeds a paged list of fans-match history entries to an EnhancedScroller and acts as its
 * delegate. ReloadData replaces the list, AddData appends a page and ClearData empties both the
 * list and the scroller. While no delegate is set, these calls only assign this component as the
 * delegate; after that they ask the scroller to reload or append. While a cell near the end is
 * being built, the component raises an event that asks for the next page.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class FansMatchRankingListComponent310 : DDZMonoBehaviour, IEnhancedScrollerDelegate
    {
        private FansMatchRankingListItem310 itemNode;
        private EnhancedScroller scroller;

        private List<FansMatchHistoryItem310> rankList = new List<FansMatchHistoryItem310>();
        /// <summary>
        /// Stays -1 until ReloadData supplies a page size; AddData keeps the value from the last
        /// reload.
        /// </summary>
        private int perPageCount = -1;

        void Awake()
        {
            itemNode = transform.Find("itemNode").GetComponent<FansMatchRankingListItem310>();
            scroller = this.GetComponent<EnhancedScroller>();
        }

        public void ReloadData(List<FansMatchHistoryItem310> lis, int perPage)
        {
            rankList.Clear();
            rankList.AddRange(lis);
            perPageCount = perPage;

            // On the first load only the delegate is assigned; an explicit ReloadData on the
            // scroller is requested only once a delegate already exists.
            if (null == scroller.Delegate)
            {
                scroller.Delegate = this;
            }
            else
            {
                scroller.ReloadData();
            }
        }

        public void AddData(List<FansMatchHistoryItem310> lis)
        {
            rankList.AddRange(lis);

            if (null == scroller.Delegate)
            {
                scroller.Delegate = this;
            }
            else
            {
                scroller.AddData();
            }
        }

        public void ClearData()
        {
            scroller.ClearAll();
            rankList.Clear();
            perPageCount = -1;
        }

        #region IEnhancedScrollerDelegate

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            var cell = scroller.GetCellView(itemNode) as FansMatchRankingListItem310;
            cell.gameObject.SetActiveEx(true);

            cell.UpdateInfo(rankList[dataIndex]);

            // Asks for more data one page before the end: with 40 entries and a page size of 20,
            // the event fires while building the cell at index 20. After ClearData the page size
            // is -1, so the target index is Count + 1, which is never reached.
            if (dataIndex == rankList.Count - perPageCount)
            {
                EventCenter.Instance.SendEvent(GameEvent.PleaseGetMatchHistoryRankData);
            }

            return cell;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row uses the height of the itemNode template.
            return (itemNode.transform as UnityEngine.RectTransform).sizeDelta.y;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return rankList.Count;
        }

        #endregion
    }
}
