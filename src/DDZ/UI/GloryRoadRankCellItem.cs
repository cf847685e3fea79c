/*
 * Fills one rank row from a GloryRoadRankInfo: rank badge, shortened name, avatar, grade floor and
 * name, chip count and title image. The rank view uses the same component for the player's own
 * row. Awake caches the child objects by path, so the prefab must contain them. SetData reads
 * grade and reward images through GloryRoadMgr, so they stay empty until that manager has a config
 * with the feature on.
 */
using QFramework;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class GloryRoadRankCellItem : EnhancedScrollerCellView
    {
        private const string _rankPicPath = "UI/Atlas/comment/other/";//排名图片路径
        private GameObject _noRankOb;//暂无名次显示
        private Image _rankPic;
        private Text _rankText;
        private Text _userName;
        private URLRawImage _userAvatar;
        private URLRawImage _levelBg;
        private Text _levelName;
        private Text _rewardCount;
        private URLRawImage _chenghaoBg;
        private Transform _usernameAndLevel;
        
        void Awake()
        {
            // Each path must exist under this cell; otherwise Find returns null and the chained
            // call throws.
            _noRankOb = transform.Find("norankpic").gameObject;
            _rankPic = transform.Find("rankpic").GetComponent<Image>();
            _rankText = transform.Find("ranktext").GetComponent<Text>();
            _userName = transform.Find("usernameAndLevel/name").GetComponent<Text>();
            _userAvatar = transform.Find("userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _levelBg = transform.Find("usernameAndLevel/levelbg").GetComponent<URLRawImage>();
            _levelName = transform.Find("usernameAndLevel/levelbg/name").GetComponent<Text>();
            _rewardCount = transform.Find("coinNum").GetComponent<Text>();
            _chenghaoBg = transform.Find("chenghaobg").GetComponent<URLRawImage>();
            _usernameAndLevel = transform.Find("usernameAndLevel");
        }

        public void SetData(GloryRoadRankInfo itemData)
        {
            // Null data returns before any field is touched, so the row keeps its previous
            // content.
            if (itemData == null)
            {
                return;
            }
            
            //排名
            if (itemData.rank < 1 || itemData.rank > 300)
            {
                // Ranks outside 1..300 show only the no-rank marker, ranks 1 to 3 show a loaded
                // badge sprite, and any other rank shows plain text.
                _noRankOb.SetActiveEx(true);
                _rankPic.gameObject.SetActiveEx(false);
                _rankText.gameObject.SetActiveEx(false);
            }
            else if (itemData.rank < 4)
            {
                _noRankOb.SetActiveEx(false);
                _rankPic.gameObject.SetActiveEx(true);
                _rankText.gameObject.SetActiveEx(false);
                // Example: rank 2 gives "UI/Atlas/comment/other/rank_02.png"; the literal 0 fits
                // only single digits, which this branch ensures.
                string picUrl = string.Format("{0}rank_0{1}.png", _rankPicPath, itemData.rank);
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(picUrl, typeof(Sprite), (UnityEngine.Object obj) => {
                    // The sprite arrives later, so the callback skips a failed load or an image
                    // that no longer exists.
                    if (obj == null || _rankPic == null) return;
                    _rankPic.sprite = obj as Sprite;
                    _rankPic.SetNativeSize();
                }, true, false);
            }
            else
            {
                _noRankOb.SetActiveEx(false);
                _rankPic.gameObject.SetActiveEx(false);
                _rankText.gameObject.SetActiveEx(true);
                _rankText.text = itemData.rank.ToString();
            }

            //昵称
            if (itemData.name.Length > 6)
                _userName.text = string.Format("{0}...", itemData.name.Substring(0, 6));
            else
                _userName.text = itemData.name;

            // Names longer than 6 characters have already been cut to 6 plus "..."; the fitter
            // resizes the text horizontally now instead of at the next layout pass.
            _userName.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();

            //头像
            _userAvatar.imgSizeType = ImageSizeType.NativeSizeScale;
            // The head kind id is passed as "item:<id>", e.g. id 12 gives "item:12".
            string headKind = string.Format("item:{0}", itemData.headKindId);
            GameCommon.SetHeadAvatar(_userAvatar, itemData.avatar, headKind);

            //段位图片
            _levelBg.transform.gameObject.SetActive(itemData.grade > -1);
            // A grade of -1 or lower hides the floor; a grade past the configured list still shows
            // it, but with an empty URL and name.
            _levelBg.ImgUrl = GloryRoadMgr.Instance.GetGradeFloorPic(itemData.grade);
            //段位名字
            _levelName.text = GloryRoadMgr.Instance.GetGradeName(itemData.grade);

            //奖励数量
            _rewardCount.text = GameCommon.ConvertLongNum2DisplayStrStore(itemData.winChip);

            //称号
            if (itemData.rank < 1)
                _chenghaoBg.gameObject.SetActiveEx(false);
            else
            {
                // Every rank of 1 or more gets a title image, including ranks above 300 that show
                // as unranked; the URL is "" when the reward config does not match.
                _chenghaoBg.gameObject.SetActiveEx(true);
                _chenghaoBg.ImgUrl = GloryRoadMgr.Instance.GetRankRewardByRank(itemData.rank);
            }

            // Runs last, after the name and grade name have changed their widths.
            _usernameAndLevel.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
        }


    }
}
