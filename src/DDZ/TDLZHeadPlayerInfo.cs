/*
 * Drives one player's head panel at the table: title and name, gold, avatar, head frame, pendant,
 * doubling badge, AI marker and chat bubble with voice. Awake wires the head button and subscribes
 * to chat events, and OnDestroy unsubscribes. SetPlayerNormalInfo fills the panel for another
 * seat. SetMyPlayerNormalInfo, SetMySeatInfo or UpdateMyPlayerDecoratin fill it for the local
 * player. These calls set thisSeatId, which the chat filter, chat bubble, gold-fly target and
 * profile popup all read. thisSeatInfo is assigned only by SetPlayerNormalInfo, so clicking the
 * head does nothing until that method has run.
 */
using DDZ.Table;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class TDLZHeadPlayerInfo : TDLZHeadBase
    {
        /// <summary>
        /// Seat this panel represents. It decides which chat events the panel reacts to, and
        /// SeatIdToIntSeatPosition maps it to the position used for decorations and gold-fly
        /// effects. It stays 0 until one of the setters assigns it.
        /// </summary>
        private int thisSeatId;
        /// <summary>
        /// Seat data behind the profile popup. It is null for the local player's panel unless
        /// SetPlayerNormalInfo was called with that seat.
        /// </summary>
        private TableSeat thisSeatInfo;

        protected override void Awake()
        {
            base.Awake();
            Init();
            OnAddListener();
        }

        /// <summary>
        /// Removes the same handler that Awake registered, so the event center stops invoking a
        /// destroyed panel.
        /// </summary>
        void OnDestroy()
        {
            OnRemoveListener();
        }

        void Init()
        {
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc, true, true);
            Reset();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(GEC.Table.EVENT_PLAYER_CHAT_DATA_RECEIVE, PlayerChat_Handler);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(GEC.Table.EVENT_PLAYER_CHAT_DATA_RECEIVE, PlayerChat_Handler);
        }
        /// <summary>
        /// Every head panel receives each chat event, and only the panel whose thisSeatId matches
        /// the sender reacts. The voice clip is chosen with the gender of whichever seat matches
        /// (self, left or right). If none matches, voicePath stays null and only the text bubble is
        /// shown.
        /// </summary>
        void PlayerChat_Handler(object data)
        {
            // A direct cast, so a payload of another type throws InvalidCastException.
            PlayChatData content = (PlayChatData)data;
            if (content.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(content);
                string voicePath = null;
                if (thisSeatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
                {
                    voicePath = TableVoiceHelper.Chat(MonoSingleton<TiandilaiziManager>.Instance.myGender, content);
                }
                else if (thisSeatId == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
                {
                    voicePath = TableVoiceHelper.Chat(MonoSingleton<TiandilaiziManager>.Instance.leftGender, content);
                }
                else if (thisSeatId == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
                {
                    voicePath = TableVoiceHelper.Chat(MonoSingleton<TiandilaiziManager>.Instance.rightGender, content);
                }
                if (voicePath != null)
                {
                    chatCom.PlayChatVoice(voicePath);
                }
            }
        }
        public void SetPlayerNormalInfo(TableSeat seat)
        {
            thisSeatInfo = seat;
            Reset();
            _goldInfo.localScale = Vector3.one;
            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;
            // The local player's title is drawn at full scale and other players' titles at 0.85.
            UpdateTitle(seat.titleGrade, (seat.uid == UserData.Instance.userId) ? 1 : 0.85f, seat.name);
            // 如果不是自己，那么金币与自己保持一致
            if (seat.uid != UserData.Instance.userId)
            {
                // Inside this branch the uid never equals the local user's, so the second argument
                // is always false.
                UpdatePlayerNormalGold(seat.buyinChip, seat.uid == UserData.Instance.userId);
            }
            UpdateUserAvatar(seat.purl, seat.headKindId);
            JudgeJiabeiFunc(seat.@double);
      
            // Identifies the seat by reference equality with the manager's dictionary entries. The
            // indexer throws KeyNotFoundException if a left or right id is missing. If the seat
            // matches neither, thisSeatId keeps its previous value, which the decoration lookups
            // below then use.
            if (seat == MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId])
            {
                thisSeatId = MonoSingleton<TiandilaiziManager>.Instance.leftSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId])
            {
                thisSeatId = MonoSingleton<TiandilaiziManager>.Instance.rightSeatId;
                SetGlodFlyTrans();
            }
            // Head frame worn at this seat's position. When nothing is worn, the frame load is
            // skipped.
            WoreItemData headitmedata =  DecorationMgr.Instance.GetWoreItemData(MonoSingleton<TiandilaiziManager>.Instance.SeatIdToIntSeatPosition(thisSeatId),DecorationType.HeadFrame);
            DecorationRewardData decorationReward = new DecorationRewardData();
            if (headitmedata != null)
            {
                decorationReward.kindId = headitmedata.kindId.ToString();
                decorationReward.picUrl = headitmedata.webPic;
                decorationReward.pic_dynamic_v2 = headitmedata.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(decorationReward);
            }
            SetDecoration_Bubble();
            SetGuajian(DecorationMgr.Instance.GetWoreItemData(MonoSingleton<TiandilaiziManager>.Instance.SeatIdToIntSeatPosition(thisSeatId),DecorationType.Pendant));
        }
        /// <summary>
        /// Resets the tint to opaque white first, so a pendant hidden earlier reappears. When there
        /// is no pendant or its URL is empty, the image is made fully transparent rather than
        /// deactivated.
        /// </summary>
        public void SetGuajian(WoreItemData woreItemData)
        {
            _guajianImg.GetComponent<Graphic>().color = Color.white;
            if(woreItemData == null ||woreItemData.webPic == "")
            {
       
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                return;
            }
            _guajianImg.ImgUrl = woreItemData.webPic;
            _guajianImg.imgSizeType = ImageSizeType.NativeSize;
        }
        /// <summary>
        /// Gold shows the sum of chip and tableChip, and the title value is titleNameNum plus one.
        /// thisSeatId is set here only on reconnect; in the normal flow SetMySeatInfo sets it.
        /// </summary>
        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;
            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1.0f, UserData.Instance.userName);
            UpdatePlayerNormalGold((UserData.Instance.chip + UserData.Instance.tableChip), true);
            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);
            DecorationRewardData decorationReward;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out decorationReward);
            LoadItemPicFromLocalOrWebForLobby(decorationReward);
            if (isReconnect)
            {
                thisSeatId = MonoSingleton<TiandilaiziManager>.Instance.mySeatId;
            }
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        /// <summary>
        /// Refreshes the local player's frame, bubble and pendant. It sets thisSeatId before
        /// SetDecoration_Bubble so the bubble uses the local seat position.
        /// </summary>
        public void UpdateMyPlayerDecoratin()
        {
            DecorationRewardData decorationReward;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out decorationReward);
            LoadItemPicFromLocalOrWebForLobby(decorationReward);
            thisSeatId = MonoSingleton<TiandilaiziManager>.Instance.mySeatId;
            SetDecoration_Bubble();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }
        public void JiesuanUpdateTitle(int title,string userName = "")
        {
            UpdateTitle(title,1f, userName);
        }

        public void SetMySeatInfo()
        {
            thisSeatId = MonoSingleton<TiandilaiziManager>.Instance.mySeatId;
            SetGlodFlyTrans();
            SetDecoration_Bubble();
        }

        /// <summary>
        /// Copies this seat's user, glory and decoration data into PersonalInfoMgr before opening
        /// the popup, which receives only the uid. It returns early when no other player's seat has
        /// been set.
        /// </summary>
        public void PlayerHeadFunc(Button btn)
        {
            if (thisSeatInfo == null) return;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
            MonoSingleton<TiandilaiziManager>.Instance.showSeatInfo = thisSeatInfo;
            DDZ.PersonalInfo.UserProfileUserInfo profileInfo = new PersonalInfo.UserProfileUserInfo();
            profileInfo.user_info = MonoSingleton<TiandilaiziManager>.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = profileInfo;

            PersonalInfo.UserProfileGloryInfo gloryInfo = new PersonalInfo.UserProfileGloryInfo();
            gloryInfo.glory_info = MonoSingleton<TiandilaiziManager>.Instance.showSeatInfo.glory_info;

            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = gloryInfo;

            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<TiandilaiziManager>.Instance.SeatIdToIntSeatPosition(thisSeatId) ;

            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<TiandilaiziManager>.Instance.showSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }

        /// <summary>
        /// A value of 2 shows the normal doubling badge and 4 the super one. Any other value, for
        /// example 1 or 3, hides both.
        /// </summary>
        public void JudgeJiabeiFunc(int multi)
        {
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
        public void ResetPlayerTCoin(long tcoin,bool isSelf =false)
        {
            UpdatePlayerNormalGold(tcoin,isSelf);
        }

        protected void SetDecoration_Bubble()
        {
            chatCom.SetDecorationInTable_Bubble(MonoSingleton<TiandilaiziManager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }

        /// <summary>
        /// Registers the same transform as both parent and destination for gold-fly effects at this
        /// seat's position.
        /// </summary>
        void SetGlodFlyTrans()
        {
            var tmpPosition = MonoSingleton<TiandilaiziManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            TDLZTableFxCtrl.Instance.SetDicFlyParent(tmpPosition, _goldFlyFxParent);
            TDLZTableFxCtrl.Instance.SetDicFlyDest(tmpPosition, _goldFlyFxParent);
        }
        
        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }
    }
}
