/*
 * Runs one player's head panel at a four-seat card table. It fills the title, chip balance,
 * avatar, head frame, pendant, chat bubble and honor badge, either from a TableSeat or from the
 * local user's data, and can start a designation popup once all four seats hold users. It listens
 * on the shared EventCenter for chat, share-table tips and landlord-tag changes, and each handler
 * filters by the seat or user id this head holds. thisSeatId must be set before the seat-position
 * lookups for decorations, bubbles and fly effects run. Clicking the head copies the stored seat
 * into PersonalInfoMgr and opens the info window.
 */
using DDZ.PersonalInfo;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace DDZ
{
    /// <summary>
    /// The class is not declared partial, so the UI references it drives (buttons, images, chat,
    /// emoji and share components) come from TALVARIOHeadBase.
    /// </summary>
    public class TALVARIOHeadPlayerInfo : TALVARIOHeadBase
    {
        /// <summary>
        /// Compared against event payload seat ids, and converted to a seat position for
        /// decoration, bubble and fly-effect lookups.
        /// </summary>
        private int thisSeatId;
        /// <summary>
        /// Matched against the user ids in the share-table results to decide whether this head
        /// shows a share tip.
        /// </summary>
        private int thisUserId;
        /// <summary>
        /// Seat last passed to SetPlayerNormalInfo. While it is null, PlayerHeadFunc ignores clicks
        /// and SetPlayerGold only updates the display.
        /// </summary>
        private TableSeat thisSeatInfo;
        /// <summary>
        /// Heads of other players are drawn at 80% of the size of the local player's head.
        /// </summary>
        private Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);
        // 展示称号特效的结束时间
        private float showDesignationTime = 0;
        private Sequence seq;
        private bool isSelfShowDesiAni = false;

        /// <summary>
        /// Wires the click handler and the three event listeners once per instance. OnDestroy
        /// unregisters the same three handlers, so registrations stay paired.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Init();
            OnAddListener();
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }

        private void Init()
        {
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc, true, true);
            Reset();
        }

        void OnAddListener()
        {
            // Every head registers for the same events, which is why each handler checks its own
            // seat or user id.
            EventCenter.Instance.Register((uint)EventId.PlayerChat, PlayerChat_Handler);
            EventCenter.Instance.Register((uint)EventId_Tuokai.TUOKAI_SHARETABLE_TIP, ShareTableTip_Handler);
            EventCenter.Instance.Register((uint)EventId.ChangeDiZhuTagState, ChangeDiZhuTagState);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister((uint)EventId.PlayerChat, PlayerChat_Handler);
            EventCenter.Instance.Unregister((uint)EventId_Tuokai.TUOKAI_SHARETABLE_TIP, ShareTableTip_Handler);
            EventCenter.Instance.Unregister((uint)EventId.ChangeDiZhuTagState, ChangeDiZhuTagState);
        }

        /// <summary>
        /// Waits one frame before playing. It is an iterator, so it must be run through
        /// StartCoroutine; a plain call does nothing.
        /// </summary>
        public IEnumerator PlayEmoji(string name)
        {
            yield return null;
            emojiCom.PlayEmoji(name);
        }

        /// <summary>
        /// A payload that is not a PlayChatData throws on the cast. Only the head whose seat
        /// matches shows the chat. The voice gender is chosen by which of the four table slots the
        /// seat fills; if none match, or no voice name comes back, only the text is shown.
        /// </summary>
        private void PlayerChat_Handler(object data)
        {
            PlayChatData playChatData = (PlayChatData)data;
            if (playChatData.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(playChatData);
                //处理聊天语音 
                string voiceName = null;
                if (thisSeatId == TALVARIOManager.Instance.mySeatId)
                {
                    voiceName = TableVoiceHelper.Chat(TALVARIOManager.Instance.myGender, playChatData);
                }
                else if (thisSeatId == TALVARIOManager.Instance.leftSeatId)
                {
                    voiceName = TableVoiceHelper.Chat(TALVARIOManager.Instance.leftGender, playChatData);
                }
                else if (thisSeatId == TALVARIOManager.Instance.rightSeatId)
                {
                    voiceName = TableVoiceHelper.Chat(TALVARIOManager.Instance.rightGender, playChatData);
                }
                else if (thisSeatId == TALVARIOManager.Instance.oppositeSeatId)
                {
                    voiceName = TableVoiceHelper.Chat(TALVARIOManager.Instance.oppositeGender, playChatData);
                }

                if (voiceName != null)
                {
                    chatCom.PlayChatVoice(voiceName);
                }

            }
        }

        /// <summary>
        /// Type 0 is a share-window result and is matched on fromUserId, then shows the tip. Type 1
        /// is matched on tryUserId and shows the thank-you tip. Other types, or a head without
        /// shareTableCom, do nothing.
        /// </summary>
        private void ShareTableTip_Handler(int type)
        {
            if (shareTableCom != null)
            {
                if ((type == 0 && thisUserId == MonoSingleton<TableManager>.Instance.tableShareWndResult.fromUserId) || (type == 1 && thisUserId == MonoSingleton<TableManager>.Instance.useOtherShareBgResult.tryUserId))
                {
                    if (type == 0)
                    {
                        shareTableCom.ShowTipCom();
                    }
                    else
                    {
                        shareTableCom.ShowThankTip();
                    }
                }
            }

        }

        /// <summary>
        /// Only stores the ids; nothing on screen is refreshed.
        /// </summary>
        public void SetPlayerDataInfo(int userId, int seatId)
        {
            thisSeatId = seatId;
            thisUserId = userId;
        }
        /// <summary>
        /// Order matters: it resets the head and hides the badge, scales the head, may start the
        /// designation popup, then sets title, chips and avatar. After that it sets thisSeatId and
        /// the fly targets for non-local seats, and only then runs the seat-position lookups for
        /// frame, bubble and pendant.
        /// </summary>
        public void SetPlayerNormalInfo(TableSeat seat, Transform parent, Vector3 pos, bool isSelf = false)
        {
            thisSeatInfo = seat;

            Reset();
            ClearHonorDesignation();

            //重连只播放头像
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                // This flag lives on TALVARIOManager, so clearing it on reconnect blocks the popup
                // for every head, not just this one. It is not restored here.
                MonoSingleton<TALVARIOManager>.Instance.canShowDesignationAni = false;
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

            // Seats are compared by reference below, so seat must be the same object stored in
            // tableseatDict for the positional branches to match.
            TableSeat mySeat = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId];
            TableSeat leftSeat = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.leftSeatId];
            TableSeat oppositeSeat = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId];
            TableSeat rightSeat = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.rightSeatId];

            //播放称号弹出框
            if (mySeat.uid > 0 && leftSeat.uid > 0 && oppositeSeat.uid > 0 && rightSeat.uid > 0 && parent != null && MonoSingleton<TALVARIOManager>.Instance.canShowDesignationAni)
            {
                //系统称号弹框父级
                Vector3 desiTrans_System = pos;
                //村村称号弹框父级
                Vector3 desiTrans_Village = pos;

                //我的id
                if (seat == mySeat)
                {
                    // For the local seat, the system popup sits at minus half the parent's local x
                    // and 300 above pos. For example, a parent x of 400 gives a popup x of -200.
                    // The village popup stays at pos.
                    float scale = parent.localPosition.x / 2;
                    desiTrans_System = new Vector3(-scale, pos.y + 300f, pos.z);
                }
                else if (seat == rightSeat)
                {
                    // The right and opposite seats put the system popup 200 to the left and 41
                    // down; the left seat mirrors this with +200. The village popup is always just
                    // 41 down.
                    desiTrans_System = pos + new Vector3(-200f, -41f, 0);
                    desiTrans_Village = pos + new Vector3(0f, -41f, 0);
                }
                else if (seat == oppositeSeat)
                {
                    desiTrans_System = pos + new Vector3(-200f, -41f, 0);
                    desiTrans_Village = pos + new Vector3(0f, -41f, 0);
                }
                else if (seat == leftSeat)
                {
                    desiTrans_System = pos + new Vector3(200f, -41f, 0);
                    desiTrans_Village = pos + new Vector3(0f, -41f, 0);
                }

                // The honor popup needs all three conditions, and its callback shows _honorImg
                // once it finishes. Otherwise the ordinary popup runs only outside a reconnect and
                // only when the user's designation has a picture.
                bool isPokerUnion = HallInfo.Instance.isPokerUnionAnchor;
                bool CanApplyHonor = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
                int designationType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(seat.uid);
                if (isPokerUnion && CanApplyHonor && designationType != 0)
                {
                    MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni_Honor(parent, desiTrans_System, desiTrans_Village, seat.user_info, _userAvatarInfo, designationType, () =>
                    {
                        _honorImg.gameObject.SetActiveEx(true);
                    });
                }
                else
                {
                    if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && seat.user_info.designation != null && seat.user_info.designation.pic != null)
                    {
                        MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, desiTrans_System, desiTrans_Village, seat.user_info, _userAvatarInfo);
                    }
                }
            }

            // In replay, the replayed user counts as "own". That user gets title scale 1 and the
            // self chip style; everyone else gets 0.8.
            int glodUserId = UserData.Instance.userId;
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                glodUserId = MonoSingleton<ReplayManager>.Instance.replayUserId;
            }
            UpdateTitle(seat.titleGrade, seat.uid == glodUserId ? 1f : .8f, seat.name);
            SetPlayerGold(seat.buyinChip, seat.uid == glodUserId);
            UpdateUserAvatar(seat.purl, seat.headKindId);

            // Only the left, right and opposite seats set thisSeatId and register fly targets
            // here. The local seat relies on SetMySeatInfo for this.
            if (seat == TALVARIOManager.Instance.tableseatDict[TALVARIOManager.Instance.leftSeatId])
            {
                thisSeatId = TALVARIOManager.Instance.leftSeatId;
                SetGlodFlyTrans();

            }
            else if (seat == TALVARIOManager.Instance.tableseatDict[TALVARIOManager.Instance.rightSeatId])
            {
                thisSeatId = TALVARIOManager.Instance.rightSeatId;
                SetGlodFlyTrans();

            }
            else if (seat == TALVARIOManager.Instance.tableseatDict[TALVARIOManager.Instance.oppositeSeatId])
            {
                thisSeatId = TALVARIOManager.Instance.oppositeSeatId;
                SetGlodFlyTrans();

            }

            // The head frame comes from whatever is worn at this seat position; if nothing is
            // worn, no frame is loaded.
            WoreItemData woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(TALVARIOManager.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
            DecorationRewardData showItemData = new DecorationRewardData();
            if (woreItemData != null)
            {
                showItemData.kindId = woreItemData.kindId.ToString();
                showItemData.picUrl = woreItemData.webPic;
                showItemData.pic_dynamic_v2 = woreItemData.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(showItemData);
            }

            SetDecoration_Bubble();
            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(TALVARIOManager.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant));

            // Loads the badge sprite. The badge is shown here only on reconnect; on a normal entry
            // the honor popup's callback shows it.
            SetHonorImg(seat.uid);
        }

        /// <summary>
        /// A null item removes any pendant effect and makes the image fully transparent. Otherwise
        /// the pendant gets its own Canvas sorted 4 above the enclosing panel and uses the first
        /// source configured: a prefab effect (the image stays transparent), then a local image
        /// path, then the web picture URL.
        /// </summary>
        public void SetGuajian(WoreItemData woreItemData)
        {
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                return;
            }
            //这里设置特效父级对象
            Transform tf = _guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(tf);
            Canvas panel = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>();
            int curSortingOrder = panel.sortingOrder;
            Canvas canvas = tf.gameObject.TryAddComponent<Canvas>();
            tf.gameObject.SetActiveEx(true);
            canvas.pixelPerfect = false;
            canvas.overrideSorting = true;
            //四人斗地主的单个UIViewPanel
            canvas.sortingOrder = curSortingOrder + 4;
            // The config key is built from the kind id; for example, kindId 1203 gives
            // "item:1203".
            string key = $"item:{woreItemData?.kindId}";
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string prefabPath, key, "prefabPath"))
            {
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(curSortingOrder, tf, Convert.ToInt32(woreItemData.kindId), prefabPath);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string path_2, key, "imagePath"))
            {
                GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), path_2, ImageSizeType.NativeSize);
            }
            else
            {
                _guajianImg.gameObject.SetActive(true);

                _guajianImg.ImgUrl = woreItemData.webPic;
                _guajianImg.imgSizeType = ImageSizeType.NativeSize;
            }
        }
        /// <summary>
        /// A designation type of 1 selects one sprite and any other nonzero type selects the other.
        /// The sprite arrives asynchronously and is assigned only if the load returns something.
        /// Visibility is set at once, separately from the load, and is true only on reconnect.
        /// </summary>
        public void SetHonorImg(int userId)
        {
            bool isPokerUnion = HallInfo.Instance.isPokerUnionAnchor;
            bool CanApplyHonor = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
            int designationType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(userId);
            if (isPokerUnion && CanApplyHonor && designationType != 0)
            {
                string loadPath = designationType == 1 ? "UI/Atlas/villageOfAnchor/villageHonor/honor_juji.png" : "UI/Atlas/villageOfAnchor/villageHonor/honor_cishan.png";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(loadPath, typeof(Sprite), imgSp =>
                {
                    if (imgSp != null)
                    {
                        _honorImg.sprite = (Sprite)imgSp;
                    }
                }, true, false);
            }
            _honorImg.gameObject.SetActiveEx(isPokerUnion && CanApplyHonor && designationType != 0 && MonoSingleton<TableLogicCtrl>.Instance.IsReconnect());
        }
        /// <summary>
        /// isReconnect is ignored; this only forwards to UpdateMyPlayer.
        /// </summary>
        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            UpdateMyPlayer();
        }

        /// <summary>
        /// Uses local UserData rather than a seat. The chips shown are the wallet plus the table
        /// chips, always in the self style at full scale.
        /// </summary>
        public void UpdateMyPlayer()
        {
            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;
            {
                UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1, UserData.Instance.userName);
                SetPlayerGold(UserData.Instance.chip + UserData.Instance.tableChip, true);
                UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);
                DecorationRewardData showItemData;
                Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out showItemData);//钢笔
                LoadItemPicFromLocalOrWebForLobby(showItemData);//钢笔
                Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
                SetHonorImg(UserData.Instance.userId);
            }
        }
        /// <summary>
        /// Replay skips this, because replay data fills the head. Otherwise it refreshes
        /// decorations only, and sets thisSeatId to the local seat before the bubble lookup reads
        /// it.
        /// </summary>
        public void UpdateMyPlayerDecoratin()
        {
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return; //回放时候用回放name、等赋值
            }
            DecorationRewardData showItemData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out showItemData);
            LoadItemPicFromLocalOrWebForLobby(showItemData);
            thisSeatId = TALVARIOManager.Instance.mySeatId;
            SetDecoration_Bubble();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        //结算用来更新用
        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            UpdateTitle(title, 1f, userName);
        }

        /// <summary>
        /// Local-seat counterpart of the branches in SetPlayerNormalInfo. thisSeatId must be set
        /// first, because both the fly targets and the bubble derive the seat position from it.
        /// </summary>
        public void SetMySeatInfo()
        {
            thisSeatId = TALVARIOManager.Instance.mySeatId;
            SetGlodFlyTrans();
            SetDecoration_Bubble();
        }
        /// <summary>
        /// Publishes this seat's id, position, profile, glory info and worn decorations into
        /// PersonalInfoMgr and TALVARIOManager.showSeatInfo before opening the window for the
        /// seat's uid.
        /// </summary>
        public void PlayerHeadFunc(Button btn)
        {
            if (thisSeatInfo == null)
            {
                return;
            }

            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;

            TALVARIOManager.Instance.showSeatInfo = thisSeatInfo;
            UserProfileUserInfo tableCheckUserInfo = new UserProfileUserInfo();
            tableCheckUserInfo.user_info = TALVARIOManager.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = tableCheckUserInfo;

            UserProfileGloryInfo tableCheckGloryInfo = new UserProfileGloryInfo();
            tableCheckGloryInfo.glory_info = TALVARIOManager.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = tableCheckGloryInfo;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = TALVARIOManager.Instance.SeatIdToIntSeatPosition(thisSeatId);

            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(TALVARIOManager.Instance.showSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }

        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            SetPlayerGold(tcoin, isSelf);
        }
        #region  改变人物携带余额 飞金币刷新
        /// <summary>
        /// Keeps the stored seat's buyinChip equal to the amount shown.
        /// </summary>
        public void SetPlayerGold(long tcoin, bool isSelf = false)
        {
            if (thisSeatInfo != null)
            {
                thisSeatInfo.buyinChip = tcoin;
            }
            UpdatePlayerNormalGold(tcoin, isSelf);
        }

        /// <summary>
        /// Same as SetPlayerGold, but one frame later; it must be started as a coroutine.
        /// </summary>
        public IEnumerator ResetPlayerTCoinCoroutine(long tcoin, bool isSelf = false)
        {
            yield return null;
            SetPlayerGold(tcoin, isSelf);
        }
        #endregion

        protected void SetDecoration_Bubble()
        {
            chatCom.SetDecorationInTable_Bubble(TALVARIOManager.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }

        /// <summary>
        /// Registers _goldFlyFxParent as both the fly parent and the destination, plus the
        /// lightning root, start and end, with TALVARIOTableFxCtrl under this seat position.
        /// </summary>
        private void SetGlodFlyTrans()
        {
            int intSeatPosition = TALVARIOManager.Instance.SeatIdToIntSeatPosition(thisSeatId);
            TALVARIOTableFxCtrl.Instance.SetDicFlyParent(intSeatPosition, _goldFlyFxParent);
            TALVARIOTableFxCtrl.Instance.SetDicFlyDest(intSeatPosition, _goldFlyFxParent);
            TALVARIOTableFxCtrl.Instance.SetDicFlyShandian(intSeatPosition, shandian_Root.transform);
            TALVARIOTableFxCtrl.Instance.SetDicFlyShandianStart(intSeatPosition, shandian_start.transform);
            TALVARIOTableFxCtrl.Instance.SetDicFlyShandianEnd(intSeatPosition, shandian_end.transform);
        }
        /// <summary>
        /// 改变地主标注状态
        /// </summary>
        /// <param name="seatId">座位Id</param>
        private void ChangeDiZhuTagState(int seatId)
        {
            // Every head receives this event; the matching head shows the tag and all others hide
            // it.
            ShowDiZhuTag(thisSeatId == seatId, 0);
        }

        /// <summary>
        /// 改变AIHead的显示状态
        /// </summary>
        /// <param name="showAi">是否展示AIHead</param>
        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }
       
        /// <summary>
        /// 确保重连时头像称号隐藏
        /// </summary>
        public void ClearHonorDesignation()
        {
            _honorImg.gameObject.SetActiveEx(false);
        }
    }
}
