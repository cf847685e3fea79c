/*
 * Scroller cell for one row of the daily ranking. Awake caches child widgets by path, and SetData
 * fills them from a DailyItem at a zero-based index. Rows 0–2 show a medal sprite loaded
 * asynchronously from the sniperAnchor atlas instead of the rank number, and the row whose userId
 * matches the current user is highlighted. A private helper chooses between a local sprite and a
 * remote URL for a reward picture.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI {
    /// <summary>
    /// LineItem 代码对应，一个Item代表了一行
    /// </summary>
    public class SniperAnchorDailyListItem : EnhancedScrollerCellView {

        private Image rankIcon;
        private Text rank;
        private URLRawImage userPic;
        private Text name;
        private Text times;
        private Text coin;
        private Image highLight;

        void Awake() {
            rankIcon = UITools.GetChild("rankIcon", transform).GetComponent<Image>();
            rank = UITools.GetChild("rank", transform).GetComponent<Text>();
            userPic = UITools.GetChild("userAvatar/maskBg/img_userAvatar", transform).GetComponent<URLRawImage>();
            name = UITools.GetChild("name", transform).GetComponent<Text>();
            times = UITools.GetChild("times", transform).GetComponent<Text>();
            coin = UITools.GetChild("coin", transform).GetComponent<Text>();
            highLight = UITools.GetChild("highLight", transform).GetComponent<Image>();
        }

        /// <summary>
        /// dataIndex is zero-based; every branch sets both the rank text and the icon visibility so
        /// a recycled cell shows only this row's state.
        /// </summary>
        public void SetData(int dataIndex, DailyItem item) {
            //刷新rank和rankIcon
            if (dataIndex == 0) {
                // Top three rows hide the number and show a medal; index 0 uses list_01, 1 uses
                // list_02, 2 uses list_03.
                rank.gameObject.SetActive(false);
                rankIcon.gameObject.SetActive(true);
                string rewardPath = "UI/Atlas/sniperAnchor/list_01.png";
                // The sprite is assigned whenever the load completes; both null checks guard a
                // failed load and a destroyed cell, since Unity's == reports destroyed objects as
                // null.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(rewardPath, typeof(Sprite), resObj => {
                    if (resObj != null) {
                        if (rankIcon != null) {
                            rankIcon.sprite = (Sprite) resObj;
                        }
                    }
                });
            } else if (dataIndex == 1) {
                rank.gameObject.SetActive(false);
                rankIcon.gameObject.SetActive(true);
                string rewardPath = "UI/Atlas/sniperAnchor/list_02.png";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(rewardPath, typeof(Sprite), resObj => {
                    if (resObj != null) {
                        if (rankIcon != null) {
                            rankIcon.sprite = (Sprite) resObj;
                        }
                    }
                });
            } else if (dataIndex == 2) {
                rank.gameObject.SetActive(false);
                rankIcon.gameObject.SetActive(true);
                string rewardPath = "UI/Atlas/sniperAnchor/list_03.png";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(rewardPath, typeof(Sprite), resObj => {
                    if (resObj != null) {
                        if (rankIcon != null) {
                            rankIcon.sprite = (Sprite) resObj;
                        }
                    }
                });
            } else {
                // From the fourth row on, the icon is hidden and any earlier sprite stays on it
                // unseen.
                rank.gameObject.SetActive(true);
                rankIcon.gameObject.SetActive(false);
            }
            // Set even when hidden; index 3 shows "4".
            rank.text = (dataIndex + 1).ToString();
            name.text = item.name;
            times.text = item.snipingCount.ToString();
            // winChip is formatted by ConvertLongNum2DisplayStr rather than printed raw.
            coin.text = GameCommon.ConvertLongNum2DisplayStr(item.winChip);
            // Builds the key as "item:" plus headKindId; for example, headKindId 7 gives "item:7",
            // passed with the avatar URL.
            string itemUsedKey = $"item:{item.headKindId}";
            GameCommon.SetHeadAvatar(userPic, item.avatar, itemUsedKey);
            // Both branches set the highlight so a reused cell does not keep the previous row's
            // state.
            if (item.userId == UserData.Instance.userId) {
                highLight.gameObject.SetActive(true);
            } else {
                highLight.gameObject.SetActive(false);
            }
        }
        
        /// <summary>
        /// 从本地加载图片或者网络加载图片
        /// </summary>
        /// <param name="rewardGO"></param>
        /// <param name="rewardData"></param>
        private void LoadItemPicFromLocalOrWebForPersonalInfo(GameObject rewardGO, DecorationRewardData rewardData) {
            // A null reward leaves the pictures as they were.
            if (rewardData == null) return;
            // Asks PlayerConfigDataMgr for a local sprite path for the kind id; an empty string
            // means none is known.
            string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1);
            Image localPicImg = rewardGO.transform.Find("local_reward_pic").GetComponent<Image>();
            GameObject rewardPicGO = rewardGO.transform.Find("pic").gameObject;
            // With a path, the local sprite is tried first and the remote URL is used only if
            // loading returns null.
            if (path != "") {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), imgSp => {
                    // Checks rewardGO after the async wait in case the object was destroyed
                    // meanwhile.
                    if (rewardGO != null) {
                        if (imgSp != null) {
                            localPicImg.sprite = (Sprite)imgSp;
                            localPicImg.gameObject.SetActive(true);
                            rewardPicGO.SetActive(false);
                        }
                        else {
                            //本地没有图片 加载远程图片
                            Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);
                            // Clears the old URL before setting the new one on the URLRawImage.
                            rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                            rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                            localPicImg.gameObject.SetActive(false);
                            rewardPicGO.SetActive(true);
                        }
                    }

                });
            } else {
                // Without a local path, the code goes straight to the remote picture and hides the
                // local image.
                Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);
                rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                localPicImg.gameObject.SetActive(false);
                rewardPicGO.SetActive(true);
            }
        }
    }
}
