/*
 * Shows one seat's player head on the go-fast table: avatar, title, head frame, pendant and chat
 * bubble, plus a click that opens that player's profile window. Other players' heads are filled
 * from a TableSeat through SetPlayerNormalInfo, while the local player's head reads UserData
 * through SetMyPlayerNormalInfo and UpdateMyPlayer. thisSeatId is the shared key that decorations,
 * chat events and the profile popup all use to find the seat, so it must be set before those paths
 * run. Event listeners are added in Awake and removed in OnDestroy, and the MatchPlayerCoinSet2109
 * event drops the stored seat so later clicks do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;
using QFramework;

namespace DDZ.UI
{
    public class TableGoFastPlayerInfo : TableGoFastHeadBase
    {
        /// <summary>Whether a seat's card count and warning light show: C_0 hidden, C_1 shown.</summary>
        public enum CARDSTYLE { C_0, C_1 }
        /// <summary>
        /// Seat data from the last SetPlayerNormalInfo call; it is null before that call and after
        /// ClearPlayerData, and PlayerHeadFunc returns early while it is null.
        /// </summary>
        TableSeat thisSeatInfo;
        private bool isMyHead;
        /// <summary>
        /// Seat id used to look up decorations, match incoming chat and pick the voice gender; it
        /// is set by SetPlayerNormalInfo, SetPlayerDataInfo, SetMySeatInfo,
        /// UpdateMyPlayerDecoratin, or UpdateMyPlayer on reconnect.
        /// </summary>
        private int thisSeatId;
        /// <summary>
        /// Only SetPlayerDataInfo sets this; until then it stays 0, and ShareTableTip_Handler
        /// compares it with the share results' user ids.
        /// </summary>
        private int thisUserId;
        /// <summary>
        /// Other players' heads are drawn at 80% of the size of the local player's head.
        /// </summary>
        Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);
        private Vector3 BombCountPos;
        private float showDesignationTime;
        private DG.Tweening.Sequence seq;
        private bool isSelfShowDesiAni;
		/// <summary>
		/// Kept so that later UpdateMyPlayer calls still know whether the head was first set up
		/// after a reconnect.
		/// </summary>
		private bool _isReconnect = false;
		private DG.Tweening.Tween _chatTween;

		protected override void Awake()
        {
            base.Awake();
            Init();
            RegisterEvent();
        }

        private void OnDestroy()
        {
            base.OnDestroy();
            UnregisterEvent();
        }

        #region Init

        private void Init()
        {
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc);
            Reset();
        }

        #endregion

        #region Event

        private void RegisterEvent()
        {
            EventCenter.Instance.Register(EventId.MatchPlayerCoinSet2109, ClearPlayerData);
            EventCenter.Instance.Register(EventId.OnChatConfig, PlayerChat_Handler);
            EventCenter.Instance.Register(EventId.TableShareTip, ShareTableTip_Handler);
        }

        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(EventId.MatchPlayerCoinSet2109, ClearPlayerData);
            EventCenter.Instance.Unregister(EventId.OnChatConfig, PlayerChat_Handler);
            EventCenter.Instance.Unregister(EventId.TableShareTip, ShareTableTip_Handler);
        }


        #endregion
        #region SetData

        /// <summary>
        /// Fills another player's head from a seat record, plays the designation animation when it
        /// applies, and then loads that seat's head frame, chat bubble and pendant, all of which
        /// are looked up through thisSeatId.
        /// </summary>
        public void SetPlayerNormalInfo(TableSeat seat, Transform parent, Vector3 pos,  bool isSelf = false, bool showAni = false)
        {
            thisSeatInfo = seat;
            Reset();

            // On reconnect the flag on the shared manager is turned off, so this head and all
            // later calls skip the designation animation.
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                MonoSingleton<GoFastManager>.Instance.canShowDesignationAni = false;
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

            // All four seat ids must be keys of tableseatDict. has4Player is true only when every
            // seat has a uid above 0, which means the table is full.
            TableSeat mySeatInfo = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.mySeatId];
            TableSeat leftSeatInfo = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId];
            TableSeat rightSeatInfo = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId];
            TableSeat oppositeSeatInfo = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId];
            bool has4Player = mySeatInfo.uid > 0 && leftSeatInfo.uid > 0 && rightSeatInfo.uid > 0 && oppositeSeatInfo.uid > 0;
         
            // The animation plays only when the caller asks for it, this is not a reconnect, the
            // player has a designation picture and all four seats are taken.
            if (showAni && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect()
                && seat.user_info.designation != null && seat.user_info.designation.pic != null && has4Player)
            {
                if (MonoSingleton<GoFastManager>.Instance.canShowDesignationAni && parent != null)
                {
                    Vector3 aniPos = pos;
                    Vector3 headFrameP = pos;

                    // Offsets depend on which seat this is. For the local seat the animation is
                    // centred at minus half the parent's x, for example a parent x of 400 gives
                    // aniPos.x -200, and it is raised 300 units. The right seat shifts 200 to the
                    // left, the left and opposite seats shift 200 to the right, and for these
                    // three seats the head-frame point sits 41 units below pos.
                    if (seat == mySeatInfo)
                    {
                        float panelPosX = parent.localPosition.x / 2;
                        aniPos = new Vector3(-panelPosX, pos.y + 300, pos.z);
                    }
                    else if (seat == rightSeatInfo)
                    {
						aniPos = pos + new Vector3(-200, -8, 0);
						headFrameP = pos + new Vector3(0, -31 - 10, 0);
                    }
                    else if (seat == leftSeatInfo)
                    {
                        aniPos = pos + new Vector3(200, -8, 0);
						headFrameP = pos + new Vector3(0, -31 - 10, 0);
                    }
                    else if (seat == oppositeSeatInfo)
                    {
                        aniPos = pos + new Vector3(200, -8, 0);
						headFrameP = pos + new Vector3(0, -31 - 10, 0);
                    }

					MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, aniPos, headFrameP, seat.user_info, _userAvatarInfo);
                }
            }
            // Other players' titles are drawn at scale 0.8, and the local player's at 1.
            UpdateTitle(seat.titleGrade, 0.8f, seat.name);
            UpdateUserAvatar(seat.purl, seat.headKindId);
            // The seat is matched by reference against the left, right and opposite seats only, so
            // if it is the local seat, thisSeatId keeps its earlier value.
            if (seat == MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId])
            {
                thisSeatId = MonoSingleton<GoFastManager>.Instance.leftSeatId;
            }
            else if (seat == MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId])
            {
                thisSeatId = MonoSingleton<GoFastManager>.Instance.rightSeatId;
            }
            else if (seat == MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId])
            {
                thisSeatId = MonoSingleton<GoFastManager>.Instance.oppositeSeatId;
            }

            // The head frame is loaded only when the seat position has a worn frame; otherwise
            // nothing is loaded here.
            WoreItemData itemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<GoFastManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
            DecorationRewardData data = new DecorationRewardData();
            if (itemData != null)
			{
				data.kindId = itemData.kindId.ToString();
				data.picUrl = itemData.webPic;
				data.pic_dynamic_v2 = itemData.pic_dynamic_v2;
				LoadItemPicFromLocalOrWebForLobby(data);
			}

			SetDecoration_Bubble();

            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<GoFastManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant));
        }

		/// <summary>
		/// A null item clears any effect and makes the pendant fully transparent. Otherwise the
		/// item config is tried in order: an effect prefab, then a local image path, then the
		/// item's web picture at native size.
		/// </summary>
		public void SetGuajian(WoreItemData woreItemData)
		{
			if (woreItemData == null)
			{
				MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
				_guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
				return;
			}

			var psTrans = _guajianImg.transform;
			MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(psTrans);

			// The pendant gets its own Canvas sorted 4 above the enclosing layer's canvas, so it
			// draws over the rest of the head.
			var order = gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>().sortingOrder;

			var canvas = psTrans.gameObject.TryAddComponent<Canvas>();
			canvas.gameObject.SetActiveEx(true);
			canvas.pixelPerfect = false;
			canvas.overrideSorting = true;
			canvas.sortingOrder = order + 4;

			// The config key is "item:" followed by the kind id, for example kind id 1001 gives
			// "item:1001".
			var key = $"item:{woreItemData?.kindId}";
			if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string effectPath, key, "prefabPath"))
			{
				// For an effect pendant the image is kept transparent, so only the effect shows.
				_guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
				// kindId is converted with Convert.ToInt32, which throws when the id is not
				// numeric.
				MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(order, psTrans, Convert.ToInt32(woreItemData.kindId), effectPath, false);
			}
			else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imagePath, key, "imagePath"))
			{
				GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), imagePath);
			}
			else
			{
				_guajianImg.gameObject.SetActive(true);
				_guajianImg.ImgUrl = woreItemData.webPic;
				_guajianImg.imgSizeType = ImageSizeType.NativeSize;
			}
		}

		/// <summary>
		/// Stores the reconnect flag before UpdateMyPlayer reads it.
		/// </summary>
		public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            _isReconnect = isReconnect;
            UpdateMyPlayer();
        }
        /// <summary>
        /// Marks this head as the local player's and draws it at full scale, with the title,
        /// avatar, head frame and pendant taken from the local user's own data.
        /// </summary>
        public void UpdateMyPlayer()
        {
            isMyHead = true;
            BG_OFFSET_NORMAL = 142;
            _userAvatarInfo.localScale = Vector3.one;
            // The stored title number is offset by one before it is passed as the grade.
            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1, UserData.Instance.userName);
            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);
            DecorationRewardData data;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out data);
            LoadItemPicFromLocalOrWebForLobby(data);

            // thisSeatId changes here only on reconnect; otherwise it keeps the value set by
            // SetPlayerDataInfo or SetMySeatInfo.
            if (_isReconnect)
            {
                thisSeatId = MonoSingleton<GoFastManager>.Instance.mySeatId;
            }

			Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }
        /// <summary>
        /// Refreshes the local player's frame, bubble and pendant. thisSeatId is set before
        /// SetDecoration_Bubble because the bubble lookup reads it.
        /// </summary>
        public void UpdateMyPlayerDecoratin()
        {
			DecorationRewardData data;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out data);
            LoadItemPicFromLocalOrWebForLobby(data);
            thisSeatId = MonoSingleton<GoFastManager>.Instance.mySeatId;

            SetDecoration_Bubble();
			Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        public void SetMySeatInfo()
        {
            thisSeatId = MonoSingleton<GoFastManager>.Instance.mySeatId;

            SetDecoration_Bubble();
        }
        /// <summary>
        /// Opens the profile and magic-item window for this seat. It first copies the seat's user,
        /// glory and decoration data into PersonalInfoMgr, because the window reads them from
        /// there.
        /// </summary>
        public void PlayerHeadFunc(Button btn)
        {
            if (thisSeatInfo == null)
            {
                return;
            }
			{
				Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
			}

			{
			    MonoSingleton<GoFastManager>.Instance.pdkShowSeatInfo = thisSeatInfo;
				var userInfo = new DDZ.PersonalInfo.UserProfileUserInfo();  
			    userInfo.user_info = MonoSingleton<GoFastManager>.Instance.pdkShowSeatInfo.user_info;
			    Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = userInfo;

				var gloryInfo = new DDZ.PersonalInfo.UserProfileGloryInfo();
			    gloryInfo.glory_info = MonoSingleton<GoFastManager>.Instance.pdkShowSeatInfo.glory_info;
			    Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = gloryInfo;

			    Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<GoFastManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
			    Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<GoFastManager>.Instance.pdkShowSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
			    Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
			}
		}
        public void ClearPlayerData()
        {
            thisSeatInfo = null;
        }

        /// <summary>
        /// Plays chat text and voice only when the event's seat matches this head. The voice uses
        /// the gender stored for that seat, and if no voice is found only the text is shown. The
        /// cast throws when the payload is not PlayChatData.
        /// </summary>
        private void PlayerChat_Handler(object data)
        {
            PlayChatData _data = (PlayChatData)data;
            if (_data.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(_data);
                string voice = null;
                if (thisSeatId == MonoSingleton<GoFastManager>.Instance.mySeatId)
                {
                    voice = TableVoiceHelper.Chat(MonoSingleton<GoFastManager>.Instance.myGender, _data);
                }
                else if (thisSeatId == MonoSingleton<GoFastManager>.Instance.leftSeatId)
                {
                    voice = TableVoiceHelper.Chat(MonoSingleton<GoFastManager>.Instance.leftGender, _data);
                }
                else if (thisSeatId == MonoSingleton<GoFastManager>.Instance.rightSeatId)
                {
                    voice = TableVoiceHelper.Chat(MonoSingleton<GoFastManager>.Instance.rightGender, _data);
                }
                else if (thisSeatId == MonoSingleton<GoFastManager>.Instance.oppositeSeatId)
                {
                    voice = TableVoiceHelper.Chat(MonoSingleton<GoFastManager>.Instance.oppositeGender, _data);
                }

                if (voice != null)
                {
                    chatCom.PlayChatVoice(voice);
                }
            }
        }

        /// <summary>
        /// Type 0 shows the tip on the head of the user who shared the table, and type 1 shows a
        /// thank-you on the head of the user who used someone else's share background. Any other
        /// type is ignored.
        /// </summary>
        private void ShareTableTip_Handler(int type)
        {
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
        #endregion
        public void SetPlayerDataInfo(int userId, int seatId)
        {
            thisSeatId = seatId;
            thisUserId = userId;
        }
        /// <summary>
        /// Returns 0 for the opposite seat or for a seat id that matches none of the left, right or
        /// local seats.
        /// </summary>
        int GetSeatRoleId()
        {
            int data = 0;
            if (thisSeatId == MonoSingleton<GoFastManager>.Instance.leftSeatId)
            {
                data = MonoSingleton<GoFastManager>.Instance.GetLeftAvatarID();
            }
            else if (thisSeatId == MonoSingleton<GoFastManager>.Instance.rightSeatId)
            {
                data = MonoSingleton<GoFastManager>.Instance.GetRightAvatarID();
            }
            else if (thisSeatId == MonoSingleton<GoFastManager>.Instance.mySeatId)
            {
                data = UserData.Instance.currAvatar;
            }
            return data;
        }
        
        /// <summary>
        /// The bubble style is chosen by the seat position derived from thisSeatId.
        /// </summary>
        protected void SetDecoration_Bubble()
        {
            chatCom.SetDecorationInTable_Bubble(MonoSingleton<GoFastManager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }

        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }
    }
}
