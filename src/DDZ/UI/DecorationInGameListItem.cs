/*
 * Holds one scroller row of decoration tiles, one per child object, and fills them with items.
 * Awake collects the children and their DecorationInGameItem components by index, which keeps the
 * two lists aligned. The scroller calls RefreshCellView to pull row dataIndex from
 * DecorationMgr.showItemInfo, while SetDate fills the row from a list passed in.
 */
using System;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// 道具滚动列表项
    /// </summary>
    public class DecorationInGameListItem : EnhancedScrollerCellView
    {
        private List<GameObject> DecorationItemList = new List<GameObject>();
        private List<DecorationInGameItem> DecorationItemInfoList = new List<DecorationInGameItem>();

        public void Awake()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                DecorationItemList.Add(transform.GetChild(i).gameObject);
                DecorationItemInfoList.Add(transform.GetChild(i).gameObject.TryAddComponent<DecorationInGameItem>());
                // Awake is called directly so each tile's references are wired before this row's
                // first SetDate.
                DecorationItemInfoList[i].Awake();
            }
        }

        public void SetDate(List<DecorationItem> item)
        {
            for (int i = 0; i < DecorationItemList.Count; i++)
            {
                // A row with fewer items than tiles hides the extra tiles; for example, three
                // items on a five-tile row fill tiles 0 to 2 and hide tiles 3 and 4.
                if (i < item.Count)
                {
                    DecorationItemList[i].SetActive(true);
                    DecorationItemInfoList[i].SetDate(item[i], 0);
                }
                else
                {
                    DecorationItemList[i].SetActive(false);
                }
            }
        }
        
        //EnhancedScrollerCellView
        public override void RefreshCellView()
        {
            // A dataIndex past the end of showItemInfo leaves the row as it was.
            if (Singleton<DecorationMgr>.Instance.showItemInfo.Count > dataIndex)
            {
                var _item = Singleton<DecorationMgr>.Instance.showItemInfo[dataIndex];
                for (int i = 0; i < DecorationItemList.Count; i++)
                {
                    DecorationItemList[i].SetActive(false);
                    if (i < _item.Count)
                    {
                        DecorationItemList[i].SetActive(true);
                        DecorationItemInfoList[i].SetDate(_item[i]);
                    }
                    else
                    {
                        DecorationItemList[i].SetActive(false);
                    }
                }
            }
        }
    }
}
