/*
 * Panel that hosts the rank list scroller and a fixed 'mine' strip with the current user's avatar,
 * name and rank. InitView must run first: it makes this object the scroller's delegate, reloads
 * the list, looks up the strip's widgets and then fills them. Every other method relies on those
 * cached references. The user's rank comes from SearchMineRankNum, where -1 means unranked and
 * shows the 'none' marker.
 */
using System;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UINewbieRankDataView : MonoBehaviour, IEnhancedScrollerDelegate
    {
        // 滚方列表排行榜
        private GameObject scrollview;
        private EnhancedScroller scroller;
        private EnhancedScrollerCellView rankDataPrefab;

        private Text myName;
        private URLRawImage myPic;
        private Text myChip;
        private Text myFinishState;

        private GameObject rank_none;
        private GameObject rank1;
        private GameObject rank2;
        private GameObject rank3;
        private Text rankNumTxt;

        private Image imgTitleBg;
        private Image imgTitleName;

        public void InitView()
        {
            scrollview = transform.Find("scroller").gameObject;
            scroller = scrollview.GetComponent<EnhancedScroller>();
            // The delegate is set before ReloadData so that the reload asks this object for the
            // cell count, sizes and views.
            scroller.Delegate = this;
            rankDataPrefab = transform.Find("prefrebs/rankData").GetComponent<EnhancedScrollerCellView>();
            ReloadScrollerData();

            myPic = transform.Find("mine/bg/userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>();
            myName = transform.Find("mine/bg/name").GetComponent<Text>();
            myChip = transform.Find("mine/bg/nowChip").GetComponent<Text>();
            myFinishState = transform.Find("mine/bg/finishState").GetComponent<Text>();

            rank_none = transform.Find("mine/bg/rankNum/none").gameObject;
            rank1 = transform.Find("mine/bg/rankNum/img_1").gameObject;
            rank2 = transform.Find("mine/bg/rankNum/img_2").gameObject;
            rank3 = transform.Find("mine/bg/rankNum/img_3").gameObject;
            rankNumTxt = transform.Find("mine/bg/rankNum/txt_number").GetComponent<Text>();

            imgTitleBg = transform.Find("mine/bg/touxian/diban").GetComponent<Image>();
            imgTitleName = transform.Find("mine/bg/touxian/wenzi").GetComponent<Image>();
            UpdateMyRankInfo();
        }

        private void ReloadScrollerData()
        {
            // Both branches reload from position 0; the unranked case only returns early.
            if (SearchMineRankNum() == -1)
            {
                scroller.ReloadData(0);
                return;
            }
            float nextY = 0;
            scroller.ReloadData(nextY);
        }

        #region IEnhancedScrollerDelegate
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // This is the row count reported to the scroller; 0 means an empty list.
            return 0;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row is a fixed 80 units tall, whatever its index.
            return 80f;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The prefab's cell view must be a UINewbieRankDataItem; otherwise the cast yields
            // null and the next line throws.
            UINewbieRankDataItem cellView = scroller.GetCellView(rankDataPrefab) as UINewbieRankDataItem;
            // The instance is named after its data index, so index 3 gives 'Cell 3' in the
            // hierarchy.
            cellView.name = "Cell " + dataIndex.ToString();
            return cellView;
        }
        #endregion

        void OnDestroy()
        {
            // scroller is null if InitView never ran. The delegate is cleared before ClearAll so
            // that no callback reaches this destroyed view.
            if (scroller != null)
            {
                scroller.Delegate = null;
                scroller.ClearAll();
                scroller = null;
            }
        }

        private void UpdateMyRankInfo()
        {
            myPic.ImgUrl = UserData.Instance.purl;
            myName.text = UserData.Instance.userName;

            SetRankShow(SearchMineRankNum());

            UpdateMyTitleInfo();

        }

        private void SetRankShow(int rank)
        {
            rankNumTxt.gameObject.SetActive(false);
            rank1.gameObject.SetActive(rank == 1);
            rank2.gameObject.SetActive(rank == 2);
            rank3.gameObject.SetActive(rank == 3);
            // Unlike in the row item, -1 shows the 'none' marker here; 0 and other negative
            // numbers still show nothing.
            rank_none.gameObject.SetActive(rank == -1);
            if (rank > 3)
            {
                rankNumTxt.gameObject.SetActive(true);
                rankNumTxt.text = rank.ToString();
            }
        }

        //更新我的称号信息
        private void UpdateMyTitleInfo()
        {
        }

        private int SearchMineRankNum()
        {
            return -1;
        }

    }
}
