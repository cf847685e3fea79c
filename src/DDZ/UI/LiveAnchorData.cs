/*
 * Feeds an EnhancedScroller of anchor rows. InitView finds the scroller and a hidden row template
 * under this object and registers itself as the delegate. After that, the scroller asks it for the
 * row count, a fixed row height and a filled row view. Each row is bound to one inner list of
 * LiveStreamingMgr.liveAnchor_ShowInfo, so that data must be loaded before the scroller reloads.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class LiveAnchorData : MonoBehaviour, IEnhancedScrollerDelegate
    {
        private const string ScrollView_path = "list";
        private const string Decprefab_path = "ItemNode";
        
        private GameObject scrollview;
        public EnhancedScroller scroller;
        
        private EnhancedScrollerCellView itemCellView;
                
        private Transform containerRect;

        /// <summary>
        /// Must run before the scroller queries its delegate. The template is deactivated so that
        /// only the copies handed out through GetCellView appear on screen.
        /// </summary>
        public void InitView()
        {
            scrollview = transform.Find(ScrollView_path).gameObject;
            scroller = scrollview.GetComponent<EnhancedScroller>();
            scroller.Delegate = this;
            itemCellView = transform.Find(Decprefab_path).GetComponent<EnhancedScrollerCellView>();
            itemCellView.gameObject.SetActiveEx(false);
        }
        
        #region
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return MonoSingleton<LiveStreamingMgr>.Instance.liveAnchor_ShowInfo.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 286f;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The template must carry LiveAnchorListItem. Each cell is renamed to its data index
            // and receives the whole inner list for that index.
            var cell = scroller.GetCellView(this.itemCellView) as LiveAnchorListItem;
            cell.transform.localScale = Vector3.one;
            cell.name = dataIndex.ToString();
            cell.SetDate(dataIndex,MonoSingleton<LiveStreamingMgr>.Instance.liveAnchor_ShowInfo[dataIndex]);
            cell.gameObject.SetActiveEx(true);
            return cell;

        }
        #endregion
    }
}
