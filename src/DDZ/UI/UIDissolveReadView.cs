/*
 * Shows the vote on disbanding a friend room. Each of up to three seats gets an avatar, a worn
 * head frame and a wait, agree or refuse mark, and the player answers with one of two buttons.
 * initView draws the seats from FriendTableManager.ftReqDisbindResult, starts a countdown and
 * wires the buttons. While the view is enabled, the DisbandedByFriend event redraws the marks from
 * ftReqDisbindAnswerResult. The window closes once no seat is still waiting or when the countdown
 * runs out. Slot 0 is the player's own seat, 1 the right seat and 2 the left seat, both for the
 * userinfo transforms and for userstateList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace DDZ.UI
{
    public class UIDissolveReadView : UIBaseView
    {
        #region common_property

        private const string txt_username_path = "ContentRoot/Top/txt_username";
        private const string txt_tip_path = "ContentRoot/Top/txt_tip";
        private const string userinfo0_path = "ContentRoot/user/userinfo0";
        private const string userinfo1_path = "ContentRoot/user/userinfo1";
        private const string userinfo2_path = "ContentRoot/user/userinfo2";
        private const string Btn_x_path = "ContentRoot/buttons/btn_x";
        private const string Btn_refuse_path = "ContentRoot/buttons/btn_refuse";
        private const string Btn_agree_path = "ContentRoot/buttons/btn_agree";

        private Text txt_username;
        private Text txt_tip;
        private Transform userinfo0;
        private Transform userinfo1;
        private Transform userinfo2;
        private Button btn_refuse;
        private Button btn_agree;
        /// <summary>
        /// Seconds left on the countdown. It starts at optime minus one, and CountDown decrements
        /// it.
        /// </summary>
        private int totalTime;
        private int stringlengh;

        #endregion


        /// <summary>
        /// Holds each seat's state node in slot order 0, 1, 2 so userState can reach a seat by
        /// index.
        /// </summary>
        List<Transform> userstateList = new List<Transform>();


        public override void initView()
        {
            base.initView();            
            txt_username = transform.Find(txt_username_path).GetComponent<Text>();
            txt_tip = transform.Find(txt_tip_path).GetComponent<Text>();
            userinfo0 = transform.Find(userinfo0_path);
            userinfo1 = transform.Find(userinfo1_path);
            userinfo2 = transform.Find(userinfo2_path);
            btn_refuse = transform.Find(Btn_refuse_path).GetComponent<Button>();
            btn_agree = transform.Find(Btn_agree_path).GetComponent<Button>();
            // Cleared before filling so a repeated initView still leaves exactly three entries.
            userstateList.Clear();
            userstateList.Add(userinfo0.Find("state"));
            userstateList.Add(userinfo1.Find("state"));
            userstateList.Add(userinfo2.Find("state"));

            showUsersInfo();
            // CountDown must start after showUsersInfo because it reads the totalTime that call
            // sets.
            StartCoroutine(CountDown());
            BtnClick();
        }        

        protected override void OnEnable()
        {
            base.OnEnable();
            // The answer listener exists only while the view is enabled and is removed in
            // OnDisable, so a disabled view is not redrawn.
            RegisterEvent();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
        }
        private void RegisterEvent()
        {
            EventCenter.Instance.Register(EventName.DisbandedByFriend, UpdateUserState);
        }
        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(EventName.DisbandedByFriend, UpdateUserState);
        }

        /// <summary>
        /// Both handlers call SendMsg_AnswerDisbandFriendRoom with the room, the table and the
        /// player's own seat, passing 0 for refuse and 1 for agree. They then hide both buttons, so
        /// the player answers once per showing. RemoveAllListeners comes first so that repeated
        /// calls do not stack handlers.
        /// </summary>
        private void BtnClick()
        {
            btn_refuse.onClick.RemoveAllListeners();
            btn_refuse.onClick.AddListener(delegate
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                Singleton<FriendTableManager>.Instance.SendMsg_AnswerDisbandFriendRoom(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.roomId,
                                                                                       MonoSingleton<FriendJingdianManager>.Instance.tableInfo.tableId,
                                                                                       MonoSingleton<FriendJingdianManager>.Instance.mySeatId, 0);
                btn_refuse.gameObject.SetActive(false);
                btn_agree.gameObject.SetActive(false);
            });
            btn_agree.onClick.RemoveAllListeners();
            btn_agree.onClick.AddListener(delegate
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                Singleton<FriendTableManager>.Instance.SendMsg_AnswerDisbandFriendRoom(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.roomId,
                                                                                       MonoSingleton<FriendJingdianManager>.Instance.tableInfo.tableId,
                                                                                       MonoSingleton<FriendJingdianManager>.Instance.mySeatId, 1);
                btn_refuse.gameObject.SetActive(false);
                btn_agree.gameObject.SetActive(false);
            });
        }


        private void showUsersInfo()
        {
            // Cleared first; it stays empty unless some seat matches the requester's seatId.
            txt_username.text = null;
            // For an optime of 30, totalTime becomes 29, and that is the first number the tip
            // shows.
            totalTime = Singleton<FriendTableManager>.Instance.ftReqDisbindResult.optime - 1;
            // The tip tells the player that not answering within the shown seconds counts as
            // agreeing.
            txt_tip.text = string.Format("超过{0}秒未处理，默认同意", totalTime);
            //遍历三个座位信息
            foreach (var item in MonoSingleton<FriendJingdianManager>.Instance.tableseatDict)
            {
                //获取头像框
                WoreItemData woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<FriendJingdianManager>.Instance.SeatIdToIntSeatPosition(item.Key), DecorationType.HeadFrame);
                DecorationRewardData decoration = new DecorationRewardData();
                // When woreItemData is null, no frame is loaded for that seat; the avatar, vote
                // state and name are still drawn.
                if (woreItemData != null)
                {
                    decoration.kindId = woreItemData.kindId.ToString();
                    decoration.picUrl = woreItemData.webPic;
                    decoration.pic_dynamic_v2 = woreItemData.pic_dynamic_v2;
                }
                {
                    // Seats are matched to fixed slots by id. A seat that is none of mySeatId,
                    // rightSeatId or leftSeatId is not drawn, though it can still name the
                    // requester below.
                    if (item.Key == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
                    {
                        showinfo(userinfo0, item.Value);
                        if (woreItemData != null)
                            LoadItemPicFromLocalOrWebForLobby(userinfo0, decoration);

                        // disbinds is indexed by seat id minus one, so seat ids start at 1: seat 2
                        // reads disbinds[1].
                        userState(0, Singleton<FriendTableManager>.Instance.ftReqDisbindResult.disbinds[item.Key - 1]);
                    }
                    else if (item.Key == MonoSingleton<FriendJingdianManager>.Instance.rightSeatId)
                    {
                        showinfo(userinfo1, item.Value);
                        if (woreItemData != null)
                            LoadItemPicFromLocalOrWebForLobby(userinfo1, decoration);

                        userState(1, Singleton<FriendTableManager>.Instance.ftReqDisbindResult.disbinds[item.Key - 1]);

                    }
                    else if (item.Key == MonoSingleton<FriendJingdianManager>.Instance.leftSeatId)
                    {
                        showinfo(userinfo2, item.Value);
                        if (woreItemData != null)
                            LoadItemPicFromLocalOrWebForLobby(userinfo2, decoration);

                        userState(2, Singleton<FriendTableManager>.Instance.ftReqDisbindResult.disbinds[item.Key - 1]);
                    }

                    // The requester's name goes in the header, shortened with a limit argument of
                    // 10.
                    if (item.Key == Singleton<FriendTableManager>.Instance.ftReqDisbindResult.seatId)
                    {
                        txt_username.text = GameCommon.LongNameToShort(item.Value.name, 10);
                    }
                }
            }
        }

        /// <summary>
        /// Only the avatar is set here. The frame is loaded separately, and only when the seat
        /// wears one.
        /// </summary>
        private void showinfo(Transform parent, DDZ.Table.TableSeat value)
        {            
            RawImage userAvatar = parent.Find("userAvatar/maskBg/img_userAvatar").GetComponent<RawImage>();
            userAvatar.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
            userAvatar.GetComponent<URLRawImage>().ImgUrl = value.purl;            
        }



        /// <summary>
        /// Chooses the seat's frame picture in order: an effect prefab from item config, then a
        /// config image, then a local sprite. It falls back to the web picUrl when the local path
        /// is empty or the sprite fails to load. Both pictures sit under userAvatar/reward_kuang of
        /// the given seat, and each branch sets just one of them active.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForLobby(Transform parent, DecorationRewardData rewardData)
        {
            GameObject rewardPicGO = parent.Find("userAvatar/reward_kuang/pic").gameObject;
            GameObject rewardImagePicGo = parent.Find("userAvatar/reward_kuang/local_reward_pic").gameObject;
            Transform effectShowNode = rewardImagePicGo.transform;

            // Removes any effect an earlier call left on this seat's node.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(effectShowNode);

            string itemId = "item:" + rewardData.kindId;

            string prefabPath;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out prefabPath, new string[] { itemId, "prefabPath" }))
            {
                rewardImagePicGo.SetActiveEx(true);
                rewardPicGO.SetActiveEx(false);
                // Made transparent so only the effect on this node shows.
                rewardImagePicGo.GetComponent<Graphic>().color = new Color(1, 1, 1, 0f);
                // The effect takes the sortingOrder of the Canvas on the nearest parent that holds
                // a UICanvasLayer.
                int sortOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortOrder, effectShowNode, Convert.ToInt32(rewardData.kindId), prefabPath);
            }
            else
            {
                string picPath;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out picPath, new string[] { itemId, "imagePath" }))
                {
                    GameCommon.LoadImage(rewardImagePicGo.GetComponent<Image>(), picPath, ImageSizeType.NativeSize);
                    rewardImagePicGo.SetActive(true);
                    rewardPicGO.SetActive(false);
                }
                else
                {
                    string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1);

                    if (path != "")
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate (UnityEngine.Object imgSp)
                        {
                            // Skips all changes if the seat's picture object was destroyed before
                            // the asynchronous load finished.
                            if (rewardImagePicGo != null)
                            {
                                if (imgSp != null)
                                {
                                    rewardImagePicGo.GetComponent<Image>().sprite = (Sprite)imgSp;
                                    rewardImagePicGo.SetActive(true);
                                    rewardPicGO.SetActive(false);
                                    return;
                                }

                                Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);

                                rewardImagePicGo.SetActive(false);
                                rewardPicGO.SetActive(true);

                                rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                                rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                                rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                            }
                        }, true);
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
        /// <summary>
        /// For n of 1, -1 and 0, shows exactly one of the agree, wait and refuse marks under the
        /// seat's state node. Any other n leaves the marks untouched.
        /// </summary>
        private void userState(int index,int n)
        {            
            GameObject agree = userstateList[index].Find("agree").gameObject;
            GameObject wait = userstateList[index].Find("wait").gameObject;
            GameObject refuse = userstateList[index].Find("refuse").gameObject;

            //-1 未选择 0 拒绝 1 同意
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
        /// Redraws every seat from the latest answer data. It also counts the seats in
        /// tableseatDict still waiting (-1) for an answer.
        /// </summary>
        private void UpdateUserState()
        {
            int waiting = 0;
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
                // Counted for every seat in tableseatDict, including a seat that matched none of
                // the three slots.
                if (Singleton<FriendTableManager>.Instance.ftReqDisbindAnswerResult.disbinds[item.Key - 1] == -1)
                {
                    waiting++;
                }
            }

            // The window closes once every seat has answered.
            if (waiting == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDissolveReadView>();
            }
        }

        /// <summary>
        /// Trace for an optime of 30: totalTime starts at 29, and each pass decrements before
        /// drawing, so the tip shows 28, 27 and so on down to 0. The pass that takes it to -1 still
        /// shows 0 because of the clamp below, and then the loop exits. That makes 30 one-second
        /// waits before the close check.
        /// </summary>
        IEnumerator CountDown()
        {
            while (totalTime >= 0)
            {
                totalTime--;
                txt_tip.text = string.Format("超过{0}秒未处理，默认同意", totalTime);
                if (totalTime <= 0)
                {
                    // Clamps the display so a negative count is never shown.
                    txt_tip.text = string.Format("超过0秒未处理，默认同意");
                }
                yield return new WaitForSeconds(1f);
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDissolveReadView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDissolveReadView>();
            }
        }
    }
}
