/*
 * Feeds the friend list from FriendTableManager.ftFriendListResult into an EnhancedScroller,
 * acting as its delegate: InitView links the scroller and finds the cell prefab, and the scroller
 * then asks for the count, the fixed 93-unit height and each cell view.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using QFramework;
using Spine.Unity;
using System;
using DDZ.Table;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIFriendListDataView : MonoBehaviour, IEnhancedScrollerDelegate
    {
        private const string ScrollView_path = "ScrollView"; 
        private const string Friprefab_path = "prefabs/FriendItem";

        private GameObject scrollview;
        public EnhancedScroller scroller;

        EnhancedScrollerCellView FriendItemPrefab;

        public int index;

        public void InitView()
        {
            scrollview = transform.Find(ScrollView_path).gameObject;
           
            scroller = scrollview.GetComponent<EnhancedScroller>();
            scroller.Delegate = this;
            // The scroller is enabled only when a friend list result exists, since
            // GetNumberOfCells and GetCellView read it without a null check.
            if (Singleton<FriendTableManager>.Instance.ftFriendListResult == null)
            {
                scroller.enabled = false;
            }
            else
            {
                scroller.enabled = true;
            }

            FriendItemPrefab = transform.Find(Friprefab_path).GetComponent<EnhancedScrollerCellView>();
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 93;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Gets a recycled or new cell from the prefab and casts it to FriendItem, which is
            // then filled from the friend at dataIndex plus this view's index field.
            var cellView = scroller.GetCellView(FriendItemPrefab) as FriendItem;

            cellView.name = "Cell" + dataIndex.ToString();

            FriendList friendList = Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList[dataIndex];
            cellView.SetDate(friendList, index);
            return cellView;
        }
    }
}
