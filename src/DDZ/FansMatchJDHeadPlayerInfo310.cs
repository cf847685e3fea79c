/*
 * Drives one player's head widget at the three-seat fans-match table: it fills in title, chips,
 * avatar, head frame, chat bubble, pendant, doubling marker and honor image, and plays the entry
 * designation animation. Awake hooks up the head click and the chat event, and OnDestroy removes
 * them. The seat-level paths are SetPlayerNormalInfo for any seat and UpdateMyPlayer for the local
 * user. thisSeatId is written only by SetPlayerNormalInfo (left and right seats),
 * UpdateMyPlayerDecoratin and SetMySeatInfo. Chat routing, decoration lookups, gold-fly targets
 * and the info popup all read it, so one of those setters must run before them.
 */
using DG.Tweening;
using DDZ.Table;
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 自己头像信息
    /// </summary>
    public class FansMatchJDHeadPlayerInfo310 : FansMatchJDHeadBase310
    {
        /// <summary>
        /// Seat id this widget stands for; incoming chat is matched against it and it is mapped to
        /// a seat position for decoration lookups.
        /// </summary>
        private int thisSeatId;
        /// <summary>
        /// Seat data from the last SetPlayerNormalInfo; while it is null, clicking the head does
        /// nothing.
        /// </summary>
        private TableSeat thisSeatInfo;
        private float showDesignationTime;
        /// <summary>
        /// Heads of the other two seats are drawn at 80% of the local player's size.
        /// </summary>
        private Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);
        private DG.Tweening.Sequence seq;
        private bool isSelfShowDesiAni;//桌子的自己头像是否已经显示了爵位动画
        private Transform rankNode;

        protected override void Awake()
        {
            base.Awake();
            Init();
            OnAddListener();
        }

        private void OnDestroy()
        {
            // Kills any running tween and unregisters the chat handler, so the shared EventCenter
            // no longer calls into this destroyed widget.
            seq?.Kill();
            OnRemoveListener();
        }

        private void Init()
        {
            rankNode = transform.Find("SystemCompetitionRank");

            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc, true, true);
            Reset();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(EventEnum.LogicPlayerChat, PlayerChat_Handler);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventEnum.LogicPlayerChat, PlayerChat_Handler);
        }

        /// <summary>
        /// Receives every chat event on the table and acts only on those whose chatSeatId equals
        /// this widget's seat.
        /// </summary>
        private void PlayerChat_Handler(object data)
        {
            // The payload is cast directly, so anything other than a PlayChatData throws
            // InvalidCastException.
            PlayChatData chatData = (PlayChatData) data;
            if (chatData.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(chatData);

                string voiceName = null;
                // The voice clip depends on the speaker's gender, so the seat id is compared with
                // the manager's own, left and right seat ids in turn to find it; if none match,
                // voiceName stays null and only the chat display plays.
                if (thisSeatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                {
                    voiceName = TableVoiceHelper.Chat(MonoSingleton<FansMatchJDManager310>.Instance.myGender,
                        chatData);
                }
                else if (thisSeatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                {
                    voiceName = TableVoiceHelper.Chat(MonoSingleton<FansMatchJDManager310>.Instance.leftGender,
                        chatData);
                }
                else if (thisSeatId == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                {
                    voiceName = TableVoiceHelper.Chat(MonoSingleton<FansMatchJDManager310>.Instance.rightGender,
                        chatData);
                }

                if (voiceName != null)
                {
                    chatCom.PlayChatVoice(voiceName);
                }
            }
        }

        /// <summary>
        /// Builds a seat's full head display; isSelf only picks the 1.0 or 0.8 scale, while the
        /// seat comparisons below decide the animation layout and the seat id.
        /// </summary>
        public void SetPlayerNormalInfo(TableSeat seat, Transform parent, Vector3 pos, bool isSelf = false)
        {
            thisSeatInfo = seat;
            Reset();
            ClearHonorDesignation();
            // Once either reconnecting or anonymity clears the manager's shared flag, the
            // designation animation is skipped for every seat filled afterwards; this method only
            // ever sets the flag to false.
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                MonoSingleton<FansMatchJDManager310>.Instance.canShowDesignationAni = false;
            }
            //匿名功能爵位动画要屏蔽
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Designation))
            {
                MonoSingleton<FansMatchJDManager310>.Instance.canShowDesignationAni = false;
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

            // All three seats are read through the dictionary indexer, so a missing seat id throws
            // KeyNotFoundException.
            TableSeat curSeat = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[
                MonoSingleton<FansMatchJDManager310>.Instance.mySeatId];
            TableSeat leftSeat = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[
                MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId];
            TableSeat rightSeat = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[
                MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId];

            //显示爵位动画
            if (curSeat.uid > 0 && leftSeat.uid > 0 && rightSeat.uid > 0 && parent != null &&
                MonoSingleton<FansMatchJDManager310>.Instance.canShowDesignationAni)
            {
                Vector3 targetPos = pos;
                Vector3 desigTargetPos = pos;

                if (seat == curSeat)
                {
                    // The own seat's animation starts half of the parent's x to the left and 300
                    // above pos, e.g. parent x 400 and pos (0, 100, 0) give (-200, 400, 0);
                    // desigTargetPos stays at pos.
                    float halfWidth = parent.localPosition.x / 2;
                    targetPos = new Vector3(-halfWidth, pos.y + 300, pos.z);
                }
                //右边用户爵位动画
                else if (seat == rightSeat)
                {
                    // The right seat starts 200 to the left and 41 lower; its designation target
                    // only drops by 41, so the animation moves sideways onto the head.
                    targetPos = pos + new Vector3(-200, -41, 0);
                    desigTargetPos = pos + new Vector3(0, -41, 0);
                }
                //左边用户爵位动画
                else if (seat == leftSeat)
                {
                    targetPos = pos + new Vector3(200, -41, 0);
                    desigTargetPos = pos + new Vector3(0, -41, 0);
                }

                //新的显示荣誉爵位的判断
                var isApply = HallInfo.Instance.isPokerUnionAnchor;
                var canApply = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
                var honorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(seat.uid);
                //当前用户，开放接口显示荣誉爵位，用户有佩戴荣誉爵位
                if (isApply && canApply && honorType != 0)
                {
                    // The honor image stays hidden until this animation's completion callback
                    // shows it.
                    MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni_Honor(parent, targetPos, desigTargetPos, seat.user_info, _userAvatarInfo,
                        honorType, () =>
                        {
                            _honorImg.gameObject.SetActiveEx(true);
                        });
                    
                }
                //非当前用户(走旧的流程显示)，或者开放接口不显示荣誉爵位
                else if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() &&
                         seat.user_info.designation != null &&
                         seat.user_info.designation.pic != null)
                {
                    MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, targetPos, desigTargetPos,
                                            seat.user_info, _userAvatarInfo);
                }
            }

            // The title is drawn at full size for the logged-in user and at 0.8 for everyone else.
            UpdateTitle(seat.titleGrade, seat.uid == UserData.Instance.userId ? 1f : .8f, seat.name);

            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                // With anonymity on, the two other seats show the fixed labels for next and
                // previous player instead of their names; the own seat keeps its name.
                if (seat == rightSeat)
                {
                    _userNameText.text = "下家";
                }
                else if (seat == leftSeat)
                {
                    _userNameText.text = "上家";
                }
            }

            _goldInfo.localScale = Vector3.one; //用来还原showDesigantionAni的缩放
            UpdatePlayerNormalGold(seat.buyinChip, seat.uid == UserData.Instance.userId);
            UpdateUserAvatar(seat.purl, seat.headKindId);

            JudgeJiabeiFunc(seat.@double);

            // thisSeatId is assigned only for the left and right seats; for the own seat it keeps
            // the value set earlier by SetMySeatInfo or UpdateMyPlayerDecoratin, and the lookups
            // below use that value.
            if (seat == MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[
                MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId])
            {
                thisSeatId = MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[
                         MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId])
            {
                thisSeatId = MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId;
                SetGlodFlyTrans();
            }
            // 头像框特效
            WoreItemData headInfo = Singleton<DecorationMgr>.Instance.GetWoreItemData(
                MonoSingleton<FansMatchJDManager310>.Instance.SeatIdToIntSeatPosition(thisSeatId),
                DecorationType.HeadFrame);
            DecorationRewardData url = new DecorationRewardData();
            if (headInfo != null)
            {
                url.kindId = headInfo.kindId.ToString();
                url.picUrl = headInfo.webPic;
                url.pic_dynamic_v2 = headInfo.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(url);
            }

            // Bubble and pendant are looked up by the seat position derived from thisSeatId, so
            // they must come after thisSeatId is set above.
            SetDecoration_Bubble();
            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(
                MonoSingleton<FansMatchJDManager310>.Instance.SeatIdToIntSeatPosition(thisSeatId),
                DecorationType.Pendant));

            //荣誉爵位：佩戴在玩家头像挂件
            SetHonorImg(seat.uid);
        }

        /// <summary>
        /// 设置挂件显示
        /// </summary>
        public void SetGuajian(WoreItemData woreItemData)
        {
            // Anonymity hides the pendant entirely before any lookup.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _guajianImg.gameObject.SetActiveEx(false);
                return;
            }
            
            //使用默认挂件
            if (woreItemData == null)
            {
                // With no worn pendant, the effect is cleared and the graphic is made fully
                // transparent instead of deactivated.
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                return;
            }

            Transform decorationTrans = _guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(decorationTrans);
            
            // The pendant gets its own canvas sorted 4 above the enclosing UICanvasLayer's canvas,
            // so it draws over the head frame and avatar.
            int sortOrder = this.gameObject.GetComponentInParent<UICanvasLayer>()
                .GetComponent<Canvas>().sortingOrder;

            var canvas = decorationTrans.gameObject.TryAddComponent<Canvas>();
            decorationTrans.gameObject.SetActiveEx(true);
            canvas.pixelPerfect = false;
            canvas.overrideSorting = true;

            canvas.sortingOrder = sortOrder + 4;
            // Config key is "item:" plus the kind id, e.g. kind 1001 gives "item:1001"; an effect
            // prefab path wins over an image path, and the web picture is used only when neither
            // entry exists.
            string key = string.Format("item:{0}", woreItemData?.kindId);
            //获取头像挂件预制体路径
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string url, key, "prefabPath"))
            {
                // The base graphic is hidden so only the spawned effect shows.
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortOrder, decorationTrans, System.Convert.ToInt32(woreItemData.kindId),
                    url);
                return;
            }

            //获取头像挂件Sprite
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string guajianUrl, key, "imagePath"))
            {
                GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), guajianUrl);
                return;
            }

            //加载默认挂件
            _guajianImg.gameObject.SetActive(true);
            _guajianImg.ImgUrl = woreItemData.webPic;
            _guajianImg.imgSizeType = ImageSizeType.NativeSize;
        }

        /// <summary>
        /// 佩戴荣誉爵位
        /// </summary>
        /// <param name="userId"></param>
        public void SetHonorImg(int userId)
        {
            var isApply = HallInfo.Instance.isPokerUnionAnchor;
            var canApply = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
            var honorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(userId);
            // This only loads the sprite. The image is shown at once only on reconnect for a
            // player with an honor; without a reconnect, the animation's completion callback shows it.
            if (isApply && canApply && honorType != (int)VillageHonorType.Null)
            {
                // The Detain honor type uses the juji image; every other non-Null type uses the
                // cishan image.
                var url = honorType == (int)VillageHonorType.Detain ? 
                          "UI/Atlas/villageOfAnchor/villageHonor/honor_juji.png" :
                          "UI/Atlas/villageOfAnchor/villageHonor/honor_cishan.png";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(url, typeof(Sprite), (imgSp) =>
                {
                    // A failed load leaves whatever sprite was assigned before.
                    if (imgSp != null)
                    {
                        _honorImg.sprite = (Sprite)imgSp;
                    }
                });
            }
            //重连的时候才显示静态爵位图片，没有动画效果
            _honorImg.gameObject.SetActiveEx(isApply && canApply && honorType != (int)VillageHonorType.Null
                                             && MonoSingleton<TableLogicCtrl>.Instance.IsReconnect());
        }

        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            UpdateMyPlayer();
        }

        /// <summary>
        /// Refreshes the head from the logged-in user's own data rather than from a TableSeat.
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

            // The stored title index is one below the grade UpdateTitle takes, e.g. titleNameNum 0
            // is shown as grade 1.
            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1f, UserData.Instance.userName);

            // In score-match mode the chip display is not touched; otherwise it shows wallet chips
            // plus chips on the table.
            if (!MonoSingleton<FansMatchJDManager310>.Instance.isMatch_Score)
            {
                UpdatePlayerNormalGold(UserData.Instance.chip + UserData.Instance.tableChip, true);
            }

            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);
            DecorationRewardData url;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int) DecorationType.HeadFrame, out url);
            LoadItemPicFromLocalOrWebForLobby(url);
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
            //荣誉爵位
            SetHonorImg(UserData.Instance.userId);

            // This check comes after SetSelfGuajianShow, so anonymity hides the pendant even if
            // that call showed it.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _guajianImg.gameObject.SetActiveEx(false);
            }
        }

        public void UpdateMyPlayerDecoratin()
        {
            DecorationRewardData url;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int) DecorationType.HeadFrame, out url);
            LoadItemPicFromLocalOrWebForLobby(url);
            // thisSeatId is set before SetDecoration_Bubble because the bubble lookup reads it.
            thisSeatId = MonoSingleton<FansMatchJDManager310>.Instance.mySeatId;
            SetDecoration_Bubble();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);

            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _guajianImg.gameObject.SetActiveEx(false);
            }
        }

        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            UpdateTitle(title, 1f, userName);
        }

        /// <summary>
        /// Binds this widget to the local player's seat and registers its gold-fly point and bubble
        /// for that seat position.
        /// </summary>
        public void SetMySeatInfo()
        {
            thisSeatId = MonoSingleton<FansMatchJDManager310>.Instance.mySeatId;
            SetGlodFlyTrans();
            SetDecoration_Bubble();
        }

        /// <summary>
        /// Opens the player-info popup for this seat.
        /// </summary>
        public void PlayerHeadFunc(Button btn)
        {
            if (thisSeatInfo == null)
            {
                return;
            }

            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                MonoSingleton<AnonyMityManager>.Instance.ShowTip_HeadClick();
                return;
            }

            // PersonalInfoMgr's table-check fields and the manager's showSeatInfo are filled in
            // first; OpenSendMagicInfoWin comes last because the popup reads them.
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
            MonoSingleton<FansMatchJDManager310>.Instance.showSeatInfo = thisSeatInfo;

            var userInfo = new DDZ.PersonalInfo.UserProfileUserInfo();
            userInfo.user_info = MonoSingleton<FansMatchJDManager310>.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = userInfo;

            var gloryInfo = new DDZ.PersonalInfo.UserProfileGloryInfo();
            gloryInfo.glory_info = MonoSingleton<FansMatchJDManager310>.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = gloryInfo;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<FansMatchJDManager310>.Instance.SeatIdToIntSeatPosition(thisSeatId);

            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(
                MonoSingleton<FansMatchJDManager310>.Instance.showSeatInfo.decoration,
                Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }

        /// <summary>
        /// Picks the doubling marker: jiabei and supperjiabei each show only their own marker, and
        /// any other value hides both.
        /// </summary>
        public void JudgeJiabeiFunc(int multi)
        {
            if (multi == (int) ToggleEffectType.jiabei)
            {
                _jiabei.SetTransActive(true);
                _superJiabei.SetTransActive(false);
            }
            else if (multi == (int) ToggleEffectType.supperjiabei)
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

        protected void SetDecoration_Bubble()
        {
            chatCom.SetDecorationInTable_Bubble(
                MonoSingleton<FansMatchJDManager310>.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }

        /// <summary>
        /// The same transform is registered as both parent and destination of the gold-fly effect
        /// for this seat position.
        /// </summary>
        private void SetGlodFlyTrans()
        {
            int seatPos = MonoSingleton<FansMatchJDManager310>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            FansMatchJDTableFxCtrl310.Instance.SetDicFlyParent(seatPos, _goldFlyFxParent);
            FansMatchJDTableFxCtrl310.Instance.SetDicFlyDest(seatPos, _goldFlyFxParent);
        }
        
        //判断是否为AI
        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }

        
        //更新系统摘星赛排名信息
        public void UpdateSystemComRank(int rank)
        {
            // The rank badge hides after 20 seconds through a name-based Invoke; each call queues
            // another hide, so calls at 0 s and 15 s hide the badge at 20 s, only 5 s after the
            // second.
            int time = 20;

            rankNode.gameObject.SetActiveEx(true);
            // The text is the rank followed by the place suffix, e.g. rank 3 shows "3名".
            rankNode.Find("text_rank").GetComponent<Text>().text = $"{rank}名";

            Invoke("HideRankNode", time);
        }
        
        public void HideRankNode()
        {
            if (rankNode != null)
            {
                rankNode.gameObject.SetActiveEx(false);
            }
        }

        #region 佩戴爵位动画

        //隐藏爵位图片
        public void ClearHonorDesignation()
        {
            _honorImg.gameObject.SetActiveEx(false);
        }
        #endregion
    }
}
