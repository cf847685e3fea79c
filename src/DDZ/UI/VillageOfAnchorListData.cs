/*
 * Acts as the scroller delegate for the ranking list. InitView finds the scroller and the ItemNode
 * template, and the delegate methods give every row a height of 322 and fill each pooled cell from
 * the manager's showInfoData. The row count is read live, so VillageOfAnchorList has to rebuild
 * showInfoData before it asks the scroller to reload or refresh.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ.UI
{
    /*listItem界面的data*/

    public class VillageOfAnchorListData : MonoBehaviour, IEnhancedScrollerDelegate
    {
        private const string ScrollView_path = "list";
        private const string Decprefab_path = "ItemNode";

        private GameObject scrollview;
        public EnhancedScroller scroller;
        private EnhancedScrollerCellView itemCellView;
        private Transform containerRect;

        public void InitView()
        {
            scrollview = transform.Find(ScrollView_path).gameObject;
            scroller = scrollview.GetComponent<EnhancedScroller>();
            scroller.Delegate = this;
            itemCellView = transform.Find(Decprefab_path).GetComponent<EnhancedScrollerCellView>();
            // The template is hidden so that only pooled copies appear; GetCellView activates each
            // copy it hands out.
            itemCellView.gameObject.SetActiveEx(false);
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return Singleton<VillageOfAnchorMgr>.Instance.showInfoData.Count;
        }


        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 322;
        }


        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The template must carry VillageOfAnchorListItem, or the as-cast gives null.
            VillageOfAnchorListItem cellView = scroller.GetCellView(itemCellView) as VillageOfAnchorListItem;
            cellView.transform.localScale = Vector3.one;
            cellView.name = "Cell" + dataIndex.ToString();

            cellView.SetDate(dataIndex, Singleton<VillageOfAnchorMgr>.Instance.showInfoData[dataIndex]);
            cellView.gameObject.SetActiveEx(true);

            return cellView;
        }
    }
}
