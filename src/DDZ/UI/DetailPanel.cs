/*
 * Builds a friend-table result detail panel from the rounds info held by FriendTableManager, which
 * is read once in Awake. Awake caches child objects by path, wires the share and continue buttons,
 * then fills three areas in order: player rows, the score summary and the per-round list. The
 * score summary and the round list use results when it is non-null, otherwise the last entry of
 * roundResults. A non-null but empty results list hides the player rows, the share button and the
 * match list. Head-frame pictures go through a fallback chain: configured effect prefab,
 * configured image, local sprite, then web picture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class DetailPanel : MonoBehaviour
    {
        private GameObject roundMatchInfoItem;
        private GameObject matchListGo;
        private Transform usersInfoTrans;
        private Transform usersScoreInfoTrans;
        private Transform detailInfosTrans;
        private Button shareBtn;
        private Button continueBtn;
        /// <summary>
        /// Taken once in Awake and never re-read, so the manager must already hold the data when
        /// this panel wakes.
        /// </summary>
        private FtGetRoundsInfoResult getRoundsInfoResult;
        void Awake()
        {
            getRoundsInfoResult = Singleton<FriendTableManager>.Instance.ftGetRoundsInfoResult;
            // Every Find path below must exist in the prefab; a missing child makes the following
            // GetComponent or gameObject access throw.
            roundMatchInfoItem = transform.Find("RoundMatchItem").gameObject;
            usersInfoTrans = transform.Find("user");
            matchListGo = transform.Find("MatchList").gameObject;
            usersScoreInfoTrans = transform.Find("MatchList/title/infos");
            detailInfosTrans = transform.Find("MatchList/ScrollView/Viewport/Content");
            shareBtn = transform.Find("btn_share").GetComponent<Button>();
            // Share is shown only when the WeChat app is installed; SetUsersInfo may later hide it
            // when there are no results.
            shareBtn.gameObject.SetActive(MonoSingleton<EvmeTia.LORSANEXManager>.Instance.IsWXAppInstalled());
            // Share sends the result share request with argument 1 and plays the click sound.
            shareBtn.onClick.AddListener(() => {
                QDebug.LogError("分享");
                MonoSingleton<ShareMgr>.Instance.SendReqHallShare3ToFTResult(1);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });
            continueBtn = transform.Find("btn_continue").GetComponent<Button>();
            // Continue marks this seat ready at the current room and table, raises the
            // return-to-table event, then closes the UIFriendJiesuanRoundView window.
            continueBtn.onClick.AddListener(() => {
                Singleton<FriendTableManager>.Instance.SendMsg_TableCallReady(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.roomId,
                    MonoSingleton<FriendJingdianManager>.Instance.tableInfo.tableId,
                    MonoSingleton<FriendJingdianManager>.Instance.mySeatId);
                EventCenter.Instance.SendEvent(UIEventType.UI_FRIEND_TABLE_JIESUAN_RETURN_TABLE);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFriendJiesuanRoundView>();
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });
            // Continue is shown only while the settlement manager's gameWinShowRoundJiesuan flag
            // is true.
            if(MonoSingleton<FriendTableJiesuanManager>.Instance.gameWinShowRoundJiesuan)
            {
                continueBtn.gameObject.SetActive(true);
            }
            else
            {
                continueBtn.gameObject.SetActive(false);
            }
            // Order matters for matchListGo: the score and round-list steps can each hide it, and
            // each non-empty step shows it again.
            SetUsersInfo();
            SetUsersScoreInfo();
            SetUsersMatchDetailsInfo();
        }
        private void SetUsersInfo()
        {
            // Only a non-null empty results list counts as no data; when results is null (the
            // roundResults path) the player rows are still shown.
            if(getRoundsInfoResult.results != null && getRoundsInfoResult.results.Count == 0)
            {
                usersInfoTrans.gameObject.SetActive(false);
                shareBtn.gameObject.SetActive(false);
                transform.Find("Text").gameObject.SetActive(false);
                return;
            }

            // Restores share visibility in case an earlier empty state hid it.
            shareBtn.gameObject.SetActive(MonoSingleton<EvmeTia.LORSANEXManager>.Instance.IsWXAppInstalled());
            usersInfoTrans.gameObject.SetActive(true);
            transform.Find("Text").gameObject.SetActive(true);
            // Rows map by index to playersInfo, so playersInfo needs at least as many entries as
            // there are row children.
            for (int i = 0; i < usersInfoTrans.childCount; i++)
            {
                Transform childTrans = usersInfoTrans.GetChild(i).transform;
                //头像
                childTrans.Find("userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>().ImgUrl = getRoundsInfoResult.playersInfo[i].avatar;
                //昵称
                childTrans.Find("userAvatar/uesrname").GetComponent<Text>().text = getRoundsInfoResult.playersInfo[i].nickname;
                //头像框
                WoreItemData woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<FriendJingdianManager>.Instance.SeatIdToIntSeatPosition(i + 1), DecorationType.HeadFrame);
                // The head-frame lookup above uses seat id i + 1, passed through
                // SeatIdToIntSeatPosition, so row 0 belongs to seat 1.
                DecorationRewardData rewardData = new DecorationRewardData();
                // A seat with no worn head-frame data hides its whole row, avatar and name
                // included; the owner tag is set only on shown rows.
                if (woreItemData == null)
                {
                    childTrans.gameObject.SetActive(false);
                }
                else
                {
                    childTrans.gameObject.SetActive(true);
                    // kindId is kept as a string and parsed back with Convert.ToInt32 when an
                    // effect prefab is used.
                    rewardData.kindId = woreItemData.kindId.ToString();
                    rewardData.picUrl = woreItemData.webPic;
                    rewardData.pic_dynamic_v2 = woreItemData.pic_dynamic_v2;
                    Transform rewardKuang = childTrans.Find("userAvatar/reward_kuang");
                    LoadItemPicFromLocalOrWebForLobby(rewardData, rewardKuang);
                    //房主
                    childTrans.Find("userAvatar/img_tag").gameObject.SetActive(getRoundsInfoResult.playersInfo[i].isOwner);
                }
                    
            }
        }

        private void SetUsersScoreInfo()
        {
            // results takes precedence; roundResults is used only when results is null, and when
            // both are null nothing here changes.
            if (getRoundsInfoResult.results != null)
            {
                if (getRoundsInfoResult.results.Count == 0)
                {
                    matchListGo.SetActive(false);
                    return;
                }
                SetUsersScoreInfoData(getRoundsInfoResult.results);
            }
            else if (getRoundsInfoResult.roundResults != null)
            {
                // roundResults is a list of result lists; only its last list is passed on.
                SetUsersScoreInfoData(getRoundsInfoResult.roundResults[getRoundsInfoResult.roundResults.Count - 1]);
            }
        }

        private void SetUsersScoreInfoData(List<WinLosesResult> data)
        {
            matchListGo.SetActive(true);
            for (int i = 0; i < usersScoreInfoTrans.childCount; i++)
            {
                Transform childTrans = usersScoreInfoTrans.GetChild(i).transform;
                // Each column reads the entry at its own index from the last result in data; for
                // example scores 0, 5 and -3 show as "0" and "+5" under plus and "-3" under minus.
                int score = data[data.Count - 1].winloses[i].score;
                GameObject plus = childTrans.Find("plus").gameObject;
                GameObject minus = childTrans.Find("minus").gameObject;
                if (score >= 0)
                {
                    plus.SetActive(true);
                    minus.SetActive(false);
                    plus.transform.Find("txt_num").GetComponent<Text>().text = score == 0 ? "0" : string.Format("+{0}", score);
                }
                else
                {
                    plus.SetActive(false);
                    minus.SetActive(true);
                    minus.transform.Find("txt_num").GetComponent<Text>().text = score.ToString();
                }
            }
        }

        private void SetUsersMatchDetailsInfo()
        {
            if (getRoundsInfoResult.results != null)
            {
                if (getRoundsInfoResult.results.Count == 0)
                {
                    matchListGo.SetActive(false);
                    return;
                }
                SetUsersMatchDetailsInfoData(getRoundsInfoResult.results);
            }
            else if (getRoundsInfoResult.roundResults != null)
            {
                SetUsersMatchDetailsInfoData(getRoundsInfoResult.roundResults[getRoundsInfoResult.roundResults.Count - 1]);
            }
        }

        private void SetUsersMatchDetailsInfoData(List<WinLosesResult> data)
        {
            matchListGo.SetActive(true);
            for (int i = 0; i < detailInfosTrans.childCount; i++)
            {
                // Rows at index data.Count or beyond are hidden but kept for reuse on a later
                // fill.
                if(data.Count <= i)
                {
                    detailInfosTrans.GetChild(i).gameObject.SetActive(false);
                }
            }
            // Rows run newest first: with 3 results, row 0 shows round 3 from data[2], row 1 round
            // 2 from data[1], and row 2 round 1 from data[0].
            for (int i = 0; i < data.Count; i++)
            {
                // Existing children are reused through GetComponent; only rows past the current
                // child count are cloned.
                if(i < detailInfosTrans.childCount)
                {
                    RoundMatchItem roundMatch = detailInfosTrans.GetChild(i).GetComponent<RoundMatchItem>();
                    roundMatch.Init(data.Count - i, data[data.Count - i - 1].winloses);
                    roundMatch.gameObject.SetActive(true);
                    continue;
                }
                // Clones the template found in Awake and adds RoundMatchItem to the clone, so a
                // later fill can reuse it through GetComponent.
                GameObject item = Instantiate(roundMatchInfoItem, detailInfosTrans);
                RoundMatchItem roundMatchItem = item.AddComponent<RoundMatchItem>();
                roundMatchItem.Init(data.Count - i, data[data.Count - i - 1].winloses);
                item.SetActive(true);
            }
        }

        /// <summary>
        /// Shows a decoration picture inside rewardKuang. The first source found wins and returns,
        /// in this order: configured effect prefab, configured image, local sprite, web picUrl.
        /// Each branch toggles the local_reward_pic and pic children so only one of them is
        /// visible.
        /// </summary>
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData, Transform rewardKuang)
        {
            GameObject rewardPicGO = rewardKuang.transform.Find("pic").gameObject;

            GameObject rewardImagePicGo = rewardKuang.transform.Find("local_reward_pic").gameObject;

            Transform parent = rewardImagePicGo.transform;

            // Removes any effect left under the same parent by an earlier call before choosing
            // what to show.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(parent);

            // Config rows are keyed as "item:" plus the kind id; for example kind 1001 looks up
            // "item:1001".
            string itemId = "item:" + rewardData.kindId;

            string path;

            //先判断特效 有则播放特效  其次再判断本地图片 最后判断网络图片
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out path, itemId, "prefabPath"))
            {
                rewardImagePicGo.gameObject.SetActiveEx(true);
                rewardPicGO.gameObject.SetActiveEx(false);
                //这里要把之前的透明色设置一下 不然看不到预设体中的遮罩
                rewardImagePicGo.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                // The effect takes the sorting order of the enclosing UICanvasLayer canvas so it
                // layers with this UI; such an ancestor must exist.
                int sortOrder = gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>().sortingOrder;

                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortOrder, parent, Convert.ToInt32(rewardData.kindId), path, false);
                return;
            }

            // Second choice: a configured static image, loaded at native size.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imagePath, itemId, "imagePath"))
            {
                GameCommon.LoadImage(rewardImagePicGo.GetComponent<Image>(), imagePath, ImageSizeType.NativeSize);
                rewardImagePicGo.SetActive(true);
                rewardPicGO.SetActive(false);
                return;
            }

            // Third choice: a local sprite path, requested with a count of 1; an empty path skips
            // straight to the web picture.
            string localPicPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1);

            if (localPicPath != "")
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(localPicPath, typeof(Sprite), (imgSp) =>
                {
                    // The load finishes later; if the frame object was destroyed meanwhile,
                    // Unity's null check is true and the callback does nothing.
                    if (rewardKuang == null)
                        return;
                    if (imgSp != null)
                    {
                        rewardImagePicGo.GetComponent<Image>().sprite = (Sprite)imgSp;
                        rewardImagePicGo.SetActive(true);
                        rewardPicGO.SetActive(false);
                    }
                    else
                    {
                        // A known path whose sprite fails to load falls back to the same web
                        // picture as the no-path branch below.
                        Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + localPicPath);

                        rewardImagePicGo.SetActive(false);
                        rewardPicGO.SetActive(true);
                        // The old URL is cleared before the new one is set and sized to native
                        // size.
                        rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                        rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                        rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                    }
                }, true);
            }
            else
            {
                Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + localPicPath);

                rewardImagePicGo.SetActive(false);
                rewardPicGO.SetActive(true);
                rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
            }
        }
    }
}
