/*
 * Row view for the prop grid. Awake attaches a BagPropItem to every child, and binding puts a list
 * of DecorationItem into those children, hiding any child beyond the list length. RefreshCellView
 * binds again from DecorationMgr.showItemInfo at the row's dataIndex, the same source
 * UIBagPropEnhancedScroller uses.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ.UI {
    public class BagPropItemDataList : EnhancedScrollerCellView
    {
        /// <summary>
        /// 色组Cale对象列表（GameObject）
        /// </summary>
        List<GameObject> DecorationItemList = new List<GameObject>();
        /// <summary>
        /// 色组Item程序
        /// </summary>
        List<BagPropItem> DecorationItemInfoList = new List<BagPropItem>();

        public void Awake()
        {
            // Each child and its BagPropItem share an index, and BagPropItem.Awake is called here
            // so the item is ready before any binding.
            for (int i = 0; i < transform.childCount; i++)
            {
                DecorationItemList.Add(transform.GetChild(i).gameObject);
                DecorationItemInfoList.Add(transform.GetChild(i).gameObject.TryAddComponent<BagPropItem>());
                DecorationItemInfoList[i].Awake();
            }
        }
        public void SetDate(List<DecorationItem> item)
        {
            // Child i is shown and bound only when i is below item.Count; e.g. 5 children with 2
            // items leave children 2 to 4 hidden.
            for (int i = 0; i < DecorationItemList.Count; i++)
            {
                if (i < item.Count)
                {
                    DecorationItemList[i].SetActive(true);
                    DecorationItemInfoList[i].SetDate(item[i]);
                }
                else
                {
                    DecorationItemList[i].SetActive(false);
                }

            }
        }
        
        public override void RefreshCellView()
        {
            // A dataIndex past the end of showItemInfo leaves the row as it was, whereas the role
            // row hides itself in that case.
            if (Singleton<DecorationMgr>.Instance.showItemInfo.Count > dataIndex)
            {
                List<DecorationItem> tempitem = Singleton<DecorationMgr>.Instance.showItemInfo[dataIndex];
                for (int i = 0; i < DecorationItemList.Count; i++)
                {
                    DecorationItemList[i].SetActive(false);
                    if (i < tempitem.Count)
                    {
                        DecorationItemList[i].SetActive(true);
                        DecorationItemInfoList[i].SetDate(tempitem[i]);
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
