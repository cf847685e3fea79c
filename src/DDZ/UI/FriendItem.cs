/*
 * Binds one friend-list row inside an EnhancedScroller. SetDate copies a FriendList record into
 * the avatar, name, gender icon and avatar frame, then picks which of four action buttons to show
 * from the friend's online state and locInfo, and rewires their click handlers. Awake must run
 * first, because it resolves every child by path and fills the btn list in the order showState
 * indexes into. The handlers call FriendTableManager and ShareMgr, and openindex decides between
 * acting on the FriendJingdianManager table and creating a room from UIFriendRoomMgr settings. Two
 * handlers share a 3-unit throttle kept in fields, so it stays with the view when it is rebound to
 * another friend.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using System;
using UnityEngine.EventSystems;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class FriendItem : EnhancedScrollerCellView
    {
        Button btn_yy;
        Button btn_sqjr;
        Button btn_yq;
        Button btn_yqzd;
        RawImage userPic;
        GameObject rewardKuang;
        URLRawImage guajianImg;
        Text txt_username;
        GameObject img_boy, img_girl;
        int userid;
        /// <summary>
        /// Buttons in showState index order: 0 btn_yy, 1 btn_sqjr, 2 btn_yq, 3 btn_yqzd. The Add
        /// order in Awake fixes these indexes.
        /// </summary>
        List<Button> btn = new List<Button>();
       /// <summary>
       /// Set from SetDate's index argument. The value 1 switches the join hint and both invite
       /// handlers to the FriendJingdianManager table; any other value makes the invite handlers
       /// create a room.
       /// </summary>
       public int openindex;
        /// <summary>
        /// Stamp of the last accepted btn_sqjr click, used by its throttle. As an instance field it
        /// belongs to the cell view, not to the friend currently bound to it.
        /// </summary>
        long sqjrtime = GameUtils.GetTimeStamp(new DateTime(1970));
        /// <summary>
        /// Throttle stamp for btn_yqzd, kept apart from sqjrtime.
        /// </summary>
        long yqzdtime = GameUtils.GetTimeStamp(new DateTime(1970));
        public void Awake()
        {
            // Children are found by fixed hierarchy paths. If a child is renamed, Find returns
            // null and the chained GetComponent call throws.
            btn_yy = transform.Find("btn/btn_yy").GetComponent<Button>();
            btn_sqjr = transform.Find("btn/btn_sqjr").GetComponent<Button>();
            btn_yq = transform.Find("btn/btn_yq").GetComponent<Button>();
            btn_yqzd = transform.Find("btn/btn_yqzd").GetComponent<Button>();
            btn.Add(btn_yy);
            btn.Add(btn_sqjr);
            btn.Add(btn_yq);
            btn.Add(btn_yqzd);
            userPic = transform.Find("userinfo/userAvatar/maskBg/img_userAvatar").GetComponent<RawImage>();
            rewardKuang = transform.Find("userinfo/userAvatar/reward_kuang").gameObject;
            guajianImg = transform.Find("userinfo/userAvatar/guajian").GetComponent<URLRawImage>();

            txt_username = transform.Find("userinfo/username").GetComponent<Text>();
            img_boy = transform.Find("userinfo/img_boy").gameObject;
            img_girl = transform.Find("userinfo/img_girl").gameObject;
        }

        public void SetDate(FriendList item,int index)
        {
            // The click lambdas read openindex when they run, so they always see the value from
            // the latest SetDate call.
            openindex = index;
            userid = item.userId;
            // The avatar's URLRawImage loads the picture from item.purl.
            userPic.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
            userPic.GetComponent<URLRawImage>().ImgUrl = item.purl;
            txt_username.text = GameCommon.LongNameToShort(item.name,6);
            avatarFrameinfo rewardInfo = item.avatarFrame;
            LoadItemPicFromLocalOrWebForPersonalInfo(rewardKuang, rewardInfo);
            // A sex of 0 shows the boy icon and 1 shows the girl icon; any other value hides both.
            img_boy.SetActive(item.sex == 0 ? true : false);
            img_girl.SetActive(item.sex == 1 ? true : false);
            //0代表不在线，1代表在线
            if (item.onlineState == 0)
            {
                // Offline friends get btn_yq (index 2). showState makes its enabled state follow
                // IsWXAppInstalled.
                showState(2);
            }
            else if (item.onlineState == 1 && item.locInfo[0] == 0 &&String.IsNullOrEmpty(item.playDesc) )
            {
                // Online, locInfo[0] is 0 and there is no playDesc: only btn_yqzd (index 3) is
                // shown.
                showState(3);
            }
            else if (item.onlineState == 1 && item.locInfo[0] == 0 && !String.IsNullOrEmpty(item.playDesc))
            {
                // Online with a playDesc while locInfo[0] is 0: btn_sqjr is shown and labelled by
                // playdesc.
                showState(1);
                btn_sqjr.transform.Find("txt_state").GetComponent<Text>().text = playdesc(item);
                if (openindex == 1)
                {
                    if (item.locInfo != null&&  item.locInfo.Count > 0 && MonoSingleton<FriendJingdianManager>.Instance.tableInfo != null)
                    {
                        // The hint Image is shown only when the friend's locInfo[3] differs from
                        // the current table's tableId.
                        btn_sqjr.transform.Find("Image").gameObject.SetActive(item.locInfo[3] != MonoSingleton<FriendJingdianManager>.Instance.tableInfo.tableId);
                    }
                }
            }
            else if (item.onlineState == 1 && item.locInfo[0] == 1)
            {
                // When locInfo[0] is 1, btn_yy is shown. Its Image is visible at bind time only
                // while alreadyOrder is 0, and the click handler also hides it locally.
                showState(0);
                btn_yy.transform.Find("Image").gameObject.SetActive(item.alreadyOrder==0);
                btn_yy.transform.Find("txt_state").GetComponent<Text>().text = playdesc(item);
            }
            else if(item.onlineState == 1 && item.locInfo[0] == 0 && item.locInfo[1] == 0 && item.locInfo[3] != 0)
            {
                showState(0);
                btn_yy.transform.Find("Image").gameObject.SetActive(item.alreadyOrder == 0);
                btn_yy.transform.Find("txt_state").GetComponent<Text>().text = playdesc(item);
            }

            // Cell views are reused, so each SetDate removes the old listeners before adding new
            // ones; otherwise one click would also act for every friend previously bound to this
            // view. Each lambda captures the current item.
            btn_yy.onClick.RemoveAllListeners();
            //点击预约
            btn_yy.onClick.AddListener(() =>
            {
                // Sends an apply request of type 2 for this friend and hides the Image at once,
                // without waiting for any reply.
                Singleton<FriendTableManager>.Instance.SendMsg_Apply(item.userId, 2);
                GameCommon.ShowTips("预约已发送");
                btn_yy.transform.Find("Image").gameObject.SetActive(false);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });
            btn_sqjr.onClick.RemoveAllListeners();
            btn_sqjr.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // A click goes through only when at least 3 GetTimeStamp units have passed since
                // sqjrtime. Example: with sqjrtime 100, a click at 101 gives timediff 1, so the
                // tip reports 3 − 1 = 2 and nothing is sent. A click at 103 gives 3, sends type 1
                // and stores 103.
                long timeStamp = GameUtils.GetTimeStamp(DateTime.Now);
                long timediff = GameUtils.GetTimeStamp(DateTime.Now) - sqjrtime;
                if (timediff >= 3)
                {
                    sqjrtime = timeStamp;
                    Singleton<FriendTableManager>.Instance.SendMsg_Apply(item.userId, 1);
                }
                else
                {
                    GameCommon.ShowTips("您刚刚已经申请过ta了，请在" + (3 - timediff).ToString() + "秒后再申请");
                }
            });
            //点击邀请微信好友或创建房间
            btn_yq.onClick.RemoveAllListeners();
            btn_yq.onClick.AddListener(() =>
            {
                    // With openindex 1, this shares an invite for the existing
                    // FriendJingdianManager table using its totalRound and ftId. Otherwise the
                    // invite type InviteWx is stored on FriendTableManager before a room is
                    // created from UIFriendRoomMgr's settings.
                    if (openindex == 1)
                    {
                        int totalRound = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.totalRound;
                        string ftId = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.ftId;
                        //点击生成邀请码 埋点
                        MonoSingleton<GAHelper>.Instance.TrackShareClick();
                        MonoSingleton<ShareMgr>.Instance.SendReqHallShare3ToFTInvite(totalRound, ftId, 1);
                    }
                    else
                    {
                        Singleton<FriendTableManager>.Instance.invite = FriendTableManager.InviteType.InviteWx;
                        Singleton<FriendTableManager>.Instance.SendMsg_CreateFriendRoom(Singleton<UIFriendRoomMgr>.Instance.matchcount, Singleton<UIFriendRoomMgr>.Instance.goodcard, Singleton<UIFriendRoomMgr>.Instance.jiaozhuang, Singleton<UIFriendRoomMgr>.Instance.pokermode);
                    }
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });
            //点击邀请开始或者创建房间
            btn_yqzd.onClick.RemoveAllListeners();
            btn_yqzd.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                long timeStamp = GameUtils.GetTimeStamp(DateTime.Now);
                // Same 3-unit throttle as btn_sqjr, but kept in yqzdtime, so the two buttons never
                // block each other.
                long timediff = GameUtils.GetTimeStamp(DateTime.Now) - yqzdtime;
                if (timediff >= 3)
                {
                    yqzdtime = timeStamp;
                    // With openindex 1, the friend is invited to the current table with an
                    // extra-info string built from its round count and the current room name.
                    // Otherwise the friend's id and InviteGamePlayer are stored on
                    // FriendTableManager before a room is created.
                    if (openindex == 1)
                    {
                        string ftid = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.ftId;
                        string extroInfo = string.Format("好友桌 {0}局 {1}", MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.totalRound, Singleton<FriendTableManager>.Instance.GetCurrRoomName());
                        Singleton<FriendTableManager>.Instance.SendMsg_Invite(item.userId, ftid, extroInfo);
                    }
                    else
                    {
                        Singleton<FriendTableManager>.Instance.inviteUid = item.userId;
                        Singleton<FriendTableManager>.Instance.invite = FriendTableManager.InviteType.InviteGamePlayer;
                        Singleton<FriendTableManager>.Instance.SendMsg_CreateFriendRoom(Singleton<UIFriendRoomMgr>.Instance.matchcount, Singleton<UIFriendRoomMgr>.Instance.goodcard, Singleton<UIFriendRoomMgr>.Instance.jiaozhuang, Singleton<UIFriendRoomMgr>.Instance.pokermode);
                    }
                }
                else
                {
                    GameCommon.ShowTips("您刚刚已经邀请过ta了，请在" + (3 - timediff).ToString() + "秒后再申请");
                }
            });
        }

        /// <summary>
        /// Builds the status label: a prefix chosen by the playDesc code, then, except for
        /// arenaMatch, a suffix chosen by locInfo[5]. playDesc starts null and C# concatenation
        /// treats null as empty, so += yields just the appended text. Example: "classic" with
        /// locInfo[5] = 1 gives the classic prefix plus the mode-1 suffix; with 2, 3 or anything
        /// above 4, only the prefix is returned. An unknown code with mode 2 returns null.
        /// </summary>
        private string playdesc(FriendList item)
        {
            string playDesc = null;
            if (item.playDesc != null)
            {
                switch (item.playDesc)
                {
                    case "friend_classic":
                        playDesc += "经典";
                        break;
                    case "classic":
                        playDesc += "经典场中";
                        break;
                    case "happy":
                        playDesc += "欢乐场中";
                        break;
                    case "quick_laizi":
                        playDesc += "快速癞子场中";
                        break;
                    case "tiandi_laizi":
                        playDesc += "天地癞子场中";
                        break;
                    case "bomb":
                        playDesc += "不洗牌场中";
                        break;
                    case "team_2v2":
                        playDesc += "组队2v2场中";
                        break;
                    case "normal4":
                        playDesc += "4人场中";
                        break;
                    case "pdk":
                        playDesc += "跑得快场中";
                        break;
                    case "crazy_bomb":
                        playDesc += "疯狂炸弹场中";
                        break;
                    case "erdou":
                        playDesc += "2人场中";
                        break;
                    case "arenaMatch":
                        playDesc += "比赛场中";
                        break;
                    case "combo_bomb":
                        playDesc += "连炸场中";
                        break;
                    case "guandan":
                        playDesc += "掼蛋场中";
                        break;
                    case "gandengyan":
                        playDesc += "炸瞪眼场中";
                        break;
                    case "BigBang":
                        playDesc += "大乱斗场中";
                        break;
                    case "xueliubabao":
                        playDesc += "七星牌场中";
                        break;
                }
            }
            if(item.playDesc == "arenaMatch")
            {
                return playDesc;
            }
            // Every non-arena code needs locInfo to hold at least six entries; otherwise this
            // index throws.
            long poker_mode = item.locInfo[5];
            
            long num = poker_mode;
            if (num > 4)
            {
                return playDesc;
            }
            switch (num)
            {
                case 0:
                    playDesc += "标准场中";
                    break;
                case 1:
                    playDesc += "不洗牌中";
                    break;
                case 4:
                    playDesc += "疯狂炸弹中";
                    break;
            }

            return playDesc;
        }

        /// <summary>
        /// Shows only the button at index and hides the rest; an index outside 0–3 hides all four.
        /// For index 2, the Button component and its hint Image follow IsWXAppInstalled. Any other
        /// shown button gets its Image and txt_state turned on, which SetDate may then override.
        /// </summary>
        public void showState(int index)
        {
            for(int i = 0; i < btn.Count; i++)
            {
                if (i == index)
                {
                    if (index == 2)
                    {
                        btn[i].enabled = MonoSingleton<EvmeTia.LORSANEXManager>.Instance.IsWXAppInstalled();
                        btn[i].transform.Find("Image").gameObject.SetActive(MonoSingleton<EvmeTia.LORSANEXManager>.Instance.IsWXAppInstalled());
                    }
                    else
                    {
                        btn[i].transform.Find("Image").gameObject.SetActive(true);
                    }
                    btn[i].gameObject.SetActive(true);
                    btn[i].transform.Find("txt_state").gameObject.SetActive(true);
                }
                else
                {
                    btn[i].gameObject.SetActive(false);
                }
            }
        }

        //获取道具图片，如果本地有用本地,没有加载网络
        private void LoadItemPicFromLocalOrWebForPersonalInfo(GameObject rewardGO, avatarFrameinfo rewardData)
        {
            // Shows the avatar frame from the first source found: a config prefab effect
            // (prefabPath), a config image (imagePath), a locally resolved sprite, or else a web
            // picture. Config rows are keyed "item:" plus kindId, so kindId 5 gives item:5.
            var imageComp = rewardGO.transform.Find("local_reward_pic").GetComponent<Image>();
            var rewardPicGO = rewardGO.transform.Find("pic").gameObject;
            var rewardTran = imageComp.transform;
            // Clearing first removes any effect left on this reused cell by a previous friend's
            // frame.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(rewardTran);
            string key = $"item:{rewardData.kindId}";

            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string prefabpath, key,"prefabPath"))
            {
                GameObjectEx.SetActiveEx(imageComp.gameObject, true);
                GameObjectEx.SetActiveEx(rewardPicGO.gameObject, false);
                // Alpha 0 hides the Image so only the effect shows. The imagePath branch sets
                // alpha back to 1 on the same reused object.
                imageComp.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                // The effect is sorted at the parent UICanvasLayer canvas order plus 10.
                var sortLayer = gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>().sortingOrder;
                sortLayer = sortLayer +  10;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortLayer, rewardTran, Convert.ToInt32(rewardData.kindId), prefabpath, true);
                return;
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imagepath, key, "imagePath"))
            {
                imageComp.GetComponent<Graphic>().color = new Color(1, 1, 1, 1);
                GameCommon.LoadImage(imageComp, imagepath, ImageSizeType.NativeSize);
                imageComp.gameObject.SetActive(true);
                rewardPicGO.SetActive(false);
            }
            else
            {
                // An empty path means no local picture is known and goes straight to the web
                // fallback below.
                string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId.ToString());
                if (path != "")
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(
                    path, typeof(Sprite),
                    (UnityEngine.Object imgSp) =>
                    {
                        // The load finishes later. Unity's overloaded null check skips the update
                        // if the frame object was destroyed in the meantime.
                        if (rewardGO != null)
                        {
                            if (imgSp != null)
                            {
                                imageComp.sprite = imgSp as Sprite;
                                imageComp.gameObject.SetActive(true);
                                rewardPicGO.SetActive(false);
                            }
                            else
                            {
                                Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId.ToString() + ", path=" + path);
                                rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                                // The web fallback prefers pic_yuan and uses pic only when
                                // pic_yuan is null or empty.
                                rewardPicGO.GetComponent<URLRawImage>().ImgUrl = string.IsNullOrEmpty(rewardData.pic_yuan) ? rewardData.pic : rewardData.pic_yuan;
                                rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                                imageComp.gameObject.SetActive(false);
                                rewardPicGO.SetActive(true);
                            }
                        }
                    }
                    , true);
                }
                else
                {
                    Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId.ToString() + ", path=" + path);
                    rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                    rewardPicGO.GetComponent<URLRawImage>().ImgUrl = string.IsNullOrEmpty(rewardData.pic_yuan) ? rewardData.pic : rewardData.pic_yuan;
                    rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                    imageComp.gameObject.SetActive(false);
                    rewardPicGO.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Sets up the pendant overlay on guajianImg. A null argument clears its effect and makes
        /// it transparent. Otherwise the overlay gets an override-sorting Canvas at the parent
        /// order plus 4, then uses a config prefab effect, a config image or the web pic, checked
        /// in that order.
        /// </summary>
        protected void SetGuajian(avatarFrameinfo woreItemData)
        {
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(guajianImg.transform);
                guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                return;
            }
            Transform guajianTran = guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(guajianTran);
            var sortLayer = gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>().sortingOrder;
            Canvas effectCanvas = GameObjectEx.TryAddComponent<Canvas>(guajianTran.gameObject);
            GameObjectEx.SetActiveEx(guajianTran.gameObject, true);
            effectCanvas.pixelPerfect = false;
            effectCanvas.overrideSorting = true;
            effectCanvas.sortingOrder = sortLayer + 4;
            var key = $"item:{woreItemData?.kindId}";
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string prefabpath, key, "prefabPath"))
            {
                // The transparent graphic leaves only the effect visible. The effect itself
                // receives the parent sorting order, not the +4 set on this Canvas.
                guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortLayer, guajianTran, Convert.ToInt32(woreItemData.kindId), prefabpath);
                return;
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imagepath, key, "imagePath"))
            {
                GameCommon.LoadRawImage(guajianImg.GetComponent<RawImage>(), imagepath, ImageSizeType.NativeSize);
                return;
            }

            // Neither config key was found, so woreItemData.pic is loaded as a URL image.
            guajianImg.gameObject.SetActive(true);
            guajianImg.ImgUrl = woreItemData.pic;
            guajianImg.imgSizeType = ImageSizeType.NativeSize;
        }
    }
}
