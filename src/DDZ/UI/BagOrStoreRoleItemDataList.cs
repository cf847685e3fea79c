/*
 * Lays out one scroller row of role cards. Awake wraps each child in a BagOrStoreRoleItem, and
 * each binding method shows as many children as the row's list has items and hides the rest.
 * SetDate binds in bag mode (0), while SetStoreDate and RefreshCellView bind in store mode (1);
 * RefreshCellView reads its row straight from StoreMgr by dataIndex.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ.UI
{
    public class BagOrStoreRoleItemDataList : EnhancedScrollerCellView
    {
        /// <summary>
        /// 色组Cale对象列表（GameObject）
        /// </summary>
        List<GameObject> DecorationItemList = new List<GameObject>();
        /// <summary>
        /// 角色Item组件
        /// </summary>
        List<BagOrStoreRoleItem> DecorationItemInfoList = new List<BagOrStoreRoleItem>();

        public void Awake()
        {
            // Child i goes into both lists at index i, so DecorationItemList[i] and
            // DecorationItemInfoList[i] always refer to the same card.
            for (int i = 0; i < transform.childCount; i++)
            {
                DecorationItemList.Add(transform.GetChild(i).gameObject);
                DecorationItemInfoList.Add(transform.GetChild(i).gameObject.TryAddComponent<BagOrStoreRoleItem>());
                // Awake is called directly so the card's references are cached before this row's
                // first bind.
                DecorationItemInfoList[i].Awake();
            }
        }
        public void SetDate(List<DecorationItem> item)
        {
            // For example, with 4 child cards and 3 items, cards 0 to 2 are shown and bound and
            // card 3 is hidden. Items beyond the child count are never shown.
            for (int i = 0; i < DecorationItemList.Count; i++)
            {
                if (i < item.Count)
                {
                    DecorationItemList[i].SetActive(true);
                    DecorationItemInfoList[i].SetDate(item[i], _isStoreOrBag:0);
                }
                else
                {
                    DecorationItemList[i].SetActive(false);
                }

            }
        }

        /// <summary>
        /// Uses the same slot rule as SetDate, but binds every card with _isStoreOrBag 1.
        /// </summary>
        public void SetStoreDate(List<DecorationShowItem> item)
        {
            for (int i = 0;i<DecorationItemList.Count;i++)
            {
                if (i < item.Count) {
                    DecorationItemList[i].SetActive(true);
                    DecorationItemInfoList[i].SetDate(item[i], _isStoreOrBag: 1);
                } else {
                    DecorationItemList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Reads StoreMgr whatever list built the row, and passes the store flag 1 as SetStoreDate
        /// does; an out-of-range dataIndex hides the whole row.
        /// </summary>
        public override void RefreshCellView()
        {
            if (MonoSingleton<StoreMgr>.Instance.decoration_showInfo.Count > dataIndex)
            {
                gameObject.SetActiveEx(true);
                List<DecorationShowItem> tempitem = MonoSingleton<StoreMgr>.Instance.decoration_showInfo[dataIndex];

                for (int i = 0; i < DecorationItemList.Count; i++)
                {

                    // Each card is hidden first; the branch below then sets its final state.
                    DecorationItemList[i].SetActive(false);

                    if (i < tempitem.Count)
                    {
                        DecorationItemList[i].SetActive(true);
                        DecorationItemInfoList[i].SetDate(tempitem[i], _isStoreOrBag: 1);
                    }
                    else
                    {
                        DecorationItemList[i].SetActive(false);
                    }
                }
            }
            else
            {
                gameObject.SetActiveEx(false);
            }
        }
    }
}
