/*
 * Drives one player's head panel at a game table. The panel shows seat identity, title, chip
 * count, avatar, head frame, pendant, chat bubble, honor crown and the designation entrance
 * animation. Each instance listens on the shared EventCenter for chat, landlord-tag and share-tip
 * broadcasts, and reacts only when the payload matches its own seat or user id. Callers must give
 * the head its seat first, through SetPlayerDataInfo, SetMySeatInfo or SetPlayerNormalInfo,
 * because the decoration, bubble and gold-fly lookups all turn thisSeatId into a seat position
 * through GDYManager_XL. Clicking the head copies the cached TableSeat into PersonalInfoMgr and
 * opens the player-info window.
 */
using DDZ;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.Table;
using DDZ.UI;
using DDZ.PersonalInfo;
using System.Collections.Generic;

namespace DDZ
{
    public class GDYHeadPlayerInfo_XL : GDYHeadBase_XL
    {
        /// <summary>
        /// Event ids shared with the senders through EventCenter; register and unregister must use
        /// the same id and handler pair.
        /// </summary>
        private const int PlayerChatEventId = 3090;
        private const int DiZhuTagStateEventId = 3091;
        private const int ShareTableTipEventId = 3093;

        /// <summary>
        /// Seat id used to filter broadcasts and to find this seat's position for decorations;
        /// several methods assign it, and the latest assignment wins.
        /// </summary>
        private int thisSeatId;
        private int thisUserId;
        /// <summary>
        /// Seat data from the last SetPlayerNormalInfo; it stays null for a head filled only
        /// through UpdateMyPlayer, and clicks on that head then do nothing.
        /// </summary>
        private TableSeat thisSeatInfo;
        /// <summary>
        /// Other players' heads are drawn at 80 percent; the local player's head is drawn at full
        /// size.
        /// </summary>
        private Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);

        private float showDesignationTime = 0;
        private Sequence seq;
        private bool isSelfShowDesiAni;

        #region Unity生命周期
        /// <summary>
        /// Listeners are added in Awake and removed in OnDestroy, so a destroyed head no longer
        /// receives broadcasts.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Init();
            OnAddListener();
        }

        void OnDestroy()
        {
            OnRemoveListener();
        }

        private void Init()
        {
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc);
            this.Reset();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(PlayerChatEventId, PlayerChat_Handler);
            EventCenter.Instance.Register(DiZhuTagStateEventId, ChangeDiZhuTagState);
            EventCenter.Instance.Register(ShareTableTipEventId, ShareTableTip_Handler);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(PlayerChatEventId, PlayerChat_Handler);
            EventCenter.Instance.Unregister(DiZhuTagStateEventId, ChangeDiZhuTagState);
            EventCenter.Instance.Unregister(ShareTableTipEventId, ShareTableTip_Handler);
        }
        #endregion

        #region PlayerChat/PlayEmoji
        /// <summary>
        /// When run as a coroutine, the emoji is deferred by one frame.
        /// </summary>
        public IEnumerator PlayEmoji(string name)
        {
            yield return null;
            emojiCom.PlayEmoji(name);
        }

        private void PlayerChat_Handler(object data)
        {
            PlayChatData _data1 = (PlayChatData)data;
            // Every head receives each chat broadcast; only the head whose seat matches shows the
            // bubble and plays the voice.
            if (_data1.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(_data1);

                string msg = null;
                // The speaker's gender comes from whichever relative position (self, left, right,
                // opposite) this seat holds; if none matches, msg stays null and only the bubble
                // is shown.
                if (thisSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                {
                    msg = TableVoiceHelper.Chat(MonoSingleton<GDYManager_XL>.Instance.myGender, _data1);
                }
                else if (thisSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                {
                    msg = TableVoiceHelper.Chat(MonoSingleton<GDYManager_XL>.Instance.leftGender, _data1);
                }
                else if (thisSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                {
                    msg = TableVoiceHelper.Chat(MonoSingleton<GDYManager_XL>.Instance.rightGender, _data1);
                }
                else if (thisSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                {
                    msg = TableVoiceHelper.Chat(MonoSingleton<GDYManager_XL>.Instance.oppositeGender, _data1);
                }

                if (msg != null)
                {
                    chatCom.PlayChatVoice(msg);
                }
            }
        }
        #endregion

        #region 好友桌分享

        void ShareTableTip_Handler(int type)
        {
            if (this.shareTableCom != null)
            {
                // Type 0 shows the share tip on the head of the user who shared the table; type 1
                // shows the thank-you tip on the head of the user who tried the background; any
                // other value does nothing.
                if (type == 0)
                {//自己分享
                    if (this.thisUserId == MonoSingleton<TableManager>.Instance.tableShareWndResult.fromUserId)
                    {
                        this.shareTableCom.ShowTipCom();
                    }
                }
                else if (type == 1)//请玩家使用背景时提示
                {
                    if (this.thisUserId == MonoSingleton<TableManager>.Instance.useOtherShareBgResult.tryUserId)
                    {
                        this.shareTableCom.ShowThankTip();
                    }
                }
            }
        }
        #endregion

        public void SetPlayerDataInfo(int userId,int seatId) {
            thisSeatId = seatId;
            thisUserId = userId;
        }

        public void SetPlayerNormalInfo(TableSeat seat, Transform parent, Vector3 pos, bool isSelf = false)
        {
            // The seat is cached before Reset so later clicks and gold updates refer to it; the
            // honor crown is hidden until the logic below decides to show it.
            thisSeatInfo = seat;
            Reset();
            ClearHonorDesignation();
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {//断线重连情况
                // On reconnect, the designation entrance animation is switched off in the manager,
                // so the animation block below is skipped while that flag stays false.
                MonoSingleton<GDYManager_XL>.Instance.canShowDesignationAni = false;
            }

            if (isSelf)
            {
                _normalInfo.localScale = Vector3.one;
                _userAvatarInfo.localScale = Vector3.one;
            }
            else
            {
                _normalInfo.localScale = otherHeadScale;
                _userAvatarInfo.localScale = otherHeadScale;
            }

            var mySeat = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId];
            var leftSeat = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId];
            var oppSeat = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId];
            var rightSeat = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId];

            // The entrance animation runs only when all four seats hold a user (uid above zero), a
            // parent is given, and the manager still allows it.
            if (mySeat.uid > 0 && leftSeat.uid > 0 && oppSeat.uid > 0 && rightSeat.uid > 0 && parent != null && MonoSingleton<GDYManager_XL>.Instance.canShowDesignationAni)
            {
                Vector3 targetVec3 = pos;
                Vector3 bgVec3 = pos;

                // 过渡动画起始位置
                if (seat == mySeat)
                {
                    // Own seat: the start point is mirrored across half the parent's x and raised
                    // by 300. With parent x 400 and pos (0, -100, 0), the animation starts at
                    // (-200, 200, 0).
                    float x = parent.localPosition.x / 2f;
                    targetVec3 = new Vector3(-x, pos.y + 300, pos.z);
                }
                else if (seat == rightSeat)
                {
                    // Right and opposite seats start 200 to the left and 41 lower, while the
                    // background is only lowered. For example, pos (500, 100, 0) gives target
                    // (300, 59, 0) and background (500, 59, 0).
                    targetVec3 = pos + new Vector3(-200, -41, 0);
                    bgVec3 = pos + new Vector3(0, -41, 0);
                }
                else if (seat == oppSeat)
                {
                    targetVec3 = pos + new Vector3(-200, -41, 0);
                    bgVec3 = pos + new Vector3(0, -41, 0);
                }
                else if (seat == leftSeat)
                {
                    // The left seat mirrors this, starting 200 to the right.
                    targetVec3 = pos + new Vector3(200, -41, 0);
                    bgVec3 = pos + new Vector3(0, -41, 0);
                }
                //1. 主播榜荣誉称号动画
                bool isPokerUnionAnchor = HallInfo.Instance.isPokerUnionAnchor;
                bool canApply = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
                int honorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(seat.uid);
                // The honor animation takes priority over the ordinary designation; its completion
                // callback reveals the honor crown, which SetHonorImg keeps hidden outside
                // reconnects.
                if (isPokerUnionAnchor && canApply && honorType != 0)
                {
                    MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni_Honor(parent, targetVec3, bgVec3, seat.user_info, _userAvatarInfo, honorType, () =>
                   {
                       GameObjectEx.SetActiveEx(_honorImg.gameObject, true);
                   });
                }
                else
                {
                    if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        // The ordinary designation animates only outside reconnects, and only when
                        // the user has a designation with a picture.
                        if (seat.user_info.designation != null && seat.user_info.designation.pic != null)
                        {
                            MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, targetVec3, bgVec3, seat.user_info, _userAvatarInfo);
                        }
                    }
                }
            }


            // The viewing user is the local user, or the replayed user during replay. That user's
            // title is drawn at full scale and other titles at 0.8, and the same comparison
            // becomes the isSelf flag for SetPlayerGold.
            int uid = UserData.Instance.userId;
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                uid = MonoSingleton<ReplayManager>.Instance.replayUserId;
            }
            UpdateTitle(seat.titleGrade, seat.uid == uid ? 1.0f : 0.8f, seat.name);
            SetPlayerGold(seat.buyinChip, seat.uid == uid);
            UpdateUserAvatar(seat.purl, seat.headKindId);

            // Only the left, right and opposite seats set thisSeatId and the gold-fly anchor here;
            // for the own seat, thisSeatId keeps whatever an earlier call set, and SetMySeatInfo
            // handles its anchor.
            if (seat == MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId])
            {
                this.thisSeatId = MonoSingleton<GDYManager_XL>.Instance.leftSeatId;
                SetGlodFlyTrans();
            }

            else if (seat == MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId])
            {
                this.thisSeatId = MonoSingleton<GDYManager_XL>.Instance.rightSeatId;
                SetGlodFlyTrans();
            }

            else if (seat == MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId])
            {
                this.thisSeatId = MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId;
                SetGlodFlyTrans();
            }

            // The decoration lookups read thisSeatId, so they must come after the seat branch
            // above.
            var woreHeadFrame = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<GDYManager_XL>.Instance.SeatIdToIntSeatPosition(this.thisSeatId), DecorationType.HeadFrame);
            DecorationRewardData rData = new DecorationRewardData();
            // When no head frame is worn, the frame loader is not called at all.
            if (woreHeadFrame != null)
            {
                rData.kindId = woreHeadFrame.kindId.ToString();
                rData.picUrl = woreHeadFrame.webPic;
                rData.pic_dynamic_v2 = woreHeadFrame.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(rData);
            }

            SetDecoration_Bubble();
            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<GDYManager_XL>.Instance.SeatIdToIntSeatPosition(this.thisSeatId), DecorationType.Pendant));
            this.SetHonorImg(seat.uid);
        }


        public void SetGuajian(WoreItemData woreItemData)
        {
            // No pendant: any effect under the pendant image is dropped and the image is made
            // fully transparent instead of being deactivated.
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
                return;
            }
            Transform parentTran = _guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(parentTran);
            // The pendant gets its own Canvas with overridden sorting, four orders above the
            // enclosing UICanvasLayer canvas, so it renders above that canvas's content.
            int parentSortOrder = base.gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder; //传入父节点sortingId

            var childCanvas = parentTran.gameObject.TryAddComponent<Canvas>();//挂载道具控制layer用canvans
            parentTran.gameObject.SetActiveEx(true);
            childCanvas.pixelPerfect = false;
            childCanvas.overrideSorting = true;
            childCanvas.sortingOrder = parentSortOrder + 4;

            //子装饰prefab路径
            string path = string.Format("item:{0}", woreItemData?.kindId);
            string specPath;
            // Config lookup order: an item prefab path plays an effect and makes the image
            // transparent; otherwise an image path loads at native size; otherwise the item's web
            // picture is used.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out specPath, path, "prefabPath"))
            {
                _guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(parentSortOrder, parentTran, Convert.ToInt32(woreItemData.kindId), specPath,false);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imgPath, path, "imagePath"))
            {
                GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), imgPath, ImageSizeType.NativeSize);
            }
            else
            {
                _guajianImg.gameObject.SetActive(true);
                _guajianImg.ImgUrl = woreItemData.webPic;
                _guajianImg.imgSizeType = ImageSizeType.NativeSize;
            }
        }

        /// <summary>
        /// 设置所有者皇冠框（主播版）
        /// </summary>
        public void SetHonorImg(int userId)
        {
            bool isPokerUnionAnchor = HallInfo.Instance.isPokerUnionAnchor;
            bool canApply = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
            int honorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(userId);
            // Crown sprite: the Juji_Mangzhu type gets its own image, and every other nonzero
            // honor type gets the other image.
            if (isPokerUnionAnchor && canApply && honorType != 0)
            {
                string prefabPath = honorType == (int)HonorType.Juji_Mangzhu ? "UI/Atlas/villageOfAnchor/villageHonor/honor_juji.png" : "UI/Atlas/villageOfAnchor/villageHonor/honor_cishan.png";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabPath, typeof(Sprite),
                  (UnityEngine.Object imgSp) => {
                      Sprite _imgSp = imgSp as Sprite;
                      if (_imgSp != null)
                      {
                          _honorImg.sprite = _imgSp;
                      }
                  },true,false);
            }
            
            // The crown is activated here only during a reconnect; on a fresh join it stays hidden
            // until the honor animation's callback in SetPlayerNormalInfo shows it.
            GameObjectEx.SetActiveEx(_honorImg.gameObject, MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && isPokerUnionAnchor && canApply && honorType != 0);
        }

        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            UpdateMyPlayer();
        }

        /// <summary>
        /// Fills the local player's head from UserData instead of a TableSeat, so thisSeatInfo is
        /// untouched. The title index is the stored title number plus one, and chips are wallet
        /// plus table chips, so 1000 and 200 show 1200.
        /// </summary>
        public void UpdateMyPlayer()
        {
            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;

            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1.0f, UserData.Instance.userName);
            SetPlayerGold(UserData.Instance.chip + UserData.Instance.tableChip, true);
            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);
            //设置自己装饰
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out DecorationRewardData rData);
            LoadItemPicFromLocalOrWebForLobby(rData);
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
            this.SetHonorImg(UserData.Instance.userId);
        }

        public void UpdateMyPlayerDecoratin()
        {
            // In replay the head shows the replayed player, so the local user's decorations are
            // not applied.
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return;
            }
            //设置自己装饰
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out DecorationRewardData rData);
            LoadItemPicFromLocalOrWebForLobby(rData);

            // thisSeatId is set to the own seat before the bubble call, because that call reads
            // it.
            this.thisSeatId = MonoSingleton<GDYManager_XL>.Instance.mySeatId;
            this.SetDecoration_Bubble();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            UpdateTitle(title, 1.0f, userName);
        }

        public void SetMySeatInfo()
        {
            thisSeatId = MonoSingleton<GDYManager_XL>.Instance.mySeatId;
            SetGlodFlyTrans();
            SetDecoration_Bubble();
        }

        public void PlayerHeadFunc(Button btn)
        {
            // Heads without seat data ignore clicks.
            if (thisSeatInfo == null)
            {
                return;
            }

            //个人信息
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
            MonoSingleton<GDYManager_XL>.Instance.showSeatInfo = thisSeatInfo;
            var userInfo = new UserProfileUserInfo();
            userInfo.user_info = MonoSingleton<GDYManager_XL>.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = userInfo;

            //个人战绩
            var gloryInfo = new UserProfileGloryInfo();
            gloryInfo.glory_info = MonoSingleton<GDYManager_XL>.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = gloryInfo;

            //个人装饰
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<GDYManager_XL>.Instance.SeatIdToIntSeatPosition(this.thisSeatId);
            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<GDYManager_XL>.Instance.showSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);

            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }

        public void JudgeJiabeiFunc(int multi)
        {
            // Multiplier 2 shows the jiabei mark and 4 shows the super mark; any other value hides
            // both.
            switch (multi)
            {
                case 2:
                    UnityExtension.SetTransActive(_jiabei, true);
                    UnityExtension.SetTransActive(_superJiabei, false);
                    break;
                case 4:
                    UnityExtension.SetTransActive(_jiabei, false);
                    UnityExtension.SetTransActive(_superJiabei, true);
                    break;
                default:
                    UnityExtension.SetTransActive(_jiabei, false);
                    UnityExtension.SetTransActive(_superJiabei, false);
                    break;
            }
        }

        /// <summary>
        /// 玩家买入重置筹码
        /// </summary>
        /// <param name="tcoin"></param>
        /// <param name="isSelf"></param>
        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            SetPlayerGold(tcoin, isSelf);
        }

        public void SetPlayerGold(long tcoin, bool isSelf = false)
        {
            // The cached seat's buyinChip is kept in step with the displayed amount.
            if (this.thisSeatInfo != null)
            {
                thisSeatInfo.buyinChip = tcoin;
            }
            UpdatePlayerNormalGold(tcoin, isSelf);
        }

        /// <summary>
        /// Same as SetPlayerGold, but run one frame later.
        /// </summary>
        public IEnumerator ResetPlayerTCoinCoroutine(long tcoin, bool isSelf = false)
        {
            yield return null;
            SetPlayerGold(tcoin, isSelf);
        }

        protected void SetDecoration_Bubble()
        {
            chatCom.SetDecorationInTable_Bubble(MonoSingleton<GDYManager_XL>.Instance.SeatIdToIntSeatPosition(this.thisSeatId));
        }

        private void SetGlodFlyTrans()
        {
            // The same transform serves as both the start and the destination of gold-fly effects
            // for this seat position.
            int intSeatPosition = MonoSingleton<GDYManager_XL>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            GDYTableFxCtrl_XL.Instance.SetDicFlyParent(intSeatPosition, _goldFlyFxParent);
            GDYTableFxCtrl_XL.Instance.SetDicFlyDest(intSeatPosition, _goldFlyFxParent);
        }

        private void ChangeDiZhuTagState(int seatId)
        {
            // Each head receives the broadcast; the matching seat shows the landlord tag and every
            // other head hides it, so one event moves the tag.
            if (thisSeatId != seatId)
            {
                ShowDiZhuTag(false, 0);
            }
            else
            {
                ShowDiZhuTag(true, 0);
            }
        }



        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }

        public void ClearHonorDesignation()
        {
            GameObjectEx.SetActiveEx(_honorImg.gameObject, false);
        }
    }
}
