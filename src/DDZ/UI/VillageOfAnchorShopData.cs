/*
 * Acts as the delegate for the shop scroller, built the same way as the ranking list's delegate.
 * It finds the scroller and the ItemNode template, gives every row a height of 186 and fills
 * pooled VillageOfAnchorShopList cells from shopShowData by row index. The row count is read live,
 * so VillageOfAnchorShop has to rebuild shopShowData before each reload or refresh.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ.UI
{
    public class VillageOfAnchorShopData : MonoBehaviour, IEnhancedScrollerDelegate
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
            // Hidden so that only pooled copies show; GetCellView activates each copy.
            itemCellView.gameObject.SetActiveEx(false);
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return Singleton<VillageOfAnchorMgr>.Instance.shopShowData.Count;
        }


        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 186;
        }

        
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The template must carry VillageOfAnchorShopList, or the as-cast gives null.
            VillageOfAnchorShopList cellView = scroller.GetCellView(itemCellView) as VillageOfAnchorShopList;
            cellView.transform.localScale = Vector3.one;
            cellView.name = "Cell" + dataIndex.ToString();

            cellView.SetDate(dataIndex, Singleton<VillageOfAnchorMgr>.Instance.shopShowData[dataIndex]);
            cellView.gameObject.SetActiveEx(true);

            return cellView;
        }
    }
}
