/*
 * Drives one seat's avatar panel at the card table. It keeps the seat id, user id and TableSeat it
 * shows, and fills in the name, title, chips, avatar, head frame, pendant, honor badge and double
 * markers from them. SetPlayerNormalInfo fills the panel for any seat, while UpdateMyPlayer and
 * UpdateMyPlayerDecoratin fill the local player's panel from UserData. Anonymity mode and the
 * anti-cheating flag hide or replace details for any player who is not the real local user, and
 * GetRealMyUserId decides who that user is. Chat, bubble and gold-fly calls map thisSeatId to a
 * client position, so it must be set before them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Text;
using DDZ.PersonalInfo;
using DDZ.Table;
using DDZ.UI;
using QFramework;
namespace DDZ
{
    /// <summary>
    /// 惊蛰头像-玩家信息（包括自己）
    /// </summary>
    public class JDHeadPlayerInfo : JDHeadBase
    {
        /// <summary>
        /// Scale for the info and avatar roots of seats other than self, shrinking them to 80%.
        /// </summary>
        private Vector3 otherHeadScale = new Vector3(0.80f, 0.80f, 0.80f);

        /// <summary>
        /// Compared with chat seat ids and mapped to a client position for decorations and gold-fly
        /// targets. SetPlayerDataInfo, SetMySeatInfo and UpdateMyPlayerDecoratin set it, and
        /// SetPlayerNormalInfo overwrites it for the left and right seats.
        /// </summary>
        private int thisSeatId;
        /// <summary>
        /// Matched against the sender or trying user ids in ShareTableTip_Handler.
        /// </summary>
        private int thisUserId;
        /// <summary>
        /// Seat last passed to SetPlayerNormalInfo. It is null until then, which PlayerHeadFunc and
        /// UpdatePlayerNormalGold check, and UpdatePlayerNormalGold writes the shown chip count
        /// back into it.
        /// </summary>
        private TableSeat thisSeatInfo;
        
        private float showDesignationTime;
        /// <summary>
        /// Killed in OnDestroy, so a tween held here stops together with the component.
        /// </summary>
        private Sequence seq;

        private bool isSelfShowDesiAni;

        /// <summary>
        /// Child "SystemCompetitionRank", looked up once in Init. UpdateSystemComRank shows it and
        /// HideRankNode hides it.
        /// </summary>
        private Transform rankNode;

        #region 生命周期
        /// <summary>
        /// base.Awake runs first, then Init and the chat subscription. OnDestroy removes the
        /// subscription, so each instance listens only while it exists.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Init();
            OnAddListener();
        }

        protected void OnDestroy()
        {
            seq?.Kill();
            OnRemoveListener();
        }
        #endregion

        #region 初始化
        
        /// <summary>
        /// A click on _playerInfoBtn goes to PlayerHeadFunc.
        /// </summary>
        void Init()
        {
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

        /// <summary>
        /// Every panel gets every chat event and drops those for other seats. The voice path comes
        /// from the gender of whichever of the manager's own, left or right seat equals thisSeatId.
        /// If none matches, the bubble still shows but no voice plays.
        /// </summary>
        void PlayerChat_Handler(object data)
        {
            // The payload must be a PlayChatData; any other type throws InvalidCastException here.
            PlayChatData tempPlayChatData = (PlayChatData) data;
            if (tempPlayChatData.chatSeatId != thisSeatId)
            {
                return;
            }
            chatCom.PlayerChat(tempPlayChatData);
            
            string audioPath = null;
            if (thisSeatId == MonoSingleton<JingdianManager>.Instance.mySeatId) 
            {
                audioPath = TableVoiceHelper.Chat(MonoSingleton<JingdianManager>.Instance.myGender,tempPlayChatData);
            }
            else if (thisSeatId == MonoSingleton<JingdianManager>.Instance.leftSeatId) 
            {
                audioPath = TableVoiceHelper.Chat(MonoSingleton<JingdianManager>.Instance.leftGender,tempPlayChatData);
            }
            else if (thisSeatId == MonoSingleton<JingdianManager>.Instance.rightSeatId) 
            {
                audioPath = TableVoiceHelper.Chat(MonoSingleton<JingdianManager>.Instance.rightGender,tempPlayChatData);
            }
            if (audioPath!=null)
            {
                chatCom.PlayChatVoice(audioPath);
            }
        }

        /// <summary>
        /// Type 0 shows the share tip on the panel of the user who shared (fromUserId). Type 1
        /// shows the thank-you tip on the panel of tryUserId. Any other type, or a missing
        /// shareTableCom, does nothing.
        /// </summary>
        protected override void ShareTableTip_Handler(int type)
        {
            if (shareTableCom==null)
            {
                return;
            }

            if (type==0&&thisUserId == MonoSingleton<TableManager>.Instance.tableShareWndResult.fromUserId)
            {
                shareTableCom.ShowTipCom();
            }
            else if (type==1&&thisUserId == MonoSingleton<TableManager>.Instance.useOtherShareBgResult.tryUserId)
            {
                shareTableCom.ShowThankTip();
            }
        }
        
        #endregion
        
        #region 对外接口
        /// <summary>
        /// 设置 基础的座位和头像 数据
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="seatId"></param>
        public void SetPlayerDataInfo(int userId,int seatId)
        {
            // Only stores the ids; nothing on screen changes here.
            thisSeatId = seatId;
            thisUserId = userId;
        }

        /// <summary>
        /// 设置 玩家 基础信息
        /// </summary>
        public void SetPlayerNormalInfo(TableSeat seat, Transform parent, Vector3 pos, bool isSelf = false)
        {
            // Stored first because the anti-cheat checks below and UpdatePlayerNormalGold read its
            // uid.
            thisSeatInfo = seat;
            Reset();
            ClearHonorDesignation();

            // The three checks below can only clear the shared canShowDesignationAni flag. This
            // method never sets it back to true, so a clear made for one seat also blocks the
            // animation in later calls for other seats.
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                MonoSingleton<JingdianManager>.Instance.canShowDesignationAni = false;
            }

            //防作弊
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Designation))
            {
                MonoSingleton<JingdianManager>.Instance.canShowDesignationAni = false;
            }

            // Clears the flag in a GoGoGo room with anti-cheating on, when the seat belongs to
            // another player.
            if (MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom(MonoSingleton<RoomMgr>.Instance.curRoomId)&&
                         MonoSingleton<JingdianManager>.Instance.isAntiCheating&& 
                         thisSeatInfo.uid != GetRealMyUserId())
            {
                MonoSingleton<JingdianManager>.Instance.canShowDesignationAni = false;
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
            // The dictionary indexer throws KeyNotFoundException if any of the three seat ids has
            // no entry.
            var mySeat = JingdianManager.Instance.tableseatDict[JingdianManager.Instance.mySeatId];
            var leftSeat = JingdianManager.Instance.tableseatDict[JingdianManager.Instance.leftSeatId];
            var rightSeat = JingdianManager.Instance.tableseatDict[JingdianManager.Instance.rightSeatId];
            // The title animation needs all three seats occupied (uid > 0), a parent, and the
            // shared flag still set.
            if (mySeat.uid > 0 && leftSeat.uid >0 && rightSeat.uid >0 && parent != null && MonoSingleton<JingdianManager>.Instance.canShowDesignationAni)
            {
                var designationpos = pos;
                var designationStarPos = pos;
                
                if (seat == mySeat)
                {
                    // For the own seat, x is minus half the parent's local x and y is 300 above
                    // pos, while the star stays at pos. With parent x = 400 and pos (0,-200,0),
                    // the label lands at (-200,100,0).
                    var width = parent.localPosition.x*0.5f;
                    designationpos = new Vector3(-width,pos.y+300f,pos.z);
                }
                else if (seat == rightSeat)
                {
                    // The right seat puts the label 200 to the left of and 41 below pos, with the
                    // star 41 below pos; the left seat mirrors this with +200. With pos
                    // (500,100,0) on the right, the label is at (300,59,0) and the star at
                    // (500,59,0).
                    designationpos = pos + new Vector3(-200f, -41f, 0f);
                    designationStarPos = pos + new Vector3(0f, -41f, 0f);
                }
                else if (seat == leftSeat)
                {
                    designationpos = pos + new Vector3(200f, -41f, 0f);
                    designationStarPos = pos + new Vector3(0f, -41f, 0f);
                }

                bool isUnionVillage = HallInfo.Instance.isPokerUnionAnchor;
                bool applyHonorDesignation = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
                int userHonorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(seat.uid);

                //主播荣誉
                if (isUnionVillage && applyHonorDesignation && userHonorType != 0)
                {
                    // The anchor honor animation wins over the designation animation. Its callback
                    // reveals _honorImg, which is why SetHonorImg keeps the badge hidden outside
                    // reconnects.
                    MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni_Honor(parent, designationpos, designationStarPos, seat.user_info,
                        _userAvatarInfo,userHonorType, () =>
                        {
                            GameObjectEx.SetActiveEx(_honorImg.gameObject, true);
                        });
                }
                //表演 & 称号
                else if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && seat.user_info.designation!=null&& seat.user_info.designation.pic!=null)
                {
                    // Plays only when not reconnecting and the user has a designation with a pic.
                    MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, designationpos, designationStarPos, seat.user_info,
                        _userAvatarInfo);
                }

            }
            // Title scale is 1 for the real local user and 0.8 for everyone else.
            UpdateTitle(seat.titleGrade, seat.uid ==  GetRealMyUserId() ? 1f : 0.8f,seat.name);
            //防偷窥 设置玩家上下家
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo) || MonoSingleton<JingdianManager>.Instance.isAntiCheating)
            {
                // Under anonymity or anti-cheating, the right seat's name becomes the "next
                // player" label and the left seat's the "previous player" label. The own seat
                // keeps its name.
                if (seat == rightSeat)
                {
                    _userNameText.text = "下家";
                }
                else if (seat == leftSeat)
                {
                    _userNameText.text = "上家";
                }
            }
            _goldInfo.localScale = Vector3.one;
            
            // The own seat's chips are skipped here, because UpdateMyPlayer shows UserData chip
            // plus tableChip instead. So the isSelf argument is always false when this call runs.
            if(seat.uid != GetRealMyUserId())
                UpdatePlayerNormalGold(seat.buyinChip, seat.uid == GetRealMyUserId());

            // Other players' real avatars are replaced while anti-cheating is on.
            if (MonoSingleton<JingdianManager>.Instance.isAntiCheating && thisSeatInfo.uid != GetRealMyUserId())
            {
                SetAntiCheatingAvatar();
            }
            else
            {
                UpdateUserAvatar(seat.purl, seat.headKindId,-1);
            }
            // seat.@double holds the double status that JudgeJiabeiFunc turns into markers.
            JudgeJiabeiFunc(seat.@double);
            
            // Left and right seats take their seat id from the manager and register gold-fly
            // targets. The own seat keeps the thisSeatId set earlier, and SetMySeatInfo registers
            // its gold-fly.
            if (seat == JingdianManager.Instance.tableseatDict[JingdianManager.Instance.leftSeatId])
            {
                thisSeatId = JingdianManager.Instance.leftSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == JingdianManager.Instance.tableseatDict[JingdianManager.Instance.rightSeatId])
            {
                thisSeatId = JingdianManager.Instance.rightSeatId;
                SetGlodFlyTrans();
            }

            // Other players in GoGoGo anti-cheat rooms get the default frame. Everyone else gets
            // the frame worn at this client position, and when no frame is worn nothing is loaded.
            if(MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom(MonoSingleton<RoomMgr>.Instance.curRoomId)&& 
               MonoSingleton<JingdianManager>.Instance.isAntiCheating&& thisSeatInfo.uid!=GetRealMyUserId())
            {
                SetDefaultRewardKuang();
            }
            else
            {
                var item_kuang = Singleton<DecorationMgr>.Instance.GetWoreItemData(
                    JingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
                DecorationRewardData rewardData = new DecorationRewardData();
                if (item_kuang != null)
                {
                    rewardData.kindId = item_kuang.kindId.ToString();
                    rewardData.picUrl = item_kuang.webPic;
                    rewardData.pic_dynamic_v2 = item_kuang.pic_dynamic_v2;
                    LoadItemPicFromLocalOrWebForLobby(rewardData);
                }
            }
            
            
            // The bubble and pendant look up by thisSeatId, so they must run after the
            // reassignment above.
            SetDecoration_Bubble();
            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(
                JingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId),
                DecorationType.Pendant));

            // Runs last and decides the badge sprite and its starting visibility;
            // ClearHonorDesignation hid the badge at the start.
            SetHonorImg(seat.uid);
        }

        /// <summary>
        /// 更新玩家筹码
        /// </summary>
        public override void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            // 误触清算
            if(MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom(MonoSingleton<RoomMgr>.Instance.curRoomId)&&
               MonoSingleton<JingdianManager>.Instance.isAntiCheating && 
               thisSeatInfo!=null && thisSeatInfo.uid!=GetRealMyUserId())
            {
                // Uses anti-cheating formatting only for other players in GoGoGo anti-cheat rooms.
                // A null thisSeatInfo falls back to the normal format.
                _goldCountTxt.text = GameCommon.ConvertLongNum2AntiCheatingStr(num);
            }
            else
            {
                _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            }

            if (thisSeatInfo!=null)
            {
                // Keeps the seat data in step with the shown amount.
                thisSeatInfo.buyinChip = num;
            }
            _goldInfo.localScale = Vector3.one;

            // Extra width is BG_OFFSET_NORMAL + COIN_BG_WIDTH for self and COIN_BG_WIDTH for
            // others.
            float offset = isSelf == true ? BG_OFFSET_NORMAL  + COIN_BG_WIDTH : 0 + COIN_BG_WIDTH;
            // Unity cannot start a coroutine on an inactive GameObject, so the background resize
            // runs only while both are active in the hierarchy.
            if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
            {
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, offset));
            }
        }

        /// <summary>
        /// 设置 挂件 装饰
        /// </summary>
        /// <param name="woreItemData"></param>
        public void SetGuajian(WoreItemData woreItemData)
        {
            // Hidden under anonymity, or for other players in GoGoGo anti-cheat rooms.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo) ||
                         (MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom(MonoSingleton<RoomMgr>.Instance.curRoomId) 
                          && MonoSingleton<JingdianManager>.Instance.isAntiCheating && 
                          thisSeatInfo.uid!=GetRealMyUserId()))
            {
                GameObjectEx.SetActiveEx(_guajianImg.gameObject,false);
                return;
            }
            // With no item, effects are cleared and the graphic turns fully transparent, but the
            // object stays active.
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                return;
            }

            Transform trans = _guajianImg.transform;
            var decorationEffectManager = MonoSingleton<DecorationEffectManager>.Instance;
            decorationEffectManager.ClearEffect(trans);
            // The pendant gets its own Canvas with overrideSorting at the enclosing
            // UICanvasLayer's order + 4, so it draws above that layer.
            var order = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;

            Canvas _cavansView = GameObjectEx.TryAddComponent<Canvas>(trans.gameObject);
            GameObjectEx.SetActiveEx(trans.gameObject,true);
            _cavansView.pixelPerfect = false;
            _cavansView.overrideSorting = true;
            _cavansView.sortingOrder = order + 4;

            // Config key is "item:<kindId>". A prefabPath entry plays an effect behind a
            // transparent graphic, an imagePath entry loads a local raw image at native size, and
            // otherwise the item's web picture URL is used.
            var itemKindId = $"item:{woreItemData?.kindId}";
            
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item",out var prefabPath,itemKindId,"prefabPath"))
            {
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                decorationEffectManager.SetEffectShow(order, trans,Convert.ToInt32(woreItemData.kindId), prefabPath);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item",out var picPath,itemKindId,"imagePath"))
            {
                GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), picPath, ImageSizeType.NativeSize);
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
            bool isUnionVillage = HallInfo.Instance.isPokerUnionAnchor;
            bool applyHonorDesignation = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
            int userHonorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(userId);

            if (isUnionVillage && applyHonorDesignation && userHonorType != 0)
            {
                // Type 1 picks the first sprite and any other non-zero type the second.
                string url = userHonorType == 1
                    ? "UI/Atlas/villageOfAnchor/villageHonor/honor_juji.png"
                    : "UI/Atlas/villageOfAnchor/villageHonor/honor_cishan.png";

                // The sprite is set only if the async load returns one, so a failed load leaves
                // the previous sprite in place.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(url,typeof(Sprite), imgSp =>
                {
                    if (imgSp != null)
                    {
                        _honorImg.sprite = (Sprite) imgSp;
                    }
                }, true, false);
            }
            // _honorImg is visible straight away only on reconnect for a player with an honor;
            // otherwise it stays hidden until the honor animation callback shows it.
            GameObjectEx.SetActiveEx(_honorImg.gameObject, MonoSingleton<TableLogicCtrl>.Instance.IsReconnect()
                && isUnionVillage && applyHonorDesignation && userHonorType != 0);
        }
        
        
        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            // Passes straight to UpdateMyPlayer.
            UpdateMyPlayer();
        }

        /// <summary>
        /// 更新自己头像相关信息
        /// </summary>
        public void UpdateMyPlayer()
        {
            // Null checks let this run even when the scaled roots are missing.
            if (_normalInfo != null)
            {
                _normalInfo.localScale = Vector3.one;
            }

            if (_userAvatarInfo != null)
            {
                _userAvatarInfo.localScale =Vector3.one;
            }
            
            // Title number is titleNameNum + 1, so a titleNameNum of 0 shows title 1.
            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1f, UserData.Instance.userName);

            // Shows wallet plus table chips, for example 1000 + 200 = 1200, with the wider self
            // offset.
            UpdatePlayerNormalGold(UserData.Instance.chip + UserData.Instance.tableChip, true);

            UpdateUserAvatar(UserData.Instance.purl,UserData.Instance.headKindId,-1);

            // DecorationMgr fills rewardData with the local player's worn head frame.
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int) DecorationType.HeadFrame,
                out DecorationRewardData rewardData);
            LoadItemPicFromLocalOrWebForLobby(rewardData);
            

            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);

            SetHonorImg(UserData.Instance.userId);

            //保护隐私
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                GameObjectEx.SetActiveEx(_guajianImg.gameObject,false);
            }
        }

        public void UpdateMyPlayerDecoratin()
        {
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int) DecorationType.HeadFrame,
                out DecorationRewardData rewardData);
            LoadItemPicFromLocalOrWebForLobby(rewardData);
            // Set before SetDecoration_Bubble, which maps it to a client position.
            thisSeatId = MonoSingleton<JingdianManager>.Instance.mySeatId;
            SetDecoration_Bubble();
            
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
            
            //保护隐私
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                GameObjectEx.SetActiveEx(_guajianImg.gameObject,false);
            }
        }

        /// <summary>
        /// 玩家结算时更新为临时的称号
        /// </summary>
        /// <param name="title"></param>
        public void JiesuanUpdateTitle(int title,string userName = "")
        {
            // Scale is fixed at 1 whatever the seat.
            UpdateTitle(title, 1f, userName);
        }

        public void SetMySeatInfo()
        {
            // Own-seat counterpart of the left/right branch in SetPlayerNormalInfo: seat id first,
            // then gold-fly targets and the bubble.
            thisSeatId = MonoSingleton<JingdianManager>.Instance.mySeatId;
            SetGlodFlyTrans();
            SetDecoration_Bubble();
        }

        public void PlayerHeadFunc(Button btn)
        {
            // Clicks before SetPlayerNormalInfo has run are ignored.
            if (thisSeatInfo == null)
            {
                return;
            }

            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                MonoSingleton<AnonyMityManager>.Instance.ShowTip_HeadClick();
                return;
            }
    
            // Under anti-cheating only the player's own panel opens; others show a refusal tip.
            if (MonoSingleton<JingdianManager>.Instance.isAntiCheating&& thisSeatInfo.uid!=GetRealMyUserId())
            {
                GameCommon.ShowTips("本房间中不可查看他人信息");
                return;
            }
            
            
            // Seat id, seat info, user info, glory info, seat position and decorations are all
            // stored on the managers before OpenSendMagicInfoWin is called.
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
            MonoSingleton<JingdianManager>.Instance.showSeatInfo = thisSeatInfo;

            UserProfileUserInfo userProfileUserInfo = new UserProfileUserInfo();
            userProfileUserInfo.user_info = MonoSingleton<JingdianManager>.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = userProfileUserInfo;

            UserProfileGloryInfo userProfileGloryInfo = new UserProfileGloryInfo();
            userProfileGloryInfo.glory_info = MonoSingleton<JingdianManager>.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = userProfileGloryInfo;

            //设置玩家服装
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition =
                JingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId);
            // Copies the seat's decorations into RealTimeDicWoreDecorationTab.
            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(
                MonoSingleton<JingdianManager>.Instance.showSeatInfo.decoration,
                Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }
        
        /// <summary>
        /// 判断是否加倍 并且设置是否显示加倍
        /// </summary>
        public void JudgeJiabeiFunc(int multi)
        {
            // At most one marker shows; any value other than the two double statuses hides both.
            if (multi == (int) DoubleStatus.Service_OpenDouble1)
            {
                UnityExtension.SetTransActive(_jiabei, true);
                UnityExtension.SetTransActive(_superJiabei, false);
            }
            else if(multi == (int) DoubleStatus.Service_OpenDouble2)
            {
                UnityExtension.SetTransActive(_jiabei, false);
                UnityExtension.SetTransActive(_superJiabei, true);
            }
            else 
            {
                UnityExtension.SetTransActive(_jiabei, false);
                UnityExtension.SetTransActive(_superJiabei, false);
            }
        }
        
        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            // Passes straight to UpdatePlayerNormalGold.
            UpdatePlayerNormalGold(tcoin, isSelf);
        }

        protected void SetDecoration_Bubble()
        {
            // Bubble style follows the client position mapped from thisSeatId.
            chatCom.SetDecorationInTable_Bubble(JingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }

        /// <summary>
        /// 设置输赢动画的 原始坐标和目的坐标
        /// </summary>
        void SetGlodFlyTrans()
        {
            // The same transform is registered as both the fly parent and the fly destination for
            // this client position.
            int clientPosition = JingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId);
            JDTableFxCtrl.Instance.SetDicFlyParent(clientPosition, _goldFlyFxParent);
            JDTableFxCtrl.Instance.SetDicFlyDest(clientPosition, _goldFlyFxParent);
        }

        public void ChangeAiHeadShow(bool showAi)
        {
            // GameObject.SetActive is called directly, so _aiHeadGo must be assigned.
            _aiHeadGo.SetActive(showAi);
        }

        public void UpdateSystemComRank(int rank)
        {
            // The rank label hides 20 seconds after each call.
            float showTime = 20f;
            
            GameObjectEx.SetActiveEx(rankNode.gameObject,true);
            rankNode.Find("text_rank").GetComponent<Text>().text = $"{rank}名";
            
            // Invoke finds the method by its name string, so renaming HideRankNode needs this
            // string changed too.
            Invoke("HideRankNode",showTime);
        }

        public void HideRankNode()
        {
            // The null check covers a panel that has no rank child.
            if (rankNode!=null)
            {
                GameObjectEx.SetActiveEx(rankNode.gameObject,false);
            }
        }

        /// <summary>
        /// 清除主播荣誉称号
        /// </summary>
        public void ClearHonorDesignation()
        {
            // Hides the badge only; the sprite is kept for SetHonorImg to reuse.
            GameObjectEx.SetActiveEx(_honorImg.gameObject, false);
        }

        /// <summary>
        /// 炒金 误触清算 用默认框替换
        /// </summary>
        private void SetDefaultRewardKuang()
        {
            // Loads the local default frame into local_reward_pic. Once the image is loaded it
            // switches to that child, hides "pic", and turns off every child under
            // local_reward_pic.
            var rewardKuangImgUrl = "UI/Atlas/localPicDecoration/touxiang/6200.png";
            GameObject rewardPicGO = _rewardKuang.transform.Find("pic").gameObject;
            GameObject rewardImagePicGo = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            GameCommon.LoadImage(rewardImagePicGo.GetComponent<UnityEngine.UI.Image>(), rewardKuangImgUrl,
                ImageSizeType.None, () =>
                {
                    rewardImagePicGo.SetActive(true);
                    rewardPicGO.SetActive(false);
                    for (int i = 0; i < rewardImagePicGo.transform.childCount; ++i)
                    {
                        GameObjectEx.SetActiveEx(rewardImagePicGo.transform.GetChild(i).gameObject, false);
                    }
                });
        }

        private int GetRealMyUserId()
        {
            // During replay, "self" is the replayed user, so every own-seat and anti-cheat
            // comparison uses replayUserId.
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return MonoSingleton<ReplayManager>.Instance.replayUserId;
            }

            return UserData.Instance.userId;
        }
        #endregion
    }
}
