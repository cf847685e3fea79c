/*
 * A single scroller row that shows several GameRecordItem children side by side, each bound to one
 * round from FilteredAnchorReplayRoundList.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class AnchorHomepageItem : EnhancedScrollerCellView
    {
        List<GameRecordItem> items;

        void Awake()
        {
            items = new List<GameRecordItem>();
            for (int i = 0; i < transform.childCount; i++)
            {
                items.Add(transform.GetChild(i).GetComponent<GameRecordItem>());
            }
        }

        /// <summary>
        /// Row index times child count gives the row's first round: with 3 children, row 2 shows
        /// rounds 6, 7 and 8. Slots past the end of the filtered list are hidden, so the last row
        /// may be partly filled.
        /// </summary>
        public void RefreshData(int index)
        {
            int num = index * items.Count;
            for (int i = 0; i < items.Count; i++)
            {
                int realIndex = num + i;
                if (realIndex < AnchorGameRecordMgr.Instance.FilteredAnchorReplayRoundList.Count)
                {
                    items[i].gameObject.SetActive(true);
                    items[i].SetData(AnchorGameRecordMgr.Instance.FilteredAnchorReplayRoundList[realIndex]);
                }
                else
                {
                    items[i].gameObject.SetActive(false);
                }
            }
        }

        public override void RefreshCellView()
        {
            base.RefreshCellView();
            RefreshData(dataIndex);
        }
    }
}
