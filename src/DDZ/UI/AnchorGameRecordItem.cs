/*
 * A scroller row that holds several AnchorRecordItem children and fills them from
 * AnchorGameRecordMgr.AnchorReplayList, one consecutive block of entries per row index.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class AnchorGameRecordItem : EnhancedScrollerCellView
    {
        private List<AnchorRecordItem> items;

        private void Awake()
        {
            items = new List<AnchorRecordItem>();
            for (int i = 0; i < transform.childCount; i++)
            {
                items.Add(transform.GetChild(i).GetComponent<AnchorRecordItem>());
            }
        }

        public void RefreshData(int index)
        {
            // Row index times children per row gives the first entry. With 3 children, dataIndex 2
            // covers entries 6 to 8, and for a 7-entry list entry 6 is shown while slots 7 and 8
            // are hidden.
            var i = index * items.Count;
            for (var j = 0; j < items.Count; j++)
            {
                var num = i + j;
                if (num < Singleton<AnchorGameRecordMgr>.Instance.AnchorReplayList.Count)
                {
                    items[j].gameObject.SetActive(true);
                    items[j].SetData(Singleton<AnchorGameRecordMgr>.Instance.AnchorReplayList[num]);
                }
                else
                {
                    items[j].gameObject.SetActive(false);
                }
            }
        }

        public override void RefreshCellView()
        {
            base.RefreshCellView();
            RefreshData(this.dataIndex);
        }
    }
}
