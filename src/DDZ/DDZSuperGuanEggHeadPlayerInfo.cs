/*
 * Fills one seat's head panel from table data and reacts to table events for that seat. Awake runs
 * the base set-up, hooks the head button, collapses the panel and subscribes to chat and share-tip
 * events, which OnDestroy unsubscribes. thisSeatId selects the chat voice, the gold-fly targets
 * and the worn decorations, so it must be set before those run. SetPlayerNormalInfo sets it for
 * the left, right and opposite seats, and SetMySeatInfo or UpdateMyPlayerDecoratin set it for the
 * own seat. thisSeatInfo is set only by SetPlayerNormalInfo; it gates the head click and receives
 * gold updates.
 */
using System;
using DG.Tweening;
using DDZ.UI;
using DDZ.PersonalInfo;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZSuperGuanEggHeadPlayerInfo : DDZSuperGuanEggHeadBase
    {

        private int thisSeatId;
        private int thisUserId;
        /// <summary>
        /// Scale for other players' normal info and avatar; the own seat uses 1.
        /// </summary>
        private Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);
        /// <summary>
        /// Null until SetPlayerNormalInfo runs; PlayerHeadFunc ignores clicks while it is null.
        /// </summary>
        private DDZ.Table.TableSeat thisSeatInfo;
        private float showDesignationTime = 0;
        private Sequence seq = null;
        private bool isSelfShowDesiAni = false;

        protected override void Awake()
        {
            // Order matters: base.Awake fills the cached references that this class's Init and
            // Reset then use.
            base.Awake();
            Init();
            OnAddListener();
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }
        // 头像属性初始化
        private void Init()
        {         
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc);
            Reset();
        }
        // 添加监听
        private void OnAddListener()
        {
            EventCenter.Instance.Register(NetDefine.SLOT_EVENT_ID.ET_PLAYER_EMOJI, PlayerChat_Handler);
            EventCenter.Instance.Register(NetDefine.SLOT_EVENT_ID.ET_SHARE_TABLE_TIP, ShareTableTip_Handler);
        }
        // 移除监听
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(NetDefine.SLOT_EVENT_ID.ET_PLAYER_EMOJI, PlayerChat_Handler);
            EventCenter.Instance.Unregister(NetDefine.SLOT_EVENT_ID.ET_SHARE_TABLE_TIP, ShareTableTip_Handler);
        }

        private void PlayerChat_Handler(object data)
        {
            //玩家聊天的回调
            PlayChatData chatData = (PlayChatData)data;
            // Every head receives every chat event and acts only on the one for its own seat; data
            // must be a PlayChatData.
            if (chatData.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(chatData);

                // The voice gender comes from whichever of the four seat ids matches. When none
                // matches, or TableVoiceHelper returns null, only chatCom.PlayerChat runs and no
                // voice plays.
                string path = null;
                if (thisSeatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
                {
                    path = TableVoiceHelper.Chat(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId)
                {
                    path = TableVoiceHelper.Chat(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId)
                {
                    path = TableVoiceHelper.Chat(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
                {
                    path = TableVoiceHelper.Chat(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender, chatData);
                }

                if (path != null)
                {
                    chatCom.PlayChatVoice(path);
                }

            }
        }

        private void ShareTableTip_Handler(int type)
        {
            // Type 0 matches thisUserId against fromUserId of the share window result, and type 1
            // against tryUserId of the other-share-background result. Other types, and heads
            // without a UIShareTableCom, are ignored. thisUserId is set only by SetPlayerDataInfo
            // and is 0 until then.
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

        // 其余玩家信息
        public void SetPlayerDataInfo(int userId, int seatId)
        {
            thisSeatId = seatId;
            thisUserId = userId;
        }

        public void SetPlayerNormalInfo(DDZ.Table.TableSeat seat, Transform parent, Vector3 pos, bool isSelf = false)
        {
            thisSeatInfo = seat;
            // Starts from Reset so nothing of a previous occupant stays visible, then scales the
            // parts back in: 1 for the own seat, 0.8 for others.
            Reset();
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                // On reconnect the manager's flag is switched off, and nothing here switches it
                // back on, so the designation check below fails for later calls as well.
                MonoSingleton<DDZSuperGuanEggManager>.Instance.canShowDesignationAni = false;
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
            _goldInfo.localScale = Vector3.one;

            //增加判断当前玩家是否都已入座
            DDZ.Table.TableSeat selfseat = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId];
            DDZ.Table.TableSeat leftseat = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId];
            DDZ.Table.TableSeat oppseat = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId];
            DDZ.Table.TableSeat rightseat = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId];

            // The designation animation runs only once all four seats have a positive uid.
            bool isAllInit = selfseat.uid > 0 && leftseat.uid > 0 && oppseat.uid > 0 && rightseat.uid > 0;
        
            //允许显示称号的情况下 动态称号 任意一位玩家进入游戏显示一次
            if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && seat.user_info.designation != null && seat.user_info.designation.pic != null && isAllInit && parent != null && MonoSingleton<DDZSuperGuanEggManager>.Instance.canShowDesignationAni)
            {
                // Offsets are relative to pos. The right and opposite seats start 200 left and 41
                // down, and the left seat 200 right and 41 down, each with a second point 41 below
                // pos. The own seat keeps pos as its second point and starts 300 above it at x =
                // -(parent.localPosition.x / 2), so a parent at x 800 gives -400.
                Vector3 desiAniPos = pos;
                Vector3 selfAniPos1 = pos;
                if (seat == selfseat)
                {
                    float halfWidth = parent.localPosition.x / 2;
                    desiAniPos = new Vector3(-halfWidth, pos.y + 300, pos.z);
                }
                else if (seat == rightseat)
                {
                    desiAniPos = pos + new Vector3(-200, -41, 0);
                    selfAniPos1 = pos + new Vector3(0, -41, 0);
                }
                else if (seat == oppseat)
                {
                    desiAniPos = pos + new Vector3(-200, -41, 0);
                    selfAniPos1 = pos + new Vector3(0, -41, 0);
                }
                else if (seat == leftseat)
                {
                    desiAniPos = pos + new Vector3(200, -41, 0);
                    selfAniPos1 = pos + new Vector3(0, -41, 0);
                }

                MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, desiAniPos, selfAniPos1, seat.user_info, _userAvatarInfo);
            }

            // The local user's title is shown at full size, others at 0.85.
            UpdateTitle(seat.titleGrade, seat.uid == UserData.Instance.userId ? 1f : 0.85f, seat.name);
            // Gold from buyinChip is shown here only for other users; the local user's gold is set
            // by UpdateMyPlayer.
            if (seat.uid != UserData.Instance.userId)
            {
                SetPlayerGold(seat.buyinChip, seat.uid == UserData.Instance.userId);
            }

            UpdateUserAvatar(seat.purl, seat.headKindId);

            
            JudgeJiabeiFunc(seat.@double);

            // Only the left, right and opposite seats update thisSeatId and the gold-fly targets
            // here; for the own seat SetMySeatInfo does this.
            if (seat == MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId])
            {
                thisSeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId])
            {
                thisSeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId])
            {
                thisSeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId;
                SetGlodFlyTrans();
            }

            // The head frame and pendant are looked up by the seat position derived from
            // thisSeatId; when no frame is worn, the current frame images are left as they are.
            var opHeadFrameData = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<DDZSuperGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
            // 计算网络头像相关
            DecorationRewardData headFrameData = new DecorationRewardData();
            if (opHeadFrameData != null)
            {
                headFrameData.kindId = opHeadFrameData.kindId.ToString();
                headFrameData.picUrl = opHeadFrameData.webPic;
                headFrameData.pic_dynamic_v2 = opHeadFrameData.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(headFrameData);
            }
            SetDecoration_Bubble();
            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<DDZSuperGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant));
        }

        public void SetGuajian(WoreItemData woreItemData)
        {
            // A null item hides the pendant by making it transparent and removes any effect on it.
            if (woreItemData == null)
            {
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                return;
            }
            Transform headEffectTrans = _guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(headEffectTrans);
            // The head must sit under an object that has both a UICanvasLayer and a Canvas, or
            // this line throws.
            int canvasOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
            Canvas canvas = headEffectTrans.gameObject.TryAddComponent<Canvas>();
            headEffectTrans.gameObject.SetActiveEx(true);
            canvas.pixelPerfect = false;
            canvas.overrideSorting = true;
            // The pendant's own Canvas sorts 4 above that layer, e.g. layer 10 gives 14, so it
            // draws above the rest of the layer; config is then tried in order: effect prefab,
            // local image, web picture at native size.
            canvas.sortingOrder = canvasOrder + 4;
            var tableStr = $"item:{woreItemData?.kindId}";
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string prefabPath, tableStr, "prefabPath"))
            {
                // The raw image is made transparent so only the effect is seen.
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(canvasOrder, headEffectTrans, Convert.ToInt32(woreItemData.kindId), prefabPath);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string spritePath, tableStr, "imagePath"))
            {
                GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), spritePath);
            }
            else
            {
                _guajianImg.gameObject.SetActive(true);
                _guajianImg.ImgUrl = woreItemData.webPic;
                _guajianImg.imgSizeType = ImageSizeType.NativeSize;
            }
        }

        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            UpdateMyPlayer();
        }

        public void UpdateMyPlayer()
        {
            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;
            // The grade is passed as titleNameNum + 1 because UpdateTitle subtracts one, so
            // titleNameNum 3 ends as level 3. The shown gold is chip plus tableChip, e.g. 1000 +
            // 250 = 1250.
            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1f, UserData.Instance.userName);
            SetPlayerGold(UserData.Instance.chip + UserData.Instance.tableChip, true);
            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);
            DecorationRewardData headFrameData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out headFrameData);
            LoadItemPicFromLocalOrWebForLobby(headFrameData);
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        public void UpdateMyPlayerDecoratin()
        {
            //网络头像相关
            DecorationRewardData headFrameData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out headFrameData);
            LoadItemPicFromLocalOrWebForLobby(headFrameData);
            // thisSeatId is set to the own seat before SetDecoration_Bubble, which reads it.
            thisSeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId;
            SetDecoration_Bubble();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            UpdateTitle(title, 1f, userName);
        }

        public void SetMySeatInfo()
        {
            // Binds this head to the own seat, then points the gold-fly targets and the chat
            // bubble at it.
            thisSeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId;
            SetGlodFlyTrans();
            SetDecoration_Bubble();
        }

        public void PlayerHeadFunc(Button btn)
        {
            if (thisSeatInfo == null)
            {
                return;
            }

            // This seat's seat id, user info, glory info, seat position and worn decorations are
            // stored in PersonalInfoMgr, and showSeatInfo in the manager, before the window for
            // thisSeatInfo.uid is opened.
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;

            MonoSingleton<DDZSuperGuanEggManager>.Instance.showSeatInfo = thisSeatInfo;
            UserProfileUserInfo userProfileUserInfo = new UserProfileUserInfo();
            userProfileUserInfo.user_info = MonoSingleton<DDZSuperGuanEggManager>.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = userProfileUserInfo;

            UserProfileGloryInfo userProfileGloryInfo = new UserProfileGloryInfo();
            userProfileGloryInfo.glory_info = MonoSingleton<DDZSuperGuanEggManager>.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = userProfileGloryInfo;

            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<DDZSuperGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<DDZSuperGuanEggManager>.Instance.showSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);

            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);

        }

        // 看牌到加倍
        public void JudgeJiabeiFunc(int multi)
        {
            // 2 shows _jiabei and 4 shows _superJiabei; any other value, such as 0 or 1, hides
            // both.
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
            SetPlayerGold(tcoin, isSelf);
        }

        public void SetPlayerGold(long tcoin, bool isSelf = false)
        {
            // Writes the amount back into the seat record so buyinChip matches what is shown; a
            // head without a seat record only updates the display.
            if (thisSeatInfo != null)
            {
                thisSeatInfo.buyinChip = tcoin;
            }
            UpdatePlayerNormalGold(tcoin, isSelf);
        }

        protected void SetDecoration_Bubble()
        {
            // The bubble style is chosen by the seat position of thisSeatId.
            chatCom.SetDecorationInTable_Bubble(MonoSingleton<DDZSuperGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }

        private void SetGlodFlyTrans()
        {
            // The same gold transform is registered as both parent and destination for this seat
            // position.
            var intSeatPosition = MonoSingleton<DDZSuperGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            DDZSuperGuanEggTableFxCtrl.Instance.SetDicFlyParent(intSeatPosition, _goldFlyFxParent);
            DDZSuperGuanEggTableFxCtrl.Instance.SetDicFlyDest(intSeatPosition, _goldFlyFxParent);
        }
        
        public void ChangeAiHeadShow(bool showAi)
        {
            // Toggles the maskBg/ai object cached by the base class.
            _aiHeadGo.SetActive(showAi);
        }
    }
}
