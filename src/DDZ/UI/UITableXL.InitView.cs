/*
 * Drives a four-seat table view: each per-seat event is routed to one of four operator components
 * and matching head components, and the table is built and torn down around enable and disable.
 * Local seat indices 0, 1, 2 and 3 map to the my, right, up and left operators and heads, and any
 * other index is ignored. initView moves message handling from the other play-mode managers to
 * XLManager, looks up child transforms and attaches components in a dependent order. OnEnable and
 * OnDisable register and unregister paired EventCenter handlers and reset shared XLManager state.
 * The flags isInsertOneCard and isChuPai are raised during a call and lowered later by DOTween
 * sequences.
 */
using System.Collections;
using System.Collections.Generic;
using FMODUnity;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using QFramework;
using EvmeTia;
using DDZ.Table;

namespace DDZ.UI
{
    public partial class UITableXL : UITableBaseView
    {
        /// <summary>
        /// Handles a drawn card. Seat 0 shows the CuoPai view instead of inserting when isNianpai
        /// is 1 and a real tile is given, and that branch leaves tingInfo unchanged. Seats 1 to 3
        /// always insert. When willManualCuo is set their timer gets 20 extra, so a timeout of 15
        /// becomes StartTimer(playerId, 35).
        /// </summary>
        public void GetOneCard(int playerId, XLMoPaiInfo info)
        {
            // The flag is raised for every call, including unknown seats, and is cleared 0.5 s
            // later by the sequence at the end.
            isInsertOneCard = true;
            var serverId = info.tile;
            switch (playerId)
            {
                case 0:
                    // Both conditions must hold. A tile of -1 takes the normal insert path even
                    // when isNianpai is 1.
                    if (info.isNianpai == 1 && serverId != -1)
                    {
                        ShowCuoPai(serverId, info);
                    }
                    else
                    {
                        RestAllCardLock();
                        // InsertOneCard runs as a coroutine, so the tingInfo assignment below
                        // happens before the insert animation finishes.
                        StartCoroutine(myOperator.InsertOneCard(serverId));
                        MonoSingleton<XLManager>.Instance.tingInfo = info.tingInfo;
                    }

                    break;
                case 1:
                    if (info.willManualCuo)
                    {
                        StartTimer(playerId, info.timeout + 20);
                        rightOperator.ShowNianPaiRoot();
                    }
                    else
                    {
                        StartTimer(playerId, info.timeout);
                    }

                    // The insert runs on both timer branches, after the timer has been started.
                    StartCoroutine(rightOperator.InsertOneCard(serverId));
                    MonoSingleton<XLManager>.Instance.tingInfo = info.tingInfo;
                    break;
                case 2:
                    if (info.willManualCuo)
                    {
                        StartTimer(playerId, info.timeout + 20);
                        upOperator.ShowNianPaiRoot();
                    }
                    else
                    {
                        StartTimer(playerId, info.timeout);
                    }

                    StartCoroutine(upOperator.InsertOneCard(serverId));
                    MonoSingleton<XLManager>.Instance.tingInfo = info.tingInfo;
                    break;
                case 3:
                    if (info.willManualCuo)
                    {
                        StartTimer(playerId, info.timeout + 20);
                        leftOperator.ShowNianPaiRoot();
                    }
                    else
                    {
                        StartTimer(playerId, info.timeout);
                    }

                    StartCoroutine(leftOperator.InsertOneCard(serverId));
                    MonoSingleton<XLManager>.Instance.tingInfo = info.tingInfo;
                    break;
                // An unknown seat dispatches nothing, but the flag still toggles below.
                default:
                    break;
            }

            // DOTween sequences play automatically by default, so no Play call is needed. Each
            // call builds its own sequence. A second draw at 0.3 s therefore has its flag cleared
            // at 0.5 s by the first sequence.
            Sequence mSequence = DOTween.Sequence();
            
            mSequence.AppendInterval(0.5f);
            mSequence.AppendCallback(() =>
            {
                isInsertOneCard = false;
            });
        }

        /// <summary>
        /// Removes a played card from the seat's hand. Seat 0 always passes true as the last
        /// argument and ignores isNotShowToDisCards, while seats 1 to 3 pass it through.
        /// </summary>
        public void DisCardOneCard(int playerId, int serverNum, bool dbqjFlag, bool isNotShowToDisCards = true)
        {
            switch (playerId)
            {
                case 0:
                    myOperator.RemoveOneCard(serverNum, playerId, dbqjFlag, true);
                    break;
                case 1:
                    rightOperator.RemoveOneCard(serverNum, playerId, dbqjFlag, isNotShowToDisCards);
                    break;
                case 2:
                    upOperator.RemoveOneCard(serverNum, playerId, dbqjFlag, isNotShowToDisCards);
                    break;
                case 3:
                    leftOperator.RemoveOneCard(serverNum, playerId, dbqjFlag, isNotShowToDisCards);
                    break;
                default:
                    break;
            }

            // isChuPai is raised after the removal call returns and stays true for 0.2 s, even
            // when the seat index was unknown.
            isChuPai = true;
            Sequence mSequence = DOTween.Sequence();
            mSequence.AppendInterval(0.2f);
            mSequence.AppendCallback(() =>
            {
                isChuPai = false;
            });
        }

        /// <summary>
        /// Unlike the other dispatchers, this one matches the absolute seatId against XLManager's
        /// my, right, up and left seat ids. The first match wins, and a seatId matching none is
        /// dropped.
        /// </summary>
        public void BurstCards(XLBurstInfo bursrInfo)
        {
            if (bursrInfo.seatId == MonoSingleton<XLManager>.Instance.mySeatId)
            {
                myOperator.BurstCards(bursrInfo);
            }
            else if (bursrInfo.seatId == MonoSingleton<XLManager>.Instance.rightSeatId)
            {
                rightOperator.BurstCards(bursrInfo);
            }
            else if (bursrInfo.seatId == MonoSingleton<XLManager>.Instance.upSeatId)
            {
                upOperator.BurstCards(bursrInfo);
            }
            else if (bursrInfo.seatId == MonoSingleton<XLManager>.Instance.leftSeatId)
            {
                leftOperator.BurstCards(bursrInfo);
            }
        }

        /// <summary>
        /// Forwards a bomb to the seat's operator with isZiMo moved to the front. roleEffects may
        /// stay null, and an unknown seat does nothing.
        /// </summary>
        public void BombCards(int playerId, List<int> serverNums, bool isZiMo, int fromID, RoleEffects roleEffects = null)
        {
            switch (playerId)
            {
                case 0:
                    myOperator.BombCards(isZiMo, serverNums, fromID, roleEffects);
                    break;
                case 1:
                    rightOperator.BombCards(isZiMo, serverNums, fromID, roleEffects);
                    break;
                case 2:
                    upOperator.BombCards(isZiMo, serverNums, fromID, roleEffects);
                    break;
                case 3:
                    leftOperator.BombCards(isZiMo, serverNums, fromID, roleEffects);
                    break;
            }
        }

        /// <summary>
        /// The operator receives both fromSeatId and the local playerId. kaihu defaults to 0 and
        /// roleEffects to null.
        /// </summary>
        public void WinCard(int playerId, int serverNum, int type, bool isZiMo, int fromSeatId, int kaihu = 0, RoleEffects roleEffects = null)
        {

            switch (playerId)
            {
                case 0:
                    myOperator.WinOneCard(isZiMo, serverNum, type, fromSeatId, playerId, kaihu, roleEffects);
                    break;
                case 1:
                    rightOperator.WinOneCard(isZiMo, serverNum, type, fromSeatId, playerId, kaihu, roleEffects);
                    break;
                case 2:
                    upOperator.WinOneCard(isZiMo, serverNum, type, fromSeatId, playerId, kaihu, roleEffects);
                    break;
                case 3:
                    leftOperator.WinOneCard(isZiMo, serverNum, type, fromSeatId, playerId, kaihu, roleEffects);
                    break;
            }
        }

        /// <summary>
        /// Action buttons exist only for the local seat, so every flag goes to myOperator
        /// unchanged.
        /// </summary>
        public void SetButtonState(bool canWin, bool canBoom, bool isZiMo, bool canBurst = false, int burstCount = 0, int tile = 0, bool canLingji = false)
        {
            myOperator.SetButtonState(canWin, canBoom, isZiMo, canBurst, burstCount, tile, canLingji);
        }

        #region Operator

        /// <summary>
        /// Needs SelfTrans to be set; initView assigns it before calling this. AddComponent
        /// attaches a new operator on each call, and each operator gets xlTable as a back-reference
        /// to this table.
        /// </summary>
        public void InitOperator()
        {
            // Array slot i is the same local seat index the switch statements use: 0 me, 1 right,
            // 2 up, 3 left.
            _fourPlayerTrans[0] = SelfTrans.Find(string.Format("Player{0}", 0));
            _fourPlayerTrans[1] = SelfTrans.Find(string.Format("Player{0}", 1));
            _fourPlayerTrans[2] = SelfTrans.Find(string.Format("Player{0}", 2));
            _fourPlayerTrans[3] = SelfTrans.Find(string.Format("Player{0}", 3));
            myOperator = _fourPlayerTrans[0].gameObject.AddComponent<XLMyOperator>();
            myOperator.xlTable = this;
            rightOperator = _fourPlayerTrans[1].gameObject.AddComponent<XLRightOperator>();
            rightOperator.xlTable = this;
            upOperator = _fourPlayerTrans[2].gameObject.AddComponent<XLUpOperator>();
            upOperator.xlTable = this;
            leftOperator = _fourPlayerTrans[3].gameObject.AddComponent<XLLeftOperator>();
            leftOperator.xlTable = this;
        }

        #endregion

        #region Head

        /// <summary>
        /// Hides only the three other-player heads and leaves the local head visible. It also
        /// resets the AI marker and honor designation on all four heads.
        /// </summary>
        private void ClearHeadState()
        {
            upPlayerHead.gameObject.SetActive(false);
            leftPlayerHead.gameObject.SetActive(false);
            rightPlayerHead.gameObject.SetActive(false);

            myPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            upPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);

            myPlayerHead.ClearHonorDesignation();
            upPlayerHead.ClearHonorDesignation();
            leftPlayerHead.ClearHonorDesignation();
            rightPlayerHead.ClearHonorDesignation();
        }

        /// <summary>
        /// The other heads are found under SelfTrans and the local head under transform; initView
        /// sets both to the same object. The heads must exist before the magic-face setup in
        /// initView reads their magicSendPos and magicGetPos.
        /// </summary>
        public void InitHeadInfo()
        {
            upPlayerHead = SelfTrans.Find("OtherHeadParent/UpPlayer/TableHeadOtherPlayer").gameObject.AddComponent<XLHeadPlayerInfo>();
            leftPlayerHead = SelfTrans.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<XLHeadPlayerInfo>();
            rightPlayerHead = SelfTrans.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<XLHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<XLHeadPlayerInfo>();

            myPlayerHead.Init();
            leftPlayerHead.Init();
            rightPlayerHead.Init();
            upPlayerHead.Init();

            ClearHeadState();
            myPlayerHead.UpdateMyPlayerDecoratin();
        }


        /// <summary>
        /// Same seat mapping as the operators: 0 me, 1 right, 2 up, 3 left. Other indices are
        /// ignored.
        /// </summary>
        public void SetAiState(int playerId, bool isActive)
        {
            switch (playerId)
            {
                case 0:
                    myPlayerHead.ChangeAiHeadShow(isActive);
                    break;
                case 1:
                    rightPlayerHead.ChangeAiHeadShow(isActive);
                    break;
                case 2:
                    upPlayerHead.ChangeAiHeadShow(isActive);
                    break;
                case 3:
                    leftPlayerHead.ChangeAiHeadShow(isActive);
                    break;
            }
        }

        /// <summary>
        /// EventCenter handler registered in InitTuoGuan. The payload is cast to bool, so any other
        /// payload type throws InvalidCastException. Before a win the request goes to the server
        /// and no local state changes here; after a win only local state changes.
        /// </summary>
        private void SetTuoGuanObj(object isTuoGuan)
        {
            if(MonoSingleton<XLManager>.Instance.hasWinned)
            {// 如果已经胡牌下一局的托管状态是本地设置
                SetTuoGuan((bool)isTuoGuan);
            }
            else
            {
                MonoSingleton<XLManager>.Instance.SendTuoGuan((bool)isTuoGuan);
            }
        }

        /// <summary>
        /// Writes XLManager.isTuoGuan and then reads it back. The button shows only while the flag
        /// is on and the table is not an observer table. The null-conditional calls let this run
        /// before InitTuoGuan or InitHeadInfo.
        /// </summary>
        public void SetTuoGuan(bool isTuoGuan)
        {
            MonoSingleton<XLManager>.Instance.isTuoGuan = isTuoGuan;
            tuoGuanObj?.SetActive(MonoSingleton<XLManager>.Instance.isTuoGuan && !MonoSingleton<XLManager>.Instance.isOBTable);
            myPlayerHead?.ChangeAiHeadShow(MonoSingleton<XLManager>.Instance.isTuoGuan);
        }

        /// <summary>
        /// Seat-based variant. Seat 0 is ignored after a win unless the current room is in mirror
        /// mode. Seat 0 needs InitTuoGuan and InitHeadInfo to have run, since tuoGuanObj and
        /// myPlayerHead are used directly.
        /// </summary>
        void SetTuoGuan(bool isTuoGuan, int seatID)
        {
            //镜面y胡牌的时候不用响应，统一在镜面y的继续游戏中显示
            if (seatID == 0 && MonoSingleton<XLManager>.Instance.hasWinned && !MonoSingleton<RoomMgr>.Instance.isMirrorPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                return;
            }

            // Only seat 0 writes XLManager.isTuoGuan. Seats 1 to 3 change only their head's AI
            // marker.
            switch (seatID)
            {
                case 0:
                    MonoSingleton<XLManager>.Instance.isTuoGuan = isTuoGuan;
                    tuoGuanObj.SetActive(isTuoGuan && !MonoSingleton<XLManager>.Instance.isOBTable);
                    myPlayerHead.ChangeAiHeadShow(isTuoGuan);
                    break;
                case 1:
                    rightPlayerHead.ChangeAiHeadShow(isTuoGuan);
                    break;
                case 2:
                    upPlayerHead.ChangeAiHeadShow(isTuoGuan);
                    break;
                case 3:
                    leftPlayerHead.ChangeAiHeadShow(isTuoGuan);
                    break;
            }
        }

        /// <summary>
        /// The button starts hidden. A click logs an analytics event, turns the state off locally,
        /// then tells the server. The SetTuoGuan event is handled through SetTuoGuanObj.
        /// </summary>
        public void InitTuoGuan()
        {
            tuoGuanObj = SelfTrans.Find("btn_TuoGuan").gameObject;
            tuoGuanBtn = tuoGuanObj.GetComponent<UIButtonScale>();
            tuoGuanObj.SetActive(false);
            GameCommon.RegisterButtonClickEvent(tuoGuanBtn, (b) =>
            {
                // These four strings are passed as-is as the analytics event's parameters.
                var list = new string[]
{
                    "card1",
                    "table",
                    "card2",
                    "quxiaotuoguan"
};
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", list);
                // The local state changes first, so the button hides at once without waiting for a
                // server reply.
                SetTuoGuan(false);
                MonoSingleton<XLManager>.Instance.SendTuoGuan(false);
            });
            EventCenter.Instance.Register(Enums.EventMsg.SetTuoGuan, SetTuoGuanObj);

        }
        #endregion

        #region 红包赛中/荣耀赛/新年赛manager接管桌子消息响应
        /// <summary>
        /// Order matters. Message handlers are switched to XLManager and the initial requests are
        /// sent before any UI lookups. SelfTrans must be assigned before the Init calls, all of
        /// which search under it.
        /// </summary>
        public override void initView()
        {
            #region 监听消息
            // Set true here and back to false in OnDisable.
            MonoSingleton<XLManager>.Instance.inTable = true;
            //解绑之前玩法的消息
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();
            //注册新的玩法的消息
            MonoSingleton<XLManager>.Instance.RegisterMsg();

            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            //叫牌前必须发这个，拿到年牌中的年牌列表
            MonoSingleton<XLManager>.Instance.SendNianPaiInfo(MonoSingleton<RoomMgr>.Instance.curRoomId);
            MonoSingleton<XLManager>.Instance.SendNianPaiSetting();
            ScenesMgr.Instance.EnterTable();
            MonoSingleton<XLManager>.Instance.innerTable = 0;
            #endregion

            SelfTrans = transform;
            infoButton = SelfTrans.Find("TopParent/btn_beilv").GetComponent<UIButtonScale>();

            #region 烛炉相关
            zhuLuRootBg = transform.Find("ZhuLuRootBg").gameObject;
            xlZhuLuCard = zhuLuRootBg.transform.Find("XLZhuLuCard/Panel");
            xlZhuLuCardImg = xlZhuLuCard.Find("Front").GetComponent<Image>();
            xlZhuLuCardBack = xlZhuLuCard.Find("Back").gameObject;
            zhuLuFlyCardObj = transform.Find("ZhuLuFlyCardObj").gameObject;
            // PropertyToID turns the shader property name into an int id once, so later material
            // calls can use the id instead of the string.
            shaderPropertyId = Shader.PropertyToID("_MainTexture2");

            zhuLuRootBg.SetActiveEx(false);
            xlZhuLuCard.gameObject.SetActiveEx(false);
            xlZhuLuCardBack.SetActiveEx(false);
            zhuLuFlyCardObj.SetActiveEx(false);
            #endregion


            // The prefab loads asynchronously, so targetTask stays null until the callback runs.
            // For that reason OnEnable checks it for null.
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Singleton<TargetTaskMgr>.Instance.targetTaskPrefab, typeof(GameObject), (obj) =>
            {
                targetTask = Instantiate((GameObject)obj, SelfTrans.Find("TopParent").transform);
                RectTransform trsT = (RectTransform)targetTask.transform;
                // Equal anchors at (1,1) pin the object to the top-right corner of TopParent. The
                // anchored position (-200,-45) then places it 200 units left of and 45 below that
                // corner.
                trsT.anchorMin = Vector2.one;
                trsT.anchorMax = Vector2.one;
                trsT.anchoredPosition = new Vector2(-200, -45);
                targetTask.SetActiveEx(false);

            }, true, false));
            ResetState();

            // The local head parent depends on screen shape: wide screens use MyPlayerWideScreen,
            // others MyPlayerNormalScreen.
            if(GameCommon.IsWideScreen())
            {
                myTableHeadParent = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                myTableHeadParent = transform.Find("BottomParent/MyPlayerNormalScreen");
            }
            
            StartCoroutine(LoadRes());
        
            StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());
            // Stores XL_GUIDE as 1. Save writes PlayerPrefs to disk now instead of waiting for
            // application quit.
            PlayerPrefs.SetInt("XL_GUIDE", 1);
            PlayerPrefs.Save();

            sendCardCenter = SelfTrans.Find("SendCards");
            // InitHeadInfo runs first among these because the magic-face setup further down needs
            // the head objects. InitOBInfo runs last and reads XLManager.obInfo as it stands at
            // that moment.
            InitHeadInfo();
            InitOperator();
            InitStartGame();
            InitClock();
            InitTuoGuan();
            InitCardNum();
            InitCostPanel();
            InitDuoBao();
            InitCuoPai();
            InitOBInfo();
            

            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);

            infoText = SelfTrans.Find("infoText").GetComponent<UnityEngine.UI.Text>();
            infoBeiText = SelfTrans.Find("infoBeiText").GetComponent<UnityEngine.UI.Text>();

            mirrorCardNode = SelfTrans.Find("mirrorCardNode");



            xlTopComponent = SelfTrans.Find("TopParent").gameObject.TryAddComponent<XLTopComponent>();
            xLBottomComponent = SelfTrans.Find("BottomParent").gameObject.TryAddComponent<XLBottomComponent>();
            effectPoolTrans = SelfTrans.Find("EffectPool");
            
            // Both components are looked up before either Init call runs.
            xlTopComponent.Init();
            xLBottomComponent.Init();

            lockHint = SelfTrans.Find("LockTip").transform;
            // The hint is hidden by zero scale rather than deactivation. ShowLockHint and
            // HideLockHint toggle the scale, so the object stays active.
            lockHint.localScale = Vector3.zero;
            ShowMyHead();

            CloseCardNum();
            // NameToLayer returns the integer index of the "UI" layer, or -1 if no layer has that
            // name.
            LayerUI = LayerMask.NameToLayer("UI");

            xLBottomComponent.SetChatButton(false);
            xLBottomComponent.SetRecommendButton(false);
            //红包赛 荣耀赛 添加年牌
            NianpaiPanel = SelfTrans.Find("NianPaiBg").GetComponent<Image>();

            // The positions go in the order me, left, right, up, which is not the seat order me,
            // right, up, left used elsewhere. This line depends on InitHeadInfo having filled all
            // four heads.
            SelfTrans.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>().Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, upPlayerHead.magicSendPos, myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos, upPlayerHead.magicGetPos);
            
            FXBox = transform.Find("Fx");
            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            
            Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
            Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();
        }


        #endregion

        #region OB相关方法

        /// <summary>
        /// The observer mask is active only on an observer table. Its back button leaves through
        /// DefendingAnchorMgr, and UpdateObInfo then sets the viewer count from XLManager.obInfo.
        /// </summary>
        void InitOBInfo()
        {
            obInfo = transform.Find("BottomParent/obParent/obInfo");
            obInfoBg = transform.Find("BottomParent/obParent/obInfoBg");
            obInfo.gameObject.SetActiveEx(false);
            icon1 = transform.Find("BottomParent/obParent/obInfo/icon1").GetComponent<URLRawImage>();
            icon2 = transform.Find("BottomParent/obParent/obInfo/icon2").GetComponent<Image>();
            txtCount = transform.Find("BottomParent/obParent/obInfo/txtCount").GetComponent<Text>();

            obMask = transform.Find("obMask");
            obBtnBack = transform.Find("obMask/obBtnBack").GetComponent<UISoundButton>();

            obMask.gameObject.SetActiveEx(MonoSingleton<XLManager>.Instance.isOBTable);

            obBtnBack.AddListener(onClickObBack, "btn_click_negative");
            UpdateObInfo();
        }
         
        void onClickObBack()
        {
            LeaveTableFromOb();
        }

        void LeaveTableFromOb()
        {
            // Sends the leave request with the room, table and user ids stored on
            // DefendingAnchorMgr. Nothing in the view changes here.
            Singleton<DefendingAnchorMgr>.Instance.SendLeaveObTable(Singleton<DefendingAnchorMgr>.Instance.obRoomId, Singleton<DefendingAnchorMgr>.Instance.obTableId,Singleton<DefendingAnchorMgr>.Instance.obUserId);
        }

        /// <summary>
        /// With no obInfo, both the info and its background are hidden. Otherwise the info shows
        /// for any table with at least one viewer, and the background only on an observer table.
        /// For example, an obCount of 3 displays "3人观战中".
        /// </summary>
        void UpdateObInfo()
        {
            if (MonoSingleton<XLManager>.Instance.obInfo == null)
            {
                obInfo.gameObject.SetActiveEx(false);
                obInfoBg.gameObject.SetActiveEx(false);
                return;
            }
            int? obCount = MonoSingleton<XLManager>.Instance.obInfo?.obCount;
            string icon1Url = MonoSingleton<XLManager>.Instance.obInfo?.anchorHeadUrl;
            // obCount is int?, and a lifted comparison with null is false. So a null, zero or
            // negative count falls through to the else branch.
            if (obCount > 0)
            {
                obInfo.gameObject.SetActiveEx(true);
                obInfoBg.gameObject.SetActiveEx(MonoSingleton<XLManager>.Instance.isOBTable);
                txtCount.text = $"{obCount}人观战中";
                icon2.gameObject.SetActiveEx(true);

                // The anchor icon shows only when a non-empty URL is present; icon2 is always
                // shown in this branch.
                if (string.IsNullOrEmpty(icon1Url))
                {
                    icon1.gameObject.SetActiveEx(false);
                }
                else
                {
                    icon1.gameObject.SetActiveEx(true);
                    icon1.ImgUrl = icon1Url;
                    icon1.imgSizeType = ImageSizeType.NativeSizeScale;
                }
            }
            else
            {
                obInfo.gameObject.SetActiveEx(false);
                obInfoBg.gameObject.SetActiveEx(false);
            }
        }

        #endregion

        /// <summary>
        /// On an observer table the panel is deactivated, but setup still continues. A later
        /// ShowCostPanel sets the scale to one, yet the panel stays invisible while inactive. A
        /// missing room list, missing fakeTableInfo or non-positive roomFee shrinks the panel to
        /// zero scale and logs an error.
        /// </summary>
        void InitCostPanel()
        {
            tiaofu = SelfTrans.Find("TiaoFu");
            if (MonoSingleton<XLManager>.Instance.isOBTable)
            {
                tiaofu.gameObject.SetActiveEx(false);
            }
            // The texts are looked up after the observer check, so they are set up on observer
            // tables too.
            costText = tiaofu.Find("Text").GetComponent<Text>();
            bigWinFeeText = tiaofu.Find("BigWinFee").GetComponent<Text>();
            if (HallInfo.Instance.roomList == null)
            {
                CloseCostPanel();
                Debug.LogError("roomList error");
                return;
            }
            var tableInfo = HallInfo.Instance.roomList.fakeTableInfo;
            if (tableInfo == null || tableInfo.roomFee <= 0)
            {
                CloseCostPanel();
                Debug.LogError("roomFee error");
                return;
            }
            ShowCostPanel(tableInfo.roomFee);
            // The big-win fee text shows only for a positive value and is formatted like the room
            // fee.
            if (tableInfo.bigWinFee > 0)
            {
                bigWinFeeText.text = GameCommon.ConvertLongNum2DisplayStrNew(tableInfo.bigWinFee);
                bigWinFeeText.gameObject.SetActiveEx(true);
            }
            else
            {
                bigWinFeeText.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Hides by zero scale rather than deactivation and does nothing before tiaofu has been
        /// found.
        /// </summary>
        void CloseCostPanel()
        {
            if (tiaofu != null)
            {
                tiaofu.localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// Restores the scale to one and writes the fee through ConvertLongNum2DisplayStrNew. It
        /// does nothing when tiaofu is null.
        /// </summary>
        void ShowCostPanel(long num)
        {
            if (tiaofu != null)
            {
                tiaofu.localScale = Vector3.one;
                costText.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            }
        }

        /// <summary>
        /// The hint appears on every call, but only one hide coroutine waits at a time. With calls
        /// at 0 s and 0.8 s, the second coroutine exits at once and the hint hides at 1 s.
        /// </summary>
        private void ShowLockHint()
        {
            lockHint.localScale = Vector3.one;
            StartCoroutine(HideLockHint());
        }

        /// <summary>
        /// isHindingLock guards against several overlapping waits. It is cleared only after the
        /// hint has been hidden.
        /// </summary>
        IEnumerator HideLockHint()
        {
            if (isHindingLock)
            {
                yield break;
            }
            isHindingLock = true;
            yield return new WaitForSeconds(1);
            lockHint.localScale = Vector3.zero;
            isHindingLock = false;
        }

        /// <summary>
        /// Handler for CloseJieSuanInfo. It shows the start button with Img1 in place of Img0,
        /// hides the tablecloth and shuffle buttons, records the swap in isGameStartImg1Show, then
        /// asks RuChangKaMgr for a ticket tip on the button.
        /// </summary>
        private void CloseJieSuan()
        {
            startBtn.gameObject.SetActive(true);
            btnChangeTablecloth.gameObject.SetActive(false);
            btnShuffleCards.gameObject.SetActive(false);
            startBtn.transform.Find("Img0").gameObject.SetActive(false);
            startBtn.transform.Find("Img1").gameObject.SetActive(true);
            isGameStartImg1Show = true;
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            this.gameObject.AddComponent<UIViewResize>();
            // xOffset is this view's left inset. TiaoFu is placed at that x and 145 up, and
            // bottom_back is sized to the screen's pixel width and 62 high.
            float xOffset = GetComponent<RectTransform>().offsetMin.x;
            transform.Find("TiaoFu").GetComponent<RectTransform>().anchoredPosition = new Vector2(xOffset, 145);
            transform.Find("bottom_back").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);
            var rectTransform = transform.Find("EffectPool").GetComponent<RectTransform>();
            // The effect pool is widened by the inset on both sides. With xOffset 40, offsetMin is
            // (-40,0) and offsetMax is (40,0), so it reaches 40 beyond its parent on the left and
            // right.
            rectTransform.offsetMin = new Vector2(-xOffset, 0);
            rectTransform.offsetMax = new Vector2(xOffset, 0);
            // Camera size is skipped while switching tables. OnDisable reverts it under the same
            // condition, so change and revert stay paired as long as the flag does not flip in
            // between.
            if (!MonoSingleton<XLManager>.Instance.isSwitchTable)
            {
                ChangeCameraSize();
            }
            SoundMgr.Instance.PlayBGAudio("bgm_table", false);
            RefreshRoomInfoText();
            // These four handlers are unregistered in OnDisable with the same delegates, so each
            // enable and disable pair leaves no extra registrations.
            EventCenter.Instance.Register(Enums.EventMsg.KickOutClear, ClearTable);
            EventCenter.Instance.Register(Enums.EventMsg.StartGameCards, AnotherGame);
            EventCenter.Instance.Register(Enums.EventMsg.CloseJieSuanInfo, CloseJieSuan);
            EventCenter.Instance.Register(Enums.EventMsg.ShowLockHint, ShowLockHint);
            MonoSingleton<TableManager>.Instance.CurPlayMode = "xueliubabao";
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }

            if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null && Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
            }
            // The miss info is cleared after it is checked, so its radar window opens once.
            // supeiResult is not cleared here.
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
            
            //哨兵锁定入桌反馈
            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
            

            UpdateDecoratin();
            // The async prefab load in initView may not have finished yet, so targetTask can still
            // be null.
            if (targetTask != null)
            {
                targetTask.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Undoes the table state. Dealt cards, the anchor lock and the formation are cleared, the
        /// music switches to the hall track, XLManager handlers are unregistered, and a refresh
        /// event is chosen by how the table is being left.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<XLManager>.Instance.duobaoCards.Clear();

            //离开桌子的时候移除锁定主播信息
            MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo = null;
            Singleton<DefendingAnchorMgr>.Instance.Clear();
            if (!MonoSingleton<XLManager>.Instance.isSwitchTable)
            {
                RevertCameraSize();
            }
            MonoSingleton<XLManager>.Instance.MyStartCards = null;
            MonoSingleton<XLManager>.Instance.XLZhuLuFormationReset();
            myPlayerHead.SetZhuLuZhenFaString();
            leftPlayerHead.SetZhuLuZhenFaString();
            rightPlayerHead.SetZhuLuZhenFaString();
            upPlayerHead.SetZhuLuZhenFaString();
            SoundMgr.Instance.PlayBGAudio("bgm_hall", false);
            MonoSingleton<XLManager>.Instance.UNRegisterMsg();

            //需要保持牌桌
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable && !MonoSingleton<XLManager>.Instance.isSwitchTable)
            {
                //无红包模式普通玩法刷新底
                MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode = false;
                // isDuoBaoPlayMode is reset only on this branch. The three other branches keep it
                // for the next table.
                EventCenter.Instance.SendEvent(Enums.EventMsg.RefreshTableDecoration);
            }
            //镜面y继续游戏使用另外的刷新底
            else if (MonoSingleton<RoomMgr>.Instance.isMirrorPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                EventCenter.Instance.SendEvent(Enums.EventMsg.RefreshTableDecoration);
            }
            //烛炉继续游戏使用另外的刷新底
            else if (MonoSingleton<RoomMgr>.Instance.isZhuLuPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                EventCenter.Instance.SendEvent(Enums.EventMsg.RefreshTableDecoration);
            }
            //刷新试用玩法
            else
            {
                // Reached only when table-to-table or table switching is on and the room is
                // neither mirror nor ZhuLu mode. For example, a switch in a plain room sends
                // RefreshGameType and leaves isDuoBaoPlayMode as it was.
                EventCenter.Instance.SendEvent(Enums.EventMsg.RefreshGameType);
            }
            EventCenter.Instance.Unregister(Enums.EventMsg.KickOutClear, ClearTable);
            EventCenter.Instance.Unregister(Enums.EventMsg.StartGameCards, AnotherGame);
            EventCenter.Instance.Unregister(Enums.EventMsg.CloseJieSuanInfo, CloseJieSuan);
            EventCenter.Instance.Unregister(Enums.EventMsg.ShowLockHint, ShowLockHint);
            QSequenceMgr.Instance.OnDestroy();
            // Unity's object truth test is false both for null and for an already destroyed
            // object, so Destroy is skipped in both cases.
            if (NianPaiRoot)
            {
                Destroy(NianPaiRoot);
            }

            // Pairs with the true set at the start of initView.
            MonoSingleton<XLManager>.Instance.inTable = false;
            Singleton<NewYearCompetitionMgr>.Instance.DistoryTableClearnData();
            Singleton<AnchorCompetitionMgr>.Instance.DistoryTableClearnData();
            
            // The controller is nulled after its OnDisable, so this check skips it on any later
            // disable.
            if (_decisiveBattleControler != null)
            {
                _decisiveBattleControler.OnDisable();
                _decisiveBattleControler = null;
            }
        }
    }
}
