/*
 * Drives one player's head panel at a card table: avatar, name and title, gold, decorations,
 * badges, chat, and per-mode widgets such as the formation button, spirit counter, golden-bell
 * multiplier and rank tag. Init must run first, because it caches the child objects that every
 * other method touches. SetPlayerNormalInfo is the main entry point: it resets the panel, stores
 * the seat data and seat id, picks the entry animation, then calls the title, gold, avatar,
 * decoration and badge setters in turn. The stored seat id is the shared state: chat, bubbles,
 * formation, spirit counts and the profile popup are all keyed by it. Listeners exist only while
 * the object is enabled, and the shared managers reached through MonoSingleton and Singleton hold
 * cross-panel state.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using System;
using UnityEngine.Events;
using DDZ.PersonalInfo;

namespace DDZ.UI
{
    public class XLHeadPlayerInfo : JDHeadBase
    {
        /// <summary>
        /// Table seat id as given by the caller. GetRealSeatId turns it into a viewer-relative
        /// position (0 to 3), and it indexes lingjiManaList directly.
        /// </summary>
        private int thisSeatId;
        /// <summary>
        /// Only SetPlayerDataInfo sets this; ShareTableTip_Handler compares it with the user ids in
        /// share results.
        /// </summary>
        private int thisUserId;
        /// <summary>
        /// Seat data from SetPlayerNormalInfo. While it is null, clicking the head does nothing.
        /// </summary>
        DDZ.Table.TableSeat thisSeatInfo;
        /// <summary>
        /// Scale for panels of seats other than the local player; the local player uses
        /// Vector3.one.
        /// </summary>
        private Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);

        /// <summary>
        /// Created lazily by LoadJinZhongEff on the first positive ShowJinZhongAni call. Until then
        /// it is null and the three multiplier children are unset.
        /// </summary>
        GameObject jinzhongGo;
        GameObject jinzhongMulti1;
        GameObject jinzhongMulti2;
        GameObject jinzhongMulti3;

        Transform rankNode;
        private float showDesignationTime;
        private Sequence seq;

        //是否是自己（数据赋值不一定正确，无法判断是否自己）
        private bool isSelfShowDesiAni = false;

        /// <summary>
        /// Spirit counter, refreshed by UpdateLingqi only in the matching play mode.
        /// </summary>
        private lingqi lingqi;
        private Button zhuluBtn;
        private Text zhenfaTxt;
        /// <summary>
        /// Highlight under the formation button, shown while the attack multiplier is 6 or more. It
        /// is separate from zhenfaEffect below, which PlayZhenFaEffect flashes.
        /// </summary>
        private GameObject zhenfaEff;
        private GameObject zhenfaIcon;

        //攻伐阵法的特效
        private GameObject zhenfaEffect;
        /// <summary>
        /// Caches child objects by name, so renaming any of these children in the prefab breaks the
        /// Find calls that follow.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // The store widget stays hidden while the table is observed, and EnterObClearTable and
            // LeaveObResetTable switch it later.
            if (storeTrans != null)
            {
                storeTrans.gameObject.SetActiveEx(!MonoSingleton<XLManager>.Instance.isOBTable);
            }

            //灵气
            lingqi = transform.Find("lingqi").GetComponent<lingqi>();
            //名次
            rankNode = transform.Find("SystemCompetitionRank");

            //阵眼
            zhuluBtn = transform.Find("zhenfa").GetComponent<Button>();
            zhenfaTxt = zhuluBtn.transform.Find("Text").GetComponent<Text>();
            zhenfaIcon = zhuluBtn.transform.Find("icon").gameObject;
            zhenfaEff = zhuluBtn.transform.Find("effect").gameObject;

            zhenfaEffect = zhuluBtn.transform.Find("_collectEffect1_GameObject").gameObject;

            // The formation button starts hidden and only ShowZhulu reveals it. Its click handler
            // is attached only when the current room uses the formation mode.
            zhuluBtn.gameObject.SetActiveEx(false);    

            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc, true, true);
            if (MonoSingleton<RoomMgr>.Instance.isZhuLuPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                zhuluBtn.onClick.AddListener(OnZhenfaBtnClick);
            }

            // Reset runs last so the golden-bell effect is hidden on a reused panel.
            Reset();
        }

        /// <summary>
        /// Listeners are paired with OnDisable, so an inactive panel ignores chat, observe-mode and
        /// spirit events.
        /// </summary>
        void OnEnable()
        {
            OnAddListener();
        }

        void OnDisable()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
            EventCenter.Instance.Register(UIEventType.XL_EnterObClearTable, EnterObClearTable);
            EventCenter.Instance.Register(UIEventType.XL_LeaveObResetTable, LeaveObResetTable);

            EventCenter.Instance.Register(UIEventType.UI_LINGJI_UPDATE_LINGQI, UpdateLingqi);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
            EventCenter.Instance.Unregister(UIEventType.XL_EnterObClearTable, EnterObClearTable);
            EventCenter.Instance.Unregister(UIEventType.XL_LeaveObResetTable, LeaveObResetTable);

            EventCenter.Instance.Unregister(UIEventType.UI_LINGJI_UPDATE_LINGQI, UpdateLingqi);
        }

        /// <summary>
        /// Stores the viewer-relative seat before the formation window opens, presumably so that
        /// window can read which seat to display.
        /// </summary>
        private void OnZhenfaBtnClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<XLManager>.Instance.curShowZhenfaSeatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(thisSeatId);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZhuLuZhenfaView>(null, null);
        }

        /// <summary>
        /// Example: an attack multiplier of 6 shows "X6" with the highlight on, while 5 shows "X5"
        /// with it off.
        /// </summary>
        public void SetZhuLuZhenFaString()
        {
            int seatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(thisSeatId);

            zhenfaTxt.text = "X" + MonoSingleton<XLManager>.Instance.GetZhuLuFormation(seatId).atkMulti.ToString();
            if (MonoSingleton<XLManager>.Instance.GetZhuLuFormation(seatId).atkMulti >= 6)
            {
                zhenfaEff.SetActiveEx(true);
            }
            else
            {
                zhenfaEff.SetActiveEx(false);
            }           

            // Forces the layout to rebuild at once so a fitted button resizes to the new text in
            // this frame rather than the next.
            if (zhuluBtn.GetComponent<ContentSizeFitter>() != null)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(zhuluBtn.GetComponent<RectTransform>());
            }
        }

        public GameObject GetZhenfaIcon()
        {
            return zhenfaIcon;
        }

        /// <summary>
        /// Turns the effect on and hides it after a one-second DOTween interval. Calling again
        /// within that second starts a second sequence, and the first sequence's hide still fires
        /// at its own time.
        /// </summary>
        public void PlayZhenFaEffect()
        {
            zhenfaEffect.SetActiveEx(true);

            // 创建一个序列
            Sequence mySequence = DOTween.Sequence();

            // 添加延时
            mySequence.AppendInterval(1.0f); // 延时1秒
            // 添加回调函数
            mySequence.AppendCallback(()=>{
                zhenfaEffect.SetActiveEx(false);
            });
        }

        /// <summary>
        /// Hides the store only if the manager already reports the table as observed. Leaving
        /// observe mode shows it unconditionally.
        /// </summary>
        void EnterObClearTable()
        {
            if (storeTrans != null
            && MonoSingleton<XLManager>.Instance.isOBTable)
            {
                storeTrans.gameObject.SetActiveEx(false);
            }
        }
        void LeaveObResetTable()
        {
            if (storeTrans != null)
            {
                storeTrans.gameObject.SetActiveEx(true);
            }
        }

        #region ====================赋值相关的基本方法(这里的方法提供给其他逻辑调用)
        /// <summary>
        /// Resets the base panel and hides the golden-bell effect if it has been created.
        /// </summary>
        void Reset()
        {
            base.Reset();

            if (jinzhongGo)
            {
                jinzhongGo.SetActive(false);
            }
        }

        /// <summary>
        /// 赋值挂件
        /// </summary>
        /// <param name="woreItemData"></param>
        public void SetGuajian(WoreItemData woreItemData)
        {
            //隐身状态不显示挂件
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _guajianImg.gameObject.SetActiveEx(false);
                return;
            }
            _guajianImg.gameObject.SetActiveEx(true);
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<UnityEngine.UI.Graphic>().color = new Color(1, 1, 1, 0f);
                return;
            }
            // The pendant gets its own Canvas with override sorting so it draws above the head
            // panel. Example: a parent layer with sorting order 10 puts the pendant at 14.
            Transform tran = _guajianImg.transform;
            //清理
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(tran);
            //生成
            int sortLayer = this.gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
            Canvas canvas = tran.gameObject.TryAddComponent<Canvas>();
            tran.gameObject.SetActiveEx(true);
            canvas.pixelPerfect = false;
            canvas.overrideSorting = true;
            canvas.sortingOrder = sortLayer + 4;
            _guajianImg.GetComponent<UnityEngine.UI.Graphic>().color = Color.white;
            //如果自配置获取不到，就用后台给的数据
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string path, string.Format("item:{0}", woreItemData?.kindId), "prefabPath"))
            {
                _guajianImg.GetComponent<UnityEngine.UI.Graphic>().color = new Color(1, 1, 1, 0f);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortLayer, tran, Convert.ToInt32(woreItemData.kindId), path);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imagePath, string.Format("item:{0}", woreItemData?.kindId), "imagePath"))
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
        /// 设置认证头衔的显示
        /// </summary>
        /// <param name="userId"></param>
        public void SetHonorImg(int userId)
        {
            // All three conditions must hold for the badge. honorType 1 picks one sprite, and any
            // other non-zero type picks the other.
            bool isUnionAna = HallInfo.Instance.isPokerUnionAnchor;
            bool isOpen = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
            int honorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(userId);

            if (isUnionAna && isOpen && honorType != 0)
            {
                var imgUrl = honorType == 1 ? "UI/Atlas/villageOfAnchor/villageHonor/honor_juji.png" : "UI/Atlas/villageOfAnchor/villageHonor/honor_cishan.png";
                MonoSingleton<ResourceMgr>
                .Instance.LoadAsync(imgUrl, typeof(Sprite), imgSp =>
                {
                    if (imgSp != null)
                    {
                        _honorImg.sprite = imgSp as Sprite;
                    }
                }, true);
            }
            // On reconnect the badge is shown when the honor conditions hold. On a fresh entry the
            // badge is shown instead by the callback of the honor designation animation.
            _honorImg.gameObject.SetActiveEx(isUnionAna && isOpen && honorType != 0 && MonoSingleton<TableLogicCtrl>.Instance.IsReconnect());
        }

        #region //自己和其他玩家的装饰取法不一样，自己直接从数据模型取（动态通过事件拿出来），其他玩家通过json的字段拿到
        /// <summary>
        /// 刷新自己的装饰物
        /// </summary>
        public void UpdateMyPlayerDecoratin()
        {
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return;
            }
            
            // The local player's frame comes from DecorationMgr's own data, while other seats read
            // theirs through UpdateHeadFrame.
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out DecorationRewardData outData);
            //名字
            LoadItemPicFromLocalOrWebForLobby(outData);
            //主播头像信息（进入大厅时处理）：动态认证的时机不可控，只能监听到进入大厅获取信息时刷新一下
            thisSeatId = MonoSingleton<XLManager>.Instance.mySeatId;
            SetDecoration_Bubble();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);

            //隐身状态不显示挂件
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _guajianImg.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// 气泡表情
        /// </summary>
        protected void SetDecoration_Bubble()
        {
            // Observers get no bubble setup.
            if (MonoSingleton<XLManager>.Instance.isOBTable)
            {
                return;
            }
            //表情从通用表获取，不需要传气泡id
            if (MonoSingleton<XLManager>.Instance.GetRealSeatId(thisSeatId) == 0)
            {
                chatCom.SetDecorationInTable_Bubble(1001);
            }
            else
            {
                chatCom.SetDecorationInTable_Bubble(thisSeatId);
            }
        }
        #endregion

        /// <summary>
        /// 切换AI头像显示
        /// </summary>
        /// <param name="showAi"></param>
        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }


        /// <summary>
        /// Same as NewUpdatePlayerNormalGold but without the rescale, the seat-data update or the
        /// refresh events. The player's chip total in UserData is written only for the local player
        /// outside observe and replay modes.
        /// </summary>
        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            if (isSelf && !MonoSingleton<XLManager>.Instance.isOBTable && !MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                //筹码
                UserData.Instance.chip = tcoin;
            }
            UpdatePlayerNormalGold(tcoin, isSelf);
        }


        /// <summary>
        /// Publishes this seat's data to XLManager and PersonalInfoMgr, then opens the profile
        /// window for the seat's uid. Observers can open it only when they are the anchor, and
        /// anonymous tables show a tip instead.
        /// </summary>
        public void PlayerHeadFunc(Button btn)
        {
            if (thisSeatInfo == null)
                return;

            //观战状态下点击头像不唤起玩家详情,主播除外
            if (MonoSingleton<XLManager>.Instance.isOBTable
                && !Singleton<DefendingAnchorMgr>.Instance.obUserIsAnchor)
            {
                return;
            }

            //匿名状态下点击头像不唤起玩家详情
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                MonoSingleton<AnonyMityManager>.Instance.ShowTip_HeadClick();
                return;
            }

            // thisSeatId is saved here and written back after the calls below.
            int tempSeatId = thisSeatId;

            MonoSingleton<XLManager>.Instance.currentSeatID = thisSeatId;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
            MonoSingleton<XLManager>.Instance.showSeatInfo = thisSeatInfo;
            // Copies the current chip count into buyinChip on the seat shown in the profile.
            MonoSingleton<XLManager>.Instance.showSeatInfo.buyinChip = MonoSingleton<XLManager>.Instance.showSeatInfo.chip;
            DDZ.PersonalInfo.UserProfileUserInfo userInfoData = new UserProfileUserInfo();
            userInfoData.user_info = MonoSingleton<XLManager>.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = userInfoData;
            DDZ.PersonalInfo.UserProfileGloryInfo userGloryInfoData = new UserProfileGloryInfo();
            userGloryInfoData.glory_info = MonoSingleton<XLManager>.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = userGloryInfoData;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = thisSeatId;
            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<XLManager>.Instance.showSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);

            thisSeatId = tempSeatId;
        }

        /// <summary>
        /// 结算更新称号
        /// </summary>
        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            UpdateTitle(title, 1, userName);
        }
        #endregion
        /// <summary>
        /// Type 0 shows the tip on the sharer's panel, type 1 shows a thank-you on the panel of the
        /// user who tried the shared background, and any other type does nothing.
        /// </summary>
        protected override void ShareTableTip_Handler(int type)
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

        /// <summary>
        /// Each panel receives every chat event and keeps only those whose chatSeatId matches its
        /// own seat.
        /// </summary>
        void PlayerChat_Handler(object data)
        {
            PlayChatData pdata = (PlayChatData)data;
            if (pdata.chatSeatId != thisSeatId)
                return;

            chatCom.PlayerChat(pdata);

            string voiceStr = null;
            // The voice gender is chosen by matching the seat against the manager's four named
            // seats. If no seat matches, or the helper returns null, the text bubble plays without
            // voice.
            if (thisSeatId == MonoSingleton<XLManager>.Instance.mySeatId)
            {
                voiceStr = TableVoiceHelper.Chat(MonoSingleton<XLManager>.Instance.myGender, pdata);
            }
            else if (thisSeatId == MonoSingleton<XLManager>.Instance.leftSeatId)
            {
                voiceStr = TableVoiceHelper.Chat(MonoSingleton<XLManager>.Instance.leftGender, pdata);
            }
            else if (thisSeatId == MonoSingleton<XLManager>.Instance.rightSeatId)
            {
                voiceStr = TableVoiceHelper.Chat(MonoSingleton<XLManager>.Instance.rightGender, pdata);
            }
            else if (thisSeatId == MonoSingleton<XLManager>.Instance.upSeatId)
            {
                voiceStr = TableVoiceHelper.Chat(MonoSingleton<XLManager>.Instance.upGender, pdata);
            }
            if (voiceStr != null)
            {
                chatCom.PlayChatVoice(voiceStr);
            }
        }
        /// <summary>
        /// The base may change the two info scales, so they are restored to their start values
        /// afterwards.
        /// </summary>
        public override void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            base.UpdateTitle(titleGrade, scaleSize, userName);
            _normalInfo.localScale = startNormalInfoScale;
            _titleInfo.localScale = startTitleInfoScale;
            //匿名文案查找
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                int realSeatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(thisSeatId);
                if (realSeatId == 1)
                {
                    _userNameText.text = "下家";
                }
                else if (realSeatId == 2)
                {
                    _userNameText.text = "对家";
                }
                else if (realSeatId == 3)
                {
                    _userNameText.text = "上家";
                }
            }
        }

        //头像框
        public void UpdateHeadFrame(int seatId)
        {
            WoreItemData woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(seatId, DecorationType.HeadFrame);

            DecorationRewardData decorationRewardData = new DecorationRewardData();
            if (woreItemData != null)
            {
                decorationRewardData.kindId = woreItemData.kindId.ToString();
                decorationRewardData.picUrl = woreItemData.webPic;
                decorationRewardData.pic_dynamic_v2 = woreItemData.pic_dynamic_v2;
                //名字
                LoadItemPicFromLocalOrWebForLobby(decorationRewardData);
            }
        }

        /// <summary>
        /// Rescales the gold panel, keeps the seat data and the player's chip total in UserData
        /// current, and raises UI_REFRESH_COIN if this seat is the one PlayerHeadFunc last opened,
        /// so an open profile shows the new amount.
        /// </summary>
        public void NewUpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            _goldCountTxt.transform.parent.parent.localScale = isSelf ? Vector3.one : otherHeadScale;
            if (isSelf && !MonoSingleton<XLManager>.Instance.isOBTable && !MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                //筹码
                UserData.Instance.chip = num;
            }
            UpdatePlayerNormalGold(num, isSelf);
            // Keeps the stored seat in step, so a later PlayerHeadFunc copies the latest chip
            // count.
            if (thisSeatInfo != null)
            {
                thisSeatInfo.chip = num;
            }
            if (MonoSingleton<XLManager>.Instance.currentSeatID == thisSeatId)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_REFRESH_COIN, num);
            }
            if (isSelf)
                EventCenter.Instance.SendEvent(UIEventType.UI_REFRESH_SELF_COIN, num);
        }
        /// <summary>
        /// Sets only the ids and does not redraw anything.
        /// </summary>
        public void SetPlayerDataInfo(int userId, int seatId)
        {
            thisUserId = userId;
            thisSeatId = seatId;
        }

        public void SetPlayerNormalInfo(DDZ.Table.TableSeat seat,int seatID, Transform parent, Vector3 pos, bool isSelf = false)
        {
            // Reset and clearing the honor badge come first. SetHonorImg at the end then decides
            // whether the badge reappears.
            Reset();
            thisSeatInfo = seat;
            thisSeatId = seatID;
            ClearHonorDesignation();

            // The manager's animation flag is shared. This method only ever clears it; nothing
            // here sets it back to true.
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                //重连 不播放头衔动画
                MonoSingleton<XLManager>.Instance.canShowDesignationAni = false;
            }

            //匿名隐藏头衔时,动画不播放
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Designation))
            {
                MonoSingleton<XLManager>.Instance.canShowDesignationAni = false;
            }

            // The local player's gold is not redrawn below; only the chip total in UserData is
            // stored here.
            if (isSelf)
            {
                if (!MonoSingleton<XLManager>.Instance.isOBTable && !MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    //筹码
                    UserData.Instance.chip = seat.chip;
                }
                _normalInfo.localScale = Vector3.one;
                _userAvatarInfo.localScale = Vector3.one;
            }
            else
            {
                _normalInfo.localScale = otherHeadScale;
                _userAvatarInfo.localScale = otherHeadScale;
            }
            _goldInfo.localScale = Vector3.one;
            if (MonoSingleton<XLManager>.Instance.canShowDesignationAni)
            {
                // Start offsets depend on position. Example: pos (300,100,0) at position 3 starts
                // at (500,59,0) and ends at (300,59,0). At position 0 it starts 200 above pos at x
                // 0, or, in the flowers mode, 200 right of and 40 above the panel's own local
                // position.
                int realSeatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(seatID);
                Vector3 animStatPos = pos;
                if (realSeatId == 0)
                {
                    if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                    {
                        animStatPos = new Vector3(transform.localPosition.x + 200f, transform.localPosition.y + 40f, pos.z);
                    }
                    else
                    {
                        animStatPos = new Vector3(0, pos.y + 200, pos.z);
                    }
                }
                else if (realSeatId == 1)
                {
                    animStatPos = pos + new Vector3(-200, -41f, 0);
                }
                else if (realSeatId == 2)
                {
                    animStatPos = pos + new Vector3(-200, -41f, 0);
                }
                else if (realSeatId == 3)
                {
                    animStatPos = pos + new Vector3(200, -41f, 0);
                }
                Vector3 animEndPos = pos + new Vector3(0, -41f, 0);

                //受理机构增加认证
                bool isUnionAna = HallInfo.Instance.isPokerUnionAnchor;
                bool isOpen = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
                int honorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(seat.uid);

                // The honor animation takes priority over the title animation, and its callback
                // shows the badge once it finishes.
                if (isUnionAna && isOpen && honorType != 0)
                {
                    MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni_Honor(parent, animStatPos, animEndPos, seat.user_info, _userAvatarInfo, honorType, () =>
                    {
                        _honorImg.gameObject.SetActiveEx(true);
                    });
                }
                else if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect()
                && seat.user_info.designation != null
                && seat.user_info.designation.pic != null)
                {
                    MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, animStatPos, animEndPos, seat.user_info, _userAvatarInfo);
                }
            }
            // Shows the gold panel, the grandparent of the gold text.
            _goldCountTxt.transform.parent.parent.gameObject.SetActive(true);

            UpdateTitle(seat.titleGrade, 0.85f, seat.name);
            if (!isSelf)
            {
                UpdatePlayerNormalGold(seat.chip, isSelf);
            }
            UpdateUserAvatar(seat.purl, seat.headKindId);
            UpdateUserDefenderIcon(seat.uid);

            UpdateHeadFrame(thisSeatId);
            SetDecoration_Bubble();
            // The pendant is looked up by this panel's seat id.
            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(thisSeatId, DecorationType.Pendant));

            //夺宝灵力
            UpdateLingqi();

            SetHonorImg(seat.uid);
        }

        /// <summary>
        /// Waits one frame, then loads the prefab asynchronously. The instance is parented under
        /// this panel, placed last among siblings so it draws on top, and has one multiplier child
        /// enabled for a value of 1, 2 or 3.
        /// </summary>
        public IEnumerator LoadJinZhongEff(int multiNum)
        {
            yield return null;

            var trans = gameObject.transform;
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("DDZ_XL_JinZhongZhao_UI/DDZ_7_JinZhongZhao_UI.prefab", (go) =>
            {
                GameObject obj = GameObject.Instantiate(go, trans);
                obj.transform.SetAsLastSibling();

                RectTransform goTransform = obj.transform.GetComponent<RectTransform>();
                goTransform.localPosition = new Vector3(0f, -95f, 0);
                goTransform.localScale = new Vector3(0.45f, 0.45f, 0.45f);

                jinzhongGo = obj;

                jinzhongMulti1 = jinzhongGo.transform.Find("multiply1").gameObject;
                jinzhongMulti2 = jinzhongGo.transform.Find("multiply2").gameObject;
                jinzhongMulti3 = jinzhongGo.transform.Find("multiply3").gameObject;
                jinzhongMulti1.SetActive(multiNum == 1);
                jinzhongMulti2.SetActive(multiNum == 2);
                jinzhongMulti3.SetActive(multiNum == 3);
            });
        }

        public void UpdateUserDefenderIcon(int userId)
        {
            // Without defence data, both icons are hidden.
            if (MonoSingleton<XLManager>.Instance.tableInfo?.defenceInfo == null)
            {
                defending_defendIcon.enabled = false;
                defending_attackerIcon.enabled = false;

                return;
            }

            List<int> challengeIds = MonoSingleton<XLManager>.Instance.tableInfo.defenceInfo?.challengeIds;
            // Defender status wins if a user is in both lists. A user in neither list keeps the
            // icons as they were.
            if (MonoSingleton<XLManager>.Instance.tableInfo.defenceInfo?.defenderIds.Contains(userId) == true)
            {
                defending_defendIcon.enabled = true;
                defending_attackerIcon.enabled = false;
            }
            else if (challengeIds.Contains(userId))
            {
                defending_defendIcon.enabled = false;
                defending_attackerIcon.enabled = true;
            }
        }

        //开启金钟x3倍动画
        public void ShowJinZhongAni(int multiNum = 0)
        {
            if (multiNum > 0)
            {
                if (jinzhongGo)
                {
                    jinzhongGo.SetActive(true);

                    jinzhongMulti1.SetActive(multiNum == 1);
                    jinzhongMulti2.SetActive(multiNum == 2);
                    jinzhongMulti3.SetActive(multiNum == 3);
                }
                else if (gameObject.activeSelf)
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

        //系统竞技
        public void UpdateSystemComRank(int rank)
        {
            int showTime = 20;
            rankNode.gameObject.SetActiveEx(true);
            //名次
            rankNode.Find("text_rank").GetComponent<Text>().text = string.Format("{0}名", rank);
            // Invoke finds the method by name, so renaming HideRankNode silently stops the hide.
            Invoke("HideRankNode", showTime);
        }
        public void HideRankNode()
        {
            if (rankNode != null)
            {
                rankNode.gameObject.SetActiveEx(false);
            }        
        }

        /// <summary>
        /// Also used as the spirit-update event handler; it does nothing outside the spirit play
        /// mode.
        /// </summary>
        public void UpdateLingqi()
        {
            if (!MonoSingleton<XLManager>.Instance.isDuoBaoLingjiPlayMode)
                return;

            // The list is indexed by the table seat id, not the viewer-relative position.
            int count = MonoSingleton<XLManager>.Instance.lingjiManaList[thisSeatId];

            lingqi.UpdateLingqiCount(count);
        }

        public void ShowZhulu(bool isShow)
        {
            zhuluBtn.gameObject.SetActiveEx(isShow);
        }

        /// <summary>
        /// Called on every SetPlayerNormalInfo so a badge from an earlier occupant does not linger.
        /// </summary>
        public void ClearHonorDesignation()
        {
            _honorImg.gameObject.SetActiveEx(false);
        }
    }
}
