/*
 * Drives one player's head widget at the Big Bang table. It fills the head from a TableSeat or
 * from the local user's data, reacts to chat, landlord and table-share broadcasts from
 * EventCenter, and opens the profile window on click. The seat id held in thisSeatId is the shared
 * key: event handlers compare against it, and the gold-fly, chat-bubble and decoration lookups
 * convert it to a seat position, so it must be set before those run. Listeners are added in Awake
 * and removed in OnDestroy. SetPlayerNormalInfo is the entry for seated players, while
 * UpdateMyPlayer and UpdateMyPlayerDecoratin serve the local player.
 */
using System;
using DG.Tweening;
using DDZ.PersonalInfo;
using DDZ.Table;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 斗地主-大爆炸场次 玩家头像数据 按钮操作
    /// </summary>
    public class DDZBigBangHeadPlayerInfo : DDZBigBangHeadBase
    {
        #region 数据变量
        /// <summary>
        /// Seat this head stands for. SetPlayerDataInfo sets it, SetPlayerNormalInfo reassigns it
        /// for the left, right and opposite seats, and SetMySeatInfo and UpdateMyPlayerDecoratin
        /// set it to mySeatId.
        /// </summary>
        private int thisSeatId;
        /// <summary>
        /// Compared with the sender ids in table-share broadcasts; it is widened to long for that
        /// comparison.
        /// </summary>
        private int thisUserId;
        /// <summary>
        /// Stays null until SetPlayerNormalInfo runs, and while it is null a head click does
        /// nothing.
        /// </summary>
        private TableSeat thisSeatInfo;
        /// <summary>
        /// Heads of other players are drawn at 80% size, while the own head uses Vector3.one.
        /// </summary>
        private Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);
        private float showDesignationTime;
        Sequence seq;
        private bool isSelfShowDesiAni;
        #endregion




        #region 初始化方法
        /// <summary>
        /// The order matters: the base setup runs first, then the click handler and Reset, and only
        /// then are broadcasts subscribed.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Init();
            OnAddListener();
        }

        /// <summary>
        /// Unsubscribes the same three handlers, so the event center keeps no callbacks to a
        /// destroyed head.
        /// </summary>
        void OnDestroy()
        {
            OnRemoveListener();
        }
        #region  Init方法
        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc, true);

            Reset();
        }
        #endregion
        #region 注册
        /// <summary>
        /// 注册
        /// </summary>
        private void OnAddListener()
        {//注册玩家聊天页面开关
            // Every head subscribes to the same broadcasts, and each handler filters by this
            // head's seat or user id.
            EventCenter.Instance.Register(EventEnum.DDZBigBang_PlayerChat, PlayerChat_Handler);
            // 设置地主标识
            EventCenter.Instance.Register(EventEnum.DDZBigBang_CallGame, ChangeDiZhuTagState);
            //共享桌子
            EventCenter.Instance.Register(EventEnum.DDZ_WECHAT_SHARE_TABLE, ShareTableTip_Handler);
        }
        /// <summary>
        /// 移除注册
        /// </summary>
        private void OnRemoveListener()
        {//注册玩家聊天页面开关
            EventCenter.Instance.Unregister(EventEnum.DDZBigBang_PlayerChat, PlayerChat_Handler);
            // 设置地主标识
            EventCenter.Instance.Unregister(EventEnum.DDZBigBang_CallGame, ChangeDiZhuTagState);
            //共享桌子
            EventCenter.Instance.Unregister(EventEnum.DDZ_WECHAT_SHARE_TABLE, ShareTableTip_Handler);
        }
        #endregion
        #endregion

        #region 功能方法
        /// <summary>
        /// Each chat broadcast reaches all heads, but only the head whose thisSeatId equals
        /// chatSeatId shows the text and may play a voice.
        /// </summary>
        private void PlayerChat_Handler(object data)
        {
            PlayChatData tempPlayChatdata = (PlayChatData)data;
            if (tempPlayChatdata.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(tempPlayChatdata);
                // The voice depends on the speaker's gender, chosen by matching thisSeatId against
                // the manager's four seat ids. If none matches, chatData stays null and no voice
                // plays.
                string chatData = null;
                // 斗地主暂时只支持用户 玩家语音
                if (thisSeatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId)
                {
                    chatData = TableVoiceHelper.Chat(MonoSingleton<DDZBigBangManager>.Instance.myGender, tempPlayChatdata);
                }
                else if (thisSeatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId)
                {
                    chatData = TableVoiceHelper.Chat(MonoSingleton<DDZBigBangManager>.Instance.leftGender, tempPlayChatdata);
                }
                else if (thisSeatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId)
                {
                    chatData = TableVoiceHelper.Chat(MonoSingleton<DDZBigBangManager>.Instance.rightGender, tempPlayChatdata);
                }
                else if (thisSeatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId)
                {
                    chatData = TableVoiceHelper.Chat(MonoSingleton<DDZBigBangManager>.Instance.oppositeGender, tempPlayChatdata);
                }
                if (chatData != null)
                {
                    chatCom.PlayChatVoice(chatData);
                }

            }
        }
        /// <summary>
        /// 共享桌子
        /// </summary>
        private void ShareTableTip_Handler(int type)
        {
            // Nothing happens when the head has no share component. Type 0 targets the user who
            // shared the table, type 1 targets the user who tried it, and any other type is
            // ignored.
            if (shareTableCom != null)
            {
                if (type == 0)
                {
                    long fromUserId = MonoSingleton<TableManager>.Instance.tableShareWndResult.fromUserId;
                    if (thisUserId == fromUserId)
                    {
                        shareTableCom.ShowTipCom();
                    }
                }
                else if (type == 1)
                {
                    //自己
                    long tryUserId = MonoSingleton<TableManager>.Instance.useOtherShareBgResult.tryUserId;
                    if (thisUserId == tryUserId)
                    {
                        shareTableCom.ShowThankTip();
                    }
                }
            }

        }
        #endregion

        #region 对外接口
        /// <summary>
        /// 玩家数据信息
        /// </summary>
        public void SetPlayerDataInfo(int userId, int seatId)
        {
            thisSeatId = seatId;
            thisUserId = userId;
        }

        /// <summary>
        /// 设置正常玩家游戏中相关数据
        /// </summary>
        public void SetPlayerNormalInfo(TableSeat seat, Transform parent, Vector3 pos, bool isSelf = false)
        {
            // The seat is stored first so a later click can open its profile, and Reset runs
            // before the new values are drawn.
            thisSeatInfo = seat;
            Reset();

            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                // After a reconnect the flag is turned off, so the title animation is also skipped
                // on later calls until something sets it back.
                MonoSingleton<DDZBigBangManager>.Instance.canShowDesignationAni = false;
            }

            if (isSelf == true)
            {
                _normalInfo.localScale = Vector3.one;
                _userAvatarInfo.localScale = Vector3.one;
            }
            else
            {
                _normalInfo.localScale = otherHeadScale;
                _userAvatarInfo.localScale = otherHeadScale;
            }

            TableSeat selfSeat = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.mySeatId];
            TableSeat leftSeat = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.leftSeatId];
            TableSeat opposeSeat = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId];
            TableSeat rightSeat = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.rightSeatId];

            // The title animation needs all four seats occupied, meaning every uid is above zero.
            bool isSeatNotEmpty = selfSeat.uid > 0 && leftSeat.uid > 0 && opposeSeat.uid > 0 && rightSeat.uid > 0;

            //非重连 称号称号事件不为空 parent不为空 设置图标动画虽然为true
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() == false && seat.user_info.designation != null &&
                seat.user_info.designation.pic != null && isSeatNotEmpty && parent != null
                && MonoSingleton<DDZBigBangManager>.Instance.canShowDesignationAni)
            {
                // Both targets start at pos. The own seat changes only the first target, moving it
                // left by half the parent's x and 300 units up. For example, parent x 400 and pos
                // (0,-200,0) give (-200,100,0), with the second target left at pos.
                Vector3 firstMove2Pos = pos;
                Vector3 SecondMove2Pos = pos;
                if (seat == selfSeat)
                {//自己 移动到之中
                    float dis = parent.localPosition.x / 2;
                    firstMove2Pos = new Vector3(-dis, pos.y + 300, pos.z);
                }
                else if (seat == rightSeat)//右侧玩家
                {
                    //设置第一次移动结束位置
                    firstMove2Pos = pos + new Vector3(-200, -41, 0);
                    // Side and top seats slide in horizontally. With pos (500,100,0), the right
                    // seat moves first to (300,59,0) and then to (500,59,0). The left seat uses
                    // +200 instead of -200.
                    SecondMove2Pos = pos + new Vector3(0, -41, 0);
                }
                else if (seat == opposeSeat)//上侧玩家
                {
                    //设置第一次移动结束位置
                    firstMove2Pos = pos + new Vector3(-200, -41, 0);
                    SecondMove2Pos = pos + new Vector3(0, -41, 0);
                }
                else if (seat == leftSeat)//左侧玩家
                {
                    //设置第一次移动结束位置
                    firstMove2Pos = pos + new Vector3(200, -41, 0);
                    SecondMove2Pos = pos + new Vector3(0, -41, 0);
                }
                MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, firstMove2Pos, SecondMove2Pos, seat.user_info, _userAvatarInfo);
            }
            _goldInfo.localScale = Vector3.one;
            // Title scale follows the head scale: 1 for the local user's seat and 0.8 for others.
            UpdateTitle(seat.titleGrade, seat.uid == UserData.Instance.userId ? 1 : 0.8f, seat.name);
            // Gold is drawn here only for other players. The local user's gold comes from
            // UpdateMyPlayer, which adds chip and tableChip.
            if (seat.uid != UserData.Instance.userId)
            {
                UpdatePlayerNormalGold(seat.buyinChip);
            }
            //头像
            UpdateUserAvatar(seat.purl, seat.headKindId);
            JudgeJiabeiFunc(seat.@double);

            // No branch matches the local seat, so for that seat thisSeatId keeps its earlier
            // value and no gold-fly target is registered here. SetMySeatInfo covers the local
            // seat.
            if (seat == MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.leftSeatId])
            {
                thisSeatId = MonoSingleton<DDZBigBangManager>.Instance.leftSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.rightSeatId])
            {
                thisSeatId = MonoSingleton<DDZBigBangManager>.Instance.rightSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId])
            {
                thisSeatId = MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId;
                SetGlodFlyTrans();
            }
            // The decoration lookups below use thisSeatId, so they must stay after the seat
            // assignment above. When no head frame is worn, the frame is not reloaded.
            WoreItemData woreItem = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<DDZBigBangManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
            DecorationRewardData decorationData = new DecorationRewardData();
            if (woreItem != null)
            {
                decorationData.kindId = woreItem.kindId.ToString();
                decorationData.picUrl = woreItem.webPic;
                decorationData.pic_dynamic_v2 = woreItem.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(decorationData);
            }
            //气泡框
            SetDecoration_Bubble();
            //挂件
            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<DDZBigBangManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant));
        }

        /// <summary>
        /// 挂件
        /// </summary>
        public void SetGuajian(WoreItemData woreItemData)
        {
            // With no pendant, any effect is cleared and the image is made fully transparent
            // rather than deactivated.
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0f);

                return;
            }

            Transform dynamicParent = _guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(dynamicParent);

            // The pendant gets its own Canvas whose overriding sort order is four above the
            // enclosing UICanvasLayer canvas, so 10 becomes 14 and the pendant draws above that
            // canvas's content.
            int _soringOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
            // 这里无脑加个canvas确保一定生效
            Canvas canvasCom = _guajianImg.gameObject.TryAddComponent<Canvas>();
            canvasCom.gameObject.SetActiveEx(true);
            canvasCom.pixelPerfect = false;
            canvasCom.overrideSorting = true;
            canvasCom.sortingOrder = _soringOrder + 4;
            // Config is tried in this order. A prefabPath plays an animated effect and hides the
            // static image. An imagePath loads a raw image at native size. Otherwise the web
            // picture URL is assigned.
            string itemKey = string.Format("item:{0}", woreItemData?.kindId);
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var comPath, itemKey, "prefabPath"))
            {
                _guajianImg.GetComponent<Graphic>().color = new UnityEngine.Color(1, 1, 1, 0f);
                //加载底框动画
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(_soringOrder, dynamicParent, Convert.ToInt32(woreItemData.kindId), comPath, false);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var img, itemKey, "imagePath"))
            {
                GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), img, ImageSizeType.NativeSize, null, false);
            }
            else
            {
                _guajianImg.gameObject.SetActive(value: true);
                _guajianImg.ImgUrl = woreItemData.webPic;
                _guajianImg.imgSizeType = ImageSizeType.NativeSize;
            }

        }

        /// <summary>
        /// 玩家正常游戏信息
        /// </summary>
        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            UpdateMyPlayer();
        }
        /// <summary>
        /// Draws the local user's head from UserData instead of a TableSeat, at full scale. Unlike
        /// SetPlayerNormalInfo, it does not touch thisSeatId, the bubble or the gold-fly targets.
        /// </summary>
        public void UpdateMyPlayer()
        {
            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;
            //称号值从1开始
            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1, UserData.Instance.userName);
            // Shown gold is the sum of chip and tableChip, so 1000 plus 500 shows 1500.
            UpdatePlayerNormalGold(UserData.Instance.chip + UserData.Instance.tableChip, true);
            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);

            // 如果没取到头像框数据，就用缓存里的试一下，后面结算要展示本地缓存的头像框
            DecorationRewardData rewardData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out rewardData);
            LoadItemPicFromLocalOrWebForLobby(rewardData);

            // 挂件
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }
        public void UpdateMyPlayerDecoratin()
        {
            // 如果没取到头像框数据，就用缓存里的试一下，后面结算要展示本地缓存的头像框
            DecorationRewardData rewardData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out rewardData);
            LoadItemPicFromLocalOrWebForLobby(rewardData);
            // thisSeatId must be set before SetDecoration_Bubble, which converts it to a seat
            // position.
            thisSeatId = MonoSingleton<DDZBigBangManager>.Instance.mySeatId;
            // 聊天气泡框
            SetDecoration_Bubble();
            // 挂件
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        /// <summary>
        /// 结算界面专用 更新称号显示
        /// </summary>
        /// <param name="title"></param>
        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            // Always draws the title at scale 1.
            UpdateTitle(title, 1, userName);
        }
        /// <summary>
        /// Makes this head the local seat's head: it registers the gold-fly targets and the bubble
        /// frame under mySeatId.
        /// </summary>
        public void SetMySeatInfo()
        {
            thisSeatId = MonoSingleton<DDZBigBangManager>.Instance.mySeatId;
            SetGlodFlyTrans();
            SetDecoration_Bubble();

        }
        /// <summary>
        /// 点击玩家头像
        /// </summary>
        public void PlayerHeadFunc(Button btn)
        {
            if (null == thisSeatInfo)
            {
                return;
            }
            // The profile manager receives the seat id, user info, glory info, seat position and
            // worn decorations before OpenSendMagicInfoWin is called with the seat's uid.
            PersonalInfoMgr.Instance.tableCheckPlayerSeatId = thisSeatId;
            MonoSingleton<DDZBigBangManager>.Instance.showSeatInfo = thisSeatInfo;
            var tempData = new UserProfileUserInfo();
            tempData.user_info = MonoSingleton<DDZBigBangManager>.Instance.showSeatInfo.user_info;
            PersonalInfoMgr.Instance.tableCheckUserInfo = tempData;
            var tempData1 = new UserProfileGloryInfo();
            tempData1.glory_info = MonoSingleton<DDZBigBangManager>.Instance.showSeatInfo.glory_info;
            PersonalInfoMgr.Instance.tableCheckGloryInfo = tempData1;
            PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition = MonoSingleton<DDZBigBangManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<DDZBigBangManager>.Instance.showSeatInfo.decoration, PersonalInfoMgr.Instance.RealTimeDicWoreDecorationTab);
            PersonalInfoMgr.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }
        /// <summary>
        /// 加倍标识
        /// </summary>
        public void JudgeJiabeiFunc(int multi)
        {
            // A value of 2 shows the double mark and 4 shows the super-double mark. Any other
            // value, such as 1, hides both.
            switch (multi)
            {
                case 2://加倍
                    _jiabei.SetTransActive(true);
                    _superJiabei.SetTransActive(false);
                    break;
                case 4://超级加倍
                    _jiabei.SetTransActive(false);
                    _superJiabei.SetTransActive(true);
                    break;
                default://不加倍
                    _jiabei.SetTransActive(false);
                    _superJiabei.SetTransActive(false);
                    break;
            }
        }
        /// <summary>
        /// 服务器广播次协议时的玩家金币刷新
        /// </summary>
        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            UpdatePlayerNormalGold(tcoin, isSelf);
        }
        /// <summary>
        /// 设置气泡框
        /// </summary>
        protected void SetDecoration_Bubble()
        {
            // Depends on thisSeatId being set, because the bubble style is looked up by seat
            // position.
            chatCom.SetDecorationInTable_Bubble(MonoSingleton<DDZBigBangManager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }

        /// <summary>
        /// 设置金币飞行的父物体
        /// </summary>
        private void SetGlodFlyTrans()
        {
            // The same transform is registered as both the parent and the destination of gold-fly
            // effects for this seat position.
            var seatPosition = MonoSingleton<DDZBigBangManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            DDZBigBangTableFxCtrl.Instance.SetDicFlyParent(seatPosition, _goldFlyFxParent);
            DDZBigBangTableFxCtrl.Instance.SetDicFlyDest(seatPosition, _goldFlyFxParent);
        }

        /// <summary>
        /// 设置玩家地主标签
        /// </summary>
        /// <param name="seatId"></param>
        private void ChangeDiZhuTagState(int seatId)
        {
            // The broadcast carries the landlord's seat and every head receives it, so one event
            // shows the tag on that head and hides it on all others.
            ShowDiZhuTag(thisSeatId == seatId);
        }
        /// <summary>
        /// 设置玩家头像：真人/ai/直属陪玩
        /// </summary>
        /// <param name="showAi"></param>
        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }
        #endregion

    }
}
