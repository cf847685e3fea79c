/*
 * Acts as the EnhancedScroller delegate for the anchor record list, laying out AnchorReplayList
 * entries in rows as wide as the child count of the sibling itemNode template. The first
 * ReloadData assigns the delegate and restores the position saved in AnchorGameRecordMgr. Later
 * reloads and the ReceiveAnchorRecordList event rebuild the cells, and UICloseAnchorGameRecord
 * saves the current position. Event handlers are registered only while the object is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class AnchorGameRecordList : MonoBehaviour, IEnhancedScrollerDelegate
    {
        private AnchorGameRecordItem itemNode;
        private EnhancedScroller scroller;

        // event
        private void Awake()
        {
            // itemNode is found by name among the parent's children and serves as the cell
            // template and as the source of row height and width.
            itemNode = transform.parent.Find("itemNode").GetComponent<AnchorGameRecordItem>();
            scroller = GetComponent<EnhancedScroller>();
        }

        private void OnEnable()
        {
            EventCenter.Instance.Register(EventEnum.UICloseAnchorGameRecord, SaveScrollPosition);
            EventCenter.Instance.Register(EventEnum.ReceiveAnchorRecordList, RefreshData);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(EventEnum.UICloseAnchorGameRecord, SaveScrollPosition);
            EventCenter.Instance.Unregister(EventEnum.ReceiveAnchorRecordList, RefreshData);
        }

        public void ReloadData()
        {
            StartCoroutine(IEReloadData());
        }

        private IEnumerator IEReloadData()
        {
            if (scroller.Delegate == null)
            {
                scroller.Delegate = this;
                // A frame passes between assigning the delegate and applying the saved position; a
                // saved value of 0 leaves the list where it starts.
                yield return null;
                if (Singleton<AnchorGameRecordMgr>.Instance.anchorReplayListScrollPos > 0)
                {
                    scroller.ScrollPosition = Singleton<AnchorGameRecordMgr>.Instance.anchorReplayListScrollPos;
                }
            }
            else
            {
                scroller.ReloadData();
            }
        }

        public void RefreshData()
        {
            // Before the first ReloadData has assigned the delegate, incoming list data is ignored
            // here.
            if (scroller.Delegate == null) return;
            // The position is read before ReloadData and written back after it, so new data does
            // not move the view.
            var pos = scroller.ScrollPosition;
            scroller.ReloadData();
            scroller.ScrollPosition = pos;
        }

        public void SaveScrollPosition()
        {
            Singleton<AnchorGameRecordMgr>.Instance.anchorReplayListScrollPos = scroller.ScrollPosition;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            var item = scroller.GetCellView(itemNode) as AnchorGameRecordItem;
            item.gameObject.SetActiveEx(true);
            item.RefreshData(dataIndex);
            return item;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return itemNode.transform.GetComponent<RectTransform>().sizeDelta.y;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // The row count is the entry count divided by items per row, rounded up: 7 entries
            // with 3 children give CeilToInt(2.33) = 3 rows.
            return Mathf.CeilToInt((float)Singleton<AnchorGameRecordMgr>.Instance.AnchorReplayList.Count / itemNode.transform.childCount);
        }
    }
}
