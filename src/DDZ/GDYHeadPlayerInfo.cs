/*
 * Drives one player's head widget at a four-seat table. It records which seat and user the widget
 * stands for, then fills in title, chips, avatar, head frame, chat bubble, pendant and honor
 * badge. That data comes either from a TableSeat (SetPlayerNormalInfo) or from the local UserData
 * (UpdateMyPlayer). The three event handlers are registered in Awake and removed in OnDestroy, and
 * each filters by thisSeatId or thisUserId, so every head hears every broadcast but only acts on
 * its own. The decoration, bubble, gold-fly and click paths all map thisSeatId through
 * SeatIdToIntSeatPosition, so the seat id must be assigned before they run.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using DDZ;
using DDZ.Table;
using DDZ.UI;
using DDZ.PersonalInfo;
using QFramework;

namespace DDZ
{
    public class GDYHeadPlayerInfo : GDYHeadBase
    {
        /// <summary>
        /// Seat id this head represents; compared against chat and landlord-tag event payloads and
        /// mapped to a screen position for decorations and gold-fly targets.
        /// </summary>
        private int thisSeatId;
        /// <summary>
        /// User id compared with the share-table results in ShareTableTip_Handler; set only by
        /// SetPlayerDataInfo.
        /// </summary>
        private int thisUserId;
        /// <summary>
        /// Seat passed to the last SetPlayerNormalInfo call; while it is null, clicks are ignored
        /// and SetPlayerGold does not write chips back to a seat.
        /// </summary>
        private TableSeat thisSeatInfo;
        /// <summary>
        /// Scale used for the other players' heads; the local player's head uses Vector3.one.
        /// </summary>
        private Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);

        private float showDesignationTime;

        private Sequence seq;

        private bool isSelfShowDesiAni = false;

        protected override void Awake()
        {
            base.Awake();

            // Init runs before the listeners are registered, so the button is wired and the
            // visuals are reset before any table event can reach this head.
            Init();

            OnAddListener();
        }

        private void OnDestroy()
        {
            // Removes the same three handlers that Awake registered, so broadcasts after
            // destruction no longer call into this destroyed widget.
            OnRemoveListener();
        }

        void Init()
        {
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc, true, true);

            Reset();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(DDZEventCommon.PLAYER_CHAT, PlayerChat_Handler);
            EventCenter.Instance.Register(DDZEventCommon.PLAYER_DI_ZHU_TAG_SHOW, ChangeDiZhuTagState);
            EventCenter.Instance.Register(DDZEventCommon.EVENT_PLAYER_SHARE_TABLE_ALL, ShareTableTip_Handler);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(DDZEventCommon.PLAYER_CHAT, PlayerChat_Handler);
            EventCenter.Instance.Unregister(DDZEventCommon.PLAYER_DI_ZHU_TAG_SHOW, ChangeDiZhuTagState);
            EventCenter.Instance.Unregister(DDZEventCommon.EVENT_PLAYER_SHARE_TABLE_ALL, ShareTableTip_Handler);
        }

        /// <summary>
        /// Waits one frame, then plays the named emoji; being an iterator, its body only runs when
        /// driven by StartCoroutine.
        /// </summary>
        public IEnumerator PlayEmoji(string name)
        {
            yield return null;
            emojiCom.PlayEmoji(name);
        }

        void PlayerChat_Handler(object data)
        {
            // The payload must be a PlayChatData; any other type makes this cast throw.
            PlayChatData chatData = (PlayChatData)data;

            if (chatData.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(chatData);

                // The voice clip is picked with the gender of whichever of the four seat slots
                // matches this head. If no slot matches, or the helper returns null, only the
                // visual chat is shown.
                string s = null;
                if (thisSeatId == MonoSingleton<GDYManager>.Instance.mySeatId)
                {
                    s = TableVoiceHelper.Chat(MonoSingleton<GDYManager>.Instance.myGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
                {
                    s = TableVoiceHelper.Chat(MonoSingleton<GDYManager>.Instance.leftGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
                {
                    s = TableVoiceHelper.Chat(MonoSingleton<GDYManager>.Instance.rightGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                {
                    s = TableVoiceHelper.Chat(MonoSingleton<GDYManager>.Instance.oppositeGender, chatData);
                }

                if (s != null)
                {
                    chatCom.PlayChatVoice(s);
                }
            }
        }

        void ShareTableTip_Handler(int type)
        {
            // Type 0 shows the share tip on the head of the user who shared (fromUserId). Type 1
            // shows a thank-you on the head of the user who tried someone else's share
            // (tryUserId). Any other value does nothing.
            if (shareTableCom != null)
            {
                if (type == 0)
                {
                    if (thisUserId == MonoSingleton<TableManager>.Instance.tableShareWndResult.fromUserId)
                    {
                        shareTableCom.ShowTipCom();
                    }
                }
                else if (type == 1)
                {
                    if (thisUserId == MonoSingleton<TableManager>.Instance.useOtherShareBgResult.tryUserId)
                    {
                        shareTableCom.ShowThankTip();
                    }
                }
            }
        }

        #region 设置数据
        public void SetPlayerDataInfo(int userId, int seatId)
        {
            // Only stores the ids; nothing visible changes until a later setup call.
            thisSeatId = seatId;
            thisUserId = userId;
        }

        public void SetPlayerNormalInfo(TableSeat seat, Transform parent, Vector3 pos, bool isSelf = false)
        {
            // Rebuilds the head for one seat: it clears old state, picks the scale, optionally
            // plays the designation animation, then fills title, chips, avatar, frame, bubble,
            // pendant and honor badge.
            thisSeatInfo = seat;

            // Reset and clearing the honor badge come first, so nothing from an earlier setup
            // survives into this seat's display.
            Reset();
            ClearHonorDesignation();

            if(MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                // canShowDesignationAni is shared on GDYManager and is not set back to true here.
                // After a reconnect, no head set up later plays the entrance animation.
                MonoSingleton<GDYManager>.Instance.canShowDesignationAni = false;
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

            // Dictionary indexers throw if any of the four seat ids is missing from tableseatDict.
            TableSeat seat1 = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId];
            TableSeat seat2 = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.leftSeatId];
            TableSeat seat3 = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.oppositeSeatId];
            TableSeat seat4 = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.rightSeatId];

            // The entrance animation is only considered when all four seats are occupied (uid > 0)
            // and a parent transform was given.
            if (seat1.uid > 0 && seat2.uid > 0 && seat3.uid > 0 && seat4.uid > 0 && parent!=null)
            {
                if(MonoSingleton<GDYManager>.Instance.canShowDesignationAni)
                {
                    // The offsets depend on which seat this is. For the local seat, v1 moves left
                    // by half the parent's x and up by 300; for example, parent x 400 gives v1 =
                    // (-200, pos.y + 300, pos.z) while v2 stays at pos.
                    Vector3 v1 = pos;
                    Vector3 v2 = pos;
                    if (seat == seat1)
                    {
                        float outWidth = parent.localPosition.x / 2;
                        v1 = new Vector3(-outWidth,pos.y + 300 , pos.z);
                    }
                    else if (seat == seat4)
                    {
                        // The right and opposite seats start 200 to the left and 41 below pos; the
                        // left seat mirrors this with +200 on x.
                        v1 = pos + new Vector3(-200, -41, 0);
                        v2 = pos + new Vector3(0, -41, 0);
                    }
                    else if (seat == seat3)
                    {
                        v1 = pos + new Vector3(-200, -41, 0);
                        v2 = pos + new Vector3(0, -41, 0);
                    }
                    else if (seat == seat2)
                    {
                        v1 = pos + new Vector3(200, -41, 0);
                        v2 = pos + new Vector3(0, -41, 0);
                    }

                    bool canHonorShow = HallInfo.Instance.isPokerUnionAnchor;
                    bool honorActive = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
                    int honorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(seat.uid);
                    // The honor animation takes precedence over the normal designation, and the
                    // honor badge only becomes visible in its completion callback. The normal
                    // designation also needs a non-reconnect state and a designation picture.
                    if (canHonorShow && honorActive && honorType != 0)
                    {
                        MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni_Honor(parent, v1, v2, seat.user_info, _userAvatarInfo,honorType, () => {_honorImg.gameObject.SetActiveEx(true);});
                    }
                    else if(!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && seat.user_info.designation != null && seat.user_info.designation.pic != null)
                    {
                        MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, v1, v2, seat.user_info, _userAvatarInfo);
                    }
                }
            }

            // In replay the "self" player is the replayed user, so the larger title scale (1
            // instead of 0.8) and the self gold display follow that user.
            int uid = UserData.Instance.userId;
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                uid = MonoSingleton<ReplayManager>.Instance.replayUserId;
            }
            UpdateTitle(seat.titleGrade, seat.uid == uid ? 1f : 0.8f, seat.name);
            SetPlayerGold(seat.buyinChip, seat.uid == uid);
            //pic
            UpdateUserAvatar(seat.purl, seat.headKindId);

            // thisSeatId is only assigned here for the left, right and opposite seats, and only
            // those register gold-fly targets. For the local seat, thisSeatId keeps whatever value
            // was set before, and the frame, bubble and pendant lookups below use it.
            if (seat == MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.leftSeatId])
            {
                thisSeatId = MonoSingleton<GDYManager>.Instance.leftSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.rightSeatId])
            {
                thisSeatId = MonoSingleton<GDYManager>.Instance.rightSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.oppositeSeatId])
            {
                thisSeatId = MonoSingleton<GDYManager>.Instance.oppositeSeatId;
                SetGlodFlyTrans();
            }

            //frame
            WoreItemData frame = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<GDYManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
            DecorationRewardData decorationRewardData = new DecorationRewardData();
            // When the seat wears no head frame, no frame picture is loaded here.
            if (frame != null)
            {
                decorationRewardData.kindId = frame.kindId.ToString();
                decorationRewardData.picUrl = frame.webPic;
                decorationRewardData.pic_dynamic_v2 = frame.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(decorationRewardData);
            }

            SetDecoration_Bubble();

            //pendant
            WoreItemData idataPendant = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<GDYManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant);
            SetGuajian(idataPendant);

            //极光场荣誉标识
            SetHonorImg(seat.uid);
        }

        public void SetGuajian(WoreItemData woreItemData)
        {
            // A null item removes any pendant effect and makes the image fully transparent instead
            // of hiding the object.
            if(woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1,1,1,0);
                return;
            }
            
            //get effectcontainer
            Transform container = _guajianImg.transform;

            //clear old
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(container);

            // Requires an ancestor with a UICanvasLayer that also carries a Canvas; that canvas's
            // sortingOrder is the base for the pendant layering.
            int canvasSortingOrder = this.gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;

            //add topCanvas
            var topCanvas = container.gameObject.TryAddComponent<Canvas>();
            container.gameObject.SetActiveEx(true);
            //set overrideSorting
            topCanvas.pixelPerfect = false;
            topCanvas.overrideSorting = true;
            // Draws the pendant canvas four orders above its layer so it sits over the head; for
            // example, a layer order of 10 gives 14.
            topCanvas.sortingOrder = canvasSortingOrder + 4;
            //是否是动效展示
            string key = $"item:{woreItemData?.kindId}";
            string prefabName;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out prefabName, key, "prefabPath"))
            {
            	_guajianImg.GetComponent<Graphic>().color = new Color(1,1,1,0);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(canvasSortingOrder, container, Convert.ToInt32(woreItemData.kindId),
                    prefabName, false, null);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var texturePath, key, "imagePath"))
            {
                GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), texturePath, ImageSizeType.NativeSize, null,
                    false);
            }
            else
            {
                _guajianImg.gameObject.SetActive(true);
                _guajianImg.ImgUrl = woreItemData.webPic;
                _guajianImg.imgSizeType = ImageSizeType.NativeSize;
            }
        }

        public void SetHonorImg(int userId)
        {
            bool canHonorShow = HallInfo.Instance.isPokerUnionAnchor;
            bool honorActive = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
            int honorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(userId);
            // Honor type 1 loads one badge sprite and any other non-zero type loads the other; the
            // sprite is assigned asynchronously once loaded.
            if (canHonorShow && honorActive && honorType != 0)
            {
                string path = (honorType == 1) ? "UI/Atlas/villageOfAnchor/villageHonor/honor_juji.png" : "UI/Atlas/villageOfAnchor/villageHonor/honor_cishan.png";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (imgSp) => {
                    if (imgSp != null)
                    {
                        _honorImg.sprite = (Sprite)imgSp;
                    }
                }, true, false);
            }
            // The badge is shown here only on reconnect. On a normal join, the honor animation
            // callback in SetPlayerNormalInfo turns it on instead.
            _honorImg.gameObject.SetActiveEx(MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && canHonorShow && honorActive && honorType != 0);
        }

        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            // Delegates to UpdateMyPlayer.
            UpdateMyPlayer();
        }

        public void UpdateMyPlayer()
        {
            // Fills the head from UserData rather than a TableSeat.
            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;
            // The title grade is titleNameNum + 1.
            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1f, UserData.Instance.userName);
            // Shown chips are wallet plus table chips; for example, chip 1000 and tableChip 200
            // display 1200.
            SetPlayerGold(UserData.Instance.chip + UserData.Instance.tableChip, true);
            //pic
            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);

            //decoration头像框
            DecorationRewardData decorationData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out decorationData);
            LoadItemPicFromLocalOrWebForLobby(decorationData);

            //pendant膜拜
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);

            //极光场荣誉标识
            SetHonorImg(UserData.Instance.userId);
        }

        public void UpdateMyPlayerDecoratin()
        {
            // During replay the local user's decorations are not applied, so the replayed player's
            // look is not overwritten.
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return;
            }

            //头像框
            DecorationRewardData decorationData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out decorationData);
            LoadItemPicFromLocalOrWebForLobby(decorationData);

            // thisSeatId is set to the local seat before SetDecoration_Bubble, because the bubble
            // lookup maps it to a seat position.
            thisSeatId = MonoSingleton<GDYManager>.Instance.mySeatId;
            SetDecoration_Bubble();

            //膜拜
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            UpdateTitle(title, 1f, userName);
        }

        public void SetMySeatInfo()
        {
            // Does the local-seat wiring that SetPlayerNormalInfo skips for the own seat: the seat
            // id, the gold-fly targets and the chat bubble.
            thisSeatId = MonoSingleton<GDYManager>.Instance.mySeatId;
            SetGlodFlyTrans();
            SetDecoration_Bubble();
        }
        #endregion

        #region 点击方法
        //打开玩家信息窗口
        public void PlayerHeadFunc(Button btn)
        {
            // Ignored until SetPlayerNormalInfo has stored a seat.
            if (thisSeatInfo == null)
                return;

            // The seat id, user info, glory info, seat position and decoration data are all placed
            // on shared managers before the window opens, because OpenSendMagicInfoWin receives
            // only the uid.
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;

            // Overwrites GDYManager's showSeatInfo, which the next lines read back.
            MonoSingleton<GDYManager>.Instance.showSeatInfo = thisSeatInfo;

            UserProfileUserInfo userProfileUserInfo = new UserProfileUserInfo();
            userProfileUserInfo.user_info = MonoSingleton<GDYManager>.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = userProfileUserInfo;

            UserProfileGloryInfo userProfileGloryInfo = new UserProfileGloryInfo();
            userProfileGloryInfo.glory_info = MonoSingleton<GDYManager>.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = userProfileGloryInfo;

            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<GDYManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);

            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<GDYManager>.Instance.showSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);

            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }
        #endregion

        #region 皇上驾到
        public void JudgeJiabeiFunc(int multi)
        {
            // 2 shows the normal double mark and 4 the super double mark; any other value hides
            // both, so at most one is visible.
            switch (multi)
            {
                case 2:
                    _jiabei.SetTransActive(true);
                    _superJiabei.SetTransActive(false);
                    break;
                case 4:
                    _jiabei.SetTransActive(false);
                    _superJiabei.SetTransActive(true);
                    break;
                default:
                    _jiabei.SetTransActive(false);
                    _superJiabei.SetTransActive(false);
                    break;
            }
        }
        #endregion

        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            SetPlayerGold(tcoin, isSelf);
        }

        public void SetPlayerGold(long tcoin, bool isSelf = false)
        {
            if (thisSeatInfo != null)
            {
                // Writes the new amount back into the stored seat, so later reads of
                // thisSeatInfo.buyinChip match what is displayed.
                thisSeatInfo.buyinChip = tcoin;
            }
            UpdatePlayerNormalGold(tcoin, isSelf);
        }

        public IEnumerator ResetPlayerTCoinCoroutine(long tcoin, bool isSelf = false)
        {
            // Same as SetPlayerGold, delayed by one frame; it must be started as a coroutine.
            yield return null;
            SetPlayerGold(tcoin, isSelf);
        }


        protected void SetDecoration_Bubble()
        {
            chatCom.SetDecorationInTable_Bubble(MonoSingleton<GDYManager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }

        void SetGlodFlyTrans()
        {
            // _goldFlyFxParent is registered as both the parent and the destination of flying gold
            // for this seat's screen position.
            int playerPos = MonoSingleton<GDYManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            GDYTableFxCtrl.Instance.SetDicFlyParent(playerPos, _goldFlyFxParent);
            GDYTableFxCtrl.Instance.SetDicFlyDest(playerPos, _goldFlyFxParent);
        }

        void ChangeDiZhuTagState(int seatId)
        {
            // Every head receives this broadcast: the matching seat shows the landlord tag and all
            // others hide it.
            ShowDiZhuTag(thisSeatId == seatId, 0);
        }

        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }

        public void ClearHonorDesignation()
        {
            _honorImg.gameObject.SetActiveEx(false);
        }
    }
}
