/*
 * Builds a summary window for a friend-table game result, showing each seat's avatar and name,
 * each seat's score from the latest result entry, and one row per round. initView reads the
 * results list and the seat statistics from FriendTableJiesuanManager and wires the close and
 * share buttons. It then locates three container transforms and fills them through SetUsersInfo,
 * SetUsersScoreInfo and SetUsersMatchDetailsInfo. Seat data is matched to UI slots by child index,
 * so the order of the children under each container decides which seat appears where. Head frames
 * are drawn by LoadItemPicFromLocalOrWebForLobby, which tries an effect prefab, then a configured
 * image, then a local sprite, and finally a web picture.
 */
using TMPro;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Vuplex.WebView;
using UnityEngine.Video;

namespace DDZ.UI
{
    /// <summary>
    /// View over the friend-table result data, which is read once when the view is initialised.
    /// </summary>
    public class UIMatchInfoView : UIBaseView
    {
        private GameObject roundMatchInfoItem;
        private Button closeBtn;
        private Button shareBtn;
        private Transform usersInfoTrans;
        private Transform usersScoreInfoTrans;
        private Transform detailInfosTrans;
        private List<FtGameWinResultsItem> ftGameWinResults;
        private FtGameWinFtGameWinStatics ftGameWinFtGameWinStatics;

        public override void initView()
        {
            roundMatchInfoItem = transform.Find("ContentRoot/MatchItem").gameObject;
            // The manager's friendGameWin must already hold results and statics when the window
            // opens, because both are cached here and read by every fill method.
            ftGameWinResults = MonoSingleton<FriendTableJiesuanManager>.Instance.friendGameWin.results;
            ftGameWinFtGameWinStatics = MonoSingleton<FriendTableJiesuanManager>.Instance.friendGameWin.statics;
            closeBtn = transform.Find("ContentRoot/buttons/btn_x").GetComponent<Button>();
            closeBtn.onClick.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMatchInfoView>();
                SoundMgr.Instance.PlayVoice("btn_click_negative");
            });
            shareBtn = transform.Find("ContentRoot/btn_share").GetComponent<Button>();
            // The share button is shown only when the WeChat-installed check returns true; the
            // listener is attached either way.
            shareBtn.gameObject.SetActive(MonoSingleton<EvmeTia.LORSANEXManager>.Instance.IsWXAppInstalled());
            shareBtn.onClick.AddListener(() =>
            {
                QDebug.LogError("分享");
                MonoSingleton<ShareMgr>.Instance.SendReqHallShare3ToFTResult(1);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });
            usersInfoTrans = transform.Find("ContentRoot/Top/user");
            usersScoreInfoTrans = transform.Find("ContentRoot/MatchList/title/infos");
            detailInfosTrans = transform.Find("ContentRoot/MatchList/ScrollView/Viewport/Content");
            // These three calls must run after the transform lookups above, since each one
            // iterates the children of a cached container.
            SetUsersInfo();
            SetUsersScoreInfo();
            SetUsersMatchDetailsInfo();
        }

        private void SetUsersInfo()
        {
            // Each child slot i reads seats[i], so seats needs at least as many entries as this
            // container has children.
            for (int i = 0; i < usersInfoTrans.childCount; i++)
            {
                Transform userTrans = usersInfoTrans.GetChild(i).transform;
                userTrans.Find("userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>().ImgUrl = ftGameWinFtGameWinStatics.seats[i].avatar;
                userTrans.Find("userAvatar/uesrname").GetComponent<Text>().text = ftGameWinFtGameWinStatics.seats[i].nickname;
                // The child index is turned into seat id i + 1 before being mapped to a seat
                // position for the head-frame lookup.
                WoreItemData woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<FriendJingdianManager>.Instance.SeatIdToIntSeatPosition(i + 1), DecorationType.HeadFrame);
                DecorationRewardData rewardData = new DecorationRewardData();
                // A seat with no worn head frame hides only its frame; avatar, name and host tag
                // still show.
                userTrans.gameObject.SetActive(true);
                if (woreItemData == null)
                {
                    userTrans.Find("userAvatar/reward_kuang").gameObject.SetActive(false);
                }
                else
                {
                    userTrans.Find("userAvatar/reward_kuang").gameObject.SetActive(true);
                    rewardData.kindId = woreItemData.kindId.ToString();
                    rewardData.picUrl = woreItemData.webPic;
                    rewardData.pic_dynamic_v2 = woreItemData.pic_dynamic_v2;
                    LoadItemPicFromLocalOrWebForLobby(rewardData, userTrans.Find("userAvatar/reward_kuang"));
                }
                // The host tag shows only on the seat whose userId equals the table creator's id.
                userTrans.Find("userAvatar/img_tag").gameObject.SetActive(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo
                    .creator == ftGameWinFtGameWinStatics.seats[i].userId);
            }
        }

        private void SetUsersScoreInfo()
        {
            // Only the last element of results is read here; with three results, every slot takes
            // its score from results[2].winloses[i].
            for (int i = 0; i < usersScoreInfoTrans.childCount; i++)
            {
                Transform userTrans = usersScoreInfoTrans.GetChild(i).transform;
                int userScore = ftGameWinResults[ftGameWinResults.Count - 1].winloses[i].score;
                GameObject plusScoreGo = userTrans.Find("plus").gameObject;
                GameObject minusScoreGo = userTrans.Find("minus").gameObject;
                if (userScore >= 0)
                {
                    plusScoreGo.SetActive(true);
                    minusScoreGo.SetActive(false);
                    // Zero shows as "0" with no sign and the plus style, so 12 becomes "+12" while
                    // 0 stays "0".
                    plusScoreGo.transform.Find("txt_num").GetComponent<Text>().text = userScore == 0 ? "0" : string.Format("+{0}", userScore);
                }
                else
                {
                    plusScoreGo.SetActive(false);
                    minusScoreGo.SetActive(true);
                    // Negative scores already carry their own sign from ToString, so -5 shows as
                    // "-5" without extra formatting.
                    minusScoreGo.transform.Find("txt_num").GetComponent<Text>().text = userScore.ToString();
                }
            }
        }

        private void SetUsersMatchDetailsInfo()
        {
            // When the container already holds more rows than there are results, the extra rows
            // are hidden. With 5 existing rows and 3 results, rows 3 and 4 are turned off.
            for (int i = 0; i < detailInfosTrans.childCount; i++)
            {
                if (ftGameWinResults.Count <= i)
                {
                    detailInfosTrans.GetChild(i).gameObject.SetActive(false);
                }
            }
            // Rows are filled newest first. Row i gets round number Count - i and results[Count -
            // i - 1], so with Count 3, row 0 shows round 3 from results[2] and row 2 shows round 1
            // from results[0].
            for (int i = 0; i < ftGameWinResults.Count; i++)
            {
                if (i < detailInfosTrans.childCount)
                {
                    RoundMatchItem matchItem = detailInfosTrans.GetChild(i).GetComponent<RoundMatchItem>();
                    matchItem.Init(ftGameWinResults.Count - i, ftGameWinResults[ftGameWinResults.Count - i - 1].winloses);
                    matchItem.gameObject.SetActive(true);
                }
                else
                {
                    // Rows beyond the existing children are cloned from the MatchItem template
                    // under the content transform. Each clone receives a newly added
                    // RoundMatchItem instead of looking one up.
                    GameObject infoItem = GameObject.Instantiate(roundMatchInfoItem, detailInfosTrans);
                    RoundMatchItem matchItem = infoItem.AddComponent<RoundMatchItem>();
                    matchItem.Init(ftGameWinResults.Count - i, ftGameWinResults[ftGameWinResults.Count - i - 1].winloses);
                    matchItem.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 加载装饰道具图片
        /// </summary>
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData, Transform rewardKuang)
        {
            var rewardPicGO = rewardKuang.transform.Find("pic").gameObject;
            var rewardImagePicGo = rewardKuang.transform.Find("local_reward_pic").gameObject;
            var imageEffectRootTransform = rewardImagePicGo.transform;
            // Effects left under this frame from an earlier load are cleared first, so a reused
            // frame does not stack old effects with the new one.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(imageEffectRootTransform);

            // The order of preference is an effect prefab path from the item config, then an image
            // path from the item config, then a local sprite path, then the web picUrl.
            var configProperty = "item:" + rewardData.kindId;
            //★★ 动效优先，取配置中的预制体，在rewardImagePicGo的子节点加载
            string itemEffectPrefabPath;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemEffectPrefabPath, configProperty, "prefabPath"))
            {
                rewardImagePicGo.gameObject.SetActiveEx(true);
                rewardPicGO.gameObject.SetActiveEx(false);
                var graphic = rewardImagePicGo.GetComponent<Graphic>();
                // The static graphic is made fully transparent so only the loaded effect is
                // visible in its place.
                graphic.color = new Color(1, 1, 1, 0);
                // The effect is given the sorting order of the enclosing UICanvasLayer's canvas,
                // which requires such a parent to exist above this view.
                var orderInLayer = gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>().sortingOrder;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(orderInLayer, imageEffectRootTransform, Convert.ToInt32(rewardData.kindId), itemEffectPrefabPath);
            }
            else //★★ 无动效，走图片逻辑
            {
                string itemImagePath;
                //★★ 图片资源优先，取配置中的路径，在rewardImagePicGo上
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemImagePath, configProperty, "imagePath"))
                {
                    GameCommon.LoadImage(rewardImagePicGo.GetComponent<Image>(), itemImagePath);
                    rewardImagePicGo.SetActive(true);
                    rewardPicGO.SetActive(false);
                }
                else
                {
                    string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1);
                    // An empty local path skips the asynchronous load and goes straight to the web
                    // picture.
                    if (path != "")
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), imgSp =>
                        {
                            // The load completes later, so the callback first checks whether the
                            // frame transform has been destroyed, which Unity reports as null,
                            // before touching its objects.
                            if (rewardKuang != null)
                            {
                                if (imgSp != null)
                                {
                                    rewardImagePicGo.GetComponent<Image>().sprite = (Sprite)imgSp;
                                    rewardImagePicGo.SetActive(true);
                                    rewardPicGO.SetActive(false);
                                }
                                else
                                {
                                    // When the local sprite fails to load, the same web fallback
                                    // as the empty-path branch is used.
                                    Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);
                                    rewardImagePicGo.SetActive(false);
                                    rewardPicGO.SetActive(true);
                                    // The web image is reset, pointed at the decoration's picUrl
                                    // and set to native size, with the local image object hidden.
                                    rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                                    rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                                    rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                                }
                            }
                        });
                    }
                    else
                    {
                        Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);
                        rewardImagePicGo.SetActive(false);
                        rewardPicGO.SetActive(true);
                        rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                        rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                        rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                    }
                }
            }
        }
    }
}
