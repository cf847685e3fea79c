/*
 * Scroller cell for one row of the streamer heat ranking. Awake caches child widgets by path, and
 * SetData fills rank, name, heat, sniper count and reward from a HotItem at a zero-based index.
 * Rows 0–2 show a medal sprite loaded asynchronously from the sniperAnchor atlas instead of the
 * number. A row is highlighted when its streamer is the current user or when it is the row named
 * by highLightIndex. A private helper chooses between a local sprite and a remote URL for a reward
 * picture.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI {
    /// <summary>
    /// LineItem 代码对应，一个Item代表了一行
    /// </summary>
    public class SniperAnchorHotListItem : EnhancedScrollerCellView {

        private Image rankIcon;
        private Text rank;
        private URLRawImage userPic;
        // 奖励边框
        private GameObject rewardKuang;
        private URLRawImage userGuajian;
        private Text name;
        private Text hot;
        private Text people;
        private Text awardNum;
        private Image highLight;
        

        void Awake() {
            rankIcon = UITools.GetChild("rankIcon", transform).GetComponent<Image>();
            rank = UITools.GetChild("rank", transform).GetComponent<Text>();
            userPic = UITools.GetChild("userAvatar/maskBg/img_userAvatar", transform).GetComponent<URLRawImage>();
            rewardKuang = UITools.GetChild("userAvatar/reward_kuang", transform).gameObject;
            userGuajian = UITools.GetChild("userAvatar/guajian", transform).GetComponent<URLRawImage>();
            name = UITools.GetChild("name", transform).GetComponent<Text>();
            hot = UITools.GetChild("hot", transform).GetComponent<Text>();
            people = UITools.GetChild("people", transform).GetComponent<Text>();
            awardNum = UITools.GetChild("awardNum", transform).GetComponent<Text>();
            highLight = UITools.GetChild("highLight", transform).GetComponent<Image>();
        }

        /// <summary>
        /// highLightIndex is one-based while dataIndex is zero-based.
        /// </summary>
        public void SetData(int dataIndex, HotItem item, int highLightIndex) {
            //刷新rank和rankIcon 
            if (dataIndex == 0) {
                // Top three rows hide the number and show a medal; index 0 uses list_01, 1 uses
                // list_02, 2 uses list_03.
                rank.gameObject.SetActive(false);
                rankIcon.gameObject.SetActive(true);
                string rewardPath = "UI/Atlas/sniperAnchor/list_01.png";
                // The sprite is assigned on completion; the check covers a cell destroyed before
                // the load finished.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(rewardPath, typeof(Sprite), resObj => {
                    if (rankIcon != null) {
                        rankIcon.sprite = (Sprite) resObj;
                    }
                });
            } else if (dataIndex == 1) {
                rank.gameObject.SetActive(false);
                rankIcon.gameObject.SetActive(true);
                string rewardPath = "UI/Atlas/sniperAnchor/list_02.png";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(rewardPath, typeof(Sprite), resObj => {
                    if (rankIcon != null) {
                        rankIcon.sprite = (Sprite) resObj;
                    }
                });
            } else if (dataIndex == 2) {
                rank.gameObject.SetActive(false);
                rankIcon.gameObject.SetActive(true);
                string rewardPath = "UI/Atlas/sniperAnchor/list_03.png";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(rewardPath, typeof(Sprite), resObj => {
                    if (rankIcon != null) {
                        rankIcon.sprite = (Sprite) resObj;
                    }
                });
            } else {
                // From the fourth row on, the plain rank number shows instead of a medal.
                rank.gameObject.SetActive(true);
                rankIcon.gameObject.SetActive(false);
            }
            rank.text = (dataIndex + 1).ToString();
            name.text = item.name;
            // A heat of -1 is shown as "--" instead of a number.
            if (item.heat == -1) {
                hot.text = "--";
            } else {
                hot.text = item.heat.ToString();
            }
            
            people.text = item.sniperCount.ToString();
            awardNum.text = item.reward.ToString();
            // For example, highLightIndex 5 highlights dataIndex 4; a match on streamerId
            // highlights its row whatever the index.
            if (item.streamerId == UserData.Instance.userId || dataIndex == (highLightIndex - 1)) {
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
            string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1);
            Image localPicImg = rewardGO.transform.Find("local_reward_pic").GetComponent<Image>();
            GameObject rewardPicGO = rewardGO.transform.Find("pic").gameObject;
            // An empty path means no local sprite is known, so the remote URL is used at once.
            if (path != "") {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), imgSp => {
                    // Checks rewardGO after the async wait; a null sprite falls back to the remote
                    // picture.
                    if (rewardGO != null) {
                        if (imgSp != null) {
                            localPicImg.sprite = (Sprite)imgSp;
                            localPicImg.gameObject.SetActive(true);
                            rewardPicGO.SetActive(false);
                        }
                        else {
                            //本地没有图片 加载远程图片
                            Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);
                            // Clears the old URL before assigning the new one on the URLRawImage.
                            rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                            rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                            localPicImg.gameObject.SetActive(false);
                            rewardPicGO.SetActive(true);
                        }
                    }

                });
            } else {
                // Without a local path, the code shows the remote picture and hides the local
                // image.
                Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);
                rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                localPicImg.gameObject.SetActive(false);
                rewardPicGO.SetActive(true);
            }
        }
    }
}
