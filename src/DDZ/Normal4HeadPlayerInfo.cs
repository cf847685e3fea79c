/*
 * Binds one table seat's data to the head panel built by Normal4HeadBase. Awake finds the parts,
 * registers the avatar click, resets the panel and subscribes to chat and landlord-tag events;
 * OnDestroy removes those subscriptions. Other seats are filled through SetPlayerNormalInfo, which
 * also works out thisSeatId by matching the seat object against Normal4Manager's left, right and
 * opposite entries. The local player goes through SetMyPlayerNormalInfo and SetMySeatInfo instead.
 * Chat filtering, the landlord tag, the chat bubble, gold-fly targets and decoration lookups all
 * key on thisSeatId, so it must be set before they run.
 */
using DDZ.PersonalInfo;
using DDZ.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace DDZ
{
    public class Normal4HeadPlayerInfo : Normal4HeadBase
    {
        /// <summary>
        /// Stays 0 until a setter assigns it, and keeps its old value when SetPlayerNormalInfo
        /// matches no seat.
        /// </summary>
        int thisSeatId;
        /// <summary>
        /// Assigned only in SetPlayerNormalInfo, so a head set up only through
        /// SetMyPlayerNormalInfo ignores clicks.
        /// </summary>
        DDZ.Table.TableSeat thisSeatInfo;
        protected override void Awake()
        {
            // base.Awake runs the base Init first, so _playerInfoBtn and chatCom exist before this
            // class's Init uses them.
            base.Awake();
            Init();
            OnAddListener();
        }
        void OnDestroy()
        {
            OnRemoveListener();
        }
        void Init()
        {
            _playerInfoBtn.RegisterButtonClickEvent(PlayerHeadFunc);
            Reset();
        }
        void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_TABLE_PLAYER_CHAT, new EventCenter.EventObjectHandler(PlayerChat_Handler));
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SHOW_PLAYER_DIZHU_TAG, new EventCenter.EventIntHandler(ChangeDiZhuTagState));
        }
        void OnRemoveListener()
        {
            // New delegates built from the same methods compare equal to the ones OnAddListener
            // registered.
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_PLAYER_CHAT, new EventCenter.EventObjectHandler(PlayerChat_Handler));
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SHOW_PLAYER_DIZHU_TAG, new EventCenter.EventIntHandler(ChangeDiZhuTagState));
        }
        void PlayerChat_Handler(object data)
        {
            // Every head receives every chat event. The cast throws if the payload is not
            // PlayChatData, and only the head whose seat matches acts on it.
            PlayChatData chatData = (PlayChatData)data;
            if (chatData.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(chatData);
                // The voice depends on the gender stored for the matching seat role; if thisSeatId
                // matches none of the four roles, audioName stays null and only the bubble is
                // shown.
                string audioName = null;
                if (thisSeatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
                {
                    audioName = TableVoiceHelper.Chat(MonoSingleton<Normal4Manager>.Instance.myGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<Normal4Manager>.Instance.leftSeatId)
                {
                    audioName = TableVoiceHelper.Chat(MonoSingleton<Normal4Manager>.Instance.leftGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<Normal4Manager>.Instance.rightSeatId)
                {
                    audioName = TableVoiceHelper.Chat(MonoSingleton<Normal4Manager>.Instance.rightGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<Normal4Manager>.Instance.oppositeSeatId)
                {
                    audioName = TableVoiceHelper.Chat(MonoSingleton<Normal4Manager>.Instance.oppositeGender, chatData);
                }
                if (audioName != null)
                {
                    chatCom.PlayChatVoice(audioName);
                }
            }
        }
        /// <summary>
        /// 设置玩家基本信息
        /// </summary>
        public void SetPlayerNormalInfo(DDZ.Table.TableSeat seat)
        {
            thisSeatInfo = seat;
            // Reset hides everything and clears the double markers, chat and landlord tag, so the
            // scales set right after are what make the panel visible again.
            Reset();

            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;
            _goldInfo.localScale = Vector3.one;
            // The local player's title is drawn at full size, others at 0.85.
            float titleScale = (seat.uid == UserData.Instance.userId) ? 1f : 0.85f;
            UpdateTitle(seat.titleGrade, titleScale, seat.name);
            // Gold is only written for other players, so isSelf is always false here and their
            // background keeps the fixed width; for the local player the gold part is shown with
            // whatever text it already had.
            if (seat.uid != UserData.Instance.userId)
            {
                UpdatePlayerNormalGold(seat.buyinChip, seat.uid == UserData.Instance.userId);
            }
            UpdateUserAvatar(seat.purl, seat.headKindId);
            JudgeJiabeiFunc(seat.@double);
            // Matches by reference against the manager's seat objects; a seat matching none of the
            // three, such as the local one, leaves thisSeatId and the gold-fly targets unchanged.
            if (seat == MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.leftSeatId])
            {
                thisSeatId = MonoSingleton<Normal4Manager>.Instance.leftSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.rightSeatId])
            {
                thisSeatId = MonoSingleton<Normal4Manager>.Instance.rightSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId])
            {
                thisSeatId = MonoSingleton<Normal4Manager>.Instance.oppositeSeatId;
                SetGlodFlyTrans();
            }

            // Decorations are looked up by the seat position derived from thisSeatId, so this must
            // come after the matching above.
            WoreItemData headDecoration = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<Normal4Manager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
            DecorationRewardData playerHeadItemData = new DecorationRewardData();
            // With no head frame data nothing is loaded, and the frame shown before is left as it
            // was.
            if (headDecoration != null)
            {
                playerHeadItemData.kindId = headDecoration.kindId.ToString();
                playerHeadItemData.picUrl = headDecoration.webPic;
                playerHeadItemData.pic_dynamic_v2 = headDecoration.pic_dynamic_v2;
                base.LoadItemPicFromLocalOrWebForLobby(playerHeadItemData);
            }

            SetDecoration_Bubble();

            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<Normal4Manager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant));
        }

        public void SetGuajian(WoreItemData woreItemData) {
            // With no pendant, the effect is cleared and the image made fully transparent rather
            // than deactivated.
            if(woreItemData == null) {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
            } else {
                var _parentTrans = _guajianImg.transform;
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_parentTrans);
                // The pendant gets its own Canvas with override sorting four above the enclosing
                // UICanvasLayer's canvas, so an order of 10 becomes 14 and the pendant draws over
                // the head.
                var tempPar = gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>().sortingOrder;
                var effectCanvas = _parentTrans.gameObject.TryAddComponent<Canvas>();
                _parentTrans.gameObject.SetActiveEx(true);
                effectCanvas.pixelPerfect = false;
                effectCanvas.overrideSorting = true;
                effectCanvas.sortingOrder = tempPar + 4;
                var fxStr = string.Format("item:{0}", woreItemData?.kindId);
                // The config key "item:<kindId>" is tried for a prefab path first, then for an
                // image path, and the web picture is the last fallback; with a prefab the image is
                // made transparent and the effect is shown instead.
                if(Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var aniPath, fxStr, "prefabPath")) {
                    _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                    MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(tempPar, _parentTrans, System.Convert.ToInt32(woreItemData.kindId), aniPath);
                } else if(Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imgPath, fxStr, "imagePath")) {
                    GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), imgPath, ImageSizeType.NativeSize);
                } else {
                    _guajianImg.gameObject.SetActive(true);
                    _guajianImg.ImgUrl = woreItemData.webPic;
                    _guajianImg.imgSizeType = ImageSizeType.NativeSize;
                }
            }
        }

        /// <summary>
        /// 设置我角色基本信息
        /// </summary>
        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            // Unlike SetPlayerNormalInfo this does not call Reset, so earlier double-marker and
            // chat state is kept.
            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;

            float titleScale = 1f;
            // titleNameNum is 0-based; adding 1 cancels the subtraction in UpdateTitle, so 0
            // selects title index 0.
            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, titleScale, UserData.Instance.userName);
            // Shows chip plus tableChip, for example 1000 + 500 = 1500, with isSelf true so the
            // background is at least 302 wide with the default offset.
            UpdatePlayerNormalGold(UserData.Instance.chip + UserData.Instance.tableChip, true);
            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);

            DecorationRewardData playerHeadItemData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out playerHeadItemData);
            LoadItemPicFromLocalOrWebForLobby(playerHeadItemData);
            // thisSeatId is set here only on reconnect; otherwise SetMySeatInfo assigns it.
            if (isReconnect)
            {
                thisSeatId = MonoSingleton<Normal4Manager>.Instance.mySeatId;
            }
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }
        /// <summary>
        /// 重连后刷新自己的装饰
        /// </summary>
        public void UpdateMyPlayerDecoratin()
        {
            DecorationRewardData playerHeadItemData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out playerHeadItemData);
            LoadItemPicFromLocalOrWebForLobby(playerHeadItemData);

            // Set before SetDecoration_Bubble, which reads it.
            thisSeatId = MonoSingleton<Normal4Manager>.Instance.mySeatId;
            SetDecoration_Bubble();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }
        /// <summary>
        /// 设置我的称号（结算时）
        /// </summary>
        public void JiesuanUpdateTitle(int title , string userName = "")
        {
            // title is passed straight through as a 1-based grade, since UpdateTitle subtracts
            // one.
            UpdateTitle(title, 1f, userName);
        }
        /// <summary>
        /// 设置我的座位信息
        /// </summary>
        public void SetMySeatInfo()
        {
            // Must come first, because SetGlodFlyTrans and SetDecoration_Bubble both map
            // thisSeatId to a seat position.
            thisSeatId = MonoSingleton<Normal4Manager>.Instance.mySeatId;
            SetGlodFlyTrans();
            SetDecoration_Bubble();
        }
        /// <summary>
        /// 点击玩家头像
        /// </summary>
        public void PlayerHeadFunc(Button btn)
        {
            if (thisSeatInfo == null)
                return;

            // Shared state in PersonalInfoMgr and Normal4Manager is filled from this seat before
            // OpenSendMagicInfoWin is called with the seat's uid.
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
            MonoSingleton<Normal4Manager>.Instance.showSeatInfo = thisSeatInfo;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = new UserProfileUserInfo();
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo.user_info = MonoSingleton<Normal4Manager>.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = new UserProfileGloryInfo();
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo.glory_info = MonoSingleton<Normal4Manager>.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<Normal4Manager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<Normal4Manager>.Instance.showSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }
        /// <summary>
        /// 判断是否加倍
        /// </summary>
        /// <param name="multi">2--加倍 4--超级加倍 其他--不加倍</param>
        public void JudgeJiabeiFunc(int multi)
        {
            // At most one marker shows: 2 shows the double marker, 4 the super double, and any
            // other value, such as 1, hides both.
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
            UpdatePlayerNormalGold(tcoin, isSelf);
        }

        protected void SetDecoration_Bubble()
        {
            // The bubble decoration is chosen by the seat position of thisSeatId.
            chatCom.SetDecorationInTable_Bubble(MonoSingleton<Normal4Manager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }
        private void SetGlodFlyTrans()
        {
            int intSeatPosition = MonoSingleton<Normal4Manager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            //金币飞行特效位置设置
            Normal4TableFxCtrl.Instance.SetDicFlyParent(intSeatPosition, _goldFlyFxParent);
            Normal4TableFxCtrl.Instance.SetDicFlyDest(intSeatPosition, _goldFlyFxParent);
        }
        /// <summary>
        /// 设置地主标记
        /// </summary>
        /// <param name="seatId"></param>
        private void ChangeDiZhuTagState(int seatId)
        {
            // The event reaches all heads, so each shows the tag only when the landlord seat is
            // its own and hides it otherwise.
            ShowDiZhuTag(thisSeatId == seatId);
        }
        //显示ai
        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }
    }
}
