/*
 * Fills one seat's head panel at a three-seat table (local, left and right seat ids in LWDManager)
 * with name, title, gold, avatar, frame, pendant, honor badge, chat and doubling marks. The data
 * comes from a TableSeat, or from UserData for the local player. SetPlayerNormalInfo and
 * UpdateMyPlayer are the two main entry points, and both feed shared helpers such as
 * UpdatePlayerNormalGold, SetGuajian and SetHonorImg. The cached thisSeatId and thisSeatInfo are
 * state shared by chat filtering, decoration lookups, gold-fly targets and the profile popup, so
 * they must be set before those paths run. Anonymity and anti-cheating flags hide other players'
 * details throughout.
 */
using System;
using DDZ.PersonalInfo;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace DDZ
{
    /// <summary>
    /// 台标 玩家 头像，有台标码牌，角色自己加了个字
    /// </summary>
    public class LWDHeadPlayerInfo : LWDHeadBase
    {
        /// <summary>
        /// Seat key used to match chat events and, through SeatIdToIntSeatPosition, to find
        /// decorations and gold-fly targets. SetPlayerDataInfo sets it; SetPlayerNormalInfo
        /// overwrites it for the left and right seats, and SetMySeatInfo and
        /// UpdateMyPlayerDecoratin overwrite it for the local seat.
        /// </summary>
        private int thisSeatId;
        /// <summary>
        /// Compared with the share-table results to decide which head shows a share tip; only
        /// SetPlayerDataInfo sets it.
        /// </summary>
        private int thisUserId;
        /// <summary>
        /// Seat last passed to SetPlayerNormalInfo. It stays null until then, which PlayerHeadFunc
        /// and UpdatePlayerNormalGold check for, and UpdatePlayerNormalGold writes the new chip
        /// count back into it.
        /// </summary>
        private TableSeat thisSeatInfo;
        private float showDesignationTime;
        Sequence seq;
        /// <summary>
        /// Opponents' info and avatar nodes use this scale, so they draw at 80% of the local
        /// player's size.
        /// </summary>
        private Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);
        private bool isSelfShowDesiAni;
        /// <summary>
        /// Child found by name in Init; UpdateSystemComRank shows it and HideRankNode hides it.
        /// </summary>
        private Transform rankNode;

        protected override void Awake()
        {
            // Base setup runs first so the inherited UI references exist before Init wires the
            // button and the chat listener is registered.
            base.Awake();
            Init();
            OnAddListener();
          
        }

        private void OnDestroy()
        {
            // Kills any held tween sequence and drops the chat subscription, so the event center
            // stops calling into a destroyed object.
            if (seq != null)
                seq.Kill();
            OnRemoveListener();
        }

        private void Init()
        {
           
            // Finds the rank node, hooks the head button to PlayerHeadFunc and resets the panel to
            // its base state.
            rankNode = transform.Find("SystemCompetitionRank");
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc);
            Reset();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
        }
        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
        }
        private void PlayerChat_Handler(object data)
        {
            // Every head receives every chat event; only the head whose thisSeatId equals
            // chatSeatId handles it.
            PlayChatData chatData = (PlayChatData)data;
            if (chatData.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(chatData);
                string chatRecord = null;

                // The voice depends on the gender stored for the matching seat. If the seat is
                // none of the three, chatRecord stays null and only chatCom.PlayerChat runs.
                if (thisSeatId == MonoSingleton<LWDManager>.Instance.mySeatId)
                {
                    chatRecord = TableVoiceHelper.Chat(MonoSingleton<LWDManager>.Instance.myGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<LWDManager>.Instance.leftSeatId)
                {
                    chatRecord = TableVoiceHelper.Chat(MonoSingleton<LWDManager>.Instance.leftGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<LWDManager>.Instance.rightSeatId)
                {
                    chatRecord = TableVoiceHelper.Chat(MonoSingleton<LWDManager>.Instance.rightGender, chatData);
                }
                if (chatRecord != null)
                {
                    chatCom.PlayChatVoice(chatRecord);
                }
            }
        }

        protected override void ShareTableTip_Handler(int type)
        {
            if (shareTableCom != null)
            {
                // Type 0 shows the share tip on the head of the user who sent the share window.
                // Type 1 shows the thank-you tip on the head of the user who tried the shared
                // background. Other types, or a null shareTableCom, do nothing.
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

        public void SetPlayerDataInfo(int userId, int seatId)
        {
            // Only stores the ids; nothing is redrawn until another update call.
            thisSeatId = seatId;
            thisUserId = userId;
        }

        public void SetPlayerNormalInfo( TableSeat seat, Transform parent,Vector3 pos, bool isSelf = false)
        {
            // Main refresh for one seat. It resets the panel and clears the honor badge first. It
            // then may switch off the shared LWDManager.canShowDesignationAni flag on reconnect,
            // for anonymous designation, or when viewing another player in an anti-cheating GoGoGo
            // room. Nothing here sets the flag back to true, so later calls for other seats see it
            // off as well.
            thisSeatInfo = seat;
            Reset();
            ClearHonorDesignation();
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                MonoSingleton<LWDManager>.Instance.canShowDesignationAni = false;
            }
            if(MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Designation))
            {
                MonoSingleton<LWDManager>.Instance.canShowDesignationAni = false;
            }
            if(MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom(MonoSingleton<RoomMgr>.Instance.curRoomId)&&MonoSingleton<LWDManager>.Instance.isAntiCheating)
            {
                if(thisSeatInfo.uid != UserData.Instance.userId)
                {
                    MonoSingleton<LWDManager>.Instance.canShowDesignationAni = false;
                }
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
            // All three seat ids must be keys of tableseatDict, since the indexer throws
            // KeyNotFoundException otherwise. The designation animation plays only once all three
            // seats hold a user (uid > 0).
            TableSeat seatMy = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId];
            TableSeat seatLeft = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId];
            TableSeat seatRight = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId];
            if (seatMy.uid > 0 && seatLeft.uid > 0 && seatRight.uid > 0)
            {
                if (parent != null)
                {
                    if (MonoSingleton<LWDManager>.Instance.canShowDesignationAni)
                    {
                        Vector3 desiPos = pos;
                        Vector3 avatarPos = pos;
                        if (seat == seatMy)
                        {
                            // Local seat: the designation starts 300 units above pos, at an x of
                            // minus half the parent's local x; a parent x of 800 gives desiPos.x =
                            // -400, while avatarPos stays at pos.
                            float halfWidth = parent.localPosition.x / 2.0f;
                            desiPos = new Vector3(-halfWidth, pos.y + 300, pos.z);
                        }
                        else if (seat == seatRight)
                        {
                            // Right seat: the designation sits 200 units left, and both points
                            // drop 41. For example, pos (500, 100, 0) gives desiPos (300, 59, 0)
                            // and avatarPos (500, 59, 0). The left seat mirrors this with +200.
                            desiPos = pos + new Vector3(-200, -41, 0);
                            avatarPos = pos + new Vector3(0, -41, 0);
                        }
                        else if (seat == seatLeft)
                        {
                            desiPos = pos + new Vector3(200, -41, 0);
                            avatarPos = pos + new Vector3(0, -41, 0);
                        }
                        bool isPokerUnionAnchor = HallInfo.Instance.isPokerUnionAnchor;
                        bool isHonorDesignationOpen = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
                        int honorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(seat.uid);
                        // An honor type takes precedence over the normal designation; the callback
                        // passed in turns the honor badge on.
                        if (isPokerUnionAnchor && isHonorDesignationOpen && honorType != 0)
                        {
                            MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni_Honor(parent, desiPos, avatarPos, seat.user_info, _userAvatarInfo, honorType, ()=> {
                                GameObjectEx.SetActiveEx(_honorImg.gameObject, true);
                            });
                        }
                        else
                        {
                            // The normal designation is skipped on reconnect and plays only when
                            // the user has a designation with a pic.
                            if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                            {
                                if (seat.user_info.designation != null)
                                {
                                    if (seat.user_info.designation.pic != null)
                                        MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, desiPos, avatarPos, seat.user_info, _userAvatarInfo);
                                }
                            }
                        }
                    }
                }
            }
            // Title scale is 1 for the local user and 0.8 for everyone else.
            UpdateTitle(seat.titleGrade, seat.uid == UserData.Instance.userId ? 1 : 0.8f, seat.name);

            // Under anonymous user info or anti-cheating, opponents' names become
            // relative-position labels: the right seat gets the next-player label and the left the
            // previous-player label. The local seat's text is left as is.
            if(MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo)||MonoSingleton<LWDManager>.Instance.isAntiCheating)
            {
                if (seat == seatRight)
                {
                    _userNameText.text = "下家";
                }
                else if (seat == seatLeft)
                {
                    _userNameText.text = "上家";
                }
            }
           
            _goldInfo.localScale = Vector3.one;

            // Gold is only set here for other players, so isSelf is always false in this call; the
            // local player's gold is set by UpdateMyPlayer from UserData.
            if (seat.uid != UserData.Instance.userId)
            {
                UpdatePlayerNormalGold(seat.buyinChip, seat.uid == UserData.Instance.userId);
            }

          
            // Other players get the anti-cheating avatar in any anti-cheating room, not only
            // GoGoGo rooms.
            if (MonoSingleton<LWDManager>.Instance.isAntiCheating&&thisSeatInfo.uid != UserData.Instance.userId)
            {
                SetAntiCheatingAvatar();
            }
            else
            {
                UpdateUserAvatar(seat.purl,seat.headKindId);
            }
            // Sets the doubling marker from the seat's multiplier; see JudgeJiabeiFunc.
            JudgeJiabeiFunc(seat.@double);
            // Rewrites thisSeatId from the seat object, so the decoration and gold-fly lookups
            // below use the matching position. For the local seat, the value set earlier is kept.
            if (seat == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId])
            {
                thisSeatId = MonoSingleton<LWDManager>.Instance.leftSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId])
            {
                thisSeatId = MonoSingleton<LWDManager>.Instance.rightSeatId;
                SetGlodFlyTrans();
            }
            // 7547 反反反作弊模式下 其他玩家的头像框不显示
            bool isGoGo = MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom(MonoSingleton<RoomMgr>.Instance.curRoomId);
            // In an anti-cheating GoGoGo room, other players get a fixed default frame. Otherwise
            // the worn head frame is loaded, and with no worn frame nothing new is loaded.
            if (isGoGo&&MonoSingleton<LWDManager>.Instance.isAntiCheating && thisSeatInfo.uid != UserData.Instance.userId)
            {
                SetDefaultRewardKuang();
            }
            else
            {
                WoreItemData itemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(
                    MonoSingleton<LWDManager>.Instance.SeatIdToIntSeatPosition(thisSeatId),
                    DecorationType.HeadFrame);
                DecorationRewardData rewardData = new DecorationRewardData();
                if (itemData != null)
                {
                    rewardData.kindId = itemData.kindId.ToString();
                    rewardData.picUrl = itemData.webPic;
                    rewardData.pic_dynamic_v2 = itemData.pic_dynamic_v2;
                    LoadItemPicFromLocalOrWebForLobby(rewardData);
                }
            }
            SetDecoration_Bubble();
            // The pendant comes from the worn item for this seat position; SetGuajian handles null
            // and hidden cases.
            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(
                        MonoSingleton<LWDManager>.Instance.SeatIdToIntSeatPosition(thisSeatId),
                        DecorationType.Pendant));
            // Runs last so the badge's final visibility follows SetHonorImg's rule.
            SetHonorImg(seat.uid);
        }


        public override void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            // Other players in an anti-cheating GoGoGo room see chips through the anti-cheating
            // formatter; everyone else sees the normal display format.
            if (MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom(MonoSingleton<RoomMgr>.Instance.curRoomId) && MonoSingleton<LWDManager>.Instance.isAntiCheating && thisSeatInfo != null && thisSeatInfo.uid != UserData.Instance.userId)
            {
                _goldCountTxt.text = (GameCommon.ConvertLongNum2AntiCheatingStr(num));
            }
            else
            {
                _goldCountTxt.text = (GameCommon.ConvertLongNum2DisplayStrNew(num));
            }
            // Keeps the cached seat in step with the displayed value, when a seat is cached.
            if (thisSeatInfo != null)
                thisSeatInfo.buyinChip = num;
            _goldInfo.localScale = Vector3.one;
            // The local player's background gets BG_OFFSET_NORMAL added to COIN_BG_WIDTH.
            float targetWidth = (isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH);
            // Unity cannot start a coroutine on an inactive object, so the resize runs only while
            // this object and the background are active; otherwise the width is left unchanged.
            if(gameObject.activeInHierarchy&&_rectNormalBg.gameObject.activeInHierarchy)
            StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, targetWidth));
        }
        /// <param name="woreItemData">挂件 预配置好的参数</param>
        public void SetGuajian(WoreItemData woreItemData)
        {
            // The pendant is hidden outright under anonymous user info, or for others in an
            // anti-cheating GoGoGo room. A null item clears effects and makes the image
            // transparent rather than inactive.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo) || (MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom(MonoSingleton<RoomMgr>.Instance.curRoomId) && MonoSingleton<LWDManager>.Instance.isAntiCheating && thisSeatInfo.uid != UserData.Instance.userId))
            {
                GameObjectEx.SetActiveEx(_guajianImg.gameObject, false);
                return;
            }
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
            }
            else
            {
                var guajMo = _guajianImg.transform;
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(guajMo);
                // The pendant gets its own Canvas with overrideSorting, ordered 4 above the
                // nearest UICanvasLayer parent's canvas so it draws over the head. A parent order
                // of 10 gives 14.
                int Porder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
                Canvas temp = GameObjectEx.TryAddComponent<Canvas>(guajMo.gameObject);
                GameObjectEx.SetActiveEx(guajMo.gameObject, true);
                temp.pixelPerfect = false;
                temp.overrideSorting = true;
                temp.sortingOrder = Porder + 4;
                // 配置特效
                //===配置动态挂件==
                string path = string.Format("item:{0}",woreItemData?.kindId);
                string picPath;
                // Lookup order: a configured prefab effect comes first, with the image made
                // transparent so only the effect shows. A configured local image comes next. Only
                // when neither key exists is the web picture loaded at native size.
                if(Singleton<ConfigFormMgr>.Instance.TryGetString("item", out picPath, path,"prefabPath"))
                {
                    _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                    MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(Porder, guajMo,
                        System.Convert.ToInt32(woreItemData.kindId), picPath, false);
                    return;
                }
               
                if(Singleton<ConfigFormMgr>.Instance.TryGetString("item", out picPath, path, "imagePath"))
                {
                    GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), picPath,ImageSizeType.NativeSize);
                    return;
                }
                _guajianImg.gameObject.SetActive(true);
                _guajianImg.ImgUrl = woreItemData.webPic;
                _guajianImg.imgSizeType = ImageSizeType.NativeSize;
            }
        }
        public void SetHonorImg(int userId)
        {
            // The badge needs a poker-union anchor, the honor feature open and a nonzero honor
            // type for userId. Type 1 picks the first sprite path and any other nonzero type picks
            // the second.
            bool isPokerUnionAnchor = HallInfo.Instance.isPokerUnionAnchor;
            bool isHonorDesignationOpen = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
            int honorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(userId);
            if (isPokerUnionAnchor && isHonorDesignationOpen && honorType != 0)
            {
                string imagePath = honorType == 1? "UI/Atlas/villageOfAnchor/villageHonor/honor_juji.png" : "UI/Atlas/villageOfAnchor/villageHonor/honor_cishan.png";
                // The sprite loads asynchronously and is assigned only if the load returned an
                // object.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(imagePath, typeof(Sprite), (UnityEngine.Object imgSp) => {
                    if(imgSp != null)
                    {
                        _honorImg.sprite = (Sprite)imgSp;
                    }
                }); 
            }
            // Visibility also requires IsReconnect, so on a fresh join the badge stays hidden
            // here; the honor animation callback in SetPlayerNormalInfo shows it instead.
            GameObjectEx.SetActiveEx(_honorImg.gameObject, isPokerUnionAnchor && isHonorDesignationOpen && honorType != 0 && MonoSingleton<TableLogicCtrl>.Instance.IsReconnect());
        }

        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            // Delegates to UpdateMyPlayer.
            UpdateMyPlayer();
        }

        public void UpdateMyPlayer()
        {
            // Fills the local player's head from UserData instead of a TableSeat, at full scale.
            // The title uses titleNameNum + 1, and gold is chip plus tableChip, so 1000 + 250
            // shows 1250. Decoration slot 3, the pendant and the honor badge follow. The pendant
            // is hidden afterwards under anonymous user info.
            if (_normalInfo != null)
            {
                _normalInfo.localScale = Vector3.one;
            }
            if (_userAvatarInfo != null)
            {
                _userAvatarInfo.localScale = Vector3.one;
            }
            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1, UserData.Instance.userName);
            UpdatePlayerNormalGold(UserData.Instance.chip+ UserData.Instance.tableChip, true);
            UpdateUserAvatar(UserData.Instance.purl,UserData.Instance.headKindId);
            DecorationRewardData decorationData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out decorationData);
            LoadItemPicFromLocalOrWebForLobby(decorationData);
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
            SetHonorImg(UserData.Instance.userId);
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                GameObjectEx.SetActiveEx(_guajianImg.gameObject, false);
            }
        }

        public void UpdateMyPlayerDecoratin()
        {
            DecorationRewardData decorationData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out decorationData);
          
            LoadItemPicFromLocalOrWebForLobby(decorationData);
            
            thisSeatId = MonoSingleton<LWDManager>.Instance.mySeatId;
            SetDecoration_Bubble();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                GameObjectEx.SetActiveEx(_guajianImg.gameObject, false);
            }
        }

        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            // Always uses scale 1, whichever seat this head shows.
            UpdateTitle(title, 1, userName);
        }

        public void SetMySeatInfo()
        {
            // Binds this head to the local seat and points the gold-fly targets and chat bubble at
            // that seat's position.
            thisSeatId = MonoSingleton<LWDManager>.Instance.mySeatId;
            SetGlodFlyTrans();
            SetDecoration_Bubble();
        }

        public void PlayerHeadFunc(Button btn)
        {
            // Exits without a seat, and exits with a tip under anonymous user info or when
            // anti-cheating hides other players (any anti-cheating room).
            if (thisSeatInfo == null)
            {
                return;
            }
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                MonoSingleton<AnonyMityManager>.Instance.ShowTip_HeadClick();
                return;
            }
            if (MonoSingleton<LWDManager>.Instance.isAntiCheating && thisSeatInfo.uid != UserData.Instance.userId)
            {
                GameCommon.ShowTips("本房间中不可查看他人信息");
                return;
            }
            // Copies the seat's user, glory and decoration info into PersonalInfoMgr before
            // opening the window, so the window reads this seat's data.
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
            MonoSingleton<LWDManager>.Instance.showSeatInfo = thisSeatInfo;
            UserProfileUserInfo userInfo = new UserProfileUserInfo();
            userInfo.user_info = MonoSingleton<LWDManager>.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = userInfo;
            UserProfileGloryInfo gloryInfo = new UserProfileGloryInfo();
            gloryInfo.glory_info = MonoSingleton<LWDManager>.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = gloryInfo;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<LWDManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<LWDManager>.Instance.showSeatInfo.decoration,
                Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }

        public void JudgeJiabeiFunc(int multi)
        {
            // Multiplier 2 shows the double marker, 4 shows the super-double marker, and any other
            // value hides both.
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

        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            // Delegates to UpdatePlayerNormalGold with the same arguments.
            UpdatePlayerNormalGold(tcoin, isSelf);
        }
    
        protected void SetDecoration_Bubble()
        {
            // Bubble style follows the seat position mapped from thisSeatId, so thisSeatId must be
            // set first.
            chatCom.SetDecorationInTable_Bubble(MonoSingleton<LWDManager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }
        private void SetGlodFlyTrans()
        {
            // Registers the same transform as both the fly parent and the fly destination for this
            // seat position.
            int intSeatPosition = MonoSingleton<LWDManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            LWDTableFxCtrl.Instance.SetDicFlyParent(intSeatPosition, _goldFlyFxParent);
            LWDTableFxCtrl.Instance.SetDicFlyDest(intSeatPosition, _goldFlyFxParent);
        }
        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }

        public void UpdateSystemComRank(int rank)
        {
            float showTime = 20;
            // Shows the rank text for 20 seconds. HideRankNode is scheduled by name through
            // Invoke, so renaming that method stops the hiding.
            GameObjectEx.SetActiveEx(rankNode.gameObject, true);
            rankNode.Find("text_rank").GetComponent<Text>().text = (string.Format("{0}名", rank));
            Invoke("HideRankNode", showTime);
        }

        public void HideRankNode()
        {
            // Guards against the rank node having been destroyed or never found.
            if (rankNode != null)
            {
                GameObjectEx.SetActiveEx(rankNode.gameObject, false);
            }
        }

        public void ClearHonorDesignation()
        {
            // Only hides the badge; SetHonorImg or the honor animation callback shows it again.
            GameObjectEx.SetActiveEx(_honorImg.gameObject, false);
        }

        void SetDefaultRewardKuang()
        {
            // Loads a fixed local frame image. When the load finishes, it shows the local picture
            // node, hides the web picture node and hides every child of the local picture node.
            string imgPath = "UI/Atlas/localPicDecoration/touxiang/6200.png";
            GameObject rewardPicGO = _rewardKuang.transform.Find("pic").gameObject;
            GameObject rewardImagePicGo = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            GameCommon.LoadImage(rewardImagePicGo.GetComponent<Image>(), imgPath, ImageSizeType.None, delegate
            {
                rewardImagePicGo.SetActive(true);
                rewardPicGO.SetActive(false);
                for (int i = 0; i < rewardImagePicGo.transform.childCount; i++)
                {
                    GameObjectEx.SetActiveEx(rewardImagePicGo.transform.GetChild(i).gameObject, false); ;
                }
            });
        }
    }
}
