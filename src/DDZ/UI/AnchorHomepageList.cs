/*
 * Serves as the EnhancedScroller delegate for the round list, grouping
 * FilteredAnchorReplayRoundList into rows of AnchorHomepageItem cloned from the sibling itemNode.
 * The first ReloadData installs the delegate and may restore a saved scroll position; later calls
 * reload from the top. While enabled, it stores its scroll position in the manager whenever
 * UI_ANCHORHOMEPAGE_SAVESCROLLPOS is sent.
 */
using System.Collections;
using UnityEngine;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class AnchorHomepageList : MonoBehaviour, IEnhancedScrollerDelegate
    {
        AnchorHomepageItem itemNode;
        EnhancedScroller scroller;

        void Awake()
        {
            itemNode = transform.parent.Find("itemNode").GetComponent<AnchorHomepageItem>();
            scroller = GetComponent<EnhancedScroller>();
        }

        void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_ANCHORHOMEPAGE_SAVESCROLLPOS, SaveScrollPosition);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_ANCHORHOMEPAGE_SAVESCROLLPOS, SaveScrollPosition);
        }

        public void ReloadData()
        {
            StartCoroutine(IEReloadData());
            
        }

        /// <summary>
        /// On the first call the delegate is installed instead of calling ReloadData, and the saved
        /// position is applied one frame later; a saved 0 is skipped because that is the top. Later
        /// calls reload at position 0.
        /// </summary>
        IEnumerator IEReloadData()
        {
            if (scroller.Delegate == null)
            {
                scroller.Delegate = this;
                yield return null;
                if (AnchorGameRecordMgr.Instance.anchorReplayRoundListScrollPos > 0f)
                {
                    scroller.ScrollPosition = AnchorGameRecordMgr.Instance.anchorReplayRoundListScrollPos;
                }
            }
            else
            {
                scroller.ReloadData(0f);
            }
        }

        public void RefreshData()
        {
            scroller.RefreshActiveCellViews();
        }

        public void SaveScrollPosition()
        {
            AnchorGameRecordMgr.Instance.anchorReplayRoundListScrollPos = scroller.ScrollPosition;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            AnchorHomepageItem cellView = scroller.GetCellView(itemNode) as AnchorHomepageItem;
            cellView.gameObject.SetActiveEx(true);
            cellView.RefreshData(dataIndex);
            return cellView;
        }

        /// <summary>
        /// Every row has the template's height.
        /// </summary>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return ((RectTransform)itemNode.transform).sizeDelta.y;
        }

        /// <summary>
        /// Rows needed is the round count divided by rounds per row, rounded up: 7 rounds with 3
        /// children per row give 3 rows, the last showing one round.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return Mathf.CeilToInt(1f * AnchorGameRecordMgr.Instance.FilteredAnchorReplayRoundList.Count / itemNode.transform.childCount);
        }
    }

}
