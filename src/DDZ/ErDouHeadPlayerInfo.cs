/*
 * Drives one player's head widget at the two-seat table. It fills the title, chips, avatar,
 * doubling badge, head frame, chat bubble and pendant, taking the data from a TableSeat for
 * another player or from UserData for the local player. The stored seat id decides which
 * PLAYER_CHAT events this head reacts to and which seat position is used for decorations and
 * gold-fly effects. The chat listener is registered in Awake and removed in OnDestroy. Clicking
 * the head copies the stored seat's profile into PersonalInfoMgr, and it does nothing until
 * SetPlayerNormalInfo has supplied a seat.
 */
using DDZ;
using DDZ.Table;
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class ErDouHeadPlayerInfo : ErDouHeadBase
    {
        /// <summary>
        /// Seat id that chat events are matched against and that is converted to a seat position
        /// for decorations and gold-fly targets; it keeps the default 0 until SetPlayerNormalInfo,
        /// SetMySeatInfo, UpdateMyPlayerDecoratin or a reconnect assigns it.
        /// </summary>
        int thisSeatId;
        /// <summary>
        /// Seat data from the last SetPlayerNormalInfo call; PlayerHeadFunc returns early while
        /// this is null.
        /// </summary>
        TableSeat thisSeatInfo;

        /// <summary>
        /// Registers the click handler and chat listener once per instance; OnDestroy removes the
        /// chat listener again.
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

        void Init()
        {
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc);
            Reset();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(EventEnum.PLAYER_CHAT, PlayerChat_Handler);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventEnum.PLAYER_CHAT, PlayerChat_Handler);
        }

        /// <summary>
        /// Handles only chat whose chatSeatId equals this head's seat. The voice clip is picked by
        /// the gender of the local player or of the left player, so a seat that matches neither
        /// still shows the bubble but plays no voice.
        /// </summary>
        void PlayerChat_Handler(object data)
        {
            PlayChatData chatData = (PlayChatData)data;
            if (chatData.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(chatData);

                string voicePath = null;
                if (thisSeatId == MonoSingleton<ErDouManager>.Instance.mySeatId)
                {
                    voicePath = TableVoiceHelper.Chat(MonoSingleton<ErDouManager>.Instance.myGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<ErDouManager>.Instance.leftSeatId)
                {
                    voicePath = TableVoiceHelper.Chat(MonoSingleton<ErDouManager>.Instance.leftGender, chatData);
                }

                if (voicePath != null)
                {
                    chatCom.PlayChatVoice(voicePath);
                }
            }
        }

        /// <summary>
        ///  玩家基础信息
        /// </summary>
        /// <param name="seat"></param>
        public void SetPlayerNormalInfo(TableSeat seat)
        {
            thisSeatInfo = seat;
            Reset();
            _goldInfo.localScale = Vector3.one;
            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;

            // The title scale is 1 for the local user's own seat and 0.85 for any other uid.
            UpdateTitle(seat.titleGrade, seat.uid == UserData.Instance.userId ? 1 : 0.85f, seat.name);
            // Chips are drawn here only for other players; the local player's chips come from
            // UserData in SetMyPlayerNormalInfo.
            if (seat.uid != UserData.Instance.userId)
            {
                UpdatePlayerNormalGold(seat.buyinChip, (seat.uid == UserData.Instance.userId));
            }


            UpdateUserAvatar(seat.purl, seat.headKindId);
            // The seat's double value drives the badge: 2 shows the doubling badge, 4 shows the
            // super badge, and anything else hides both.
            JudgeJiabeiFunc(seat.@double);
            // This is a reference comparison. Only when this exact seat object is stored under
            // leftSeatId is thisSeatId assigned and the gold-fly target registered; otherwise
            // thisSeatId keeps its earlier value, which the decoration lookups below then use.
            if (seat == MonoSingleton<ErDouManager>.Instance.tableseatDict[MonoSingleton<ErDouManager>.Instance.leftSeatId])
            {
                thisSeatId = MonoSingleton<ErDouManager>.Instance.leftSeatId;
                SetGlodFlyTrans();
            }

            // Looks up the head frame worn at this seat position; when there is none, rewardData
            // stays empty and nothing is loaded.
            WoreItemData wItemData =
                Singleton<DecorationMgr>.Instance.GetWoreItemData(
                    MonoSingleton<ErDouManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);

            DecorationRewardData rewardData = new DecorationRewardData();
            if (wItemData != null)
            {
                rewardData.kindId = wItemData.kindId.ToString();
                rewardData.picUrl = wItemData.webPic;
                rewardData.pic_dynamic_v2 = wItemData.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(rewardData);
            }

            SetDecoration_Bubble();
            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(
                    MonoSingleton<ErDouManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant));
        }

        /// <summary>
        /// The pendant is hidden by setting alpha to 0 instead of deactivating it. Resetting the
        /// colour to white first makes a pendant hidden by an earlier call visible again once data
        /// arrives.
        /// </summary>
        public void SetGuajian(WoreItemData woreItemData)
        {
            _guajianImg.GetComponent<Graphic>().color = Color.white;
            if (woreItemData == null || woreItemData.webPic == "")
            {
                _guajianImg.GetComponent<Graphic>().color = new Color(1,1,1,0);
                return;
            }
            _guajianImg.ImgUrl = woreItemData.webPic;
            _guajianImg.imgSizeType = ImageSizeType.NativeSize;
        }

        /// <summary>
        ///  自己玩家基础信息
        /// </summary>
        /// <param name="isReconnect"></param>
        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;

            // The stored title number is offset by one before display, so a titleNameNum of 0 is
            // shown as title 1.
            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1, UserData.Instance.userName);
            // The shown amount adds wallet chips to chips on the table, for example 1000 + 200 =
            // 1200.
            UpdatePlayerNormalGold(UserData.Instance.chip + UserData.Instance.tableChip, true);
            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);

            // DecorationMgr writes the local player's worn decoration into rewardData, which is
            // then loaded into the head frame.
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3,
                out DecorationRewardData rewardData);
            LoadItemPicFromLocalOrWebForLobby(rewardData);
            // The seat id is set here only on reconnect; in the normal flow SetMySeatInfo or
            // UpdateMyPlayerDecoratin assigns it.
            if (isReconnect)
            {
                thisSeatId = MonoSingleton<ErDouManager>.Instance.mySeatId;
            }

            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        /// <summary>
        ///  更新自己的所有装饰
        /// </summary>
        public void UpdateMyPlayerDecoratin()
        {
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3,
                out DecorationRewardData rewardData);
            LoadItemPicFromLocalOrWebForLobby(rewardData);
            // Must be assigned before SetDecoration_Bubble, which converts thisSeatId into the
            // seat position it decorates.
            thisSeatId = MonoSingleton<ErDouManager>.Instance.mySeatId;
            SetDecoration_Bubble();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            UpdateTitle(title, 1, userName);
        }

        /// <summary>
        /// Assigns the seat first because both the gold-fly registration and the bubble decoration
        /// read thisSeatId.
        /// </summary>
        public void SetMySeatInfo()
        {
            thisSeatId = MonoSingleton<ErDouManager>.Instance.mySeatId;
            SetGlodFlyTrans();
            SetDecoration_Bubble();
        }

        /// <summary>
        /// Copies the stored seat's user info, glory info, position and decorations into
        /// PersonalInfoMgr and ErDouManager.showSeatInfo before opening the window, so the window
        /// reads state that is already prepared.
        /// </summary>
        public void PlayerHeadFunc(Button btn)
        {
            if (thisSeatInfo == null)
            {
                return;
            }

            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
            MonoSingleton<ErDouManager>.Instance.showSeatInfo = thisSeatInfo;
            var info = new PersonalInfo.UserProfileUserInfo();
            info.user_info = MonoSingleton<ErDouManager>.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = info;

            PersonalInfo.UserProfileGloryInfo userProfileGloryInfo = new PersonalInfo.UserProfileGloryInfo();
            userProfileGloryInfo.glory_info = MonoSingleton<ErDouManager>.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = userProfileGloryInfo;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition =
                MonoSingleton<ErDouManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<ErDouManager>.Instance.showSeatInfo.decoration,
                    Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }

        /// <summary>
        /// Maps the multiplier to badges. For example, 2 shows only the doubling badge, 4 shows
        /// only the super badge, and 1 hides both.
        /// </summary>
        public void JudgeJiabeiFunc(int multi)
        {
            if (multi == 2)
            {
                UnityExtension.SetTransActive(_jiabei, true);
                UnityExtension.SetTransActive(_superJiabei, false);
            }
            else if (multi == 4)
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
            UpdatePlayerNormalGold(tcoin, isSelf);
        }

        protected void SetDecoration_Bubble()
        {
            chatCom.SetDecorationInTable_Bubble(MonoSingleton<ErDouManager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }

        /// <summary>
        /// Registers the same transform as both the fly parent and the fly destination for this
        /// seat position in JDTableFxCtrl.
        /// </summary>
        void SetGlodFlyTrans()
        {
            int seatPosition = MonoSingleton<ErDouManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            JDTableFxCtrl.Instance.SetDicFlyParent(seatPosition, _goldFlyFxParent);
            JDTableFxCtrl.Instance.SetDicFlyDest(seatPosition, _goldFlyFxParent);
        }

        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }
    }
}
