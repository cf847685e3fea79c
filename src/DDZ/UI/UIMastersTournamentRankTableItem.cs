/*
 * Fills one row of the tournament ranking list: place, avatar with an optional decorated frame,
 * name, score and reward icon, plus a reward tip on demand. Awake caches every child by hierarchy
 * path and wires the reward button. The list then calls SetData, which stores the row index and
 * RankInfo and fills each part in a fixed order. The rank badge and some frame pictures load
 * asynchronously, so they show only once their load completes. OnDisable hides the parts that are
 * switched on conditionally, so a reused cell starts blank until it is filled again.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIMastersTournamentRankTableItem : EnhancedScrollerCellView
    {
        private Image img_rank;  // 名次
        private Text txt_rank;  // 名次数字

        private URLRawImage userPic;  // 用户头像
        private GameObject rewardKuang;  // 奖励头像框
        private RawImage userPicKuang;  // 本地奖励头像框图片
        private Image userPicKuangImg;  // 动态奖励头像框
        private Text txt_name;  // 名字
        private Text txt_score;  // 比分

        private Button btn_reward;  // 奖励按钮
        private URLRawImage img_rewardIcon;  // 奖励icon
        private Text txt_rewardName;  // 奖励icon名称

        private Transform tips;  // 奖励icon tips
        private Text tipsDesc;

        /// <summary>
        /// Zero-based position of this row in the list, and the only source of the displayed rank.
        /// </summary>
        private int _dataIndex;
        /// <summary>
        /// Row data set by SetData and read by every Set* method and by the reward tip.
        /// </summary>
        private RankInfo _rankInfo;

        /// <summary>
        /// The paths must match the prefab hierarchy: if Find returns null, the GetComponent call
        /// on it throws and the cell is left unwired.
        /// </summary>
        private void Awake()
        {
            img_rank = this.transform.Find("img_rank").GetComponent<Image>();
            txt_rank = this.transform.Find("txt_rank").GetComponent<Text>();

            userPic = this.transform.Find("userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>();
            rewardKuang = this.transform.Find("userAvatar/reward_kuang").gameObject;
            userPicKuang = this.transform.Find("userAvatar/reward_kuang/pic").GetComponent<RawImage>();
            userPicKuangImg = this.transform.Find("userAvatar/reward_kuang/local_reward_pic").GetComponent<Image>();
            txt_name = this.transform.Find("txt_name").GetComponent<Text>();
            txt_score = this.transform.Find("score/txt_score").GetComponent<Text>();

            btn_reward = this.transform.Find("reward/btn_reward").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btn_reward, ShowRewardTips, true, true);
            img_rewardIcon = this.transform.Find("reward/icon").GetComponent<URLRawImage>();
            txt_rewardName = this.transform.Find("reward/txt_name").GetComponent<Text>();

            tips = this.transform.Find("tips");
            tipsDesc = this.transform.Find("tips/bg/desc").GetComponent<Text>();
        }

        /// <summary>
        /// SetRank only ever switches one of img_rank or txt_rank on and never turns the other off,
        /// so both are hidden here to keep a recycled cell from showing a badge and a number
        /// together.
        /// </summary>
        private void OnDisable()
        {
            img_rank.gameObject.SetActive(false);
            txt_rank.gameObject.SetActive(false);
            userPic.gameObject.SetActive(false);
            rewardKuang.SetActive(false);
        }

        private void SetRank()
        {
            // Ranks are one-based on screen: index 0 loads rank_1.png, index 2 loads rank_3.png,
            // and index 5 shows the text "6".
            int displayRank = _dataIndex;

            // 名次 1-3
            if (displayRank < 3)
            {
                string imgPath = string.Format("UI/Atlas/comment/other/rank_{0}.png", displayRank + 1);
                // The badge stays hidden until the sprite arrives, because it is switched on only
                // inside the load callback.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), (resObj) =>
                {
                    img_rank.sprite = (Sprite)resObj;
                    img_rank.gameObject.SetActive(true);
                });
            }
            else
            {
                txt_rank.text = (displayRank + 1).ToString();  // 名次 4 及以后
                txt_rank.gameObject.SetActive(true);
            }
        }


        /// <summary>
        /// 设置头像
        /// </summary>
        private void SetHead()
        {
            // A null or empty URL both hide the avatar instead of leaving the previous row's
            // picture showing.
            if (_rankInfo.purl != null && _rankInfo.purl != "")

            {
                userPic.ImgUrl = _rankInfo.purl;
                userPic.gameObject.SetActive(true);
            }
            else
            {
                userPic.gameObject.SetActive(false);
            }

            // Only the first frame entry is used, and avatarFrame must be non-null because Count
            // is read without a check.
            if (_rankInfo.avatarFrame.Count > 0)
            {
                DecorationRewardData rewardData = new DecorationRewardData();
                // kindId is stored as the text of an integer, so Convert.ToInt32 in the effect
                // branch can parse it back.
                rewardData.kindId = _rankInfo.avatarFrame[0].kindId.ToString();
                rewardData.picUrl = _rankInfo.avatarFrame[0].pic_yuan;
                rewardData.pic_dynamic_v2 = _rankInfo.avatarFrame[0].pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(rewardData);
            }
            else
            {
                rewardKuang.SetActive(false);
            }
        }

        /// <summary>
        /// Chooses one frame source in priority order, using config entries under the key
        /// "item:&lt;kindId&gt;": an animated prefab, then a static image, then a local sprite, and
        /// finally the frame's web picture URL.
        /// </summary>
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            Transform targetUIItem = userPicKuangImg.transform;

            // 动效物品先清除，再赋值
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(targetUIItem);

            // For example, kindId "1001" gives the key "item:1001".
            string itemKey = "item:" + rewardData.kindId;

            // 优先获取动效物品
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string itemPrefabName, itemKey, "prefabPath"))
            {
                GameObjectEx.SetActiveEx(userPicKuangImg.gameObject, true);
                GameObjectEx.SetActiveEx(userPicKuang.gameObject, false);
                rewardKuang.SetActive(true);
                // The Image stays active as the anchor for the effect but becomes fully
                // transparent, so only the effect is visible.
                userPicKuangImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);

                // The effect is given the sorting order of the Canvas on the nearest UICanvasLayer
                // parent, so it draws in that window's layer.
                int rewardKuangLayer = base.gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>().sortingOrder;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(rewardKuangLayer, targetUIItem, Convert.ToInt32(rewardData.kindId), itemPrefabName, false);
            }
            // 再考虑静态大图物品
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string itemImagePath, itemKey, "imagePath"))
            {
                // Opacity is restored because the effect branch may have set alpha to 0 on this
                // same reused Image.
                userPicKuangImg.GetComponent<Graphic>().color = Color.white;
                GameCommon.LoadImage(userPicKuangImg.GetComponent<Image>(), itemImagePath, ImageSizeType.NativeSize);
                rewardKuang.SetActive(true);
                userPicKuangImg.gameObject.SetActive(true);
                userPicKuang.gameObject.SetActive(false);
            }
            // 再考虑静态logo头像物品
            else
            {
                var path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId);
                // An empty path means there is no local sprite, so the frame falls back to the web
                // URL on the raw image.
                if (path != "")
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (imgSp) =>
                    {
                        // Unity's overloaded == treats destroyed objects as null, so this check
                        // stops the callback if the cell was destroyed before the load finished.
                        if (rewardKuang == null) return;
                        // A failed load (null sprite) takes the same web-URL fallback as an empty
                        // path.
                        if (imgSp != null)
                        {
                            userPicKuangImg.GetComponent<Image>().sprite = (Sprite)imgSp;
                            userPicKuangImg.GetComponent<Graphic>().color = Color.white;
                            userPicKuangImg.gameObject.SetActive(true);
                            userPicKuang.gameObject.SetActive(false);
                        }
                        else
                        {
                            Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);

                            userPicKuangImg.gameObject.SetActive(false);
                            userPicKuang.gameObject.SetActive(true);
                            userPicKuang.GetComponent<URLRawImage>().ClearImgUrl();
                            userPicKuang.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                            userPicKuang.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                        }

                        rewardKuang.SetActive(true);
                    });
                }
                else
                {
                    Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);

                    userPicKuangImg.gameObject.SetActive(false);
                    userPicKuang.gameObject.SetActive(true);
                    userPicKuang.GetComponent<URLRawImage>().ClearImgUrl();
                    userPicKuang.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                    userPicKuang.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;

                    rewardKuang.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 设置名字
        /// </summary>
        private void SetName()
        {
            // The name is shortened for display through GameCommon with a limit of 5.
            txt_name.text = GameCommon.ConvertLongStr2Short(_rankInfo.name, 5);
        }

        /// <summary>
        /// 设置比分
        /// </summary>
        private void SetScore()
        {
            txt_score.text = _rankInfo.score.ToString();
        }


        /// <summary>
        /// 设置奖励
        /// </summary>
        private void SetReward()
        {
            img_rewardIcon.ImgUrl = _rankInfo.img;
            txt_rewardName.text = GameCommon.ConvertLongStr2Short(_rankInfo.rewardName, 5);
        }


        /// <summary>
        /// 设置item数据
        /// </summary>
        /// <param name="dataIndex"></param>
        /// <param name="rankInfo"></param>
        public void SetData(int dataIndex, RankInfo rankInfo)
        {
            _dataIndex = dataIndex;
            _rankInfo = rankInfo;
            SetRank();
            SetHead();
            SetName();
            SetScore();
            SetReward();
        }




        /// <summary>
        /// 展示tips
        /// </summary>
        /// <param name="btn"></param>
        private void ShowRewardTips(Button btn)
        {
            ShowRankRewardTips rankTips = new ShowRankRewardTips();
            // The description is written into the template before it is cloned, so the copy
            // carries the text.
            tipsDesc.text = _rankInfo.desc;
            // The copy is parented to this cell at the template's local position and passed to
            // event listeners inside ShowRankRewardTips.
            Transform showTips = GameObject.Instantiate(tips, this.transform);
            showTips.localPosition = tips.localPosition;
            rankTips.tips = showTips;
            EventCenter.Instance.SendEvent(UIEventType.UI_SCOREBOARD_ACTIVITY_SHOW_RANK_REWARD_TIPS, rankTips);
        }
    }
}
