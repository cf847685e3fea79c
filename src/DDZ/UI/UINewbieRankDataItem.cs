/*
 * Row view for the newbie rank list scroller. Awake caches the child widgets by hierarchy path.
 * SetData fills in the avatar URL, the shortened name and the finish time, then picks the rank
 * badge and the row background. The rank shown comes from the public rankRealNum field, not from
 * the RankData, so the owner must set it before calling SetData. A row that belongs to the
 * logged-in user gets the 'mine' background whatever its rank.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI;
using DDZ.EnhancedUI.EnhancedScroller;


namespace DDZ.UI
{
    public class UINewbieRankDataItem : EnhancedScrollerCellView
    {
        /// <summary>
        /// 头像
        /// </summary>
        private RawImage user_pic;
        /// <summary>
        /// 昵称
        /// </summary>
        private Text user_name;
        /// <summary>
        /// 兑换时间
        /// </summary>
        private Text finish_time;

        /// <summary>
        /// 序号
        /// </summary>
        public int rankRealNum;//实际序号

        /// <summary>
        /// Medal images for ranks 1 to 3; for any rank of 1 or more, exactly one of these or the
        /// number text is visible.
        /// </summary>
        private GameObject rank1;
        private GameObject rank2;
        private GameObject rank3;
        private Text rankNumTxt;

        /// <summary>
        /// After SetRankBgShow, exactly one of these three backgrounds is active.
        /// </summary>
        private GameObject bg_front3;
        private GameObject bg_mine;
        private GameObject bg_normal;

        private Image imgTitleBg;
        private Image imgTitleName;

        void Awake()
        {
            user_pic = transform.Find("userAvatar/maskBg/img_userAvatar").GetComponent<RawImage>();
            user_name = transform.Find("name").GetComponent<Text>();
            finish_time = transform.Find("finish/time").GetComponent<Text>();
            rank1 = transform.Find("myRank/img_1").gameObject;
            rank2 = transform.Find("myRank/img_2").gameObject;
            rank3 = transform.Find("myRank/img_3").gameObject;
            rankNumTxt = transform.Find("myRank/txt_number").GetComponent<Text>();

            bg_front3 = transform.Find("bg/front3").gameObject;
            bg_mine = transform.Find("bg/mine").gameObject;
            bg_normal = transform.Find("bg/normal").gameObject;

            imgTitleBg = transform.Find("touxian/diban").GetComponent<Image>();
            imgTitleName = transform.Find("touxian/wenzi").GetComponent<Image>();

        }

        public void SetData(RankData data)
        {
            user_pic.GetComponent<URLRawImage>().ImgUrl = data.picUrl;
            user_name.text = GameCommon.LongNameToShort(data.name, 10);
            finish_time.text = data.createTime;

            SetRankShow(rankRealNum);
            SetRankBgShow(data.userId, rankRealNum);
            UpdateTitleInfo(data.title);
        }

        private void SetRankShow(int rank)
        {
            // Everything is hidden first so a row that showed another rank is fully overwritten.
            // For example, rank 5 leaves all medals hidden and shows the text '5', while rank 0 or
            // below shows neither a medal nor a number.
            rankNumTxt.gameObject.SetActive(false);
            rank1.gameObject.SetActive(rank == 1);
            rank2.gameObject.SetActive(rank == 2);
            rank3.gameObject.SetActive(rank == 3);
            if (rank > 3)
            {
                rankNumTxt.gameObject.SetActive(true);
                rankNumTxt.text = rank.ToString();
            }
        }

        private void SetRankBgShow(int uid, int rank)
        {
            // The user's own row takes priority and shows the 'mine' background even when its rank
            // is in the top three.
            if (uid == UserData.Instance.userId)
            {//自己
                bg_mine.SetActive(true);
                bg_front3.SetActive(false);
                bg_normal.SetActive(false);
            }
            else
            {
                bg_mine.SetActive(false);
                // Any rank of 3 or below, including 0 or a negative number, gets the top-three
                // background here.
                bg_front3.SetActive(rank <= 3);
                bg_normal.SetActive(rank > 3);
            }
        }

        private void UpdateTitleInfo(int titleNum)
        {
        }

    }
}
