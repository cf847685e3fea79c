/*
 * Shows the popup for a pending table-dissolve vote: it draws each seated player's avatar, worn
 * head frame and vote icon, names the player who asked, and counts down to an automatic close.
 * initView caches the UI nodes, fills the three slots from the first dissolve result, then starts
 * the CountDown coroutine, which needs totalTime set by showUsersInfo first. While the view is
 * enabled, the DISSOLVE_UESR_STATE event drives UpdateUserState, which redraws the icons from the
 * answer result and closes the popup once no seat is still waiting. Slot 0 is the local seat, slot
 * 1 the right seat and slot 2 the left seat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DG.Tweening;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDissolveSendView : UIBaseView
    {
        private const string txt_username_path = "ContentRoot/Top/txt_username";
        private const string txt_tip_path = "ContentRoot/Top/txt_tip";

        private const string userinfo0_path = "ContentRoot/user/userinfo0";
        private const string userinfo1_path = "ContentRoot/user/userinfo1";
        private const string userinfo2_path = "ContentRoot/user/userinfo2";

        private const string Btn_x_path = "ContentRoot/buttons/btn_x";

        private Text txt_username;
        private Text txt_tip;

        private Transform userinfo0;
        private Transform userinfo1;
        private Transform userinfo2;
        /// <summary>
        /// Seconds left before the popup closes itself; set by showUsersInfo and decremented once
        /// per step by CountDown.
        /// </summary>
        private int totalTime;
        /// <summary>
        /// Vote-icon containers indexed by slot (0 local seat, 1 right seat, 2 left seat);
        /// userState looks them up by this index, so the add order in initView matters.
        /// </summary>
        private List<Transform> userstateList = new List<Transform>();

        public override void initView()
        {
            base.initView();
            txt_username = transform.Find(txt_username_path).GetComponent<Text>();
            txt_tip = transform.Find(txt_tip_path).GetComponent<Text>();
            userinfo0 = transform.Find(userinfo0_path);
            userinfo1 = transform.Find(userinfo1_path);
            userinfo2 = transform.Find(userinfo2_path);
            // Cleared before adding so that a repeated initView keeps exactly three entries in
            // slot order.
            userstateList.Clear();
            userstateList.Add(userinfo0.Find("state"));
            userstateList.Add(userinfo1.Find("state"));
            userstateList.Add(userinfo2.Find("state"));
            // showUsersInfo must run before the coroutine starts, because CountDown reads
            // totalTime and only showUsersInfo sets it.
            showUsersInfo();
            StartCoroutine(CountDown());
        }

        #region Private

        /// <summary>
        /// Registering on enable and unregistering on disable keeps UpdateUserState from running
        /// while the view is inactive and keeps the handler from being added twice.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEvent();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
        }

        private void RegisterEvent()
        {
            EventCenter.Instance.Register((uint)LobbyConst.EventKey.DISSOLVE_UESR_STATE, UpdateUserState);
        }

        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister((uint)LobbyConst.EventKey.DISSOLVE_UESR_STATE, UpdateUserState);
        }

        private void showUsersInfo()
        {
            // Cleared first so the name stays empty if no seat matches the requesting seat id
            // below.
            txt_username.text = null;
            // One less than the server's time, e.g. optime 30 gives totalTime 29, which the tip
            // shows at once.
            totalTime = Singleton<FriendTableManager>.Instance.ftReqDisbindResult.optime - 1;
            txt_tip.text = string.Format("超过{0}秒未处理，默认同意", totalTime);
            // Seats with no worn head frame (decItem null) still have their avatar and vote state
            // drawn; only the frame is not loaded.
            foreach (var item in MonoSingleton<FriendJingdianManager>.Instance.tableseatDict)
            {
                // Looks up the head frame worn at this seat, after turning the seat id into the
                // int position the decoration manager takes.
                var decItem =
                    Singleton<DecorationMgr>.Instance.GetWoreItemData(
                        MonoSingleton<FriendJingdianManager>.Instance.SeatIdToIntSeatPosition(item.Key),
                        DecorationType.HeadFrame);
                var rewardData = new DecorationRewardData();
                if (decItem != null)
                {
                    rewardData.kindId = decItem.kindId.ToString();
                    rewardData.picUrl = decItem.webPic;
                    rewardData.pic_dynamic_v2 = decItem.pic_dynamic_v2;
                }
                    if (item.Key == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
                    {
                        showinfo(userinfo0, item.Value);
                        if (decItem != null) LoadItemPicFromLocalOrWebForLobby(userinfo0, rewardData);
                        // Seat ids start at 1 while disbinds starts at 0, so seat 2 reads
                        // disbinds[1].
                        userState(0, Singleton<FriendTableManager>.Instance.ftReqDisbindResult.disbinds[item.Key - 1]);
                    }
                    else if (item.Key == MonoSingleton<FriendJingdianManager>.Instance.rightSeatId)
                    {
                        showinfo(userinfo1, item.Value);
                        if (decItem != null) LoadItemPicFromLocalOrWebForLobby(userinfo1, rewardData);
                        userState(1, Singleton<FriendTableManager>.Instance.ftReqDisbindResult.disbinds[item.Key - 1]);
                    }
                    else if (item.Key == MonoSingleton<FriendJingdianManager>.Instance.leftSeatId)
                    {
                        showinfo(userinfo2, item.Value);
                        if (decItem != null) LoadItemPicFromLocalOrWebForLobby(userinfo2, rewardData);
                        userState(2, Singleton<FriendTableManager>.Instance.ftReqDisbindResult.disbinds[item.Key - 1]);
                    }

                    // Checked apart from the slot chosen above: whichever seat sent the dissolve
                    // request has its name, cut to 10 by LongNameToShort, shown at the top.
                    if (item.Key == Singleton<FriendTableManager>.Instance.ftReqDisbindResult.seatId)
                    {
                        txt_username.text = GameCommon.LongNameToShort(item.Value.name, 10);
                    }
            }
        }

        private void showinfo(Transform parent, TableSeat value)
        {
            // Sets the avatar URL on the URLRawImage next to the RawImage and sizes it with
            // NativeSizeScale.
            var headimgRawImage = parent.Find("userAvatar/maskBg/img_userAvatar").GetComponent<RawImage>();
            headimgRawImage.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale; ;
            headimgRawImage.GetComponent<URLRawImage>().ImgUrl = value.purl;
        }

        /// <summary>
        /// Picks how to draw a head frame, in this order: an animated effect when the item config
        /// row "item:&lt;kindId&gt;" has a prefabPath, a static image when it has an imagePath, a
        /// locally stored sprite, and finally the web picture URL. Of the two frame children,
        /// local_reward_pic and pic, each branch leaves one active and hides the other.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForLobby(Transform parent, DecorationRewardData rewardData)
        {
            var rewardPicGO = parent.Find("userAvatar/reward_kuang/pic").gameObject;
            var rewardImagePicGo = parent.Find("userAvatar/reward_kuang/local_reward_pic").gameObject;
            var realimg = rewardImagePicGo.transform;
            // Any effect left on this node by an earlier call is removed first so effects do not
            // pile up.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(realimg);
            var line = "item:" + rewardData.kindId;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var pfPath,
                line, "prefabPath"))
            {
                rewardImagePicGo.gameObject.SetActiveEx(true);
                rewardPicGO.gameObject.SetActiveEx(false);
                // The image is made fully transparent so only the effect over it is seen; the
                // effect gets the sorting order of the Canvas on the enclosing UICanvasLayer so it
                // renders at that layer's order.
                rewardImagePicGo.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                int sortingOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortingOrder, realimg,
                    Convert.ToInt32(rewardData.kindId),
                    pfPath);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var path,
                         line, "imagePath"))
            {
                GameCommon.LoadImage(rewardImagePicGo.GetComponent<Image>(), path);
                rewardImagePicGo.SetActive(true);
                rewardPicGO.SetActive(false);
            }
            else
            {
                var localPicPath =
                    MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1L);
                if (localPicPath != "")
                {
                    // The sprite loads asynchronously, so the callback runs later and first
                    // checks, using Unity's destroyed-object comparison, that the image object
                    // still exists.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(localPicPath, typeof(Sprite), imgSp =>
                    {
                        if (rewardImagePicGo != null)
                        {
                            if (imgSp != null)
                            {
                                rewardImagePicGo.GetComponent<Image>().sprite = (Sprite)imgSp;
                                rewardImagePicGo.SetActive(true);
                                rewardPicGO.SetActive(false);
                                return;
                            }

                            // When no sprite comes back, it falls back to the web picture in the
                            // same way as the branch that has no local path.
                            Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" +
                                             localPicPath);
                            rewardImagePicGo.SetActive(false);
                            rewardPicGO.SetActive(true);
                            rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                            rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                            rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                        }
                    }, true, false);
                }
                else
                {
                    Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" +
                                     localPicPath);
                    rewardImagePicGo.SetActive(false);
                    rewardPicGO.SetActive(true);
                    rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                    rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                    rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                }
            }
        }

        /// <summary>
        /// Shows one of the agree, wait and refuse icons for the slot: n 0 shows refuse, 1 shows
        /// agree, -1 shows wait. Any other value leaves the icons as they were.
        /// </summary>
        private void userState(int index, int n)
        {
            var agree = userstateList[index].Find("agree").gameObject;
            var wait = userstateList[index].Find("wait").gameObject;
            var refuse = userstateList[index].Find("refuse").gameObject;
            if (n == 0)
            {
                agree.SetActive(false);
                wait.SetActive(false);
                refuse.SetActive(true);
            }
            else if (n == 1)
            {
                agree.SetActive(true);
                wait.SetActive(false);
                refuse.SetActive(false);
            }
            else if (n == -1)
            {
                agree.SetActive(false);
                wait.SetActive(true);
                refuse.SetActive(false);
            }
        }

        /// <summary>
        /// Redraws the vote icons from ftReqDisbindAnswerResult, the latest answers, rather than
        /// the first request result that showUsersInfo uses.
        /// </summary>
        private void UpdateUserState()
        {
            int i = 0;
            foreach (var item in MonoSingleton<FriendJingdianManager>.Instance.tableseatDict)
            {
                if (item.Key == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
                {
                    userState(0, Singleton<FriendTableManager>.Instance.ftReqDisbindAnswerResult.disbinds[item.Key - 1]);
                }
                else if (item.Key == MonoSingleton<FriendJingdianManager>.Instance.rightSeatId)
                {
                    userState(1, Singleton<FriendTableManager>.Instance.ftReqDisbindAnswerResult.disbinds[item.Key - 1]);
                }
                else if (item.Key == MonoSingleton<FriendJingdianManager>.Instance.leftSeatId)
                {
                    userState(2, Singleton<FriendTableManager>.Instance.ftReqDisbindAnswerResult.disbinds[item.Key - 1]);
                }

                // Seats still waiting (-1) are counted. The popup closes once no seat is waiting;
                // otherwise it stays open.
                if (Singleton<FriendTableManager>.Instance.ftReqDisbindAnswerResult.disbinds[item.Key - 1] == -1) i++;
            }

            // For example, disbinds {1, -1, 0} leaves i at 1 and the popup open; once it becomes
            // {1, 1, 0}, i is 0 and the window closes.
            if (i == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDissolveSendView>();
            }
        }

        /// <summary>
        /// Counts down one step per second: the value is decremented before it is shown, and any
        /// value at or below zero is shown as 0. With optime 3, totalTime starts at 2, the steps
        /// show 1, 0 and 0 (from -1), each followed by a one-second wait, so the loop ends after
        /// about 3 seconds.
        /// </summary>
        IEnumerator CountDown()
        {
            while (totalTime >= 0)
            {
                totalTime--;
                txt_tip.text = string.Format("超过{0}秒未处理，默认同意", totalTime);
                if (totalTime <= 0)
                {
                    txt_tip.text = string.Format("超过0秒未处理，默认同意");
                }

                yield return new WaitForSeconds(1f);
            }

            // Closes only if the window manager still reports this window as active.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDissolveSendView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDissolveSendView>();
            }
        }

        #endregion
    }
}
