/*
 * Shows one finished friend-room record as a scroller cell: game type, rounds played out of the
 * total, the owner's name, each player's name, avatar, avatar frame and score change, and the end
 * time. Awake caches child components by fixed hierarchy paths, so it must run before SetDate
 * fills them. SetDate puts the owner in slot userinfo0 and the other players in userinfo1,
 * userinfo2… in list order. A share button is rebuilt on every fill; tapping it also clears the
 * cell's red point and lowers a shared unread count held by UIFriendRoomMgr. Avatar frames go
 * through LoadItemPicFromLocalOrWebForPersonalInfo, which falls back from a configured effect to a
 * configured image, then a local sprite, then a web URL.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class AchievementItem : EnhancedScrollerCellView
    {
        Text txt_content;
        Text txt_roundnum;
        Text txt_fangzhuname;
        Text txt_enddate;
        Text txt_endtime;

        Button btn_share;

        Transform user;

        GameObject redpoint;
        /// <summary>
        /// Each path must match the prefab layout; if Find returns null, the GetComponent call on
        /// that line throws.
        /// </summary>
        public void Awake()
        {
            txt_content = transform.Find("txt/txt_content").GetComponent<Text>();
            txt_roundnum = transform.Find("txt/txt_round/txt_num").GetComponent<Text>();
            txt_fangzhuname = transform.Find("txt/txt_fangzhu/txt_name").GetComponent<Text>();
            txt_enddate = transform.Find("txt/txt_end/txt_date").GetComponent<Text>();
            txt_endtime = transform.Find("txt/txt_end/txt_time").GetComponent<Text>();
            btn_share = transform.Find("btn/btn_share").GetComponent<Button>();
            user = transform.Find("user");
            redpoint = transform.Find("redpoint").gameObject;
        }

        /// <summary>
        /// Fills the cell from one record; scores pair with players by index, so item.final[i]
        /// belongs to item.users[i].
        /// </summary>
        public void SetDate(FtNewRecord item)
        {
            // Next slot for a non-owner player; slot 0 is kept for the owner, so with three users
            // and the owner second, the first user lands in userinfo1 and the third in userinfo2.
            int num = 1;
            // Only "friend_classic" writes the content label; for any other play type the label
            // keeps the text it already had.
            switch (item.playDesc)
            {
                case "friend_classic":
                    txt_content.text = "斗地主";
                    break;
            }
            // Rounds played over total rounds, e.g. tRound 5 and nRound 8 show "5/8".
            txt_roundnum.text = item.tRound.ToString() + "/" + item.nRound.ToString();
            for (var i = 0; i < item.users.Count; i++)
            {
                Transform userInfo;

                var info = item.users[i];
                if (info.userId == item.ownerUid)
                {
                    txt_fangzhuname.text = GameCommon.LongNameToShort(info.nickname, 8);
                    userInfo = user.Find("userinfo0");
                }
                else
                {
                    userInfo = user.Find("userinfo" + num.ToString());
                    num++;
                }

                userInfo.Find("username").GetComponent<Text>().text = GameCommon.LongNameToShort(info.nickname, 8);
                var userAvatarTran = userInfo.Find("userAvatar/maskBg/img_userAvatar");
                userAvatarTran.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
                userAvatarTran.GetComponent<URLRawImage>().ImgUrl = info.avatar;

                var rewardObj = userInfo.Find("userAvatar/reward_kuang").gameObject;

                var rewardDataSet = info.avatarFrame;
                LoadItemPicFromLocalOrWebForPersonalInfo(rewardObj, rewardDataSet);

                var plusGO = userInfo.Find("state/plus").gameObject;
                var minusGO = userInfo.Find("state/minus").gameObject;
                var fenshu_num = userInfo.Find("state/txt_num").GetComponent<Text>();

                // Positive scores get a "+" prefix (12 → "+12"), zero shows the plus marker with
                // plain "0", and negatives keep the sign from ToString (-12 → "-12").
                if (item.final[i] > 0)
                {
                    plusGO.SetActive(true);
                    minusGO.SetActive(false);
                    fenshu_num.text = "+" + item.final[i].ToString();
                }
                else if (item.final[i] == 0)
                {
                    plusGO.SetActive(true);
                    minusGO.SetActive(false);
                    fenshu_num.text = "0";
                }
                else
                {
                    plusGO.SetActive(false);
                    minusGO.SetActive(true);
                    fenshu_num.text = item.final[i].ToString();
                }
            }
            // Month and day without padding, e.g. 5 March → "3/5".
            txt_enddate.text = GameUtils.ConvertIntDatetime((long)item.timestamp).Month.ToString() + "/" + GameUtils.ConvertIntDatetime((long)item.timestamp).Day.ToString();
            // Hour is unpadded but minutes are padded to two digits, so 9:05 shows "9:05" rather
            // than "9:5".
            txt_endtime.text = GameUtils.ConvertIntDatetime((long)item.timestamp).Hour.ToString() + ":" + (GameUtils.ConvertIntDatetime((long)item.timestamp).Minute < 10 ? 0.ToString() + GameUtils.ConvertIntDatetime((long)item.timestamp).Minute.ToString() : GameUtils.ConvertIntDatetime((long)item.timestamp).Minute.ToString());

            // The red point shows only while the shared unread count is above zero and this record
            // has unread > 0.
            if (Singleton<UIFriendRoomMgr>.Instance.achieveredpointnum > 0)
            {
                redpoint.SetActive(item.unread > 0 ? true : false);
            }
            else
            {
                redpoint.SetActive(false);
            }
            // The scroller reuses cell views, so old listeners are dropped before adding one that
            // captures this record's red point.
            btn_share.onClick.RemoveAllListeners();

            // The share button is visible only when the manager reports the app is installed.
            btn_share.gameObject.SetActive(MonoSingleton<EvmeTia.LORSANEXManager>.Instance.IsWXAppInstalled());
            btn_share.onClick.AddListener(() =>
            {
                MonoSingleton<ShareMgr>.Instance.SendReqHallShare3ToFTResult((int)ShareWxScene.WECHAT_SCENE_TIMELINE);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // The count drops only while this red point is still showing, so a second tap
                // cannot lower it again; the update event fires once the count reaches zero.
                if (redpoint.activeSelf)
                {
                    redpoint.SetActive(false);
                    Singleton<UIFriendRoomMgr>.Instance.achieveredpointnum--;
                    if (Singleton<UIFriendRoomMgr>.Instance.achieveredpointnum == 0)
                    {
                        EventCenter.Instance.SendEvent(EventId.UpdateFriendRoomAchievemetRedPoint);
                    }
                }
            });
        }

        /// <summary>
        /// Shows the avatar frame for rewardData.kindId. It tries a configured effect prefab first,
        /// then a configured image path, then a local sprite from PlayerConfigDataMgr, and finally
        /// the record's own web picture.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForPersonalInfo(GameObject rewardGO, avatarFrameinfo rewardData)
        {
            var localRewardGO = rewardGO.transform.Find("local_reward_pic");
            var localRewardPicImage = localRewardGO.GetComponent<Image>();
            var rewardPicGO = rewardGO.transform.Find("pic").gameObject;
            //加载本地特效
            var decorationRoot = localRewardPicImage.transform;
            // Clears any effect left on this root by an earlier fill before a new one may be
            // spawned.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(decorationRoot);
            var id = $"item:{rewardData.kindId}";

            //本地特效
            if (Singleton<ConfigFormMgr>.Instance
                .TryGetString("item", out string path, new[] { id, "prefabPath" }))
            {
                localRewardPicImage.gameObject.SetActiveEx(true);
                rewardPicGO.gameObject.SetActiveEx(false);
                // Alpha 0 hides the image itself, so only the effect spawned on it is seen.
                localRewardPicImage.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                // The effect uses the sorting order of the Canvas on the nearest UICanvasLayer
                // parent so it draws in that layer.
                int sortOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortOrder, decorationRoot, rewardData.kindId, path);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item",
                out string imagePath, new[] { id, "imagePath" }))
            {
                GameCommon.LoadRawImage(rewardPicGO.GetComponent<RawImage>(), imagePath,
                    ImageSizeType.NativeSize);
            }
            else
            {
                //本地区分图片
                var localPicPath = MonoSingleton<PlayerConfigDataMgr>.Instance
                .GetLocalPicPath(rewardData.kindId.ToString(), 1);
                // An empty path means there is no local picture, so the else branch goes straight
                // to the web picture.
                if (localPicPath != "")
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path: localPicPath, res_type: typeof(Sprite),
                        callback: (imgSp) =>
                        {
                            // The sprite arrives later; this check skips the update if the frame
                            // object has been destroyed by then.
                            if (rewardGO != null)
                            {
                                if (imgSp != null)
                                {
                                    localRewardPicImage.sprite = (Sprite)imgSp;
                                    localRewardPicImage.gameObject.SetActive(true);
                                    rewardPicGO.SetActive(false);
                                }
                                else
                                {
                                    Debug.LogWarning("There is no local pic for itemId=" +
                                        rewardData.kindId.ToString() + ", path=" + localPicPath);
                                    rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                                    // The web fallback prefers pic_yuan and uses pic only when
                                    // pic_yuan is null or empty.
                                    rewardPicGO.GetComponent<URLRawImage>().ImgUrl = string.IsNullOrEmpty(rewardData.pic_yuan) ? rewardData.pic : rewardData.pic_yuan;
                                    rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                                    localRewardPicImage.gameObject.SetActive(false);
                                    rewardPicGO.SetActive(true);
                                }
                            }
                        });
                }
                else
                {
                    Debug.LogWarning("There is no local pic for itemId=" +
                        rewardData.kindId.ToString() + ", path=" + localPicPath);
                    rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                    rewardPicGO.GetComponent<URLRawImage>().ImgUrl = string.IsNullOrEmpty(rewardData.pic_yuan) ? rewardData.pic : rewardData.pic_yuan;
                    rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                    localRewardPicImage.gameObject.SetActive(false);
                    rewardPicGO.SetActive(true);
                }
            }
        }
    }
}
