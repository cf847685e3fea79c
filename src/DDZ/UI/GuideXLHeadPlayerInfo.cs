/*
 * Drives one seat's head widget on a guided XL table. Init caches the child nodes and wires the
 * button handlers, and it must run before the other methods because they use the fields it fills.
 * SetPlayerNormalInfo then fills the widget from a TableSeat and records the seat in thisSeatId
 * and thisSeatInfo. Later calls for chat, gold, lingqi, pendant, honour and zhulu read those two
 * fields, usually mapped to a table position through GuideXLManager.GetRealSeatId. Event listeners
 * are registered in OnEnable and removed in OnDisable, so only enabled heads react to table
 * events.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using DDZ.PersonalInfo;
using DDZ.UI;
using DG.Tweening;
using DDZ.Table;
using Newtonsoft.Json;
using QFramework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class GuideXLHeadPlayerInfo : JDHeadBase
    {
        /// <summary>
        /// Scale used for the info, avatar and gold groups of every seat except the player's own,
        /// which uses Vector3.one instead.
        /// </summary>
        private Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);
        /// <summary>
        /// Seat id exactly as the caller passed it, not the real position. It is set in
        /// SetPlayerNormalInfo and UpdateMyPlayerDecoratin, and it is used to filter chat events,
        /// to look up decorations and to index lingjiManaList.
        /// </summary>
        private int thisSeatId;
        /// <summary>
        /// Seat data from the last SetPlayerNormalInfo call. It is null until then, and
        /// PlayerHeadFunc ignores clicks while it is null. NewUpdatePlayerNormalGold writes the
        /// latest chip count into it.
        /// </summary>
        private TableSeat thisSeatInfo;

        /// <summary>
        /// Created lazily by LoadJinZhongEff on the first ShowJinZhongAni call with a positive
        /// multiplier, and reused after that. Reset hides it when it exists.
        /// </summary>
        private GameObject jinzhongGo;

        private GameObject jinzhongMulti1;
        private GameObject jinzhongMulti2;
        private GameObject jinzhongMulti3;

        private Transform rankNode;

        private float showDesignationTime = 0;

        private Sequence seq;

        private bool isSelfShowDesiAni = false;

        public override void Init()
        {
            base.Init();

            // On an OB table the store node starts hidden. EnterObClearTable and LeaveObResetTable
            // toggle it later.
            if (storeTrans != null)
            {
                storeTrans.gameObject.SetActiveEx(!MonoSingleton<GuideXLManager>.Instance.isOBTable);
            }

            lingqi = transform.Find("lingqi").GetComponent<lingqi>();

            rankNode = transform.Find("SystemCompetitionRank");

            // The zhulu button and its children are looked up here, and the button stays hidden
            // until ShowZhulu turns it on.
            zhuluBtn = transform.Find("zhenfa").GetComponent<Button>();
            zhenfaTxt = zhuluBtn.transform.Find("Text").GetComponent<Text>();
            zhenfaIcon = zhuluBtn.transform.Find("icon").gameObject;
            zhenfaEff = zhuluBtn.transform.Find("effect").gameObject;
            zhenfaEffect = zhuluBtn.transform.Find("_collectEffect1_GameObject").gameObject;
            zhuluBtn.gameObject.SetActiveEx(false);

            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc);

            // The click handler is attached only if the mode string matches at Init time. A mode
            // change after Init does not add it.
            if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_zhulu")
            {
                zhuluBtn.onClick.AddListener(OnZhenfaBtnClick);
            }

            Reset();
        }

        void OnEnable()
        {
            OnAddListener();
        }

        void OnDisable()
        {
            OnRemoveListener();
        }

        void OnAddListener()
        {
            // Each Register here has a matching Unregister in OnRemoveListener. Without that
            // pairing a disabled head would keep receiving events.
            EventCenter.Instance.Register(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
            EventCenter.Instance.Register(UIEventType.XL_EnterObClearTable, EnterObClearTable);
            EventCenter.Instance.Register(UIEventType.XL_LeaveObResetTable, LeaveObResetTable);
            EventCenter.Instance.Register(UIEventType.UI_LINGJI_UPDATE_LINGQI, UpdateLingqi);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
            EventCenter.Instance.Unregister(UIEventType.XL_EnterObClearTable, EnterObClearTable);
            EventCenter.Instance.Unregister(UIEventType.XL_LeaveObResetTable, LeaveObResetTable);
            EventCenter.Instance.Unregister(UIEventType.UI_LINGJI_UPDATE_LINGQI, UpdateLingqi);
        }

        void OnZhenfaBtnClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Stores the real seat id of this head in GuideXLManager before the formation window
            // opens.
            MonoSingleton<GuideXLManager>.Instance.curShowZhenfaSeatId =
                MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(thisSeatId);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZhuLuZhenfaView>();
        }

        public void SetZhuLuZhenFaString()
        {
            int realSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(thisSeatId);
            // The label is "X" followed by atkMulti. For example, atkMulti 6 gives "X6" and also
            // turns the effect on below, because the threshold is 6 or more.
            zhenfaTxt.text = "X" + MonoSingleton<GuideXLManager>.Instance.GetZhuLuFormation(realSeatId).atkMulti;

            if (MonoSingleton<GuideXLManager>.Instance.GetZhuLuFormation(realSeatId).atkMulti >= 6)
            {
                zhenfaEff.SetActiveEx(true);
            }
            else
            {
                zhenfaEff.SetActiveEx(false);
            }

            // Rebuilds the layout at once so that a ContentSizeFitter on the button resizes it to
            // the new text in the same frame.
            if (zhuluBtn.GetComponent<ContentSizeFitter>() != null)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(zhuluBtn.GetComponent<RectTransform>());
            }
        }

        public GameObject GetZhenfaIcon()
        {
            return zhenfaIcon;
        }

        public void PlayZhenFaEffect()
        {
            // The collect effect is shown, then a DOTween sequence waits one second and hides it
            // again.
            zhenfaEffect.SetActiveEx(true);
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(1);
            seq.AppendCallback(() => { zhenfaEffect.SetActiveEx(false); });
        }

        private void EnterObClearTable()
        {
            // The store is hidden only while the manager reports an OB table.
            if (storeTrans != null && MonoSingleton<GuideXLManager>.Instance.isOBTable)
            {
                storeTrans.gameObject.SetActiveEx(false);
            }
        }

        private void LeaveObResetTable()
        {
            if (storeTrans != null)
            {
                storeTrans.gameObject.SetActiveEx(true);
            }
        }

        private void Reset()
        {
            base.Reset();
            // Unity's object truth test is false until LoadJinZhongEff has created the effect.
            if (jinzhongGo)
            {
                jinzhongGo.SetActive(false);
            }
        }

        public void SetGuajian(WoreItemData woreItemData)
        {
            // With no worn item, any effect is cleared and the image is made fully transparent,
            // but it stays active.
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                return;
            }

            var effectTrans = _guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(effectTrans);
            // The pendant gets its own override-sorting canvas four orders above the parent layer
            // canvas. For example, a layer at 100 puts the pendant at 104.
            int comSortOrder = this.gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>()
                .sortingOrder;
            Canvas wearCanvas = effectTrans.gameObject.TryAddComponent<Canvas>();
            effectTrans.gameObject.SetActiveEx(true);
            wearCanvas.pixelPerfect = false;
            wearCanvas.overrideSorting = true;
            wearCanvas.sortingOrder = comSortOrder + 4;
            // Config lookup key built from the item's kindId.
            var url = string.Format("item:{0}", woreItemData?.kindId);
            // There are three outcomes. A configured prefabPath shows an effect over a transparent
            // image. Otherwise a configured imagePath loads a raw image. Otherwise the item's
            // webPic URL is used.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string prefabPath,
                    url, "prefabPath"))
            {
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(comSortOrder, effectTrans,
                    Convert.ToInt32(woreItemData.kindId), prefabPath);
            }
            else
            {
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string url_pic,
                        url, "imagePath"))
                {
                    GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(),
                        url_pic,
                        ImageSizeType.NativeSize);
                }
                else
                {
                    _guajianImg.gameObject.SetActive(true);
                    _guajianImg.ImgUrl = woreItemData.webPic;
                    _guajianImg.imgSizeType = ImageSizeType.NativeSize;
                }
            }
        }

        // 设置头像上的荣誉标识
        public void SetHonorImg(int userId)
        {
            bool isPokerUnionAnchor = HallInfo.Instance.isPokerUnionAnchor;
            bool canApplyHonorDesignation = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
            int userHonorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(userId);

            // All three conditions are needed for a badge. Honour type 1 picks the first atlas
            // path and any other nonzero type picks the second.
            if (isPokerUnionAnchor && canApplyHonorDesignation && userHonorType != 0)
            {
                string honorPath = userHonorType == 1
                    ? "UI/Atlas/villageOfAnchor/villageHonor/honor_juji.png"
                    : "UI/Atlas/villageOfAnchor/villageHonor/honor_cishan.png";
                // The load is asynchronous, and the sprite is replaced only when the loaded object
                // is not null.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(honorPath, typeof(Sprite),
                    (UnityEngine.Object imgSp) =>
                    {
                        if (imgSp != null)
                        {
                            _honorImg.sprite = imgSp as Sprite;
                        }
                    });
            }

            // Visibility follows reconnect state and the honour conditions above; on a fresh entry the badge is turned on
            // by the designation animation callback in SetPlayerNormalInfo.
            _honorImg.gameObject.SetActiveEx(MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() &&
                                             isPokerUnionAnchor && canApplyHonorDesignation && userHonorType != 0);
        }

        public void UpdateMyPlayerDecoratin()
        {
            DecorationRewardData itemData;
            // Decoration slot 3 is resolved for the player and passed to the lobby picture loader.
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out itemData);
            LoadItemPicFromLocalOrWebForLobby(itemData);

            // Forces this head to the player's own seat, so the bubble decoration below uses the
            // player's seat.
            thisSeatId = MonoSingleton<GuideXLManager>.Instance.mySeatId;

            SetDecoration_Bubble();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
            // In anonymous user-info mode the pendant set just above is hidden again.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
                _guajianImg.gameObject.SetActiveEx(false);
        }

        protected void SetDecoration_Bubble()
        {
            // OB tables get no bubble decoration.
            if (MonoSingleton<GuideXLManager>.Instance.isOBTable)
            {
                return;
            }

            // Real seat 0 passes the fixed value 1001, while every other seat passes its own seat
            // id.
            if (MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(thisSeatId) == 0)
            {
                chatCom.SetDecorationInTable_Bubble(1001);
            }
            else
            {
                chatCom.SetDecorationInTable_Bubble(thisSeatId);
            }
        }

        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }

        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            UpdatePlayerNormalGold(tcoin, isSelf);
        }

        public void PlayerHeadFunc(Button btn)
        {
            // Clicks are ignored before seat data exists, and on an OB table unless the OB user is
            // an anchor.
            if (thisSeatInfo == null)
            {
                return;
            }
            else if (MonoSingleton<GuideXLManager>.Instance.isOBTable &&
                     !Singleton<DefendingAnchorMgr>.Instance.obUserIsAnchor)
            {
                return;
            }

            // In anonymous mode a tip is shown instead of the profile.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                MonoSingleton<AnonyMityManager>.Instance.ShowTip_HeadClick();
                return;
            }

            // thisSeatId is saved here and written back at the end of the method.
            var curSeatId = thisSeatId;
            MonoSingleton<GuideXLManager>.Instance.currentSeatID = thisSeatId;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
            // buyinChip is set to the seat's current chip before the profile data is built from
            // showSeatInfo.
            MonoSingleton<GuideXLManager>.Instance.showSeatInfo = thisSeatInfo;
            MonoSingleton<GuideXLManager>.Instance.showSeatInfo.buyinChip = MonoSingleton<GuideXLManager>.Instance
                .showSeatInfo.chip;

            // User and glory info are wrapped in profile containers on PersonalInfoMgr for the
            // magic-info window that opens below.
            var uinfo = new UserProfileUserInfo();
            uinfo.user_info = MonoSingleton<GuideXLManager>.Instance.showSeatInfo.user_info;

            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = uinfo;

            var ginfo = new UserProfileGloryInfo();
            ginfo.glory_info = MonoSingleton<GuideXLManager>.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = ginfo;

            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = thisSeatId;

            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(
                MonoSingleton<GuideXLManager>.Instance.showSeatInfo.decoration,
                Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);

            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);

            thisSeatId = curSeatId;
        }

        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            // Settlement passes a scale of 1 instead of the default 0.85.
            UpdateTitle(title, 1f, userName);
        }

        //聊天
        private void PlayerChat_Handler(object data)
        {
            // Every head receives every chat event, and only the head whose seat matches
            // chatSeatId acts on it.
            var chatData = (PlayChatData) data;
            if (chatData.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(chatData);

                //播放语音聊天
                string voiceStr = null;
                // The voice uses the gender of whichever of the four manager seats matches. If
                // none matches, voiceStr stays null and no voice plays.
                if (thisSeatId == MonoSingleton<GuideXLManager>.Instance.mySeatId)
                {
                    voiceStr = TableVoiceHelper.Chat(MonoSingleton<GuideXLManager>.Instance.myGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<GuideXLManager>.Instance.leftSeatId)
                {
                    voiceStr = TableVoiceHelper.Chat(MonoSingleton<GuideXLManager>.Instance.leftGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<GuideXLManager>.Instance.rightSeatId)
                {
                    voiceStr = TableVoiceHelper.Chat(MonoSingleton<GuideXLManager>.Instance.rightGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<GuideXLManager>.Instance.upSeatId)
                {
                    voiceStr = TableVoiceHelper.Chat(MonoSingleton<GuideXLManager>.Instance.upGender, chatData);
                }

                if (voiceStr != null)
                {
                    chatCom.PlayChatVoice(voiceStr);
                }
            }
        }

        public override void UpdateTitle(int titleGrade, float scaleSize = 0.85F, string userName = "")
        {
            base.UpdateTitle(titleGrade, scaleSize, userName);
            // After base.UpdateTitle the info and title groups are put back to their starting
            // scales.
            _normalInfo.localScale = startNormalInfoScale;
            _titleInfo.localScale = startTitleInfoScale;

            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                // In anonymous mode, real seats 1 to 3 get a fixed relative-position label instead
                // of the name. Seat 0 keeps its name.
                var seatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(thisSeatId);
                if (seatId == 1)
                    _userNameText.text = "下家";
                else if (seatId == 2)
                    _userNameText.text = "对家";
                else if (seatId == 3)
                    _userNameText.text = "上家";
            }
        }

        public void UpdateHeadFrame(int seatId)
        {
            // Worn head-frame data is copied into a DecorationRewardData. When nothing is worn, no
            // frame is loaded.
            WoreItemData woreItemData =
                Singleton<DecorationMgr>.Instance.GetWoreItemData(seatId, DecorationType.HeadFrame);

            DecorationRewardData itemData = new DecorationRewardData();
            if (woreItemData != null)
            {
                itemData.kindId = woreItemData.kindId.ToString();
                itemData.picUrl = woreItemData.webPic;
                itemData.pic_dynamic_v2 = woreItemData.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(itemData);
            }
        }

        public void NewUpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            // Scales the grandparent of the gold text, full size for the player's own seat and
            // smaller for the others.
            _goldCountTxt.transform.parent.parent.localScale = isSelf ? Vector3.one : otherHeadScale;
            UpdatePlayerNormalGold(num, isSelf);

            if (thisSeatInfo != null)
            {
                // Keeps the stored chip count current, so a later head click copies the up-to-date
                // value into buyinChip.
                thisSeatInfo.chip = num;
            }

            // currentSeatID is the seat last clicked in PlayerHeadFunc, so the coin refresh goes
            // out only for that seat.
            if (MonoSingleton<GuideXLManager>.Instance.currentSeatID == thisSeatId)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_REFRESH_COIN, num);
            }

            if (isSelf)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_REFRESH_SELF_COIN, num);
            }
        }

        public void SetPlayerNormalInfo(TableSeat seat, int seatID, Transform parent, Vector3 pos, bool isSelf = false)
        {
            // Seat data is stored first, then the widget is reset and the honour badge hidden
            // before anything new is shown.
            thisSeatInfo = seat;
            Reset();
            ClearHonorDesignation();

            // Reconnect and anonymous designation clear a flag on the shared manager, so it stays
            // off for heads set up after this one.
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                MonoSingleton<GuideXLManager>.Instance.canShowDesignationAni = false;
            }

            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Designation))
            {
                MonoSingleton<GuideXLManager>.Instance.canShowDesignationAni = false;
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

            if (MonoSingleton<GuideXLManager>.Instance.canShowDesignationAni)
            {
                //连接桌子才显示称号动画
                int realSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(seatID);
                Vector3 startPos = pos;
                Vector3 endPos = pos;
                // Start offsets depend on the real seat and the end is always 41 below pos. For
                // example, pos (300, 100, 0) at real seat 3 starts at (500, 59, 0) and ends at
                // (300, 59, 0).
                if (realSeatId == 0)
                    startPos = new Vector3(0, pos.y + 200, pos.z);
                else if (realSeatId == 1)
                    startPos = pos + new Vector3(-200, -41, 0f);
                else if (realSeatId == 2)
                    startPos = pos + new Vector3(-200, -41, 0f);
                else if (realSeatId == 3)
                    startPos = pos + new Vector3(200, -41, 0f);


                endPos = pos + new Vector3(0, -41, 0);

                var isPokerUnionAnchor = HallInfo.Instance.isPokerUnionAnchor;
                var canApplyHonorDesignation = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
                var honorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(seat.uid);

                // 荣誉标识不走称号创角入场的流程
                if (isPokerUnionAnchor && canApplyHonorDesignation && honorType != 0)
                {
                    // The honour animation turns the badge on in its completion callback, which is
                    // why SetHonorImg leaves it off on a fresh entry.
                    MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni_Honor(parent, startPos, endPos,
                        seat.user_info,
                        _userAvatarInfo, honorType, () =>
                        {
                            _honorImg.gameObject.SetActiveEx(true);
                        });
                }
                else if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() &&
                         seat.user_info.designation != null &&
                         seat.user_info.designation.pic != null)
                {
                    MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, startPos, endPos,
                        seat.user_info, _userAvatarInfo);
                }
            }

            // thisSeatId is set here, before UpdateTitle and the decoration calls below, because
            // all of them read it.
            thisSeatId = seatID;
            _goldCountTxt.transform.parent.parent.gameObject.SetActive(true);
            UpdateTitle(seat.titleGrade, userName: seat.name);


            UpdatePlayerNormalGold(seat.chip, isSelf);

            //设置头像图片
            UpdateUserAvatar(seat.purl, seat.headKindId);
            UpdateUserDefenderIcon(seat.uid);
            UpdateHeadFrame(thisSeatId);
            SetDecoration_Bubble();
            // Pendant data comes from the seat's worn items, and a null result clears the pendant.
            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(thisSeatId, DecorationType.Pendant));
            UpdateLingqi();
            SetHonorImg(seat.uid);
        }

        public System.Collections.IEnumerator LoadJinZhongEff(int multiNum)
        {
            // Waits one frame before requesting the effect prefab.
            yield return null;
            Transform trans = this.gameObject.transform;
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("DDZ_XL_JinZhongZhao_UI/DDZ_7_JinZhongZhao_UI.prefab",
                delegate(GameObject go)
                {
                    // The copy is parented to this head and placed last among its siblings so it
                    // draws on top, 95 units lower and at 0.45 scale.
                    GameObject tGo = UnityEngine.Object.Instantiate(go, trans);
                    tGo.transform.SetAsLastSibling();
                    RectTransform rectTrans = tGo.transform.GetComponent<RectTransform>();
                    rectTrans.localPosition = new Vector3(0f, -95f, 0);
                    rectTrans.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                    jinzhongGo = tGo;

                    jinzhongMulti1 = jinzhongGo.transform.Find("multiply1").gameObject;
                    jinzhongMulti2 = jinzhongGo.transform.Find("multiply2").gameObject;
                    jinzhongMulti3 = jinzhongGo.transform.Find("multiply3").gameObject;

                    // Only the child matching multiplier 1, 2 or 3 is shown. Any other value
                    // leaves all three hidden.
                    jinzhongMulti1.SetActive(multiNum == 1);
                    jinzhongMulti2.SetActive(multiNum == 2);
                    jinzhongMulti3.SetActive(multiNum == 3);
                });
        }

        public void UpdateUserDefenderIcon(int userId)
        {
            // Without defence info both icons are hidden.
            if (MonoSingleton<GuideXLManager>.Instance.tableInfo?.defenceInfo == null)
            {
                defending_defendIcon.enabled = false;
                defending_attackerIcon.enabled = false;
                return;
            }

            List<int> challengerIds = MonoSingleton<GuideXLManager>.Instance.tableInfo.defenceInfo?.challengeIds;
            // The defender list is checked first. A user in neither list leaves both icons as they
            // were.
            if (MonoSingleton<GuideXLManager>.Instance.tableInfo.defenceInfo?.defenderIds.Contains(userId) == true)
            {
                defending_defendIcon.enabled = true;
                defending_attackerIcon.enabled = false;
            }
            else if (challengerIds.Contains(userId))
            {
                defending_defendIcon.enabled = false;
                defending_attackerIcon.enabled = true;
            }
        }

        public void ShowJinZhongAni(int multiNum = 0)
        {
            // A positive multiplier shows the effect, loading it on first use. Zero or a negative
            // value hides it if it exists.
            if (multiNum > 0)
            {
                if (jinzhongGo)
                {
                    jinzhongGo.SetActive(true);
                    jinzhongMulti1.SetActive(multiNum == 1);
                    jinzhongMulti2.SetActive(multiNum == 2);
                    jinzhongMulti3.SetActive(multiNum == 3);
                }
                else
                {
                    StartCoroutine(LoadJinZhongEff(multiNum));
                }
            }
            else
            {
                if (jinzhongGo)
                {
                    jinzhongGo.SetActive(false);
                }
            }
        }

        public void UpdateSystemComRank(int rank)
        {
            // Shows the rank with the "{0}名" format, then Invoke calls HideRankNode by name 20
            // seconds later.
            int delay = 20;
            rankNode.gameObject.SetActiveEx(true);
            rankNode.Find("text_rank").GetComponent<Text>().text = string.Format("{0}名", rank);
            Invoke("HideRankNode", delay);
        }

        public void HideRankNode()
        {
            if (rankNode != null)
            {
                rankNode.gameObject.SetActiveEx(false);
            }
        }

        private lingqi lingqi;

        public void UpdateLingqi()
        {
            // Runs only in the lingji play mode. The count is read from lingjiManaList at index
            // thisSeatId.
            if (!MonoSingleton<GuideXLManager>.Instance.isDuoBaoLingjiPlayMode)
            {
                return;
            }

            var count = MonoSingleton<GuideXLManager>.Instance.lingjiManaList[thisSeatId];
            this.lingqi.UpdateLingqiCount(count);
        }

        private Button zhuluBtn;
        private Text zhenfaTxt;
        private GameObject zhenfaEff;
        private GameObject zhenfaIcon;
        private GameObject zhenfaEffect;

        // 显示助鲁按钮
        public void ShowZhulu(bool isShow)
        {
            zhuluBtn.gameObject.SetActiveEx(isShow);
        }

        // 清空头像上的荣誉称号
        public void ClearHonorDesignation()
        {
            _honorImg.gameObject.SetActiveEx(false);
        }
    }
}
