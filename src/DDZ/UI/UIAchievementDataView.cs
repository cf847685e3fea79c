/*
 * Supplies an EnhancedScroller with achievement rows. After InitView registers this object as the
 * delegate and finds the row prefab, the scroller asks it for the count and for each cell, both
 * read from UIFriendRoomMgr.itemlist at the current ListIndex.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;

namespace DDZ.UI
{
    public class UIAchievementDataView : MonoBehaviour, IEnhancedScrollerDelegate
    {

        const string ScrollView_path = "ScrollView";
        const string Achprefab_path = "prefabs/AchievementItem";

        GameObject scrollview;
        public EnhancedScroller scroller;//列表控件

        EnhancedScrollerCellView AchievementItemPrefab;
        public void InitView()
        {
            scrollview = transform.Find(ScrollView_path).gameObject;
            scroller = scrollview.GetComponent<EnhancedScroller>();
            scroller.Delegate = this;
            AchievementItemPrefab = transform.Find(Achprefab_path).GetComponent<EnhancedScrollerCellView>();
        }

        
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // Changing ListIndex and then calling ReloadData switches which record list is shown.
            return Singleton<UIFriendRoomMgr>.Instance.itemlist[Singleton<UIFriendRoomMgr>.Instance.ListIndex].Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same fixed height.
            return 143f;
        }
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Gets a reused AchievementItem based on the prefab and fills it with the record at
            // dataIndex.
            var cellView = scroller.GetCellView(AchievementItemPrefab) as AchievementItem;
            cellView.name = "Cell" + dataIndex.ToString();
            FtNewRecord data = Singleton<UIFriendRoomMgr>.Instance.itemlist[Singleton<UIFriendRoomMgr>.Instance.ListIndex][dataIndex];
            cellView.SetDate(data);
            return cellView;
        }
    }
}
