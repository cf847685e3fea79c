/*
 * One scroller row that holds several anchor tiles as child objects. InitData collects the
 * children and makes sure each one carries a LiveAnchorItem. SetDate then shows one tile per entry
 * of the row's list and hides the rest. RefreshCellView does the same from
 * LiveStreamingMgr.liveAnchor_ShowInfo at the cell's dataIndex, using the lists that an earlier
 * InitData built.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI {
    public class LiveAnchorListItem : EnhancedScrollerCellView
    {
        /// <summary>
        /// Parallel to liveAnchorViewList: index i in both lists refers to child i.
        /// </summary>
        List<GameObject> itemList = new List<GameObject>();
        List<LiveAnchorItem> liveAnchorViewList = new List<LiveAnchorItem>();
        private int curDataIndex;
        
        /// <summary>
        /// Calling this again reuses the LiveAnchorItem already on each child. SetDate calls it on every
        /// refresh, so reused cells keep one component per child.
        /// </summary>
        public void InitData()
        {
            itemList.Clear();
            this.liveAnchorViewList.Clear();
            for(int i=0;i<transform.childCount;i++)
            {
                itemList.Add(transform.GetChild(i).gameObject);
                LiveAnchorItem view = transform.GetChild(i).gameObject.GetComponent<LiveAnchorItem>();
                if (view == null)
                {
                    view = transform.GetChild(i).gameObject.AddComponent<LiveAnchorItem>();
                    // Awake is called directly so that the tile's fields are filled before SetDate
                    // binds data to it.
                    view.Awake();
                }
                this.liveAnchorViewList.Add(view);
            }
        }

        public void SetDate(int dataIndex, List<LiveInfoData> item)
        {
            InitData();
            curDataIndex = dataIndex;
            // Each child is first hidden and then shown again only if the list has an entry at its
            // index. With four children and three entries, children 0 to 2 show and child 3 stays
            // hidden.
            for(int i=0;i<this.itemList.Count;i++)
            {
                this.itemList[i].SetActive(false);
                if(i < item.Count)
                {
                    itemList[i].SetActive(true);
                    this.liveAnchorViewList[i].SetDate(item[i]);
                }
                else
                {
                    this.itemList[i].SetActive(false);
                }
            }
        }
        
        public override void RefreshCellView()
        {
            // Reads the row's list by the dataIndex the scroller assigned, so liveAnchor_ShowInfo
            // must still hold that index.
            List<LiveInfoData> dataList = MonoSingleton<LiveStreamingMgr>.Instance.liveAnchor_ShowInfo[dataIndex];
            curDataIndex = dataIndex;
            for(int i=0;i<this.itemList.Count;i++)
            {
                this.itemList[i].SetActive(false);
                if(i < dataList.Count)
                {
                    itemList[i].SetActive(true);
                    this.liveAnchorViewList[i].SetDate(dataList[i]);
                }
                else
                {
                    this.itemList[i].SetActive(false);
                }
            }
        }
    }
}
