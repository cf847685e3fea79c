/*
 * Builds and tears down the table view for this guided game mode. initView runs once. It
 * unregisters the other game managers' message handlers and registers GuideXLManager's. It then
 * looks up scene children by path and calls the Init* helpers, which cache references and hide
 * most panels. OnEnable and OnDisable act as a pair. OnEnable adjusts layout, the camera and the
 * background music, and registers four EventCenter handlers. OnDisable reverts those, clears
 * per-table data on the shared singletons, and raises either a leave-scene or an enter-scene
 * event. The remaining coroutines show the lock hint and play a pooled effect on a seat for a
 * fixed time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using Coffee.UIEffects;
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QFramework;
using Debug = UnityEngine.Debug;
using Random = System.Random;
using GameCommon = DDZ.GameCommon;
using GuideManager = DDZ.GuideManager;
using LobbyMgr = DDZ.UI.LobbyMgr;
using SoundMgr = DDZ.SoundMgr;
using TableManager = DDZ.TableManager;
using Spine;

namespace DDZ.UI
{
    public partial class GuideUITableXL : UITableBaseView
    {

        #region TuoGuan
        
        /// <summary>
        /// Routes a TuoGuan change to the head of the given seat. Seat 0 is the local player: 1 is
        /// the right head, 2 the up head and 3 the left head. Any other seatID changes nothing.
        /// Only seat 0 also stores the flag on GuideXLManager and toggles the on-table button.
        /// </summary>
        private void SetTuoGuan(bool isTuoGuan, int seatID)
        {
            // Once the local player has won, changes for seat 0 are ignored. The exception is mode
            // "xueliubabao_mirror", where they still apply.
            if (seatID == 0 && MonoSingleton<GuideXLManager>.Instance.hasWinned && MonoSingleton<GuideManager>.Instance.curModeStr != "xueliubabao_mirror")
                return;

            switch (seatID)
            {
                case 0:
                    MonoSingleton<GuideXLManager>.Instance.isTuoGuan = isTuoGuan;
                    // The button is never shown on an OB table, even when the flag is true.
                    tuoGuanObj.SetActive(isTuoGuan && !MonoSingleton<GuideXLManager>.Instance.isOBTable);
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
        /// Must run after SelfTrans is assigned, because it looks up the button under it. initView
        /// calls it in that order.
        /// </summary>
        public void InitTuoGuan()
        {
            tuoGuanObj = SelfTrans.Find("btn_TuoGuan").gameObject;
            tuoGuanBtn = tuoGuanObj.GetComponent<UIButtonScale>();
            tuoGuanObj.SetActive(false);
            // A click records a tracking event and clears the local TuoGuan display. It then
            // reports false through GuideXLManager.SendTuoGuan.
            GameCommon.RegisterButtonClickEvent(this.tuoGuanBtn, (Button obj) =>
                {
                    var items = new[] { "card1", "table", "card2", "quxiaotuoguan" };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "matchClick", items);
                    this.SetTuoGuan(false);
                    MonoSingleton<GuideXLManager>.Instance.SendTuoGuan(false);
                }
                );
            // External updates arrive through XL_UPDATE_TUOGUAN and are handled by SetTuoGuanObj.
            EventCenter.Instance.Register(UIEventType.XL_UPDATE_TUOGUAN, SetTuoGuanObj);
        }
        

        #endregion

        
        /// <summary>
        /// One-time setup of the table. The order matters: SelfTrans must be set before any Find on
        /// it, and the head objects must exist before the magic-expression component reads their
        /// positions.
        /// </summary>
        public override void initView()
        {
            // inTable is set back to false in OnDisable.
            MonoSingleton<GuideXLManager>.Instance.inTable = true;

            // Removes the message handlers of every other mode manager listed here, so that only
            // GuideXLManager, registered just below, handles table messages while this view is
            // open.
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZGuanEggManager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZSuperGuanEggManager>.Instance.UNRegisterMsg();
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager_XL>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();

            // Paired with UNRegisterMsg in OnDisable.
            MonoSingleton<GuideXLManager>.Instance.RegisterMsg();

            MonoSingleton<UILoadingView>.Instance.CloseLoading();

            // Both requests go out before any UI lookup. The replies are handled by
            // GuideXLManager, not by this method.
            MonoSingleton<GuideXLManager>.Instance.SendNianPaiInfo(MonoSingleton<RoomMgr>.Instance.curRoomId);
            MonoSingleton<GuideXLManager>.Instance.SendNianPaiSetting();

            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();

            // 切换到子游戏场景
            MonoSingleton<ScenesMgr>.Instance.EnterTable();
            
            MonoSingleton<GuideXLManager>.Instance.innerTable = 0;


            // Every later SelfTrans.Find, including those inside the Init* helpers, depends on
            // this assignment.
            SelfTrans = transform;

            infoButton = SelfTrans.Find("TopParent/btn_beilv").GetComponent<UIButtonScale>();

            // The target-task prefab loads asynchronously, so targetTask stays unset until the
            // callback runs. Code that touches it must tolerate null, as OnEnable does with ?.
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Singleton<TargetTaskMgr>.Instance.targetTaskPrefab, typeof(GameObject), (obj) =>
            {
                targetTask = Instantiate(obj as GameObject, SelfTrans.Find("TopParent").transform);
                RectTransform _rect = targetTask.transform as RectTransform;
                // Both anchors are at (1,1), so the position (-200,-45) is measured from the
                // top-right corner of TopParent. The object starts hidden.
                _rect.anchorMin = Vector2.one;
                _rect.anchorMax = Vector2.one;
                _rect.anchoredPosition = new Vector2(-200, -45);
                targetTask.SetActiveEx(false);
            }));

            // ResetState runs before the Init* helpers, which then hide or show their own panels.
            ResetState();

            // The local player's head parent depends on the screen aspect. There are separate wide
            // and normal layouts under BottomParent.
            if (GameCommon.IsWideScreen())
                myTableHeadParent = transform.Find("BottomParent/MyPlayerWideScreen");
            else
                myTableHeadParent = transform.Find("BottomParent/MyPlayerNormalScreen");

            //操作按钮
            StartCoroutine(LoadRes());

            //发牌/炸弹/通天等资源 
            StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());
            // Saving right away persists the XL_GUIDE flag even if the session ends before
            // PlayerPrefs is saved elsewhere.
            PlayerPrefs.SetInt("XL_GUIDE", 1);
            PlayerPrefs.Save();

            sendCardCenter = SelfTrans.Find("SendCards");

            // Each helper caches its own child references and sets its initial visibility. Later
            // lines read from the heads these helpers create.
            InitHeadInfo();                 // 头像
            InitOperator();                 // 出牌区域相关
            InitStartGame();                // 开始游戏按钮
            InitClock();                    // 时钟
            InitTuoGuan();                  // 托管
            InitCardNum();                  // 牌数
            InitCostPanel();                // 台费
            InitDuoBao();                   // 夺宝
            InitCuoPai();                   // 搓牌
            InitOBInfo();                   // 观战房间数量
            InitZhuLu();                    // 逐鹿

            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);

            infoText = SelfTrans.Find("infoText").GetComponent<Text>();
            infoBeiText = SelfTrans.Find("infoBeiText").GetComponent<Text>();
            mirrorCardNode = SelfTrans.Find("mirrorCardNode");

            // TryAddComponent is used so the top and bottom components are added only if they are
            // not already there. Both are initialised right after.
            xlTopComponent = SelfTrans.Find("TopParent").gameObject.TryAddComponent<GuideXLTopComponent>();
            xLBottomComponent = SelfTrans.Find("BottomParent").gameObject.TryAddComponent<GuideXLBottomComponent>();
            effectPoolTrans = SelfTrans.Find("EffectPool");

            xlTopComponent.Init();
            xLBottomComponent.Init();

            lockHint = SelfTrans.Find("LockTip").transform;
            // The lock hint is hidden by scaling it to zero rather than deactivating it.
            // ShowLockHint and HideLockHint toggle the scale the same way.
            lockHint.localScale = Vector3.zero;

            ShowMyHead();
            CloseCardNum();

            LayerUI = LayerMask.NameToLayer("UI");

            xLBottomComponent.SetChatButton(false);
            xLBottomComponent.SetRecommendButton(false);

            NianpaiPanel = SelfTrans.Find("NianPaiBg").GetComponent<Image>();

            // The send and receive positions are passed in a fixed order: own head, left, right,
            // up. The receive positions follow in the same order.
            var sendMagicCom = SelfTrans.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            sendMagicCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, upPlayerHead.magicSendPos,
                myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos, upPlayerHead.magicGetPos);

            FXBox = transform.Find("Fx");
            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;
            // Any leftover UISniperAnchorPopView window is closed before the refresh requests go
            // out.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            // 【神探主播】 请求刷新当前桌面信息
            Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
            // 【新年主播】
            Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();

            // The GuideUIComment component is attached if needed and forced active.
            guideUIComment = transform.Find("GuideUIComment").gameObject.TryAddComponent<GuideUIComment>();
            guideUIComment.gameObject.SetActiveEx(true);
        }


        /// <summary>
        /// Caches two parallel sets of references, a big one and a "_xiao" one. They use identical
        /// child paths under their own Animator roots, so a change to the prefab hierarchy must be
        /// applied to both. Every root is hidden at the end.
        /// </summary>
        void InitZhuLu()
        {
            zhuLuRootBg = transform.Find("ZhuLuRootBg").gameObject;
            // 大逐鹿牌
            xlZhuLuCard = zhuLuRootBg.transform.Find("XLZhuLuCard/Panel");
            xlZhuLuCardImg = xlZhuLuCard.Find("Front").GetComponent<Image>();
            xlZhuLuCardBack = xlZhuLuCard.Find("Back").gameObject;
            // 大逐鹿
            zhuLuWuJiangAnim = transform.Find("ZhuLuRootBg/DDZ_Decisive_battle_bao_anima").GetComponent<Animator>();
            zhuLuWuJiangImg = zhuLuWuJiangAnim.transform.Find("Zong/ContentRoot/Wujiang/general_raodo").GetComponent<RawImage>();
            zhuLuWuJiangRaodong = zhuLuWuJiangAnim.transform.Find("Zong/ContentRoot/Wujiang/general_raodon").GetComponent<MeshRenderer>();
            zhuLuWuJiangNameImg = zhuLuWuJiangAnim.transform.Find("Zong/ContentRoot/typeBg/name-X/name").GetComponent<Image>();
            zhuLuWuJiangCardImg = zhuLuWuJiangAnim.transform.Find("Zong/Card-zong/Card/Xiahoudun").GetComponent<Image>();
            zhuLuWuJiangTypeBgImg = zhuLuWuJiangAnim.transform.Find("Zong/ContentRoot/typeBg").GetComponent<Image>();
            zhuLuWuJiangTypeNameImg = zhuLuWuJiangAnim.transform.Find("Zong/ContentRoot/typeBg/type-suijibianbao/type").GetComponent<Image>();
            zhuLuWuJiangTypeCount = zhuLuWuJiangAnim.transform.Find("Zong/ContentRoot/typeBg/count-30/count").GetComponent<Text>();
            // 小逐鹿
            zhuLuWuJiangAnim_xiao = transform.Find("ZhuLuRootBg/wujiangAnim_xiao").GetComponent<Animator>();
            zhuLuWuJiangImg_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/ContentRoot/Wujiang/general_raodo").GetComponent<RawImage>();
            zhuLuWuJiangRaodong_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/ContentRoot/Wujiang/general_raodon").GetComponent<MeshRenderer>();
            zhuLuWuJiangNameImg_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/ContentRoot/typeBg/name-X/name").GetComponent<Image>();
            zhuLuWuJiangCardImg_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/Card-zong/Card/Xiahoudun").GetComponent<Image>();
            zhuLuWuJiangTypeBgImg_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/ContentRoot/typeBg").GetComponent<Image>();
            zhuLuWuJiangTypeNameImg_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/ContentRoot/typeBg/type-suijibianbao/type").GetComponent<Image>();
            zhuLuWuJiangTypeCount_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/ContentRoot/typeBg/count-30/count").GetComponent<Text>();

            zhuLuCardAnim = transform.Find("ZhuLuRootBg/DDZ_Decisive_battle_bao_bianbao_card").GetComponent<Animator>();
            zhuLuCardNumImg = transform.Find("ZhuLuRootBg/DDZ_Decisive_battle_bao_bianbao_card/Zong/ContentRoot/cardObj/num").GetComponent<Image>();

            zhuLuFlyCardObj = transform.Find("ZhuLuFlyCardObj").gameObject;

            // The property ID for "_MainTexture2" is computed once here, so it can be reused
            // without repeated string lookups.
            shaderPropertyId = Shader.PropertyToID("_MainTexture2");

            zhuLuRootBg.SetActiveEx(false);
            xlZhuLuCard.gameObject.SetActiveEx(false);
            zhuLuWuJiangAnim.gameObject.SetActiveEx(false);
            zhuLuWuJiangAnim_xiao.gameObject.SetActiveEx(false);
            zhuLuCardAnim.gameObject.SetActiveEx(false);
            xlZhuLuCardBack.SetActiveEx(false);
            zhuLuFlyCardObj.SetActiveEx(false);
        }

        /// <summary>
        /// Sets up the OB count display and the mask with the back button. The mask is visible only
        /// when GuideXLManager.isOBTable is true.
        /// </summary>
        private void InitOBInfo()
        {
            obInfo = transform.Find("BottomParent/obParent/obInfo");
            obInfoBg = transform.Find("BottomParent/obParent/obInfoBg");
            obInfo.gameObject.SetActiveEx(false);
            icon1 = transform.Find("BottomParent/obParent/obInfo/icon1").GetComponent<URLRawImage>();
            icon2 = transform.Find("BottomParent/obParent/obInfo/icon2").GetComponent<Image>();
            txtCount = transform.Find("BottomParent/obParent/obInfo/txtCount").GetComponent<Text>();
            obMask = transform.Find("obMask");
            // 跳转其他桌子按钮
            obBtnBack = transform.Find("obMask/obBtnBack").GetComponent<UISoundButton>();
            obMask.gameObject.SetActiveEx(MonoSingleton<GuideXLManager>.Instance.isOBTable);
            // Plays the "btn_click_negative" sound on click, then calls onClickObBack.
            obBtnBack.AddListener(onClickObBack, "btn_click_negative");
            UpdateObInfo();
        }

        private void onClickObBack()
        {
            LeaveTableFromOb();
        }

        /// <summary>
        /// The leave request uses the room, table and user IDs stored on DefendingAnchorMgr, so
        /// those must already be set when the button is pressed.
        /// </summary>
        private void LeaveTableFromOb()
        {
            Singleton<DefendingAnchorMgr>.Instance.SendLeaveObTable(Singleton<DefendingAnchorMgr>.Instance.obRoomId, Singleton<DefendingAnchorMgr>.Instance.obTableId,
                Singleton<DefendingAnchorMgr>.Instance.obUserId);
        }

        /// <summary>
        /// Shows the OB panel only when obInfo exists and obCount is greater than 0. The background
        /// is shown only on an OB table. For example, obCount 3 shows "3人观战中", while 0 or a null
        /// count hides both objects.
        /// </summary>
        private void UpdateObInfo()
        {
            if (MonoSingleton<GuideXLManager>.Instance.obInfo == null)
            {
                obInfo.gameObject.SetActiveEx(false);
                obInfoBg.gameObject.SetActiveEx(false);
            }
            else
            {
                var obCount = MonoSingleton<GuideXLManager>.Instance.obInfo?.obCount;
                var iconUrl = MonoSingleton<GuideXLManager>.Instance.obInfo?.anchorHeadUrl;
                if (obCount > 0)
                {
                    obInfo.gameObject.SetActiveEx(true);
                    obInfoBg.gameObject.SetActiveEx(MonoSingleton<GuideXLManager>.Instance.isOBTable);
                    txtCount.text = string.Format("{0}人观战中", obCount);
                    icon2.gameObject.SetActiveEx(true);
                    // icon2 is always shown with the count. The URL image icon1 is shown only when
                    // a head URL is present, and it is sized with NativeSizeScale.
                    if (string.IsNullOrEmpty(iconUrl))
                    {
                        icon1.gameObject.SetActiveEx(false);
                    }
                    else
                    {
                        icon1.gameObject.SetActiveEx(true);
                        icon1.ImgUrl = iconUrl;
                        icon1.imgSizeType = ImageSizeType.NativeSizeScale;
                    }
                }
                else
                {
                    obInfo.gameObject.SetActiveEx(false);
                    obInfoBg.gameObject.SetActiveEx(false);
                }
            }
        }

        /// <summary>
        /// Reads the fee from HallInfo.roomList.fakeTableInfo. The panel appears only when roomFee
        /// is greater than 0. The BigWinFee text appears only when bigWinFee is greater than 0 as
        /// well. A missing roomList or a fee of 0 or less hides the panel and logs an error.
        /// </summary>
        private void InitCostPanel()
        {
            tiaofu = SelfTrans.Find("TiaoFu");
            if (MonoSingleton<GuideXLManager>.Instance.isOBTable)
            {
                // This deactivates the object. ShowCostPanel and CloseCostPanel change only the
                // scale, so on an OB table the panel stays hidden whatever the fee.
                tiaofu.gameObject.SetActiveEx(false);
            }

            costText = tiaofu.Find("Text").GetComponent<Text>();
            bigWinFeeText = tiaofu.Find("BigWinFee").GetComponent<Text>();

            var roomList = HallInfo.Instance.roomList;
            if (roomList != null)
            {
                var roomInfo = roomList.fakeTableInfo;
                if (roomInfo != null && roomInfo.roomFee > 0)
                {
                    this.ShowCostPanel(roomInfo.roomFee);
                    if (roomInfo.bigWinFee > 0)
                    {
                        this.bigWinFeeText.text = GameCommon.ConvertLongNum2DisplayStrNew(roomInfo.bigWinFee);
                        this.bigWinFeeText.gameObject.SetActiveEx(true);
                    }
                    else
                    {
                        this.bigWinFeeText.gameObject.SetActiveEx(false);
                    }
                }
                else
                {
                    this.CloseCostPanel();
                    Debug.LogError("roomFee error");
                }
            }
            else
            {
                this.CloseCostPanel();
                Debug.LogError("roomList error");
            }
        }

        /// <summary>
        /// Hides by scale, not by active state, so the object keeps receiving layout from OnEnable.
        /// </summary>
        private void CloseCostPanel()
        {
            if (this.tiaofu != null)
            {
                this.tiaofu.localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// Restores scale 1 and writes the fee using the shared long-number display format.
        /// </summary>
        private void ShowCostPanel(long num)
        {
            if (this.tiaofu != null)
            {
                this.tiaofu.localScale = Vector3.one;

                this.costText.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            }
        }

        /// <summary>
        /// Shows the hint at once and schedules a hide.
        /// </summary>
        void ShowLockHint()
        {
            lockHint.localScale = Vector3.one;
            StartCoroutine(HideLockHint());
        }

        /// <summary>
        /// Only one hide coroutine runs at a time, and a new show does not extend it. If the hint
        /// is shown at 0s and again at 0.5s, it is hidden at 1.0s, only 0.5s after the second show.
        /// </summary>
        IEnumerator HideLockHint()
        {
            if (isHindingLock)
            {
                yield break;
            }
            isHindingLock = true;
            yield return new WaitForSeconds(1f);
            lockHint.localScale = Vector3.zero;
            isHindingLock = false;
        }

        /// <summary>
        /// Handler for XL_CloseJieSuan. Shows the start button with its Img1 variant and hides the
        /// tablecloth and shuffle buttons. It records the Img1 state in isGameStartImg1Show.
        /// </summary>
        void CloseJieSuan()
        {
            startBtn.gameObject.SetActive(true);
            btnChangeTablecloth.gameObject.SetActive(false);
            btnShuffleCards.gameObject.SetActive(false);
            startBtn.transform.Find("Img0").gameObject.SetActive(false);
            startBtn.transform.Find("Img1").gameObject.SetActive(true);
            isGameStartImg1Show = true;
        }

        /// <summary>
        /// Runs on every enable, not just the first. The handlers registered here are removed one
        /// for one in OnDisable.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            gameObject.AddComponent<UIViewResize>();

            //适配
            var leftOffset = transform.GetComponent<RectTransform>().offsetMin.x;
            var tiaofuTran = transform.Find("TiaoFu").GetComponent<RectTransform>();
            tiaofuTran.anchoredPosition = new Vector2(leftOffset, 145);

            var bottomBack = transform.Find("bottom_back").GetComponent<RectTransform>();
            // The bottom strip is given the full screen width in pixels and a fixed height of 62.
            bottomBack.sizeDelta = new Vector2(Screen.width, 62);

            var rect = transform.Find("EffectPool").GetComponent<RectTransform>();
            rect.offsetMin = new Vector2(-leftOffset, 0f);
            rect.offsetMax = new Vector2(leftOffset, 0f);

            // The camera is resized only when not switching tables. OnDisable applies the same
            // condition before reverting it, so a table switch keeps the current camera size.
            if(!MonoSingleton<GuideXLManager>.Instance.isSwitchTable)
            {
                ChangeCameraSize();
            }

            SoundMgr.Instance.PlayBGAudio($"bgm_table", false);
            RefreshRoomInfoText();

            EventCenter.Instance.Register(UIEventType.XL_ClearTable, ClearTable);
            EventCenter.Instance.Register(UIEventType.XL_AnotherGame, AnotherGame);

            EventCenter.Instance.Register(UIEventType.XL_CloseJieSuan, CloseJieSuan);
            EventCenter.Instance.Register(UIEventType.XL_ShowLockHint, ShowLockHint);

            // Marks TableManager's current mode as "xueliubabao" while this view is active.
            MonoSingleton<TableManager>.Instance.CurPlayMode = "xueliubabao";

            // Opens the matching radar when a match result with a positive streamerId is pending.
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null &&
                Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }

            if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null && Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
            {
                //上一轮没有找到神探打开雷达
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
            }

            // The miss info is cleared after it is checked, so the radar it triggers opens at most
            // once per miss.
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;

            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null &&
                Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
            UpdateDecoratin();

            // targetTask may still be null if its asynchronous load has not finished. The ?.
            // avoids a null dereference in that case.
            targetTask?.SetActiveEx(false);

        }

        /// <summary>
        /// Undoes OnEnable and clears per-table state on the shared managers. Whether
        /// UI_TABLE_LEAVE_SCENE or UI_TABLE_ENTER_SCENE is raised depends on how the table is being
        /// left.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<GuideXLManager>.Instance.duobaoCards.Clear();

            //离开需要清空上一桌存储的主播信息
            MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo = null;
            Singleton<DefendingAnchorMgr>.Instance.Clear();

            if (!MonoSingleton<GuideXLManager>.Instance.isSwitchTable)
            {
                RevertCameraSize();
            }

            MonoSingleton<GuideXLManager>.Instance.MyStartCards = null;

            // The formation data is reset first, so that each head's SetZhuLuZhenFaString call
            // reads the cleared state.
            MonoSingleton<GuideXLManager>.Instance.XLZhuLuFormationReset();
            myPlayerHead.SetZhuLuZhenFaString();
            leftPlayerHead.SetZhuLuZhenFaString();
            rightPlayerHead.SetZhuLuZhenFaString();
            upPlayerHead.SetZhuLuZhenFaString();

            SoundMgr.Instance.PlayBGAudio("bgm_hall", false);
            MonoSingleton<GuideXLManager>.Instance.UNRegisterMsg();

            // A direct exit is when neither table-to-table nor switch-table is set. It also clears
            // isDuoBaoPlayMode and leaves the scene. Otherwise the "xueliubabao_mirror" and
            // "xueliubabao_zhulu" modes still leave the scene, and any other mode raises the enter
            // event.
            if ((!Singleton<SniperAnchorMgr>.Instance.isTableToTable) && (!MonoSingleton<GuideXLManager>.Instance.isSwitchTable)) //直接退出
            {
                MonoSingleton<GuideXLManager>.Instance.isDuoBaoPlayMode = false;
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);
            }
            else
            {
                if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_mirror")
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);
                }
                else if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_zhulu")
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);
                }
                else
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ENTER_SCENE);
                }
            }


            // These unregister calls must match the handlers and event types registered in
            // OnEnable exactly.
            EventCenter.Instance.Unregister(UIEventType.XL_ClearTable, ClearTable);
            EventCenter.Instance.Unregister(UIEventType.XL_AnotherGame, AnotherGame);

            EventCenter.Instance.Unregister(UIEventType.XL_CloseJieSuan, CloseJieSuan);
            EventCenter.Instance.Unregister(UIEventType.XL_ShowLockHint, ShowLockHint);
            QSequenceMgr.Instance.OnDestroy();
            if (NianPaiRoot)
            {
                Destroy(NianPaiRoot);
            }

            MonoSingleton<GuideXLManager>.Instance.inTable = false;
            // 新年主播
            Singleton<NewYearCompetitionMgr>.Instance.DistoryTableClearnData();
            // 主播
            Singleton<AnchorCompetitionMgr>.Instance.DistoryTableClearnData();
            // 大逐鹿销毁
            if (_decisiveBattleControler != null)
            {
                _decisiveBattleControler.OnDisable();
                _decisiveBattleControler = null;
            }
        }


        /// <summary>
        /// Plays the seat's worn effect at tran for 1.2 seconds. One instance per prefab path is
        /// loaded once into EffectPool and cached in effectHuDict.
        /// </summary>
        public IEnumerator LoadHeEffectFromPool(Transform tran, int seatId)
        {
            if (effectHuDict == null)
                effectHuDict = new Dictionary<string, GameObject>();
            if (tran == null)
                yield break;
            // The effect is looked up from the seat's worn decoration. If nothing is worn, kind
            // 8004 is used. If the config has no prefabPath for the worn kind, the lookup is
            // retried with item:8004.
            var arraySeatId = MonoSingleton<GuideXLManager>.Instance.GetArraySeatId(seatId);
            var item = Singleton<DecorationMgr>.Instance.GetWoreItemData(arraySeatId, DecorationType.Effect);
            if (item == null) item = new WoreItemData() { kindId = 8004 };
            var kindStr = $"item:{item.kindId}";
            if (!Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var heEffectPath, kindStr,
                    "prefabPath"))
            {
                var kindStr1 = $"item:{8004}";
                Singleton<ConfigFormMgr>.Instance.TryGetString("item", out heEffectPath, kindStr1, "prefabPath");
            }

            if (string.IsNullOrEmpty(heEffectPath))
                yield break;
            // A failed load stores null under the path. That still ends the WaitWhile below, and
            // the following null check then stops the coroutine.
            if (!effectHuDict.ContainsKey(heEffectPath))
            {
                MonoSingleton<ResourceMgr>.Instance.LoadItem<GameObject>(heEffectPath, (go) =>
                {
                    //添加到对象池中
                    if (go != null && effectPoolTrans != null)
                    {
                        huObj = Instantiate(go, effectPoolTrans);
                        huObj.SetActive(false);

                        // 放入3D特效层
                        Set3DeffectLayer(huObj.transform);

                        if (effectHuDict != null && huObj != null && !effectHuDict.ContainsKey(heEffectPath))
                            effectHuDict.Add(heEffectPath, huObj);
                    }
                    else
                    {
                        if (effectHuDict != null && !effectHuDict.ContainsKey(heEffectPath))
                            effectHuDict.Add(heEffectPath, null);
                    }
                });
            }

            // Waits until the asynchronous load has filled in this path. If the path was already
            // cached, this returns immediately.
            yield return new WaitWhile(() => !effectHuDict.ContainsKey(heEffectPath));
            var heObj = effectHuDict[heEffectPath];
            huObj = heObj;
            if (heObj == null)
                yield break;

            yield return StartCoroutine(UpdateFontTexture(heObj));

            // The same instance serves every call for a path. If it is already showing for another
            // seat, this call ends without moving it.
            if (heObj.activeSelf)
                yield break;
            if (tran != null)
                heObj.transform.position = tran.position;
            heObj.SetActiveEx(true);
            // playingEffectCount is increased while the effect is visible and decreased after the
            // 1.2 second hold.
            playingEffectCount++;

            yield return new WaitForSeconds(1.2f);

            if (heObj != null)
                heObj.SetActiveEx(false);
            playingEffectCount--;
        }

        /// <summary>
        /// Picks index 1 or 2, since the upper bound of Random.Next is exclusive. Only for effects
        /// whose name contains the checked substring does it set that texture on the shared
        /// material of the child renderer. Because the material is shared, every renderer using it
        /// changes.
        /// </summary>
        public IEnumerator UpdateFontTexture(GameObject effect)
        {
            rdIndex = rd.Next(1, 3);
            if(effect.transform.name.Contains("2023_newyear"))
            {
                if(fontSharedMaterial == null)
                {
                    // The material is fetched from the first matching effect and then reused for
                    // every later call.
                    fontSharedMaterial = effect.transform.Find("juanzhou_Ani/juanzhou_zi/zi").GetComponent<MeshRenderer>().sharedMaterial;
                }

                if (fontTextureDict == null)
                    fontTextureDict = new Dictionary<int, Texture>();

                var id = Shader.PropertyToID("_MainTex");
                if (fontTextureDict.ContainsKey(rdIndex))
                {
                    fontSharedMaterial.SetTexture(id, fontTextureDict[rdIndex]);
                }
                else
                {
                    // If the texture is not in the dictionary, it loads asynchronously. The
                    // coroutine waits only one frame, so the effect may appear before the new
                    // texture has been applied.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(fontImgs[rdIndex], typeof(Texture), (loadImage) =>
                    {
                        if (loadImage != null)
                        {
                            fontSharedMaterial.SetTexture(id, loadImage as Texture);
                        }
                    });
                }
            }
            yield return null;
        }
    }
}
