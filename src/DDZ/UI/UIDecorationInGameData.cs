/*
 * Scroller delegate for the in-game decoration list. InitView takes the scroller and cell template
 * from UIRuntimeComponents. Each cell shows one row of DecorationMgr.showItemInfo, which
 * UIDecorationInGameView.SetCommonShowData fills with rows of up to four items.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ.UI
{
    public class UIDecorationInGameData : MonoBehaviour, IEnhancedScrollerDelegate
    {
        private GameObject scrollview;
        public EnhancedScroller scroller;

        private EnhancedScrollerCellView scrollerCell;
        private Transform DecorationCell;
        public GameObject emptyContent;
        public GameObject scrollBg;

        /// <summary>
        /// After Reset, the four CurrentObject results are taken as scroller, cell transform,
        /// empty-content object and background in that order, so the objects registered on
        /// UIRuntimeComponents must keep that order.
        /// </summary>
        public void InitUi()
        {
            var uiComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiComponents.Reset();
            scroller = uiComponents.CurrentObject() as EnhancedScroller;
            DecorationCell = uiComponents.CurrentObject() as Transform;
            emptyContent = uiComponents.CurrentObject() as GameObject;
            scrollBg = uiComponents.CurrentObject() as GameObject;
        }

        public void InitView()
        {
            InitUi();
            scroller.Delegate = this;
            scrollerCell = DecorationCell.GetComponent<EnhancedScrollerCellView>();
            
        }

        /// <summary>
        /// Counts rows, not items: 10 items grouped in fours give 3 cells.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return Singleton<DecorationMgr>.Instance.showItemInfo.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same fixed height of 236.
            int cellHeight = 236;
            return cellHeight;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The template must carry a DecorationInGameListItem component, or the cast gives null
            // and the name assignment throws.
            DecorationInGameListItem cellView = scroller.GetCellView(scrollerCell) as DecorationInGameListItem;
            cellView.name = "Cell" + dataIndex.ToString();
            cellView.SetDate(Singleton<DecorationMgr>.Instance.showItemInfo[dataIndex]);
            return cellView;
        }
    }
}
