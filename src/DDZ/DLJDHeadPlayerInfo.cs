/*
 * Fills one seat's head widget at the classic two-landlord table with name, title, gold, avatar,
 * head frame, pendant, chat bubble and doubling badges. The data comes either from a seat record
 * or from the local user's own data, and the designation intro animation plays once all three
 * seats are taken. Awake initialises the widget and subscribes to chat and share-table events, and
 * OnDestroy kills the tween and unsubscribes. thisSeatId is the shared key: chat routing, gold-fly
 * anchors, bubble and decoration lookups all read it, so it must be set before they run. Clicking
 * the head copies the stored seat into PersonalInfoMgr and opens its window.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using DecorationEffectManager = DDZ.UI.DecorationEffectManager;

namespace DDZ
{
    public class DLJDHeadPlayerInfo : DLJDHeadBase
    {
        /// <summary>
        /// Scale for the name/gold block and avatar on seats other than the local player's; the
        /// player's own seat uses Vector3.one.
        /// </summary>
        Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);

        /// <summary>
        /// Server seat id shown by this widget; it is compared with chat sender ids and with
        /// DLJingdianManager's my/left/right seat ids.
        /// </summary>
        public int thisSeatId;
        /// <summary>
        /// Set only by SetPlayerDataInfo and matched against the user ids in share-table results;
        /// it stays 0 until then.
        /// </summary>
        int thisUserId;
        /// <summary>
        /// Last seat passed to SetPlayerNormalInfo; PlayerHeadFunc does nothing while it is null.
        /// </summary>
        DDZ.Table.TableSeat thisSeatInfo;

        float showDesignationTime = 0;
        /// <summary>
        /// Killed in OnDestroy when non-null.
        /// </summary>
        Sequence seq;
        bool isSelfShowDesiAni = false;

        /// <summary>
        /// Found once in Init and used by UpdateSystemComRank and HideRankNode.
        /// </summary>
        Transform rankNode;

        protected override void Awake()
        {
            base.Awake();
            Init();
            OnAddListener();
        }

        void OnDestroy()
        {
            if (seq != null)
                seq.Kill();

            OnRemoveListener();
        }

        void Init()
        {
            rankNode = transform.Find("SystemCompetitionRank");
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc);
            Reset();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(EventCenterEnum.S2C_CHAT_IN_TABLE, PlayerChat_Handler);
            EventCenter.Instance.Register(EventCenterEnum.ShareTableTip, ShareTableTip_Handler);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventCenterEnum.S2C_CHAT_IN_TABLE, PlayerChat_Handler);
            EventCenter.Instance.Unregister(EventCenterEnum.ShareTableTip, ShareTableTip_Handler);
        }

        /// <summary>
        /// The payload is cast straight to PlayChatData. Only the widget whose seat sent the
        /// message shows the bubble. The voice uses the gender of whichever of my/left/right
        /// matches, so a seat id matching none of them still shows text but plays no voice because
        /// voice stays null.
        /// </summary>
        void PlayerChat_Handler(object data)
        {
            var pd = (PlayChatData)data;
            //头像区域的聊天
            if (pd.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(pd);
                string voice = null;
                if (thisSeatId == DLJingdianManager.Instance.mySeatId)
                    voice = TableVoiceHelper.Chat(DLJingdianManager.Instance.myGender, pd);
                else if (thisSeatId == DLJingdianManager.Instance.leftSeatId)
                    voice = TableVoiceHelper.Chat(DLJingdianManager.Instance.leftGender, pd);
                else if (thisSeatId == DLJingdianManager.Instance.rightSeatId)
                    voice = TableVoiceHelper.Chat(DLJingdianManager.Instance.rightGender, pd);

                if (voice != null)
                {
                    chatCom.PlayChatVoice(voice);
                }
            }
        }

        /// <summary>
        /// For a tested tip, only the widget of the sharing owner (fromUserId) shows its tip. For a
        /// use tip, only the widget of the user who tried the skin shows the thanks tip. Both
        /// checks depend on thisUserId having been set through SetPlayerDataInfo.
        /// </summary>
        void ShareTableTip_Handler(int type)
        {
            if (shareTableCom != null)
            {
                if (type == (int)ShareTableTipType.tested)
                {
                    if (thisUserId == TableManager.Instance.tableShareWndResult.fromUserId)
                    {
                        shareTableCom.ShowTipCom(); //房主
                    }
                }
                else if (type == (int)ShareTableTipType.use)
                {
                    if (thisUserId == TableManager.Instance.useOtherShareBgResult.tryUserId)
                    {
                        shareTableCom.ShowThankTip(); //获得皮肤
                    }
                }
            }
        }

        public void SetPlayerDataInfo(int userId, int seatId)
        {
            this.thisSeatId = seatId;
            this.thisUserId = userId;
        }

        /// <summary>
        /// Rebuilds the widget for another seat in this order: store the seat, reset, hide any
        /// earlier honor badge, decide whether the designation animation may play, scale, animate,
        /// then title, name, gold, avatar, doubling badge, seat-id binding and decorations.
        /// </summary>
        public void SetPlayerNormalInfo(DDZ.Table.TableSeat seat, Transform parent, Vector3 pos, bool isSelf = false)
        {
            thisSeatInfo = seat;
            Reset();//各种초기화
            ClearHonorDesignation();

            // Reconnecting or anonymous designation mode clears the shared manager flag. Nothing
            // here sets it back to true, so later calls for the other seats also skip the
            // animation.
            if (TableLogicCtrl.Instance.IsReconnect())
            {
                DLJingdianManager.Instance.canShowDesignationAni = false;
            }
            bool isShowDesignation = AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.Designation);
            if (isShowDesignation)
            {
                DLJingdianManager.Instance.canShowDesignationAni = false;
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

            // These dictionary lookups throw if any of the three seat ids is missing from
            // tableseatDict.
            DDZ.Table.TableSeat mySeat = DLJingdianManager.Instance.tableseatDict[DLJingdianManager.Instance.mySeatId];
            DDZ.Table.TableSeat leftSeat = DLJingdianManager.Instance.tableseatDict[DLJingdianManager.Instance.leftSeatId];
            DDZ.Table.TableSeat rightSeat = DLJingdianManager.Instance.tableseatDict[DLJingdianManager.Instance.rightSeatId];

            // Animates only when all three seats hold a user (uid > 0), a parent is supplied and
            // the shared flag still allows it.
            if (mySeat.uid > 0 && leftSeat.uid > 0 && rightSeat.uid > 0 && parent != null && DLJingdianManager.Instance.canShowDesignationAni)
            {
                Vector3 designationPos = pos;
                Vector3 honorDesignationPos = pos;
                if (seat == mySeat)
                {
                    // The own seat's designation is placed at minus half the parent's x and 300
                    // above pos; for example, parent x 400 gives x -200. The honor position stays
                    // at pos.
                    float width = parent.localPosition.x / 2;
                    designationPos = new Vector3(-width, pos.y + 300, pos.z);
                }
                else if (seat == rightSeat)
                {
                    // The right seat's designation sits 200 left of and 41 below the head, and the
                    // left seat mirrors it 200 to the right. Both honor positions are just 41
                    // below.
                    designationPos = pos + new Vector3(-200, -41, 0);
                    honorDesignationPos = pos + new Vector3(0, -41, 0);
                }
                else if(seat == leftSeat)
                {
                    designationPos = pos + new Vector3(200, -41, 0);
                    honorDesignationPos = pos + new Vector3(0, -41, 0);
                }
                var isPokerUnionAnchor = HallInfo.Instance.isPokerUnionAnchor;
                var canShow = VillageOfAnchorMgr.Instance.CanApplyHonorDesignation();
                var honorIndex = VillageOfAnchorMgr.Instance.GetUserHonorType(seat.uid);
                // The honor animation wins over the normal designation, and its callback reveals
                // _honorImg. Otherwise the normal designation plays only when not reconnecting and
                // the designation has a picture.
                if (isPokerUnionAnchor && canShow && honorIndex != 0)
                {
                    DDZTableCardEff.Instance.ShowDesignationAni_Honor(parent, designationPos, honorDesignationPos, seat.user_info, _userAvatarInfo, honorIndex, delegate
                    {
                        GameObjectEx.SetActiveEx(_honorImg.gameObject, true);
                    });
                }
                else if (!TableLogicCtrl.Instance.IsReconnect() && seat.user_info.designation != null && seat.user_info.designation.pic != null)
                {
                    DDZTableCardEff.Instance.ShowDesignationAni(parent, designationPos, honorDesignationPos, seat.user_info, _userAvatarInfo);
                }
            }

            // The title is drawn at full scale for the local user and at 0.8 for others.
            UpdateTitle(seat.titleGrade, seat.uid == UserData.Instance.userId ? 1 : 0.8f, seat.name);

            // In anonymous mode the right seat is labelled as the next player (下家) and the left as
            // the previous player (上家); the own seat keeps its name.
            if (AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                if (seat == rightSeat)
                    _userNameText.text = "下家";
                else if (seat == leftSeat)
                    _userNameText.text = "上家";
            }

            _goldInfo.localScale = Vector3.one;
            // Gold is refreshed here only for other players, so the second argument is always
            // false on this path.
            if (seat.uid != UserData.Instance.userId)
                UpdatePlayerNormalGold(seat.buyinChip, seat.uid == UserData.Instance.userId); //其他玩家牌桌内买入  
            UpdateUserAvatar(seat.purl, seat.headKindId);
            JudgeJiabeiFunc(seat.@double);

            // For the left and right seats thisSeatId is taken again from the manager, overriding
            // SetPlayerDataInfo, and the gold-fly anchor is registered. The own seat's anchor is
            // registered through SetMySeatInfo instead.
            if (seat == DLJingdianManager.Instance.tableseatDict[DLJingdianManager.Instance.leftSeatId])
            {
                thisSeatId = DLJingdianManager.Instance.leftSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == DLJingdianManager.Instance.tableseatDict[DLJingdianManager.Instance.rightSeatId])
            {
                thisSeatId = DLJingdianManager.Instance.rightSeatId;
                SetGlodFlyTrans();
            }
            var decorationRewardData = new DecorationRewardData();
            // The head frame is looked up by seat position; when none is worn, the frame is not
            // reloaded.
            var headFrame = DecorationMgr.Instance.GetWoreItemData(DLJingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
            if (null != headFrame)
            {
                decorationRewardData.kindId = headFrame.kindId.ToString();
                decorationRewardData.picUrl = headFrame.webPic;
                decorationRewardData.pic_dynamic_v2 = headFrame.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(decorationRewardData);
            }
            SetDecoration_Bubble();
            SetGuajian(DecorationMgr.Instance.GetWoreItemData(DLJingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant));
            SetHonorImg(seat.uid);
        }
        /// <summary>
        /// Anonymous mode hides the pendant. A null item clears any effect and makes the image
        /// fully transparent while leaving it active. Otherwise the pendant gets its own
        /// override-sorting Canvas 4 above the enclosing UICanvasLayer canvas, then item config is
        /// tried in order: prefabPath effect, imagePath raw image, else the item's web picture.
        /// </summary>
        public void SetGuajian(WoreItemData woreItemData)
        {
            if (AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                GameObjectEx.SetActiveEx(_guajianImg.gameObject, false);
                return;
            }
            if (null == woreItemData)
            {
                DecorationEffectManager.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
                return;
            }
            var trans = _guajianImg.transform; 
            DecorationEffectManager.Instance.ClearEffect(trans);
            // Needs this object to sit under a UICanvasLayer whose GameObject carries a Canvas.
            var sortingOrder = gameObject.GetComponentInParent(typeof(DDZ.UI.UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
            var canvas = GameObjectEx.TryAddComponent<Canvas>(trans.gameObject);
            GameObjectEx.SetActiveEx(trans.gameObject, true);
            canvas.pixelPerfect = false;
            canvas.overrideSorting = true;
            canvas.sortingOrder = sortingOrder + 4;
            var itemStr = string.Format("item:{0}", woreItemData.kindId);
            if (ConfigFormMgr.Instance.TryGetString("item",out var path, itemStr, "prefabPath"))
            {
                // The base graphic is made transparent so that only the spawned effect is visible.
                _guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
                DecorationEffectManager.Instance.SetEffectShow(sortingOrder, trans, Convert.ToInt32(woreItemData.kindId), path);
            }
            else if (ConfigFormMgr.Instance.TryGetString("item", out var bannerPath, itemStr, "imagePath"))
            {
                GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), bannerPath, ImageSizeType.NativeSize);
            }
            else
            {
                _guajianImg.gameObject.SetActive(true);
                _guajianImg.ImgUrl = woreItemData.webPic;
                _guajianImg.imgSizeType = ImageSizeType.NativeSize;
            }

        }

        /// <summary>
        /// Honor type 1 loads one badge sprite and any other non-zero type loads the other. The
        /// image is switched on here only when reconnecting; in a normal deal the honor animation
        /// callback in SetPlayerNormalInfo reveals it.
        /// </summary>
        public void SetHonorImg(int userId)
        {
            var isPokerUnionAnchor = HallInfo.Instance.isPokerUnionAnchor;
            var canShow = VillageOfAnchorMgr.Instance.CanApplyHonorDesignation();
            var honorIndex = VillageOfAnchorMgr.Instance.GetUserHonorType(userId);
            if (isPokerUnionAnchor && canShow && honorIndex != 0)
            {
                var honorUrl = honorIndex == 1 ? "UI/Atlas/villageOfAnchor/villageHonor/honor_juji.png" : "UI/Atlas/villageOfAnchor/villageHonor/honor_cishan.png";
                ResourceMgr.Instance.LoadAsync(honorUrl, typeof(Sprite), imgSp =>
                    {
                        if (imgSp != null)
                        {
                            _honorImg.sprite = (Sprite)imgSp;
                        }
                    });
            }
            GameObjectEx.SetActiveEx(_honorImg.gameObject, isPokerUnionAnchor && canShow && honorIndex != 0 && TableLogicCtrl.Instance.IsReconnect());
        }

        //自家头像 数据显示
        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            UpdateMyPlayer();
        }

        /// <summary>
        /// Fills the widget from UserData instead of a seat record. The title index passed is
        /// titleNameNum + 1. Gold shows chip plus tableChip, for example 1000 + 200 = 1200.
        /// </summary>
        public void UpdateMyPlayer()
        {
            if (_normalInfo != null)
            {
                _normalInfo.localScale = Vector3.one;
            }
            if (_userAvatarInfo != null)
            {
                _userAvatarInfo.localScale = Vector3.one;
            }

            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1, UserData.Instance.userName);
            UpdatePlayerNormalGold(UserData.Instance.chip + UserData.Instance.tableChip, true); 

            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);
            
            var decorationRewardData = new DecorationRewardData();
            DecorationMgr.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out decorationRewardData);
            LoadItemPicFromLocalOrWebForLobby(decorationRewardData);
 
            // The pendant is set first and then hidden in anonymous mode; reversing the order
            // would let SetSelfGuajianShow reveal it again.
            DecorationMgr.Instance.SetSelfGuajianShow(_guajianImg);

            SetHonorImg(UserData.Instance.userId);

            if (AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                GameObjectEx.SetActiveEx(_guajianImg.gameObject, false);
            }

        }

        /// <summary>
        /// Refreshes only the own decorations. thisSeatId is set to mySeatId before
        /// SetDecoration_Bubble so the bubble uses the player's own seat position.
        /// </summary>
        public void UpdateMyPlayerDecoratin()
        {
            var decorationRewardData = new DecorationRewardData();
            DecorationMgr.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out decorationRewardData);
            LoadItemPicFromLocalOrWebForLobby(decorationRewardData);

            thisSeatId = DLJingdianManager.Instance.mySeatId;
            SetDecoration_Bubble();
            DecorationMgr.Instance.SetSelfGuajianShow(_guajianImg);
            if (AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                GameObjectEx.SetActiveEx(_guajianImg.gameObject, false);
            }
        }

        /// <summary>
        /// Always full scale, whoever the title belongs to.
        /// </summary>
        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            UpdateTitle(title, 1f, userName);
        }

        //适配玩家互动道具发送位置
        public void SetMySeatInfo()
        {
            // Binds the widget to the own seat first, because both the gold-fly anchor and the
            // bubble convert thisSeatId into a seat position.
            thisSeatId = DLJingdianManager.Instance.mySeatId;
            SetGlodFlyTrans();
            SetDecoration_Bubble();
        }

        /// <summary>
        /// Anonymous mode only shows a tip. Otherwise the PersonalInfoMgr fields (seat id, user
        /// info, glory info, seat position, worn decorations) are all filled before
        /// OpenSendMagicInfoWin is called.
        /// </summary>
        public void PlayerHeadFunc(Button btn)
        {
            if (null == thisSeatInfo) return;

            if (AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                AnonyMityManager.Instance.ShowTip_HeadClick();
            }
            else
            {
                PersonalInfoMgr.Instance.tableCheckPlayerSeatId = thisSeatId;
                DLJingdianManager.Instance.showSeatInfo = thisSeatInfo;

                DDZ.PersonalInfo.UserProfileUserInfo userInfo = new DDZ.PersonalInfo.UserProfileUserInfo();
                userInfo.user_info = DLJingdianManager.Instance.showSeatInfo.user_info;
                PersonalInfoMgr.Instance.tableCheckUserInfo = userInfo;

                DDZ.PersonalInfo.UserProfileGloryInfo gloryInfo = new DDZ.PersonalInfo.UserProfileGloryInfo();
                gloryInfo.glory_info = DLJingdianManager.Instance.showSeatInfo.glory_info;
                PersonalInfoMgr.Instance.tableCheckGloryInfo = gloryInfo;

                PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition = DLJingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId); //这里转换了一下SeatId 和 SeatPosition
                DecorationMgr.Instance.SetDecorationInfoDic(DLJingdianManager.Instance.showSeatInfo.decoration,PersonalInfoMgr.Instance.RealTimeDicWoreDecorationTab);
                
                PersonalInfoMgr.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
            }
        }

        //加杯图标
        public void JudgeJiabeiFunc(int multi)
        {
            // A multiplier of 2 shows the normal doubling badge and 4 shows the super one; any
            // other value, such as 1 or 8, hides both.
            if (multi == 2)
            {
                _jiabei.SetTransActive(true);
                _superJiabei.SetTransActive(false);
            }
            else if (multi == 4)
            {
                _jiabei.SetTransActive(false);
                _superJiabei.SetTransActive(true);
            }
            else
            {
                _jiabei.SetTransActive(false);
                _superJiabei.SetTransActive(false);
            }
        }

        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            UpdatePlayerNormalGold(tcoin, isSelf);
        }

        // 气泡
        protected void SetDecoration_Bubble()
        {
            // The bubble style follows the decoration worn at this seat's position, so thisSeatId
            // must be current.
            chatCom.SetDecorationInTable_Bubble(DLJingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }

        private void SetGlodFlyTrans()
        {
            // The same seat position keys both the fly parent and the fly destination, which both
            // point at _goldFlyFxParent.
            int intSeatPosition = DLJingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId);
            DLJDTableFxCtrl.Instance.SetDicFlyParent(intSeatPosition, _goldFlyFxParent);
            DLJDTableFxCtrl.Instance.SetDicFlyDest(intSeatPosition, _goldFlyFxParent);
        }

        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }

        public void UpdateSystemComRank(int rank)
        {
            // The node stays visible for 20 seconds. Each call schedules its own HideRankNode, and
            // rank 3 displays as "3名".
            var showTime = 20;
            GameObjectEx.SetActiveEx(rankNode.gameObject, true);
            var text_rank = rankNode.Find("text_rank").GetComponent<Text>();
            text_rank.text = $"{rank}名";
            Invoke(nameof(HideRankNode), showTime);
        }

        public void HideRankNode()
        {
            if (rankNode != null) GameObjectEx.SetActiveEx(rankNode.gameObject, false);
        }

        /// <summary>
        /// Called at the start of SetPlayerNormalInfo so a badge from an earlier occupant does not
        /// linger.
        /// </summary>
        public void ClearHonorDesignation()
        {
            GameObjectEx.SetActiveEx(_honorImg.gameObject, false);
        }
    }
}
