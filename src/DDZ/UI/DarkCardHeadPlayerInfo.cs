/*
 * Runs one seat's player head panel at a dark-card table. It fills in name, avatar, gold, title,
 * head frame, chat bubble, pendant and honor badge from a seat record and shared managers, and
 * plays the bell effect, rank tip and heart-count animations. SetPlayerNormalInfo is the main
 * entry point: it resets the panel, stores the seat, scales the panel for own versus other seats,
 * may start the designation fly-in, and then calls the individual setters in a fixed order.
 * thisSeatId is shared state that chat matching, anonymous naming, coin events, gold-fly targets
 * and heart bookkeeping all read, so it must be set before any of them run.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DarkCardHeadPlayerInfo : DarkCardHeadBase
    {
        /// <summary>
        /// Seat id shown by this panel. It is matched against chat events and relative seats,
        /// mapped to a seat position for decorations and fly targets, and used as thisSeatId - 1
        /// into preHealthPoints, so seat id 1 writes element 0.
        /// </summary>
        private int thisSeatId;
        /// <summary>
        /// User id compared with the share-table results; only SetPlayerDataInfo assigns it.
        /// </summary>
        private int thisUserId;
        /// <summary>
        /// Seat record from SetPlayerNormalInfo. PlayerHeadFunc does nothing while it is null, and
        /// NewUpdatePlayerNormalGold writes the latest chip count back into it.
        /// </summary>
        private Table.TableSeat thisSeatInfo;
        private Transform rankNode;

        /// <summary>
        /// Scale applied to the name, avatar and gold blocks of every seat other than one's own.
        /// </summary>
        private Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);
        /// <summary>
        /// Bell effect instance, null until LoadJinZhongEff has finished loading it; the bool
        /// checks rely on Unity's destroyed-object test.
        /// </summary>
        private GameObject jinzhongGo;
        /// <summary>
        /// The effect's multiply1 to multiply3 children, hidden both when loaded and each time the
        /// effect is shown again.
        /// </summary>
        private GameObject jinzhongMulti1, jinzhongMulti2, jinzhongMulti3;
        private float showDesignationTime; //荣誉称号渲染后的展示时间
        /// <summary>
        /// Tween of the latest heart gain or loss animation; UpdateHeartInfo kills it before
        /// starting another.
        /// </summary>
        Sequence heartAniSeq;
        bool isSelfShowDesiAni = false;
        /// <summary>
        /// Runs the base setup, hides the store entry in fans-match mode, caches the rank node by
        /// child name, wires the head button to the info window and finally resets the panel.
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (storeTrans != null)
            {
                storeTrans.gameObject.SetActiveEx(!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode);
            }

            rankNode = this.transform.Find("SystemCompetitionRank");

            GameCommon.RegisterButtonClickEvent(this._playerInfoBtn, PlayerHeadFunc);
            Reset();
        }
        /// <summary>
        /// OnEnable and OnDisable pair up so the chat handler is registered only while this panel
        /// is active.
        /// </summary>
        private void OnEnable()
        {
            OnAddListener();
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
        }

        /// <summary>
        /// Adds hiding the bell effect to the base reset; the effect object is kept so
        /// ShowJinZhongAni can reuse it.
        /// </summary>
        private void Reset()
        {
            base.Reset();
            if (jinzhongGo)
            {
                jinzhongGo.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Under anonymity the pendant is hidden outright. A null item keeps the pendant active but
        /// clears its effect and makes its graphic fully transparent. Otherwise the pendant gets
        /// its own sorting canvas and is drawn from config in this order: an effect prefab path,
        /// else an image path, else the item's web picture.
        /// </summary>
        public void SetGuajian(WoreItemData woreItemData)
        {
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _guajianImg.gameObject.SetActiveEx(false);
                return;
            }

            _guajianImg.gameObject.SetActiveEx(true);

            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                return;
            }

            Transform guajianTrans = _guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(guajianTrans);

            // Sorting order of the Canvas on the nearest UICanvasLayer parent; the pendant sorts 4
            // above it, so a table layer at 100 puts the pendant at 104.
            int tableLayerIdx = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;

            Canvas guajianCanvas = guajianTrans.gameObject.TryAddComponent<Canvas>();
            guajianTrans.gameObject.SetActiveEx(true);
            guajianCanvas.pixelPerfect = false;
            guajianCanvas.overrideSorting = true;
            guajianCanvas.sortingOrder = tableLayerIdx + 3 + 1;

            string itemKey = string.Format("item:{0}", woreItemData?.kindId);
            // With an effect prefab the base graphic is made transparent so that only the effect
            // is visible.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string effPrefabPath, itemKey, "prefabPath"))
            {
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(tableLayerIdx, guajianTrans, Convert.ToInt32(woreItemData.kindId), effPrefabPath);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string webPath, itemKey, "imagePath"))
            {
                GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), webPath, ImageSizeType.NativeSize);
            }
            else
            {
                _guajianImg.gameObject.SetActive(true);
                _guajianImg.ImgUrl = woreItemData.webPic;
                _guajianImg.imgSizeType = ImageSizeType.NativeSize;
            }
        }

        /// <summary>
        /// The badge appears only when the anchor switch is on, the apply period is open and the
        /// user has a nonzero honor type. Type 1 selects one sprite and any other nonzero type the
        /// other. The sprite loads asynchronously while activation happens at once, so a reused
        /// panel can briefly show its previous sprite.
        /// </summary>
        public void SetHonorImg(int userId)
        {
            bool IsHonorSwitcherOpen = HallInfo.Instance.isPokerUnionAnchor;
            bool isInApplyPeriod = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
            int honorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(userId);

            if (IsHonorSwitcherOpen && isInApplyPeriod && honorType != 0)
            {
                string spPath = honorType == 1 ? "UI/Atlas/villageOfAnchor/villageHonor/honor_juji.png" :
                    "UI/Atlas/villageOfAnchor/villageHonor/honor_cishan.png";

                MonoSingleton<ResourceMgr>.Instance.LoadAsync(spPath, typeof(Sprite), (UnityEngine.Object imgSp) =>
                {
                    if (imgSp != null)
                        _honorImg.sprite = (Sprite)imgSp;
                });
            }

            //设置显示
            _honorImg.gameObject.SetActiveEx(IsHonorSwitcherOpen && isInApplyPeriod && honorType != 0);
        }

        /// <summary>
        /// Refreshes the local player's own decorations and does nothing during replay. It loads
        /// the type 3 decoration as the head frame, points thisSeatId at the local seat before the
        /// bubble setter maps it to a position, and then lets DecorationMgr set the pendant.
        /// </summary>
        public void UpdateMyPlayerDecoratin()
        {
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return;
            }
            //头像框挂件
            DecorationRewardData decorationRewardData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out decorationRewardData);
            LoadItemPicFromLocalOrWebForLobby(decorationRewardData);
            thisSeatId = MonoSingleton<DarkCardManager>.Instance.mySeatId;
            SetDecoration_Bubble();

            // 新挂件更新
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        /// <summary>
        /// Bubble style is chosen by seat position, not by raw seat id, so thisSeatId must already
        /// be set.
        /// </summary>
        protected void SetDecoration_Bubble()
        {
            chatCom.SetDecorationInTable_Bubble(MonoSingleton<DarkCardManager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }

        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }

        /// <summary>
        /// Writes the local chip into UserData only outside replay and fans-match mode; unlike
        /// NewUpdatePlayerNormalGold it does not also check guide mode.
        /// </summary>
        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            if (isSelf && !MonoSingleton<ReplayManager>.Instance.isReplay && !MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
                UserData.Instance.chip = tcoin;
            UpdatePlayerNormalGold(tcoin, isSelf);
        }
        /// <summary>
        /// Opens the info and magic window for this seat. It copies the seat record into the shared
        /// managers and sets buyinChip equal to chip on that same seat object, so this panel's
        /// record changes too. Anonymity shows a tip instead of opening the window.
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

            int tmep = thisSeatId;
            MonoSingleton<DarkCardManager>.Instance.currentSeatID = thisSeatId;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
            MonoSingleton<DarkCardManager>.Instance.showSeatInfo = thisSeatInfo;
            MonoSingleton<DarkCardManager>.Instance.showSeatInfo.buyinChip = MonoSingleton<DarkCardManager>.Instance.showSeatInfo.chip;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = new PersonalInfo.UserProfileUserInfo();
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo.user_info = MonoSingleton<DarkCardManager>.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = new PersonalInfo.UserProfileGloryInfo();
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo.glory_info = MonoSingleton<DarkCardManager>.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<DarkCardManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<DarkCardManager>.Instance.showSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
            thisSeatId = tmep;
        }

        /// <summary>
        /// Settlement view shows the title at full scale 1 instead of the default 0.85.
        /// </summary>
        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            UpdateTitle(title, 1f, userName);
        }

        /// <summary>
        /// Type 0 shows the share tip on the panel whose user sent the share; type 1 shows the
        /// thank tip on the panel whose user tried the other background; any other type is ignored.
        /// </summary>
        protected override void ShareTableTip_Handler(int type)
        {
            if (shareTableCom != null)
            {
                if (type == 0)
                {
                    if (thisUserId == MonoSingleton<TableManager>.Instance.tableShareWndResult.fromUserId)
                        shareTableCom.ShowTipCom();
                }
                else if (type == 1)
                {
                    if (thisUserId == MonoSingleton<TableManager>.Instance.useOtherShareBgResult.tryUserId)
                        shareTableCom.ShowThankTip();
                }
            }
        }

        /// <summary>
        /// Reacts only to chat aimed at this seat. The voice gender comes from whichever relative
        /// seat (own, left, right or opposite) matches thisSeatId; if none matches, the text still
        /// shows but no voice is played.
        /// </summary>
        private void PlayerChat_Handler(object data)
        {
            PlayChatData chatData = (PlayChatData)data;
            if (chatData.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(chatData);
                string tableVoice = null;
                if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                {
                    tableVoice = TableVoiceHelper.Chat(MonoSingleton<DarkCardManager>.Instance.myGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                {
                    tableVoice = TableVoiceHelper.Chat(MonoSingleton<DarkCardManager>.Instance.leftGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                {
                    tableVoice = TableVoiceHelper.Chat(MonoSingleton<DarkCardManager>.Instance.rightGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                {
                    tableVoice = TableVoiceHelper.Chat(MonoSingleton<DarkCardManager>.Instance.oppositeGender, chatData);
                }

                if (tableVoice != null)
                {
                    chatCom.PlayChatVoice(tableVoice);
                }
            }
        }

        /// <summary>
        /// After the base title update, both info blocks are put back to their starting scales.
        /// Under anonymity the name of the right, opposite or left seat is replaced by a relative
        /// seat label, while the local seat keeps the name set by the base.
        /// </summary>
        public override void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            base.UpdateTitle(titleGrade, scaleSize, userName);
            _normalInfo.localScale = startNormalInfoScale;
            _titleInfo.localScale = startTitleInfoScale;

            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)            //两个人的时候右侧是对家
                {
                    _userNameText.text = "下家";
                }
                else if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                {
                    _userNameText.text = "对家";
                }
                else if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                {
                    _userNameText.text = "上家";
                }
            }
        }

        /// <summary>
        /// Takes a seat position, not a seat id. When no head frame is worn, nothing is loaded and
        /// the frame already shown stays as it is.
        /// </summary>
        public void UpdateHeadFrame(int seatId)
        {
            WoreItemData woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(seatId, DecorationType.HeadFrame);
            DecorationRewardData decorationRewardData = new DecorationRewardData();
            if (woreItemData != null)
            {
                decorationRewardData.kindId = woreItemData.kindId.ToString();
                decorationRewardData.picUrl = woreItemData.webPic;
                decorationRewardData.pic_dynamic_v2 = woreItemData.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(decorationRewardData);
            }
        }

        /// <summary>
        /// The gold block's grandparent is scaled by self or other. The local chip reaches UserData
        /// only outside replay, guide and fans-match mode. UI_REFRESH_COIN fires when this seat is
        /// the currentSeatID that PlayerHeadFunc sets, and UI_REFRESH_SELF_COIN fires for the local
        /// seat.
        /// </summary>
        public void NewUpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            _goldCountTxt.transform.parent.parent.localScale = isSelf ? Vector3.one : otherHeadScale;

            if (isSelf && !MonoSingleton<ReplayManager>.Instance.isReplay && !MonoSingleton<GuideManager>.Instance.isGuide && !MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
                UserData.Instance.chip = num;
            UpdatePlayerNormalGold(num, isSelf);
            if (thisSeatInfo != null)
            {
                thisSeatInfo.chip = num;
            }

            if (MonoSingleton<DarkCardManager>.Instance.currentSeatID == thisSeatId)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_REFRESH_COIN, num);
            }

            if (isSelf)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_REFRESH_SELF_COIN, num);
            }
        }

        /// <summary>
        /// The only setter of thisUserId; it also overwrites thisSeatId without refreshing any
        /// display.
        /// </summary>
        public void SetPlayerDataInfo(int userId, int seatId)
        {
            thisUserId = userId;
            thisSeatId = seatId;
        }

        /// <summary>
        /// Resets the panel, stores the seat and id, and hides the honor badge before SetHonorImg
        /// may show it again at the end. The setters below run after thisSeatId is set, because
        /// several of them map it to a seat position.
        /// </summary>
        public void SetPlayerNormalInfo(Table.TableSeat seat, int seatID, Transform parent, Vector3 pos, bool isSelf = false)
        {
            Reset();

            thisSeatInfo = seat;
            thisSeatId = seatID;

            ClearHonorDesignation();

            //重连时不显示闪现动画
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                // This is a shared manager flag, and nothing here sets it back to true, so it also
                // suppresses the fly-in for seats filled in later.
                MonoSingleton<DarkCardManager>.Instance.canShowDesignationAni = false;
            }

            if (isSelf)
            {
                if (!MonoSingleton<ReplayManager>.Instance.isReplay && !MonoSingleton<GuideManager>.Instance.isGuide && !MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
                    UserData.Instance.chip = seat.chip;
                _normalInfo.localScale = Vector3.one;
                _userAvatarInfo.localScale = Vector3.one;
            }
            else
            {
                _normalInfo.localScale = otherHeadScale;
                _userAvatarInfo.localScale = otherHeadScale;
            }

            _goldInfo.localScale = Vector3.one;
            // The designation flies in to 41 units below pos. The own seat starts at x 0 and 200
            // higher; the right and opposite seats start 200 to the left; the left seat starts 200
            // to the right. For example, a right seat at (300, 100, 0) flies from (100, 59, 0) to
            // (300, 59, 0). A seat that matches none of these starts at pos itself.
            if (MonoSingleton<DarkCardManager>.Instance.canShowDesignationAni)
            {
                //荣誉称号的显示
                Vector3 fromT = pos;
                if (seatID == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                {
                    fromT = new Vector3(0, pos.y + 200, pos.z);
                }
                else if (seatID == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                {
                    fromT = pos + new Vector3(-200, -41, 0);
                }
                else if (seatID == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                {
                    fromT = pos + new Vector3(-200, -41, 0);
                }
                else if (seatID == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                {
                    fromT = pos + new Vector3(200, -41, 0);
                }

                Vector3 toT = pos + new Vector3(0, -41, 0);

                // Plays only when the user has a designation with a picture set.
                if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && seat.user_info.designation != null && seat.user_info.designation.pic != null)
                {
                    MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, fromT, toT, seat.user_info, _userAvatarInfo);
                }
            }

            _goldCountTxt.transform.parent.parent.gameObject.SetActive(true);


            GameCommon.ColorDebug("nightowl say seat.buyinChip:" + seat.buyinChip + "  seat.chip:" + seat.chip);

            // The gold update also writes seat.chip back into thisSeatInfo and may send the coin
            // refresh events.
            NewUpdatePlayerNormalGold(seat.chip, isSelf);
            SetGlodFlyTrans();
            UpdateTitle(seat.titleGrade, 0.85f, seat.name);
            UpdateUserAvatar(seat.purl, seat.headKindId);
            // Head frame and pendant are looked up by seat position, which is derived from
            // thisSeatId.
            UpdateHeadFrame(MonoSingleton<DarkCardManager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
            SetDecoration_Bubble();
            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<DarkCardManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant));
            SetHonorImg(seat.uid);
        }

        /// <summary>
        /// Reuses the loaded effect with its multiplier children hidden. Otherwise it loads the
        /// effect only while the object is active, because Unity cannot start a coroutine on an
        /// inactive object.
        /// </summary>
        public void ShowJinZhongAni()
        {
            if (jinzhongGo)
            {
                jinzhongGo.SetActiveEx(true);
                jinzhongMulti1.SetActiveEx(false);
                jinzhongMulti2.SetActiveEx(false);
                jinzhongMulti3.SetActiveEx(false);
            }
            else
            {
                if (gameObject.activeSelf)
                {
                    StartCoroutine(LoadJinZhongEff());
                }
            }
        }

        public void HideJinZhongAni()
        {
            if (jinzhongGo)
            {
                jinzhongGo.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Waits one frame, then loads the bell prefab and places it under this panel as the last
        /// sibling, 95 units lower and at scale 0.45. It caches the instance and its three
        /// multiplier children, which start out hidden.
        /// </summary>
        public IEnumerator LoadJinZhongEff()
        {
            yield return null;  //可能还没初始化，选择下一帧来初始化这个特效

            //加载特效
            Transform trans = gameObject.transform;
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("DDZ_XL_JinZhongZhao_UI/DDZ_7_JinZhongZhao_UI.prefab", (go) =>
            {
                GameObject eff = GameObject.Instantiate(go, trans);
                eff.transform.SetAsLastSibling();
                RectTransform effRT = eff.transform.GetComponent<RectTransform>();
                effRT.localPosition = new Vector3(0, -95, 0);
                effRT.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                jinzhongGo = eff;
                jinzhongMulti1 = jinzhongGo.transform.Find("multiply1").gameObject;
                jinzhongMulti2 = jinzhongGo.transform.Find("multiply2").gameObject;
                jinzhongMulti3 = jinzhongGo.transform.Find("multiply3").gameObject;
                jinzhongMulti1.SetActiveEx(false);
                jinzhongMulti2.SetActiveEx(false);
                jinzhongMulti3.SetActiveEx(false);

            }, false, false);
        }

        /// <summary>
        /// Shows the rank as "&lt;rank&gt;名" and hides it 20 seconds later. Invoke finds
        /// HideRankNode by its string name, so renaming that method silently stops the hide. Each
        /// call queues its own hide, so calls at 0 s and 15 s hide the rank at 20 s.
        /// </summary>
        public void UpdateSystemComRank(int rank)
        {
            float tipShowTime = 20f;
            rankNode.gameObject.SetActiveEx(true);
            rankNode.Find("text_rank").GetComponent<Text>().text = string.Format("{0}名", rank);
            Invoke("HideRankNode", tipShowTime);
        }

        public void HideRankNode()
        {
            if (rankNode != null)
            {
                rankNode.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// 隐藏荣誉称号
        /// </summary>
        public void ClearHonorDesignation()
        {
            _honorImg.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Registers the same transform as both the fly parent and the fly destination for this
        /// seat position; thisSeatId must already be set.
        /// </summary>
        public void SetGlodFlyTrans()
        {
            GameCommon.ColorDebug("nightowl say SetGlodFlyTrans thisSeatId:" + thisSeatId);
            GameCommon.ColorDebug("nightowl say pos:" + _goldFlyFxParent.position.x + " y:" + _goldFlyFxParent.position.y + " z:" + _goldFlyFxParent.position.z);
            int seatIdx = MonoSingleton<DarkCardManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            DarkCardTableFxCtrl.Instance.SetDicFlyParent(seatIdx, _goldFlyFxParent);
            DarkCardTableFxCtrl.Instance.SetDicFlyDest(seatIdx, _goldFlyFxParent);

        }

        /// <summary>
        /// Hearts appear only in a star room; in any other room both heart nodes are hidden.
        /// Without animation the image, count and preHealthPoints update at once. With animation, a
        /// zero delta or an unchanged count returns early and leaves the display untouched.
        /// Otherwise any running sequence is killed and a gain or loss prefab is loaded at
        /// parentPos, with the update deferred to the end of the animation.
        /// </summary>
        public void UpdateHeartInfo(int finalHeartCount, int preHeartCount, int deltaCount, bool showAni, Vector3 parentPos)
        {
            if (heartTrans == null)
            {
                return;
            }

            if (!MonoSingleton<DarkCardManager>.Instance.isDarkCardStarRoom)
            {
                heartTrans.gameObject.SetActiveEx(false);
                heartAniPos.gameObject.SetActiveEx(false);
                return;
            }
            else
            {
                heartTrans.gameObject.SetActiveEx(true);
            }

            if (showAni)
            {
                if (deltaCount == 0 || finalHeartCount == preHeartCount)
                {
                    return;
                }
                if (heartAniSeq != null)
                {
                    heartAniSeq.Kill();
                    heartAniSeq = null;
                }
                heartAniPos.position = parentPos;
                heartAniPos.gameObject.SetActiveEx(true);
                string prefPath = "";
                if (deltaCount > 0)
                {
                    //加血
                    prefPath = "EffPref/DDZ_AnPaiMingXingSai_JiaJianXie/DDZ_AnPaiMingXingSai_JiaXie.prefab";
                    // Gain: the label reads like "+3", and the prefab's root flies from
                    // heartAniPos to the heart icon, converted into heartAniPos local space.
                    GameCommon.LoadPrefab(heartAniPos, prefPath, (obj) =>
                    {
                        obj.transform.Find("root/count").GetComponent<Text>().text = string.Format("+{0}", deltaCount);
                        obj.transform.localPosition = Vector3.zero;
                        Vector3 targetPos = heartAniPos.InverseTransformPoint(heartTrans.position);
                        ShowAddBloodAni(obj.transform, targetPos, () =>
                        {
                            heartCountTxt.text = string.Format("{0}", finalHeartCount);
                            // A count of 0 uses the first heart sprite and any other count uses
                            // the second.
                            string texPath1 = finalHeartCount == 0 ? "UI/Atlas/darkCard/mxs_anpai_xin1.png" : "UI/Atlas/darkCard/mxs_anpai_xin2.png";
                            GameCommon.LoadImage(heartImg, texPath1);
                            MonoSingleton<DarkCardManager>.Instance.preHealthPoints[thisSeatId - 1] = finalHeartCount;
                        });
                    }, false);
                }
                else
                {
                    //掉血
                    prefPath = "EffPref/DDZ_AnPaiMingXingSai_JiaJianXie/DDZ_AnPaiMingXingSai_JianXie.prefab";
                    // Loss: deltaCount is negative here, so the label already carries its minus
                    // sign, for example -2. The prefab starts at the heart icon and its root moves
                    // toward heartAniPos.localPosition.
                    GameCommon.LoadPrefab(heartAniPos, prefPath, (obj) =>
                    {
                        obj.transform.Find("root/Heart_root/count").GetComponent<Text>().text = string.Format("{0}", deltaCount);
                        Vector3 targetPos = heartAniPos.InverseTransformPoint(heartTrans.position);
                        obj.transform.localPosition = targetPos;
                        Vector3 bloodPos = heartAniPos.localPosition;
                        ShowReduceBloodAni(obj.transform, bloodPos, () =>
                        {
                            string texPath1 = finalHeartCount == 0 ? "UI/Atlas/darkCard/mxs_anpai_xin1.png" : "UI/Atlas/darkCard/mxs_anpai_xin2.png";
                            GameCommon.LoadImage(heartImg, texPath1);
                            heartCountTxt.text = string.Format("{0}", finalHeartCount);
                            MonoSingleton<DarkCardManager>.Instance.preHealthPoints[thisSeatId - 1] = finalHeartCount;
                        });
                    }, false);
                }
            }
            else
            {
                heartAniPos.gameObject.SetActiveEx(false);
                string texPath1 = finalHeartCount == 0 ? "UI/Atlas/darkCard/mxs_anpai_xin1.png" : "UI/Atlas/darkCard/mxs_anpai_xin2.png";
                GameCommon.LoadImage(heartImg, texPath1);
                heartCountTxt.text = string.Format("{0}", finalHeartCount);
                MonoSingleton<DarkCardManager>.Instance.preHealthPoints[thisSeatId - 1] = finalHeartCount;
            }
        }

        /// <summary>
        /// Hides both heart nodes but leaves any running heart sequence alone.
        /// </summary>
        public void HideHeartInfo()
        {
            heartTrans.gameObject.SetActiveEx(false);
            heartAniPos.gameObject.SetActiveEx(false);
        }
        /// <summary>
        /// Resets the root and both appear effects to the origin and places the collect effect at
        /// the target. It holds for 1.3 s, then moves the root to endPos in 0.2 s with cubic
        /// ease-in, so the total is 1.5 s. At the end it hides the prefab and runs the callback
        /// before destroying it.
        /// </summary>
        public void ShowAddBloodAni(Transform trans, Vector3 endPos, Action callback)
        {
            Transform transRoot = trans.Find("root");
            Transform eff_chuxian = trans.Find("Eff_chuxian");
            Transform eff_chuxian_di = trans.Find("Eff_chuxian_di");
            Transform eff_shouji = trans.Find("Eff_shouji");
            transRoot.localPosition = Vector3.zero;
            eff_chuxian.localPosition = Vector3.zero;
            eff_chuxian_di.localPosition = Vector3.zero;
            eff_shouji.localPosition = endPos;
            heartAniSeq = DOTween.Sequence();
            heartAniSeq.AppendInterval(1.3f);
            heartAniSeq.Append(transRoot.DOLocalMove(endPos, 0.2f).SetEase(Ease.InCubic));
            heartAniSeq.AppendCallback(() =>
            {
                trans.gameObject.SetActiveEx(false);
                callback?.Invoke();
                GameObject.Destroy(trans.gameObject);
            });
        }
        /// <summary>
        /// The reverse timing of the gain animation: the root moves first in 0.2 s with cubic
        /// ease-out, then holds for 1.3 s. It then hides the prefab, runs the callback and destroys
        /// the prefab.
        /// </summary>
        public void ShowReduceBloodAni(Transform trans, Vector3 endPos, Action callback)
        {
            Transform transRoot = trans.Find("root");
            transRoot.localPosition = Vector3.zero;
            heartAniSeq = DOTween.Sequence();
            heartAniSeq.Append(transRoot.DOLocalMove(endPos, 0.2f).SetEase(Ease.OutCubic));
            heartAniSeq.AppendInterval(1.3f);
            heartAniSeq.AppendCallback(() =>
            {
                trans.gameObject.SetActiveEx(false);
                callback?.Invoke();
                GameObject.Destroy(trans.gameObject);
            });
        }
    }
}
