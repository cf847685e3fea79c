/*
 * Runs the fans-match card table screen. initView builds the child components and hooks their
 * buttons, and OnEnable loads the card prefabs and effects. After that, Update passes one queued
 * server message per frame from FansMatchJDManager.actionList to HandleMessage. The canNext flag
 * gates that queue: a handler that starts a coroutine clears it and the coroutine sets it again,
 * so messages play in order behind their animations. Seats 1–3 from table_info map onto my, right
 * and left views, and the rest of the class reads those ids back from the manager. The hand is a
 * pool of card objects under myCardsTran, mirrored in mycardslist, which drag selection, hints and
 * the play buttons all read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Spine.Unity;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    public class UITableJD_FansMatch : UITableBaseView
    {
        /// <summary>
        /// Prefab for cards shown as played out, handed to the operation components'
        /// OutCardsHandler. CARD_PREFAB is the hand-card prefab. LoadRes loads both, and OnDisable
        /// drops both.
        /// </summary>
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";

        private GameObject _cardPrefab_M;
        /// <summary>
        /// Hand grid cell sizes. narrowSpace is chosen only on a non-wide screen when the hand
        /// holds more than 17 cards; e.g. a 20-card hand on a normal screen gets 158-wide cells, a
        /// 17-card hand gets 166.
        /// </summary>
        private Vector2 wideSpace = new Vector2(166, 214);
        private Vector2 narrowSpace = new Vector2(158, 214);
        //record select card list in hand and tip  and auto outcards
        private List<JDCardEndgameClickable> mycardslist = new List<JDCardEndgameClickable>();
        /// <summary>
        /// Base-card numbers offered by the base-card item, taken from game_ready or from the
        /// reconnect table info. SetBaseCardShow does nothing while this list is null or empty.
        /// </summary>
        public List<int> basecardShow = new List<int>();
        /// <summary>
        /// Badge objects under "jizha". jizhaeff shows the one whose number matches the bomb count
        /// found in the dealt hand, and zhaparentObj is their shared parent that is switched on and
        /// off around them.
        /// </summary>
        public GameObject zhaparentObj, zha1Obj, zha2Obj, zha3Obj, zha4Obj;
        /// <summary>
        /// myBombSelectFrameTran is the parent that holds the flashing frames. mySelectFrameTran is
        /// the template that SetZhaSelectFrame clones once for each bomb run.
        /// </summary>
        private Transform myBombSelectFrameTran;
        private Transform mySelectFrameTran;

        /// <summary>
        /// Not assigned anywhere in this class.
        /// </summary>
        private GameObject chaoyueVoiceObj;

        //Canvas引用
        private Button btnMaskBg; //用于提示用户当前已取消牌的选择
        /// <summary>
        /// The fire-effect anchor and the hand-card parent are both handed to DDZTableCardEff in
        /// OnEnable. myCardsTran must also carry a GridLayoutGroup, because the cell size is set on
        /// it in several places.
        /// </summary>
        private Transform myCardsFireTran;
        private Transform myCardsTran;
        //手内牌
        private List<int> mycards;
        //手内炸弹
        private List<int> mycardZhaList;
        //提示的牌
        private List<List<int>> tipCard;
        /// <summary>
        /// Index into tipCard of the next hint to apply. NextHandler resets it to 0 at the start of
        /// each of my turns, and TipCards wraps it back to 0 after the last hint.
        /// </summary>
        private int tipIndex = 0;

        /// <summary>
        /// The top, tip and bottom panel components are added in initView. Most phase changes reach
        /// them as numbers through UpdateState, e.g. 10 when idle or a new match game starts, 20 at
        /// game_ready, 99 in StartSupei and 199 at settlement.
        /// </summary>
        private FansMatchJDTopComment topCom;
        private FansMatchJDTipComment tipCom;
        private FansMatchJDBottomComment bottomCom;

        //ui拖尾特效的池子
        private Transform effectPoolTrans;
        /// <summary>
        /// Layer index of "UI", cached in initView. Set3DeffectLayer moves effect children onto
        /// this layer.
        /// </summary>
        private int layerUI;
        //special effect
        private GameObject _effectCameraObj;
        private Camera _effectCamera;
        /// <summary>
        /// How many pooled effects are playing. LoadEffectFromPool adds one while an effect is
        /// shown, and the rocket stand-by adds or removes one through the UI_CHENGHAO_ADD_BLOOM
        /// event.
        /// </summary>
        private int _playingEffectCount;
        /// <summary>
        /// The setter is the only place the effect camera's enabled flag changes. While
        /// _effectCamera is still null, before LoadRes creates it, only the number is stored.
        /// </summary>
        private int playingEffectCount
        {
            get {  return _playingEffectCount; }
            set { _playingEffectCount = value;
                if (_effectCamera != null)
                {
                    //图形质量不是高的时候，有特效播放才开启相机
                    if (MonoSingleton<UISettingMgr>.Instance.Quality < 2)
                    {
                        // e.g. the count goes 0→1: the camera turns on; 1→0: it turns off again.
                        _effectCamera.enabled = _playingEffectCount != 0;
                    }
                    else
                    {
                        // At quality 2 or above the camera stays off whatever the count.
                        _effectCamera.enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Operation views for each seat (clock, prompts, played cards). my, right and left always
        /// correspond to mySeatId, rightSeatId and leftSeatId in FansMatchJDManager.
        /// </summary>
        private FansMatchJDMyPlayerComment myoperaCom;
        private FansMatchJDRightPlayerComment rightoperaCom;
        private FansMatchJDLeftPlayerComment leftoperaCom;

        /// <summary>
        /// Head widgets for the three seats. They also supply the anchor positions for magic faces,
        /// the dizhumao fly, refund marks and end-of-game effects.
        /// </summary>
        private FansMatchJDHeadPlayerInfo leftPlayerHead,
                                          rightPlayerHead,
                                          myPlayerHead;

        /// <summary>
        /// Initialised in initView with send and receive anchors taken from the three heads.
        /// </summary>
        private UIMagicFaceCom magicFaceCom;
        private UIDizhuMaoFly dizhuMaoFlyCom;

        /// <summary>
        /// isinitfinsh keeps Update from handling messages until LoadRes has finished. canNext is
        /// the per-message gate used by HandleMessage. tuoguan blocks touch selection and greys the
        /// hand while it is set.
        /// </summary>
        private bool isinitfinsh;
        private bool canNext;
        private bool tuoguan;

        /// <summary>
        /// Popup that lets the player choose among several readings of one selection.
        /// _selectableAllCardGroup holds the candidate groups so that SelectedPlayCard can send the
        /// chosen one by index.
        /// </summary>
        private JDSelectDiverseOutCard selectDiverseOutCard;
        private List<CardGroupGo> _selectableAllCardGroup;
        /// <summary>
        /// TempSetOpTime marks when my turn began, and nextTime is the turn length from the latest
        /// "next". SendCardsHandlerNormal replays both on the popup's clock so it shows the same
        /// countdown as the table clock.
        /// </summary>
        private DateTime TempSetOpTime;
        private int nextTime;
        /// <summary>
        /// Effect controller added in initView. It is given a back-reference to this view.
        /// </summary>
        private FansMatchJDTableFxCtrl _jdTableFxCtrl;
        private const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        private GameObject _cardPrefab;
        /// <summary>
        /// True for 1.5 s while AddBaseCards animates base cards into the hand. All three pointer
        /// handlers and setSelectEndStat ignore input while it is set.
        /// </summary>
        private bool lockCards;

        /// <summary>
        /// Reward widget under BottomParent. It starts hidden and is shown by the
        /// UI_TABLE_SHOW_BF_REWARDS event.
        /// </summary>
        private TableBFGetReward tableBFGetReward;
        /// <summary>
        /// Both flags are set from tableInfo.playMode in table_info: "combo_bomb" sets isBombGoGo
        /// and "combo_bomb_laizi" sets isBombGoLaizi. They pick the card-type helper, the send
        /// check, the drag rules and the bomb-run markers.
        /// </summary>
        private bool isBombGoGo;
        private bool isBombGoLaizi;
        /// <summary>
        /// Operation view of the seat whose cards are on top. The card message passes the previous
        /// value to the next play's animation.
        /// </summary>
        private Transform lastbombTrans;

        /// <summary>
        /// Registers every event handler this view needs. OnRemoveListener must remove exactly the
        /// same pairs, so adding an event means editing both methods. JinbibuzuClose is registered
        /// for two different events.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();

            EventCenter.Instance.Register(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            // Events 1310 and 1100 are registered by number rather than by a UIEventType name.
            // OnRemoveListener uses the same numbers.
            EventCenter.Instance.Register(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, ReturnFakeTable);
            EventCenter.Instance.Register(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(1100, UpdateMyChipInfo);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, SetBaseCardShow);
            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);
            EventCenter.Instance.Register(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);
            EventCenter.Instance.Register(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, RefrashCompetitionInfo);
            EventCenter.Instance.Register(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);

            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH_TABLESHOW_REFRESH, ShowFansMatchView);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH_TABLE_NEWGAME, MatchNewGame);

        }
        /// <summary>
        /// Mirror of OnAddListener. Every Register there has a matching Unregister here.
        /// </summary>
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            EventCenter.Instance.Unregister(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, ReturnFakeTable);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(1100, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, SetBaseCardShow);
            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);
            EventCenter.Instance.Unregister(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, RefrashCompetitionInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);

            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH_TABLESHOW_REFRESH, ShowFansMatchView);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH_TABLE_NEWGAME, MatchNewGame);

        }
        /// <summary>
        /// Handler for UI_CHENGHAO_ADD_BLOOM. SetRocketStandBy sends +1 when it shows the rocket
        /// and −1 when it hides it, so the effect camera stays on while that effect is up.
        /// </summary>
        public void AddPlayingEffectCount(int count)
        {
            playingEffectCount += count;
        }


        /// <summary>
        /// Shows and refreshes the competition widget when either competition state is non-zero,
        /// and hides it only when both are 0. When the new-year state is non-zero, the anchor state
        /// is never read.
        /// </summary>
        private void RefrashCompetitionInfo()
        {
            if (Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState == 0)
            {
                bottomCom.competitionInfo.gameObject.SetActive(false);
                if (Singleton<AnchorCompetitionMgr>.Instance.competitionState == 0)
                {
                    bottomCom.competitionInfo.gameObject.SetActive(false);
                    return;
                }
                bottomCom.competitionInfo.gameObject.SetActive(true);
                bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
            }
            else
            {
                bottomCom.competitionInfo.gameObject.SetActive(true);
                bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
            }
        }
        private void RefrashBuyCoin()
        {
            // paySeatIndex is zero-based while seat ids run 1..3, hence the +1; e.g. paySeatIndex
            // 0 updates whichever head sits at seat 1. Only my own head passes true as the second
            // argument.
            int actionSeatId = MonoSingleton<FansMatchJDManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            if (actionSeatId == MonoSingleton<FansMatchJDManager>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<FansMatchJDManager>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if (actionSeatId == MonoSingleton<FansMatchJDManager>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<FansMatchJDManager>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if (actionSeatId == MonoSingleton<FansMatchJDManager>.Instance.mySeatId)
            {
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<FansMatchJDManager>.Instance.tableBuyCoinInfo.finalChip, true);
            }
        }
        /// <summary>
        /// Shared handler for UI_ShengChang_CLOSE and UI_JINBIBUZU_CLOSE. It hides the start button
        /// on tipCom.
        /// </summary>
        public void JinbibuzuClose()
        {
            GameCommon.ColorDebug("tester say 显示开始按钮");
            tipCom.startBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// Hooks the "Btntest" button. Each click plays the 2D bomb effect for view 1001 at
        /// "BottomParent/FxPai" with the next value from bombTable. index is captured by the lambda
        /// and goes up by one per click.
        /// </summary>
        void test(List<int> bombTable)
        {
            int index = 0;
            transform.Find("Btntest").GetComponent<Button>().onClick.AddListener(() =>
            {
                FansMatchJDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, transform.Find("BottomParent/FxPai"), bombTable[index]);
                index++;
            });
        }


        /// <summary>
        /// Builds the view once. It finds child transforms by path, adds the panel and seat
        /// components, switches message registration to FansMatchJDManager and lays the heads out
        /// for wide or normal screens. The path strings must match the prefab hierarchy, because
        /// Find returns null for a missing child and the next member access throws.
        /// </summary>
        public override  void initView()
        {
            List<int> _testBombTable = new List<int>() { 4, 9, 15, 18 };
            test(_testBombTable);

            // OnDisable sets inTable back to false.
            MonoSingleton<FansMatchJDManager>.Instance.inTable = true;
            layerUI = LayerMask.NameToLayer("UI");
            _jdTableFxCtrl = transform.gameObject.GetOrAddComponent<FansMatchJDTableFxCtrl>();
            _jdTableFxCtrl._uiTableFansMatchJD = this;

            //破产补助的掉落奖励
            tableBFGetReward = transform.Find("BottomParent/UITableGetReward").gameObject.GetOrAddComponent<TableBFGetReward>();
            tableBFGetReward.gameObject.SetActive(false);

            // Turns message registration off for the other game managers and on for
            // FansMatchJDManager, whose actionList HandleMessage drains.
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<FansMatchJDManager>.Instance.RegisterMsg();
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();
            //刷新数据
            Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
            Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();

            // The four badges must be children of "jizha", because zhaparentObj hides all of them
            // together.
            zhaparentObj = transform.Find("jizha").gameObject;

            zha1Obj = transform.Find("jizha/BombCount_1").gameObject;
            zha2Obj = transform.Find("jizha/BombCount_2").gameObject;
            zha3Obj = transform.Find("jizha/BombCount_3").gameObject;
            zha4Obj = transform.Find("jizha/BombCount_4").gameObject;
            // The target-task node moves 50 units left on wide screens.
            targetTaskNode = transform.Find("flyParent/taskNode");
            if (GameCommon.IsWideScreen())
            {
                targetTaskNode.localPosition += new Vector3(-50, 0, 0);
            }

            // The panel components are added with AddComponent, not fetched. Calling initView
            // twice on the same object would attach a second copy of each.
            topCom = transform.Find("TopParent").gameObject.AddComponent<FansMatchJDTopComment>();
            topCom.UpdateState(10);

            tipCom = transform.Find("TipParent").gameObject.AddComponent<FansMatchJDTipComment>();

            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<FansMatchJDBottomComment>();
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(10);
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);

            // The operation components follow the same rule, as do the three heads below.
            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<FansMatchJDMyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<FansMatchJDRightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<FansMatchJDLeftPlayerComment>();

            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<FansMatchJDHeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<FansMatchJDHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<FansMatchJDHeadPlayerInfo>();
            myPlayerHead.SetMyPlayerNormalInfo();

            // All four play buttons, hinted or not and active or inactive, go to the same
            // SendCardsHandler.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.unactiveOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);

            myoperaCom.unactiveHintBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TipCards();
            });

            // The popup is initialised, then hidden until SendCardsHandlerNormal fills it.
            selectDiverseOutCard = transform.Find("TableSelectDiverseOutCard").gameObject.GetOrAddComponent<JDSelectDiverseOutCard>();
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);

            // A tap on the table background goes to OnMaskBgBtnClick, which clears the selection
            // and in one case sends an empty play.
            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnMaskBg, OnMaskBgBtnClick, true, true);

            Transform bottomParent;

            // Wide screens keep the prefab layout and only move my head under MyPlayerWideScreen.
            // Normal screens also move the side heads and side operation views under their
            // "NormalScreen" anchors.
            if (GameCommon.IsWideScreen())
            {
                bottomParent = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                bottomParent = transform.Find("BottomParent/MyPlayerNormalScreen");

                Transform normalScreenleftHeadTrans = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform normalScreenRightHeadTrans = transform.Find("OtherHeadParent/RightNormalScreen");

                Transform normalScreenleftOpreatorTrans = transform.Find("Operatings/LeftNormalScreen");
                Transform normalScreenRightOpreatorTrans = transform.Find("Operatings/RightNormalScreen");

                leftoperaCom.transform.SetParent(normalScreenleftOpreatorTrans);
                rightoperaCom.transform.SetParent(normalScreenRightOpreatorTrans);

                leftPlayerHead.transform.SetParent(normalScreenleftHeadTrans);
                rightPlayerHead.transform.SetParent(normalScreenRightHeadTrans);
            }

            myPlayerHead.transform.SetParent(bottomParent);

            // The initial state 10 goes to tipCom here; the top and bottom panels already received
            // it when they were created.
            tipCom.UpdateState(10);
            topCom.SwitchDownCardShow(false);
            topCom.fakeTableBuyPanel.ShowPanel(true);

            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            // innerTable starts at 0. table_info and game_ready set it to 1.
            MonoSingleton<FansMatchJDManager>.Instance.innerTable = 0;
            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            // The send anchors are passed in my, left, right order with a null fourth slot,
            // followed by the three receive anchors in the same order.
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, null, myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos);

            dizhuMaoFlyCom = transform.gameObject.AddComponent<UIDizhuMaoFly>();

            // The hand parent and fire anchor are cached here, because OnEnable, SetCardList and
            // the card message all depend on them.
            myCardsTran = transform.Find("MyHandCard");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");

            // No seat starts with the AI head marker. The rb message sets it later.
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");

            // Node under the bottom panel that ShowFansMatchView refreshes.
            fansMatchTableNode = bottomCom.transform.Find("MatchNode").GetComponent<FansMatchTableNode>();//比赛界面小节点
        }

        #region 抛物线
        /// <summary>
        /// 抛物线运动，start为起点，end为目标点，height为最高点
        /// </summary>
        /// <returns></returns>
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            // func(x) = 4h(x − x²) is 0 at x=0 and x=1 and equals h at x=0.5. x and z are lerped
            // linearly, and y adds the arc on top of the linear y. E.g. start (0,0,0), end
            // (10,0,0), height 2, t=0.5 gives (5, 2, 0).
            float func(float x) { return 4 * (-height * x * x + height * x); }
            var mid = Vector3.Lerp(start, end, t);
            return new Vector3(mid.x, func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }
        #endregion

        private void ShowBFReward()
        {
            // The null-conditional covers an event that arrives before initView has found the
            // widget.
            tableBFGetReward?.ShowReward();
        }
        private void BFChatGetForever()
        {
        }
        private void BFChatGetTryOut(int countdown)
        {
        }
        #region 牌桌界面刷新
        /// <summary>
        /// Set when my base-card item has already revealed the base cards this game, so that
        /// game_start does not reveal them again. game_start clears it, and so do game_ready and
        /// reconnect when the item is offered.
        /// </summary>
        bool _usedBaseCardItem = false;
        private void ReturnFakeTable()
        {
            // Sent back from the settlement screen: the tip and top panels move to 199, and the
            // refund marks on all three heads are cleared.
            tipCom.UpdateState(199);
            topCom.UpdateState(199);
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);

            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
        }
        /// <summary>
        /// Handler for UI_TABLE_JD_IN_SUPEI. It closes popups and the settlement window, resets the
        /// three operation views and heads, moves the panels to 99, hides the buy panel and clears
        /// the seat mapping through ClearDatas.
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        {
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD_FansMatch>();
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            dizhuMaoFlyCom.Reset();
            tipCom.UpdateState(99);
            bottomCom.UpdateState(99);
            topCom.UpdateState(99);
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
            topCom.fakeTableBuyPanel.ShowPanel(false);
            // enableBaseCardItem 1 turns the down-card display off; any other value turns it on.
            topCom.SwitchDownCardShow(!(enableBaseCardItem == 1));
            tipCom.ShowRoomDesc();
            ClearDatas();
        }
        #endregion

        #region 出牌相关
        private void SendCardsHandler()
        {
            // Plays the click sound, then hands off to the normal play path.
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            SendCardsHandlerNormal();
        }

        /// <summary>
        /// Gathers the selected, visible cards, works out their server card type and checks it
        /// against the cards on top. It then sends the play, opens the group chooser, or rejects
        /// the selection and clears it.
        /// </summary>
        private void SendCardsHandlerNormal()
        {
            List<int> tempCardList = new List<int>();

            foreach (JDCardEndgameClickable cardCom in mycardslist)
            {
                if (cardCom.IsSelected())
                {
                    // Cards already played may remain in mycardslist but inactive, so only active
                    // ones count.
                    if (cardCom.gameObject.activeSelf)
                    {
                        tempCardList.Add(cardCom.cardnum);
                    }
                }
            }

            // At the start of a round nothing is on top, so the selection is checked against an
            // empty list and type 0. Otherwise the manager's top cards and topCardTypeId are used.
            var topcardsToCheck = MonoSingleton<FansMatchJDManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<FansMatchJDManager>.Instance.topcards;
            int toptype = topcardsToCheck.Count == 0 ? 0 : MonoSingleton<FansMatchJDManager>.Instance.topCardTypeId;
            int serverCardType = 0;
            int mt;
            int fc;

            serverCardType = GetCardTypeByMode(tempCardList, out mt, out fc);
            // When following, a selection whose type is not clear (IsNotClearCardType) takes the
            // top type if that is 9 or 12, so it is judged as the same shape it must beat. A
            // type-13 selection on an isBombGoGo table keeps its own type.
            if (!MonoSingleton<FansMatchJDManager>.Instance.isNewRound)
            {
                if (!(isBombGoGo && serverCardType == 13))
                {
                    if (DDZJDCardHelper.IsNotClearCardType(tempCardList))
                    {
                        if (toptype == 9 || toptype == 12)
                        {
                            serverCardType = toptype;
                        }
                    }
                }

            }

            // Type 8 is also promoted to 9 when the top is 9 and both have the same count; e.g.
            // top 9 with 8 cards and an 8-card selection read as 8 is sent as 9.
            if (toptype == 9 && serverCardType == 8 && tempCardList.Count == topcardsToCheck.Count)
            {
                serverCardType = 9;
            }

            bool canSend = false;
            // Bomb-go tables check with DDZBoomGoCardHelper; every other mode checks with
            // DDZJDCardHelper.
            if (isBombGoGo)
                canSend = DDZBoomGoCardHelper.CanSend(tempCardList, topcardsToCheck, serverCardType, toptype);
            else
                canSend = DDZJDCardHelper.CanSend(tempCardList, topcardsToCheck, serverCardType, toptype);

            if (canSend)
            {
                // Leading a new round with an unclear selection opens the chooser with every
                // reading instead of sending. The chooser's clock restarts from TempSetOpTime with
                // nextTime, and SelectedPlayCard sends the chosen group later.
                if (!(isBombGoGo && serverCardType == 13))
                {
                    if (DDZJDCardHelper.IsNotClearCardType(tempCardList) && MonoSingleton<FansMatchJDManager>.Instance.isNewRound)
                    {
                        //bomb_go 只有一种出法 所以不需要弹窗
                        _selectableAllCardGroup = DDZJDCardHelper.GetAllCardGroupGo(tempCardList);
                        selectDiverseOutCard.SetAllCandidateGroups(_selectableAllCardGroup);
                        selectDiverseOutCard.tableClock.PlayCountdown(TempSetOpTime, nextTime);
                        return;
                    }
                }

                // The play carries the ccrc from the latest message together with the computed
                // server type.
                TableMsgSender.Instance.SendMsg_PlayCard(tempCardList, MonoSingleton<RoomMgr>.Instance.curRoomId,
                                                     MonoSingleton<FansMatchJDManager>.Instance.tableInfo.tableId, MonoSingleton<FansMatchJDManager>.Instance.mySeatId,
                                                     MonoSingleton<FansMatchJDManager>.Instance.ccrc, serverCardType);
            }
            else
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                // A rejected selection shows a tip and leaves every card unselected.
                foreach (JDCardEndgameClickable cardCom in mycardslist)
                {
                    cardCom.SetSelected(false);
                }
            }
        }
        /// <summary>
        /// Each press clears the selection, selects the cards of tipCard[tipIndex], then moves
        /// tipIndex on, wrapping to 0 after the last; e.g. with three hints, presses pick 0, 1, 2,
        /// 0. An index left out of range by a shorter tip list is reset to 0 first.
        /// </summary>
        private void TipCards()
        {
            foreach (JDCardEndgameClickable cardCom in mycardslist)
            {
                cardCom.SetSelected(false);
            }
            // With no hints, it shows "no match" and nothing stays selected.
            if (tipCard == null || tipCard.Count == 0)
            {
                GameCommon.ShowTips("无匹配");
                return;
            }

            if (tipIndex < 0 || tipIndex > tipCard.Count - 1)
            {
                tipIndex = 0;
            }
            // Matching is by card number, so every hand card whose number appears in the hint
            // becomes selected.
            foreach (JDCardEndgameClickable cardCom in mycardslist)
            {
                for (int i = 0; i < tipCard[tipIndex].Count; i++)
                {

                    if (cardCom.cardnum == tipCard[tipIndex][i])
                    {
                        cardCom.SetSelected(true);
                    }
                }
            }
            if (tipIndex == tipCard.Count - 1)
            {
                tipIndex = 0;
            }
            else
            {
                tipIndex++;
            }

        }
        #endregion

        #region 游戏共有
        /// <summary>
        /// Runs each time the view is shown. It reads bottomCom and myPlayerHead, so initView must
        /// have run before the first enable. It then starts LoadRes, which opens the message loop
        /// once loading ends.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            if (MonoSingleton<FansMatchJDManager>.Instance.isMatch_Score)
            {
                // Score matches hide the tiaofu object and the store button.
                SetScoreView();
            }

            gameObject.AddComponent<UIViewResize>();
            // tiaofuObj is placed at the view's left offset and y 145, and the bottom bar is
            // stretched to Screen.width with height 62.
            float normalLeft = transform.GetComponent<RectTransform>().offsetMin.x;
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(normalLeft, 145);
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);

            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();

            SoundMgr.Instance.PlayBGAudio("bgm_table");
            StartCoroutine(LoadRes());

            MonoSingleton<ScenesMgr>.Instance.closeBlur();
            // DDZTableCardEff gets the hand parent and fire anchor so it can place its card
            // effects.
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran);

            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");
            }

            // A fresh GA record for each showing. The card, user_jiabei and game_win messages fill
            // it.
            MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo = new GameFinishGaSendInfo();

            if (MonoSingleton<RoomMgr>.Instance.selectedSession != null)
            {
                // The play mode is taken from the selected session when one exists; game_ready
                // sets it again from the room id.
                MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;
            }
        }

        /// <summary>
        /// Loads both card prefabs, then the effect camera and the post-process prefab under
        /// "Camera", each awaited in order. Only after all four does it set isinitfinsh and
        /// canNext, so no message that needs _cardPrefab or _cardPrefab_M is handled early. It ends
        /// by starting the effect preload.
        /// </summary>
        private IEnumerator LoadRes()
        {
            yield return null;
            yield return (MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject),
                (pref) =>
                {
                    _cardPrefab = pref as GameObject;
                }));
            yield return null;

            yield return (MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject),
                (pref) =>
                {
                    _cardPrefab_M = pref as GameObject;
                }));

            Transform cameraTrans = transform.Find("Camera");
            //初始化特效相机
            yield return (MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject),
               (pref) =>
               {
                   // The effect camera is placed at the UI camera's position. Assigning
                   // playingEffectCount = 0 runs the setter once, which sets the camera's starting
                   // enabled state.
                   _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                   _effectCamera = _effectCameraObj.GetComponent<Camera>();
                   playingEffectCount = 0;
                   _effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
               }));

            yield return (MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject),
              (pref) =>
              {
                  Instantiate(pref as GameObject, cameraTrans);
              }));


            // From here Update begins handling queued messages.
            isinitfinsh = true;
            canNext = true;
            //预加载特效
            StartCoroutine(PreLoadAllEffect());
        }
        private void Update()
        {
            if (isinitfinsh)
            {
                // At most one message is handled per frame, and only after LoadRes finishes.
                HandleMessage();
            }
        }
        /// <summary>
        /// On hide, it switches back to hall music, unregisters the manager, drops the prefab
        /// references and the static effect dictionary, destroys the hand card objects and discards
        /// queued messages. PreLoadAllEffect rebuilds the dictionary the next time LoadRes runs.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            SoundMgr.Instance.PlayBGAudio("bgm_hall");
            MonoSingleton<FansMatchJDManager>.Instance.UNRegisterMsg();
            _cardPrefab = null;
            _cardPrefab_M = null;
            bbEffectDict = null;
            if (myCardsTran != null)
            {
                // Destroy is deferred to the end of the frame, so childCount does not shrink while
                // this loop runs.
                for (int i = 0; i < myCardsTran.childCount; i++)
                {
                    Destroy(myCardsTran.GetChild(i).gameObject);
                }
            }
            // mycardslist is cleared to match, so SetCardList will create fresh card objects next
            // time.
            mycardslist.Clear();
            MonoSingleton<FansMatchJDManager>.Instance.inTable = false;
            QSequenceMgr.Instance.OnDestroy();
            Singleton<NewYearCompetitionMgr>.Instance.DistoryTableClearnData();
            Singleton<AnchorCompetitionMgr>.Instance.DistoryTableClearnData();
            // Any messages still queued when the view hides are thrown away.
            MonoSingleton<FansMatchJDManager>.Instance.actionList.Clear();
        }
        /// <summary>
        /// Called at game_ready. It closes a narrower set of windows than ClearWinds: the reward
        /// popups, the bulletin and the task view.
        /// </summary>
        void GameStartClearWinds()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
        }
        /// <summary>
        /// Closes every popup that can sit over the table. StartSupei, GameWinHandler and
        /// MatchNewGame use it before changing the table.
        /// </summary>
        void ClearWinds()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD_FansMatch>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
        }
        /// <summary>
        /// Resets the seat mapping to 0, dizhuSeatId to −1 and the call state. The next table_info
        /// assigns the seats again.
        /// </summary>
        void ClearDatas()
        {
            MonoSingleton<FansMatchJDManager>.Instance.mySeatId = 0;
            MonoSingleton<FansMatchJDManager>.Instance.leftSeatId = 0;
            MonoSingleton<FansMatchJDManager>.Instance.rightSeatId = 0;
            MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId = -1;

            MonoSingleton<FansMatchJDManager>.Instance.calledGrab = false;

            MonoSingleton<FansMatchJDManager>.Instance.called = 0;

            MonoSingleton<FansMatchJDManager>.Instance.canShowDesignationAni = true;
        }
        /// <summary>
        /// On event 1310 the lobby opens only once a table info has been received.
        /// </summary>
        private void Reconnect2Lobby_Handler()
        {
            if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo == null)
                return;

            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
        }
        #endregion

        #region 消息分解
        /// <summary>
        /// Handles one message per call. table_info is handled on its own; any other message must
        /// be "table_call" and branches on ActionName, and other names are dropped. Handlers that
        /// run a coroutine clear canNext and leave the coroutine to set it again. E.g. "next" in
        /// state 20 keeps the queue closed until NextHandler ends, so a following "card" waits for
        /// the turn prompt.
        /// </summary>
        public void HandleMessage()
        {
            FansMatchJDManager manager = MonoSingleton<FansMatchJDManager>.Instance;
            if (manager.actionList.Count <= 0 || !canNext)
            {
                return;
            }

            // The message is removed before it is handled, so an exception later in a handler
            // loses it.
            TMsgBody msg = manager.actionList.Dequeue();
            if (msg.Name.Equals("table_info"))
            {
                // table_info maps the seats and fills the manager. TableinfoHandler then restores
                // the visuals and opens the gate when it ends.
                manager.innerTable = 1;
                canNext = false;
                MonoSingleton<FansMatchManager>.Instance.tableState = FansMatchTableState.Playing;
                DDZ.Table.TableInfo tableInfo = (msg.registerObj as TableInfoPackage).result;
                // The low-card music threshold is config.warningCount when config exists and the
                // value is at least 1, otherwise 2; e.g. warningCount 0 gives 2 and 3 gives 3.
                manager.showSpecialBgMusicThreshold = tableInfo.config == null || tableInfo.config.warningCount < 1 ? 2 : tableInfo.config.warningCount;
                manager.tableInfo = tableInfo;
                MonoSingleton<UISettingMgr>.Instance.RefreshTableBg(tableInfo.defenceInfo != null);
                Singleton<AnchorCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;
                Singleton<NewYearCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;
                // callModeGrab is true only when config exists and grab is 1. It picks grab voices
                // over call voices in the "call" message.
                manager.callModeGrab = tableInfo.config != null && tableInfo.config.grab == 1;
                // Only my entry in jiabeiInfo is kept, and the first match wins.
                for (int i = 0; i < tableInfo.jiabeiInfo.Count; i++)
                {
                    if (tableInfo.jiabeiInfo[i].userId == UserData.Instance.userId)
                    {
                        manager.myJiabeiInfo = tableInfo.jiabeiInfo[i];
                        break;
                    }
                }

                // A new dictionary each time, keyed by seat ids 1..3. Every later seat lookup goes
                // through it.
                manager.tableseatDict = new Dictionary<int, DDZ.Table.TableSeat>();
                manager.tableseatDict.Add(1, manager.tableInfo.seat1);
                manager.tableseatDict.Add(2, manager.tableInfo.seat2);
                manager.tableseatDict.Add(3, manager.tableInfo.seat3);
                // Seats go round from my seat: right is my id + 1 and left is my id + 2, wrapping
                // 3→1; e.g. seat 2 gives right 3 and left 1. If my uid is in no seat, the ids keep
                // their earlier values.
                if (tableInfo.seat1.uid == UserData.Instance.userId)
                {
                    manager.mySeatId = 1;
                    manager.rightSeatId = 2;
                    manager.leftSeatId = 3;
                }
                else if (tableInfo.seat2.uid == UserData.Instance.userId)
                {
                    manager.mySeatId = 2;
                    manager.rightSeatId = 3;
                    manager.leftSeatId = 1;
                }
                else if (tableInfo.seat3.uid == UserData.Instance.userId)
                {
                    manager.mySeatId = 3;
                    manager.rightSeatId = 1;
                    manager.leftSeatId = 2;
                }
                isBombGoLaizi = manager.tableInfo.playMode == "combo_bomb_laizi";
                isBombGoGo = manager.tableInfo.playMode == "combo_bomb";

                DDZ.Table.TableSeat mySeat = manager.tableseatDict[manager.mySeatId];
                DDZ.Table.TableSeat leftSeat = manager.tableseatDict[manager.leftSeatId];
                DDZ.Table.TableSeat rightSeat = manager.tableseatDict[manager.rightSeatId];
                // Views are identified by the fixed ids 1001 for me, 1002 for left and 1003 for
                // right. The clocks and GA multiples use the same ids.
                MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, mySeat);
                MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, leftSeat);
                MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, rightSeat);
                myoperaCom.tableClock.SetDecoration(1001);
                leftoperaCom.tableClock.SetDecoration(1002);
                rightoperaCom.tableClock.SetDecoration(1003);
                manager.myGender = mySeat.sex;
                manager.leftGender = leftSeat.sex;
                manager.rightGender = rightSeat.sex;
                // My seat's three card-recorder counts are copied to CardPlayerMgr.
                Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = mySeat.cardNote;
                Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = mySeat.cardNoteByTimes;
                Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = mySeat.cardNoteInfinite;
                tipCom.ShowRoomDesc();
                myPlayerHead.SetMySeatInfo();
                // The coroutine runs up to its first yield right away. The lines after this call
                // run while it is still waiting, and canNext stays false until it finishes.
                StartCoroutine(TableinfoHandler(tableInfo));
                // ccrc accompanies every play sent afterwards; each "next", "card" and
                // "game_start" updates it.
                manager.ccrc = tableInfo.stat.ccrc;
                MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
                {
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");
                }
                if (tableInfo.refundCardInfo != null)
                {
                    // refundCardInfo is indexed by seat id − 1.
                    if (tableInfo.refundCardInfo[manager.mySeatId - 1].refundCard)
                    {
                        myPlayerHead.ShowRefundCard(true);
                    }
                    if (tableInfo.refundCardInfo[manager.leftSeatId - 1].refundCard)
                    {
                        leftPlayerHead.ShowRefundCard(false);
                    }
                    if (tableInfo.refundCardInfo[manager.rightSeatId - 1].refundCard)
                    {
                        rightPlayerHead.ShowRefundCard(false);
                    }
                }
                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                // The rocket stand-by effect is cleared when the table is rebuilt.
                SetRocketStandBy(false);
                return;
            }

            // Every message other than table_info must be a table_call to be handled.
            if (!msg.Name.Equals("table_call"))
            {
                return;
            }

            // Read before the switch, so tableInfo and its config must already exist when any
            // table_call arrives.
            int baseMulti = manager.tableInfo.config.basemulti;
            string actionName = msg.ActionName;
            switch (actionName)
            {
                // game_ready starts a new deal. It resets the views to 20, stores gameReady, sets
                // each head's coins from tchip by seat id − 1 and handles the base-card item.
                // GameReadyHandler then deals the hand and opens the gate.
                case "game_ready":
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                        MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                        topCom.StopAction();
                        manager.innerTable = 1;
                        GameStartClearWinds();
                        manager.inGame = true;
                        // A new deal starts with no top seat, so the first play has no previous
                        // view to animate from.
                        lastbombTrans = null;
                        topCom.UpdateState(20);
                        bottomCom.UpdateState(20);
                        tipCom.UpdateState(20);
                        EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                        myoperaCom.UpdateState(20);
                        leftoperaCom.UpdateState(20);
                        rightoperaCom.UpdateState(20);
                        canNext = false;

                        DDZ.Table.TableCallGameReady gameReady = (msg.registerObj as TableCallGameReadyPackage).result;
                        manager.gameReady = gameReady;
                        myPlayerHead.ResetPlayerTCoin(gameReady.tchip[manager.mySeatId - 1], true);
                        leftPlayerHead.ResetPlayerTCoin(gameReady.tchip[manager.leftSeatId - 1], false);
                        rightPlayerHead.ResetPlayerTCoin(gameReady.tchip[manager.rightSeatId - 1], false);
                        // With the base-card item on and my item already used
                        // (showBaseCardStates), the base cards and their multiple show now and the
                        // multiplier uses bcmulti. Otherwise the multiplier uses 1 until
                        // game_start.
                        if (manager.tableInfo.enableBaseCardItem == 1)
                        {
                            topCom.SwitchDownCardShow(false);
                            basecardShow = gameReady.basecardShow;
                            _usedBaseCardItem = false;
                            topCom.ShowBaseCardShow(gameReady.baseCardItem);
                            if (gameReady.showBaseCardStates[manager.mySeatId - 1])
                            {
                                _usedBaseCardItem = true;
                                topCom.SetBaseCardShow(basecardShow, gameReady.bcdesc, gameReady.bcmulti);
                                bottomCom.multiCom.RefreshMultiWithGameReady(baseMulti, gameReady.bcmulti);
                            }
                            else
                            {
                                bottomCom.multiCom.RefreshMultiWithGameReady(baseMulti, 1);
                            }
                        }
                        else
                        {
                            topCom.HideBaseCardShow();
                        }
                        // tuoguan is cleared at every deal.
                        TuoguanStateSet(false);
                        StartCoroutine(GameReadyHandler(gameReady));
                        // Runs after GameReadyHandler has already set mycards in its synchronous
                        // first part, so the bomb runs come from the new hand. The frame flash
                        // queued in that coroutine depends on this call.
                        ResetLianZhaCards(myCardsTran);
                        MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(MonoSingleton<RoomMgr>.Instance.curRoomId)?.playMode;
                        MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                        return;
                    }
                // "next" announces whose turn it is. State 15 is handled here without closing the
                // gate; no call prompt is shown when defenceInfo is set. State 20 goes to
                // NextHandler, which opens the gate when it ends.
                case "next":
                    {
                        canNext = false;
                        DDZ.Table.TableCallNext callNext = (msg.registerObj as TableCallNextPackage).result;
                        manager.ccrc = callNext.stat.ccrc;
                        manager.called = callNext.stat.call;
                        // calledGrab becomes true once the call count reaches 1.
                        manager.calledGrab = manager.called >= 1;
                        manager.canCatchCardsServer = callNext.canCatchCards;
                        // topcards is replaced on every "next", including the call stage.
                        manager.topcards = callNext.stat.topcard;
                        if (callNext.stat.state == 15)
                        {
                            //叫地主阶段
                            if (manager.tableInfo.defenceInfo == null)
                            {
                                int opTime = callNext.opTime;
                                if (callNext.seatId == manager.mySeatId)
                                {
                                    myoperaCom.OpreateCall(opTime);
                                }
                                else if (callNext.seatId == manager.leftSeatId)
                                {
                                    leftoperaCom.OpreateAll(opTime);
                                }
                                else if (callNext.seatId == manager.rightSeatId)
                                {
                                    rightoperaCom.OpreateAll(opTime);
                                }
                            }
                            bottomCom.multiCom.RefreshMultiWithStat(callNext.stat, baseMulti, manager.tableInfo.playMode);
                            canNext = true;
                            return;
                        }
                        if (callNext.stat.state == 20)
                        {
                            StartCoroutine(NextHandler(callNext));
                        }
                        return;
                    }
                // Shows one seat's call or grab and plays its voice. In grab mode a call value of
                // 1 picks the grab voice; otherwise the call value itself chooses the voice, with
                // negatives treated as 0. Skipped entirely when defenceInfo is set, and canNext is
                // left alone.
                case "call":
                    {
                        if (manager.tableInfo.defenceInfo != null)
                        {
                            return;
                        }
                        DDZ.Table.TableCallCAll callInfo = (msg.registerObj as TableCallCAllPackage).result;
                        int callValue = callInfo.call < 0 ? 0 : callInfo.call;
                        string voiceStr = "";
                        if (manager.callModeGrab)
                        {
                            if (callInfo.seatId == manager.mySeatId)
                            {
                                // The raw call value goes to the view, while the voice uses the
                                // clamped callValue.
                                myoperaCom.OutShowGrab(callInfo.call);
                                voiceStr = TableVoiceHelper.QiangDiZhu(manager.myGender, callValue == 1, manager.called);
                            }
                            else if (callInfo.seatId == manager.leftSeatId)
                            {
                                leftoperaCom.OutShowGrab(callInfo.call);
                                voiceStr = TableVoiceHelper.QiangDiZhu(manager.leftGender, callValue == 1, manager.called);
                            }
                            else if (callInfo.seatId == manager.rightSeatId)
                            {
                                rightoperaCom.OutShowGrab(callInfo.call);
                                voiceStr = TableVoiceHelper.QiangDiZhu(manager.rightGender, callValue == 1, manager.called);
                            }
                        }
                        else if (callInfo.seatId == manager.mySeatId)
                        {
                            myoperaCom.OutShowCall(callInfo.call);
                            voiceStr = TableVoiceHelper.JiaoFen(manager.myGender, callValue, manager.called);
                        }
                        else if (callInfo.seatId == manager.leftSeatId)
                        {
                            leftoperaCom.OutShowCall(callInfo.call);
                            voiceStr = TableVoiceHelper.JiaoFen(manager.leftGender, callValue, manager.called);
                        }
                        else if (callInfo.seatId == manager.rightSeatId)
                        {
                            rightoperaCom.OutShowCall(callInfo.call);
                            voiceStr = TableVoiceHelper.JiaoFen(manager.rightGender, callValue, manager.called);
                        }
                        // voiceStr starts as "". The helpers may return null, and only null is
                        // skipped.
                        if (voiceStr != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceStr);
                        }
                        return;
                    }
                case "game_start":
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                        DDZ.Table.TableCallGameStart gameStart = (msg.registerObj as TableCallGameStartPackage).result;
                        Singleton<AnchorCompetitionMgr>.Instance.DealGameStart();
                        Singleton<NewYearCompetitionMgr>.Instance.DealGameStart();
                        manager.ccrc = gameStart.stat.ccrc;
                        manager.dizhuSeatId = gameStart.stat.dizhu;
                        List<int> baseCards = gameStart.stat.basecard;
                        myoperaCom.UpdateState(30);
                        leftoperaCom.UpdateState(30);
                        rightoperaCom.UpdateState(30);
                        // Turned off here; game_win and ClearDatas turn it back on.
                        manager.canShowDesignationAni = false;
                        if (manager.tableInfo.enableBaseCardItem == 1)
                        {
                            // _usedBaseCardItem is cleared after use so the next game starts
                            // fresh.
                            if (!_usedBaseCardItem)
                            {
                                topCom.SetBaseCardShow(baseCards, gameStart.stat.bcdesc, gameStart.stat.bcmulti);
                            }
                            _usedBaseCardItem = false;
                        }
                        else
                        {
                            // Without the item the base cards are revealed here, together with
                            // their multiple and voice.
                            topCom.DownCardShow(baseCards, true);
                            topCom.ShowBaseCardMultiInfo(gameStart.stat.bcdesc, gameStart.stat.bcmulti);
                            string baseCardVoice = TableVoiceHelper.KaiDiPai(manager.myGender, baseCards, true);
                            if (baseCardVoice != null)
                            {
                                SoundMgr.Instance.PlayVoice(baseCardVoice);
                            }
                        }

                        if (manager.dizhuSeatId == manager.mySeatId)
                        {
                            //自己是地主，底牌加入手牌
                            myPlayerHead.ResetUserAvatar_AnonyMity(true);
                            // My hand grows here, so the narrow cell is applied at once on normal
                            // screens.
                            if (!GameCommon.IsWideScreen())
                            {
                                myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                            }
                            // The sorted base cards let SetCardList find which positions in the
                            // merged, sorted hand are base cards, so those get the drop-in
                            // animation.
                            List<CardInfoGo> baseCardInfoList = new List<CardInfoGo>();
                            for (int i = 0; i < baseCards.Count; i++)
                            {
                                baseCardInfoList.Add(new CardInfoGo(baseCards[i]));
                            }
                            baseCardInfoList = CardCommonGo.GetCardListSorted(baseCardInfoList);

                            List<CardInfoGo> cardInfoList = new List<CardInfoGo>();
                            for (int i = 0; i < baseCards.Count; i++)
                            {
                                // mycards grows by the base cards, then the whole hand is
                                // re-sorted and its bombs found again.
                                mycards.Add(baseCards[i]);
                            }
                            for (int i = 0; i < mycards.Count; i++)
                            {
                                cardInfoList.Add(new CardInfoGo(mycards[i]));
                            }
                            cardInfoList = CardCommonGo.GetCardListSorted(cardInfoList);
                            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);

                            GameCommon.ColorDebug("第1处刷新", Color.yellow);
                            // Passing baseCardInfoList switches SetCardList to merge mode: no deal
                            // animation, and AddBaseCards reveals the cards afterwards.
                            SetCardList(cardInfoList, myCardsTran, mycardslist, false, baseCardInfoList);
                            dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos, null, 0, false);
                            ResetLianZhaCards(myCardsTran);
                            // Any rocket or fire effect from the previous selection is hidden,
                            // because the hand has just been rebuilt.
                            SetRocketStandBy(false);
                            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                            MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                        }
                        else if (gameStart.stat.dizhu == manager.leftSeatId)
                        {
                            leftPlayerHead.ResetUserAvatar_AnonyMity(true);
                            // The side seat's count is set to 20 when it becomes dizhu.
                            tipCom.leftSeatCard = 20;
                            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                            dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos, null, 0, false);
                        }
                        else if (gameStart.stat.dizhu == manager.rightSeatId)
                        {
                            rightPlayerHead.ResetUserAvatar_AnonyMity(true);
                            tipCom.rightSeatCard = 20;
                            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                            dizhuMaoFlyCom.PlayDizhumaoFly(rightPlayerHead.dizhumaoPos, null, 0, false);
                        }

                        bottomCom.multiCom.RefreshMultiWithStat(gameStart.stat, baseMulti, manager.tableInfo.playMode);
                        // My recorder data comes from game_start, and the recorder is told to
                        // refresh.
                        Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameStart.myCardNote;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                        return;
                    }
                // start_jiabei closes the gate. StartJiabeiHandler waits 0.5 s, shows the prompts
                // and opens the gate again.
                case "start_jiabei":
                    {
                        canNext = false;
                        DDZ.Table.TableCallStartJiabei startJiabei = (msg.registerObj as TableCallStartJiabeiPackage).result;
                        StartCoroutine(StartJiabeiHandler(startJiabei));
                        return;
                    }
                // user_jiabei records the seat's multi in the manager and in the GA info.
                // JiabeiEndHandler plays the feedback, and on the last one it closes the gate
                // before this call returns, until the prompts are cleared.
                case "user_jiabei":
                    {
                        DDZ.Table.TableUserJiaBei userJiaBei = (msg.registerObj as TableUserJiaBeiPackage).result;
                        StartCoroutine(JiabeiEndHandler(userJiaBei));
                        if (userJiaBei.seatId == manager.mySeatId)
                        {
                            manager.mySeatJiabei = userJiaBei.multi;
                            manager.gameFinishGaInfo.SetMulti(1001, userJiaBei.multi);
                        }
                        else if (userJiaBei.seatId == manager.leftSeatId)
                        {
                            manager.leftSeatJiabei = userJiaBei.multi;
                            manager.gameFinishGaInfo.SetMulti(1002, userJiaBei.multi);
                        }
                        else if (userJiaBei.seatId == manager.rightSeatId)
                        {
                            manager.rightSeatJiabei = userJiaBei.multi;
                            manager.gameFinishGaInfo.SetMulti(1003, userJiaBei.multi);
                        }
                        bottomCom.multiCom.RefreshMultiJiabei();
                        return;
                    }
                // "card" means a seat played or passed. It updates the top-card state, redraws
                // that seat's played cards and count, then refreshes the multiplier. The gate
                // opens again at the end of this call.
                case "card":
                    {
                        canNext = false;
                        // isMyOutTurn goes false at every play and only becomes true again in
                        // NextHandler.
                        manager.isMyOutTurn = false;
                        DDZ.Table.TableCallCard callCard = (msg.registerObj as TableCallCardPackage).result;
                        manager.ccrc = callCard.stat.ccrc;
                        manager.topCardTypeId = callCard.topCardTypeId;
                        manager.topBombTypeId = callCard.topBombTypeId;
                        // A new round starts when the top seat is the seat now to act, meaning all
                        // others passed, or when topseat is 0; e.g. topseat 2 with nowop 2 is a
                        // new round.
                        manager.isNewRound = callCard.stat.topseat == callCard.stat.nowop || callCard.stat.topseat == 0;
                        bool isDizhuNow = callCard.stat.nowop == manager.dizhuSeatId;
                        // The base-card display greys the cards just played, told whether the seat
                        // now to act is dizhu.
                        topCom.CardChangeGray(callCard.outCards, isDizhuNow);
                        // GA keeps each seat's played groups by seat id − 1.
                        manager.gameFinishGaInfo.outCardsDic[callCard.seatId - 1] = callCard.outCards;

                        int leftCardCount = 0;
                        // prevBombTrans keeps the previous top seat's view and is passed to the
                        // new play's animation. It is set to null when that seat is the one
                        // playing now. lastbombTrans then becomes the new top seat's view.
                        Transform prevBombTrans = lastbombTrans;
                        if (callCard.stat.topseat == manager.mySeatId)
                        {
                            lastbombTrans = myoperaCom.transform;
                        }
                        else if (callCard.stat.topseat == manager.leftSeatId)
                        {
                            lastbombTrans = leftoperaCom.transform;
                        }
                        else if (callCard.stat.topseat == manager.rightSeatId)
                        {
                            lastbombTrans = rightoperaCom.transform;
                        }
                        else
                        {
                            Debug.LogError("未匹配");
                        }

                        if (callCard.seatId == manager.mySeatId)
                        {
                            SetRocketStandBy(false);
                            if (prevBombTrans == myoperaCom.transform)
                            {
                                prevBombTrans = null;
                            }
                            // The server's handCards replaces my hand. The bomb list, played
                            // cards, dizhu mark, cell size and bomb markers are then recomputed
                            // from it.
                            mycards = callCard.handCards;
                            leftCardCount = mycards.Count;
                            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                            myoperaCom.ClearOutCards();
                            myoperaCom.OutCardsHandler(callCard.cards, mycardslist, _cardPrefab_M, manager.topCardTypeId, manager.topBombTypeId, false, prevBombTrans, myPlayerHead, callCard.handCards, callCard.issvr);
                            ResetDizhuIconShow();
                            // More than 17 cards on a normal screen keeps narrow cells; e.g. a
                            // dizhu still holding 20. Otherwise the wide size is restored.
                            if (callCard.handCards.Count > 17 && !GameCommon.IsWideScreen())
                            {
                                myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                            }
                            else
                            {
                                myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;
                            }
                            List<CardInfoGo> cardInfoList = new List<CardInfoGo>();
                            for (int i = 0; i < mycards.Count; i++)
                            {
                                cardInfoList.Add(new CardInfoGo(mycards[i]));
                            }
                            cardInfoList = CardCommonGo.GetCardListSorted(cardInfoList);
                            // ResetMyCards only updates bomb markers on the existing card objects;
                            // the hand is not rebuilt here.
                            ResetMyCards(cardInfoList, myCardsTran);
                            ResetLianZhaCards(myCardsTran);
                            // Any open chooser is closed once my play comes back.
                            selectDiverseOutCard.gameObject.SetActive(false);
                            myoperaCom.ShowLastCardsVoice(mycards.Count);
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);

                            int cardValue;
                            int feijiCount;
                            // The played cards' own type picks the aircraft effect for types 8, 9
                            // and 10; any other type hides it.
                            int cardType = GetCardTypeByMode(callCard.cards, out cardValue, out feijiCount);
                            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                            if (cardType == 8 || cardType == 9 || cardType == 10)
                            {
                                MonoSingleton<DDZTableCardEff>.Instance.showAircraftGoAni();
                            }
                            else
                            {
                                MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                            }
                        }
                        else if (callCard.seatId == manager.leftSeatId)
                        {
                            if (prevBombTrans == leftoperaCom.transform)
                            {
                                prevBombTrans = null;
                            }
                            leftoperaCom.ClearOutCards();
                            leftoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, manager.topCardTypeId, manager.topBombTypeId, false, prevBombTrans, leftPlayerHead, callCard.handCards, callCard.issvr);
                            // A side seat's count is the length of handCards in the message.
                            tipCom.leftSeatCard = callCard.handCards.Count;
                            leftCardCount = tipCom.leftSeatCard;
                            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                            // The left and right seats' played groups are stored as card-info
                            // lists, replaced on each of their plays.
                            Singleton<CardPlayerMgr>.Instance.outCardsLastPersonGoLaizi.Clear();
                            for (int i = 0; i < callCard.outCards.Count; i++)
                            {
                                Singleton<CardPlayerMgr>.Instance.outCardsLastPersonGoLaizi.Add(CardCommonGo.ConvertServerNumList2CardInfoList(callCard.outCards[i]));
                            }
                        }
                        else if (callCard.seatId == manager.rightSeatId)
                        {
                            if (prevBombTrans == rightoperaCom.transform)
                            {
                                prevBombTrans = null;
                            }
                            rightoperaCom.ClearOutCards();
                            rightoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, manager.topCardTypeId, manager.topBombTypeId, false, prevBombTrans, rightPlayerHead, callCard.handCards, callCard.issvr);
                            tipCom.rightSeatCard = callCard.handCards.Count;
                            leftCardCount = tipCom.rightSeatCard;
                            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                            Singleton<CardPlayerMgr>.Instance.outCardsNextPersonGoLaizi.Clear();
                            for (int i = 0; i < callCard.outCards.Count; i++)
                            {
                                Singleton<CardPlayerMgr>.Instance.outCardsNextPersonGoLaizi.Add(CardCommonGo.ConvertServerNumList2CardInfoList(callCard.outCards[i]));
                            }
                        }

                        //剩余牌少时切换背景音乐
                        if (leftCardCount <= manager.showSpecialBgMusicThreshold && leftCardCount > 0)
                        {
                            // e.g. with threshold 2, counts of 1 or 2 switch the music; a count of
                            // 0 does not.
                            SoundMgr.Instance.PlayBGAudio("bgm_table_left2");
                        }
                        // The multiplier is refreshed from stat for every play.
                        bottomCom.multiCom.RefreshMultiWithStat(callCard.stat, baseMulti, manager.tableInfo.playMode);
                        // For top types 13 and above with cards played, the bright multiple
                        // animation waits for the bomb effect. The delay depends on topBombTypeId:
                        // a normal bomb or 0 waits 1.2 s, 2 waits 2 s, 18 waits 3 s, and any other
                        // value 2.5 s. Otherwise the number changes at once.
                        if (manager.topCardTypeId >= 13 && callCard.cards.Count > 0)
                        {
                            float delay = 2.5f;
                            if (TableManager.BOMB_NORMAL.Contains(manager.topBombTypeId) || manager.topBombTypeId == 0)
                            {
                                delay = 1.2f;
                            }
                            else if (manager.topBombTypeId == 2)
                            {
                                delay = 2f;
                            }
                            else if (manager.topBombTypeId == 18)
                            {
                                delay = 3f;
                            }
                            GameCommon.DelayExecute(delay, (obj) =>
                            {
                                // The lambda reads manager.multi when it fires, not when the
                                // message arrived.
                                bottomCom.SetBrightMultipleAni(callCard.cardMulti.ToString(), MonoSingleton<FansMatchJDManager>.Instance.multi);
                            }, null);
                        }
                        else
                        {
                            bottomCom.multiCom.ChangeMultiNum(manager.multi);
                        }
                        // My recorder data follows each play.
                        Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = callCard.myCardNote;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                        canNext = true;
                        return;
                    }
                // game_win is the settlement. Heads, coins and the multiplier are updated inside
                // try; a failure there is reported to GA, and GameWinHandler and the per-game
                // resets still run.
                case "game_win":
                    {
                        manager.inGame = false;
                        try
                        {
                            Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                            MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                            leftPlayerHead.HideRankNode();
                            rightPlayerHead.HideRankNode();
                            HideTargetTask();
                            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                            canNext = false;
                            MonoSingleton<FansMatchJDJiesuanMgr>.Instance.isKeepWin = false;
                            DDZ.Table.TableCallGameWin gameWin = (msg.registerObj as TableCallGameWinPackage).result;
                            manager.gameWinData = gameWin;
                            myPlayerHead.JiesuanUpdateTitle(gameWin.userTitleInfo.title, UserData.Instance.userName);
                            EventCenter.Instance.SendEvent(2109);
                            myPlayerHead.ChangeAiHeadShow(false);
                            leftPlayerHead.ChangeAiHeadShow(false);
                            rightPlayerHead.ChangeAiHeadShow(false);

                            // Element 1 of each seat's array is passed as that head's new coin
                            // value, converted with Convert.ToInt64.
                            void ResetSeatCoin(FansMatchJDHeadPlayerInfo head, int seatId)
                            {
                                switch (seatId)
                                {
                                    case 1:
                                        head.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]), false);
                                        break;
                                    case 2:
                                        head.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]), false);
                                        break;
                                    case 3:
                                        head.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]), false);
                                        break;
                                }
                            }
                            ResetSeatCoin(leftPlayerHead, manager.leftSeatId);
                            ResetSeatCoin(rightPlayerHead, manager.rightSeatId);
                            ResetSeatCoin(myPlayerHead, manager.mySeatId);

                            // Displayed multiple: as dizhu, my seatmulti times the sum of the
                            // other two; otherwise mine times the dizhu's. E.g. dizhu 2 and others
                            // 1 and 4: the dizhu sees 2×(1+4)=10, and the seat with 4 sees 4×2=8.
                            int seatMulti = 1;
                            if (manager.dizhuSeatId == manager.mySeatId)
                            {
                                seatMulti = gameWin.seatmulti[manager.mySeatId - 1] * (gameWin.seatmulti[manager.leftSeatId - 1] + gameWin.seatmulti[manager.rightSeatId - 1]);
                            }
                            else
                            {
                                seatMulti = gameWin.seatmulti[manager.mySeatId - 1] * gameWin.seatmulti[manager.dizhuSeatId - 1];
                            }
                            manager.canShowDesignationAni = true;
                            bottomCom.multiCom.RefreshMultiWin(manager.gameWinData.publicmulti, manager.gameWinData.basemulti, seatMulti);
                        }
                        catch (Exception e)
                        {
                            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "errorSend", new string[] { "card1", e.Message });
                        }
                        // Started after the try block so settlement runs even when that block
                        // failed.
                        StartCoroutine(GameWinHandler());
                        // Per-game values go back to their defaults for the next deal.
                        manager.showSpecialBgMusicThreshold = 2;
                        manager.jiabeiMulti = 1;
                        manager.mySeatJiabei = 1;
                        manager.leftSeatJiabei = 1;
                        manager.rightSeatJiabei = 1;
                        return;
                    }
                // rb carries a robots array indexed by seat id − 1. Each entry is compared as text
                // to "true", ignoring case. My flag also drives TuoguanStateSet, which greys and
                // locks the hand.
                case "rb":
                    {
                        DDZ.Table.TableCallRobot robotInfo = (msg.registerObj as TableCallRbPackage).result;
                        bool myRobot = robotInfo.robots[manager.mySeatId - 1].ToString().ToLower() == "true";
                        TuoguanStateSet(myRobot);
                        myPlayerHead.ChangeAiHeadShow(myRobot);
                        bool leftRobot = robotInfo.robots[manager.leftSeatId - 1].ToString().ToLower() == "true";
                        leftPlayerHead.ChangeAiHeadShow(leftRobot);
                        bool rightRobot = robotInfo.robots[manager.rightSeatId - 1].ToString().ToLower() == "true";
                        rightPlayerHead.ChangeAiHeadShow(rightRobot);
                        canNext = true;
                        return;
                    }
                // showBaseCard: on code 0 the base cards are revealed through SetBaseCardShow with
                // the reply's desc and multiple; any other code shows the reply's info. The gate
                // is unchanged.
                case "showBaseCard":
                    {
                        TableCallShowBaseResult showBaseResult = (msg.registerObj as TableCallShowBaseCardPackage).result;
                        if (showBaseResult.code == 0)
                        {
                            ShowBaseCardParam param = new ShowBaseCardParam();
                            param.bcdesc = showBaseResult.bcdesc;
                            param.bcmulti = showBaseResult.bcmulti;
                            SetBaseCardShow(param);
                            return;
                        }
                        GameCommon.ShowTips(showBaseResult.info);
                        return;
                    }
                default:
                    // Unknown table_call actions are skipped and the gate is opened.
                    canNext = true;
                    return;
            }
        }

        /// <summary>
        /// Restores the table after table_info, including on reconnect. It shows the match intro,
        /// then the heads, then by state rebuilds the hand, operation views, base cards, dizhumao,
        /// round flag and hints, and finally the multiplier. canNext is set only at the very end.
        /// </summary>
        private IEnumerator TableinfoHandler(DDZ.Table.TableInfo _tableInfo)
        {
            // Up to four seats are collected; only non-null ones go to the match view.
            List<DDZ.Table.XLSitInfo> fourPlayerList = new List<DDZ.Table.XLSitInfo>();
            if (_tableInfo.seat1 != null)
            {
                DDZ.Table.XLSitInfo tempxLSitInfo1 = new DDZ.Table.XLSitInfo();
                tempxLSitInfo1.playerInfo = _tableInfo.seat1;
                fourPlayerList.Add(tempxLSitInfo1);
            }
            if (_tableInfo.seat2 != null)
            {
                DDZ.Table.XLSitInfo tempxLSitInfo1 = new DDZ.Table.XLSitInfo();
                tempxLSitInfo1.playerInfo = _tableInfo.seat2;
                fourPlayerList.Add(tempxLSitInfo1);
            }
            if (_tableInfo.seat3 != null)
            {
                DDZ.Table.XLSitInfo tempxLSitInfo1 = new DDZ.Table.XLSitInfo();
                tempxLSitInfo1.playerInfo = _tableInfo.seat3;
                fourPlayerList.Add(tempxLSitInfo1);
            }
            if (_tableInfo.seat4 != null)
            {
                DDZ.Table.XLSitInfo tempxLSitInfo1 = new DDZ.Table.XLSitInfo();
                tempxLSitInfo1.playerInfo = _tableInfo.seat4;
                fourPlayerList.Add(tempxLSitInfo1);
            }
            // Waits for the match intro before touching the heads.
            yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(fourPlayerList.ToArray());

            myPlayerHead.SetPlayerNormalInfo(MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.mySeatId],
                                             myPlayerHead.transform.parent,
                                             myPlayerHead.transform.localPosition,
                                             isSelf: true);
            // A side head is filled only when its seat has a positive uid.
            if (MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.rightSeatId],
                                                    rightPlayerHead.transform.parent,
                                                    rightPlayerHead.transform.localPosition);
            }

            if (MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.leftSeatId],
                                                   leftPlayerHead.transform.parent,
                                                   leftPlayerHead.transform.localPosition);
            }

            // Hand objects are hidden, not destroyed, so SetCardList reuses them.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();

            // State 10 only notifies, and 99 pushes the state to the panels. States 15, 18 and 20
            // restore a game in progress. Any other state goes straight to the multiplier refresh.
            switch (MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.state)
            {
                case 10:
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
                    break;
                case 99:
                    topCom.UpdateState(MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                    break;
                case 15:
                case 18:
                case 20:
                    MonoSingleton<FansMatchJDManager>.Instance.inGame = true;
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);

                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList
                                              = MonoSingleton<FansMatchJDManager>.Instance.tableInfo.myCardNote;
                    MonoSingleton<FansMatchJDManager>.Instance.topCardTypeId = MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<FansMatchJDManager>.Instance.topBombTypeId = MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.topBombTypeId;

                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);

                    myoperaCom.UpdateState(30);
                    leftoperaCom.UpdateState(30);
                    rightoperaCom.UpdateState(30);
                    topCom.UpdateState(MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.state);
                    // On reconnect the bottom panel uses 20 instead of the restored state.
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        bottomCom.UpdateState(20);
                    }
                    // My cards come from my seat's card list, and the bomb list is found again
                    // from it.
                    mycards = MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.mySeatId].card;
                    mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                    List<CardInfoGo> cardInfoList = new List<CardInfoGo>();
                    for (int i = 0; i < mycards.Count; i++)
                    {
                        cardInfoList.Add(new CardInfoGo(mycards[i]));
                    }
                    cardInfoList = CardCommonGo.GetCardListSorted(cardInfoList);

                    GameCommon.ColorDebug("第1处刷新",Color.yellow);
                    SetCardList(cardInfoList, myCardsTran, mycardslist, true);
                    ResetLianZhaCards(myCardsTran);

                    // Waits one frame after building the hand, then sets the cell width to 100
                    // before choosing the final narrow or wide size.
                    yield return null;

                    GridLayoutGroup myCardsTranGrid = myCardsTran.GetComponent<GridLayoutGroup>();
                    myCardsTranGrid.cellSize = new Vector2(100, 214);

                    if (mycards.Count > 17 && !GameCommon.IsWideScreen())
                    {
                        myCardsTranGrid.cellSize = narrowSpace;
                    }
                    else
                    {
                        myCardsTranGrid.cellSize = wideSpace;
                    }

                    // Must be set before the operation views are rebuilt, since the prompts depend
                    // on it.
                    MonoSingleton<FansMatchJDManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    myoperaCom.UpdateByTableSeat(MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.mySeatId],
                                                 MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.state,
                                                 _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.leftSeatId],
                                                  MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.state,
                                                 _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.rightSeatId],
                                                   MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.state,
                                                  _cardPrefab_M);

                    // robot == 1 on my seat restores the tuoguan state.
                    bool isTuoguan = MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.mySeatId].robot == 1;
                    TuoguanStateSet(isTuoguan);

                    // Side counts are the lengths of their seats' card lists.
                    tipCom.leftSeatCard = MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.rightSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

                    // The base-card item offer stays visible only in state 15.
                    if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.state != 15)
                    {
                        topCom.HideBaseCardShow();
                    }
                    //如果是在叫地主中
                    var mySeat = MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.mySeatId];
                    var leftSeat = MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.leftSeatId];
                    var rightSeat = MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.rightSeatId];
                    // With the item in state 15, either the revealed base cards
                    // (showBaseCardState) or the item offer are shown. In every other case the
                    // real base cards and their multiple are shown. Wherever base cards are shown,
                    // the dizhu seat's played cards are greyed on them.
                    if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo.enableBaseCardItem == 1)
                    {
                        if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.state == 15)
                        {
                            if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo.showBaseCardState)
                            {
                                topCom.DownCardShow(_tableInfo.basecardShow, false);
                                if (MonoSingleton<FansMatchJDManager>.Instance.mySeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(mySeat.outCards, true);
                                }
                                else if (MonoSingleton<FansMatchJDManager>.Instance.leftSeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(leftSeat.outCards, true);
                                }
                                else if (MonoSingleton<FansMatchJDManager>.Instance.rightSeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(rightSeat.outCards, true);
                                }
                                topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                            }
                            else
                            {
                                topCom.SwitchDownCardShow(false);
                                basecardShow = _tableInfo.basecardShow;
                                _usedBaseCardItem = false;
                                topCom.ShowBaseCardShow(mySeat.baseCardItem);
                            }
                        }
                        else
                        {
                            topCom.DownCardShow(_tableInfo.stat.basecard, false);
                            if (MonoSingleton<FansMatchJDManager>.Instance.mySeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(mySeat.outCards, true);
                            }
                            else if (MonoSingleton<FansMatchJDManager>.Instance.leftSeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(leftSeat.outCards, true);
                            }
                            else if (MonoSingleton<FansMatchJDManager>.Instance.rightSeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(rightSeat.outCards, true);
                            }
                            topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                        }
                    }
                    else
                    {
                        topCom.DownCardShow(_tableInfo.stat.basecard, false);
                        if (MonoSingleton<FansMatchJDManager>.Instance.mySeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
                        {
                            topCom.CardChangeGray(mySeat.outCards, true);
                        }
                        else if (MonoSingleton<FansMatchJDManager>.Instance.leftSeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
                        {
                            topCom.CardChangeGray(leftSeat.outCards, true);
                        }
                        else if (MonoSingleton<FansMatchJDManager>.Instance.rightSeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
                        {
                            topCom.CardChangeGray(rightSeat.outCards, true);
                        }
                        topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                    }

                    // The top cards and dizhu seat are restored from stat.
                    MonoSingleton<FansMatchJDManager>.Instance.topcards = _tableInfo.stat.topcard;
                    MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId = MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.dizhu;

                    Debug.Log("---------------------------牌桌断线重连----------------------------------");

                    // The dizhumao is placed without animation on the dizhu seat's head.
                    if (MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager>.Instance.mySeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(myPlayerHead.dizhumaoPos);
                    }
                    else if (MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager>.Instance.leftSeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(leftPlayerHead.dizhumaoPos);
                    }
                    else if (MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager>.Instance.rightSeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(rightPlayerHead.dizhumaoPos);
                    }

                    // Same new-round rule as the card message: topseat 0 or equal to nowop.
                    MonoSingleton<FansMatchJDManager>.Instance.isNewRound = MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.topseat == 0 ||
                                                                    MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.topseat == MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.nowop;

                    if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.nowop == MonoSingleton<FansMatchJDManager>.Instance.mySeatId &&
                       !MonoSingleton<FansMatchJDManager>.Instance.isNewRound)
                    {
                        yield return DDZJDCardHelperIE.Tips(mycards, MonoSingleton<FansMatchJDManager>.Instance.topcards, MonoSingleton<FansMatchJDManager>.Instance.topCardTypeId, isBombGoGo);
                        tipCard = DDZJDCardHelperIE.allTips;
                    }

                    // Jiabei multiples are restored only when a dizhu seat exists (id > 0).
                    if (MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId > 0)
                    {
                        bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<FansMatchJDManager>.Instance.tableseatDict);
                    }
                    break;
            }

            //断线重连的倍数存在故初始时可以根据后台TableInfo信息进行刷新
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti, MonoSingleton<FansMatchJDManager>.Instance.tableInfo.playMode);
            // The gate opens whatever the restored state was.
            canNext = true;
        }
        private Transform targetTaskNode;
        FansMatchTableNode fansMatchTableNode;
        /// <summary>
        /// Deals my hand. It takes cards0, cards1 or cards2 for seat 1, 2 or 3, shows the
        /// bomb-count badge, rebuilds the hand with the deal animation and flashes bomb-run frames
        /// after 1 s. It sets both side counts to 17 and opens the gate, one second later when
        /// someone else opens.
        /// </summary>
        private IEnumerator GameReadyHandler(DDZ.Table.TableCallGameReady gameReady)
        {
            mycards = null;
            if (MonoSingleton<FansMatchJDManager>.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
            }
            else if (MonoSingleton<FansMatchJDManager>.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
            }
            else if (MonoSingleton<FansMatchJDManager>.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
            }

            // jizhaeff runs alongside; its 1 s wait overlaps the deal animation.
            int tagNum = DDZJDCardHelper.FindZhadanNum(mycards);
            StartCoroutine(jizhaeff(tagNum));

            // Old hand objects are hidden and the list cleared before SetCardList reuses them.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();

            List<CardInfoGo> cardInfoList = new List<CardInfoGo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                cardInfoList.Add(new CardInfoGo(mycards[i]));
            }
            cardInfoList = CardCommonGo.GetCardListSorted(cardInfoList);
            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);

            GameCommon.ColorDebug("第2处刷新" ,Color.yellow);
            // Without baseCardInfoList every card takes the deal animation, unless this is a
            // reconnect.
            SetCardList(cardInfoList, myCardsTran, mycardslist);

            SoundMgr.Instance.PlayVoice("fapai");
            yield return null;

            // The sequence only delays SetZhaSelectFrame by 1 s. By then game_ready has run
            // ResetLianZhaCards, which fills the mycardZhaDict the frames read.
            Sequence jizhaSe = DOTween.Sequence();
            jizhaSe.AppendInterval(1f);
            jizhaSe.AppendCallback(delegate ()
            {
                SetZhaSelectFrame(myCardsTran, myBombSelectFrameTran);
            });
            SoundMgr.Instance.PlayVoice("mopai");

            tipCom.ShowRoomDesc();
            // Each side seat starts at 17 cards.
            tipCom.leftSeatCard = 17;
            tipCom.rightSeatCard = 17;
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
            if (gameReady.firstSeat != MonoSingleton<FansMatchJDManager>.Instance.mySeatId)
            {
                yield return new WaitForSeconds(1);
                canNext = true;
            }
            else
            {
                canNext = true;
            }
        }
        /// <summary>
        /// Waits 0.5 s, shows my jiabei prompt and the side waits with optime, then opens the gate.
        /// </summary>
        private IEnumerator StartJiabeiHandler(DDZ.Table.TableCallStartJiabei startJiabei)
        {
            yield return new WaitForSeconds(0.5f);

            myoperaCom.OpreateStartJiabei(startJiabei.optime);
            leftoperaCom.OpreateAll(startJiabei.optime);
            rightoperaCom.OpreateAll(startJiabei.optime);
            canNext = true;
        }

        /// <summary>
        /// Maps multi 1, 2 and 4 to voice types; any other value keeps BuJiaBei. multi 4 sets
        /// hasSuperJiabei, which makes the closing pause 1 s instead of 0.5 s and is cleared after
        /// that pause.
        /// </summary>
        private IEnumerator JiabeiEndHandler(DDZ.Table.TableUserJiaBei userJiaBei)
        {
            string voiceStr = "";
            TableVoiceHelper.JiaBeiType jiabeiType = TableVoiceHelper.JiaBeiType.BuJiaBei;
            switch (userJiaBei.multi)
            {
                case 1:
                    jiabeiType = TableVoiceHelper.JiaBeiType.BuJiaBei;
                    break;
                case 2:
                    jiabeiType = TableVoiceHelper.JiaBeiType.JiaBei;
                    break;
                case 4:
                    jiabeiType = TableVoiceHelper.JiaBeiType.ChaoJiJiaBei;
                    break;
                default:
                    break;
            }

            // 如果是超级加倍
            if (userJiaBei.multi == 4)
            {
                MonoSingleton<FansMatchJDManager>.Instance.hasSuperJiabei = true;
            }

            // Shows the seat's choice on its operation view and head, and picks the voice by that
            // seat's gender.
            if (MonoSingleton<FansMatchJDManager>.Instance.mySeatId == userJiaBei.seatId)
            {
                myoperaCom.OutShowJiabei(userJiaBei.multi);
                myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voiceStr = TableVoiceHelper.JiaBei(MonoSingleton<FansMatchJDManager>.Instance.myGender, jiabeiType);
            }
            else if (MonoSingleton<FansMatchJDManager>.Instance.rightSeatId == userJiaBei.seatId)
            {
                rightoperaCom.OutShowJiabei(userJiaBei.multi);
                rightPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voiceStr = TableVoiceHelper.JiaBei(MonoSingleton<FansMatchJDManager>.Instance.rightGender, jiabeiType);
            }
            else if (MonoSingleton<FansMatchJDManager>.Instance.leftSeatId == userJiaBei.seatId)
            {
                leftoperaCom.OutShowJiabei(userJiaBei.multi);
                leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voiceStr = TableVoiceHelper.JiaBei(MonoSingleton<FansMatchJDManager>.Instance.leftGender, jiabeiType);
            }
            if (voiceStr != null)
            {
                SoundMgr.Instance.PlayVoice(voiceStr);
            }

            // On the last jiabei the gate closes until all three prompts are cleared, then opens.
            if (userJiaBei.jiabei_end)
            {
                canNext = false;
                if (MonoSingleton<FansMatchJDManager>.Instance.hasSuperJiabei)
                {
                    yield return new WaitForSeconds(1f);
                    MonoSingleton<FansMatchJDManager>.Instance.hasSuperJiabei = false;
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }
                myoperaCom.JiabeiEnd();
                leftoperaCom.JiabeiEnd();
                rightoperaCom.JiabeiEnd();
                canNext = true;
            }
        }
        private int indes = 19;

        /// <summary>
        /// Start of a turn in play. It sets the round flag, the turn length and my hints, clears
        /// played cards when a round starts, shows the acting seat's prompt, then opens the gate.
        /// </summary>
        private IEnumerator NextHandler(DDZ.Table.TableCallNext callNext)
        {
            // A new round also re-enables the card recorder, and resets it when auto-show is on.
            MonoSingleton<FansMatchJDManager>.Instance.isNewRound = callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0;
            if (MonoSingleton<FansMatchJDManager>.Instance.isNewRound)
            {
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }
            // My turn uses opTime; other seats use seenTime.
            nextTime = 0;
            if (callNext.seatId == MonoSingleton<FansMatchJDManager>.Instance.mySeatId)
            {
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }

            if (callNext.seatId == MonoSingleton<FansMatchJDManager>.Instance.mySeatId)
            {
                // tipIndex restarts at 0 each turn, and TempSetOpTime marks when my clock started
                // so the chooser can show the same countdown.
                MonoSingleton<FansMatchJDManager>.Instance.isMyOutTurn = true;
                tipIndex = 0;
                TempSetOpTime = DateTime.Now;
                // In a new round, the last round's cards stay visible for 0.5 s, then all three
                // areas are cleared and my prompt shows.
                if (MonoSingleton<FansMatchJDManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    //如果是新一轮，我可以出任意牌
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<FansMatchJDManager>.Instance.isNewRound, nextTime, MonoSingleton<FansMatchJDManager>.Instance.canCatchCardsServer);
                }
                else
                {
                    //服务器告知能抓到牌时，计算提示
                    if (MonoSingleton<FansMatchJDManager>.Instance.canCatchCardsServer == 1)
                    {
                        // Hints are computed only when canCatchCardsServer is 1.
                        yield return DDZJDCardHelperIE.Tips(mycards, MonoSingleton<FansMatchJDManager>.Instance.topcards, MonoSingleton<FansMatchJDManager>.Instance.topCardTypeId, isBombGoGo);
                        tipCard = DDZJDCardHelperIE.allTips;
                    }
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<FansMatchJDManager>.Instance.isNewRound, nextTime, MonoSingleton<FansMatchJDManager>.Instance.canCatchCardsServer);
                }

            }
            else if (callNext.seatId == MonoSingleton<FansMatchJDManager>.Instance.leftSeatId)
            {
                // Side seats follow the same pattern: after 0.5 s everyone's cards clear in a new
                // round; otherwise only their own area clears.
                if (MonoSingleton<FansMatchJDManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
            }

            else if (callNext.seatId == MonoSingleton<FansMatchJDManager>.Instance.rightSeatId)
            {
                if (MonoSingleton<FansMatchJDManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
            }
            // The gate opens after the prompt for any seat.
            canNext = true;
        }
        /// <summary>
        /// Settlement sequence. It shows each seat's remaining cards, plays win or lose voices and
        /// effects in timed steps, hands over to FansMatchJDJiesuanMgr, then opens the gate.
        /// </summary>
        private IEnumerator GameWinHandler()
        {
            MonoSingleton<FansMatchManager>.Instance.tableState = FansMatchTableState.GameWin;
            MonoSingleton<FansMatchJDManager>.Instance.PlayGameWinGoldFly();

            ClearWinds();
            bottomCom.UpdateState(199);
            topCom.ForShowJiesuan();
            TuoguanStateSet(false);

            // GA receives all seats' card lists as they arrived.
            MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.leftCards = MonoSingleton<FansMatchJDManager>.Instance.gameWinData.cards;

            // gameWinData.cards is indexed by seat id − 1. A non-empty list is laid out in that
            // seat's area; an empty one plays the "dawanla" effect at the seat's head instead.
            List<int> seatCards = MonoSingleton<FansMatchJDManager>.Instance.gameWinData.cards[MonoSingleton<FansMatchJDManager>.Instance.mySeatId - 1];
            if (seatCards != null && seatCards.Count > 0)
            {
                myoperaCom.ClearOutCards();
                myoperaCom.OutCardsHandler(seatCards, mycardslist, _cardPrefab_M, 0, 0, true, null, null);
            }
            else
            {
                FansMatchJDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2);
            }

            seatCards = MonoSingleton<FansMatchJDManager>.Instance.gameWinData.cards[MonoSingleton<FansMatchJDManager>.Instance.rightSeatId - 1];
            if (seatCards != null && seatCards.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(seatCards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                FansMatchJDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2, false);
            }
            seatCards = MonoSingleton<FansMatchJDManager>.Instance.gameWinData.cards[MonoSingleton<FansMatchJDManager>.Instance.leftSeatId - 1];
            if (seatCards != null && seatCards.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(seatCards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                FansMatchJDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2, false);
            }
            // All laid-out cards are greyed, and head clicks are turned off below.
            myoperaCom.GrayOutAllCard();
            leftoperaCom.GrayOutAllCard();
            rightoperaCom.GrayOutAllCard();

            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);
            // Background music is muted for 6 s, then the table music restarts.
            SoundMgr.Instance.MuteBGInTime(6f);
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            //获胜动画
            if (MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager>.Instance.mySeatId)
            {
                if (MonoSingleton<FansMatchJDManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    SoundMgr.Instance.PlayVoice("victory");//我当地主赢
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzWin"));//我当地主赢
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("failure");//我当地主输
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzLose"));//我当地主输
                }
            }
            else
            {
                if (MonoSingleton<FansMatchJDManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    SoundMgr.Instance.PlayVoice("failure");//我是农民输
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmLose"));//我是农民输
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("victory");//我是农民赢
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmWin"));//我是农民赢
                }
            }
            yield return new WaitForSeconds(1f);
            float delayTime = 0f;
            // An extra 1.5 s is added when the top type is 14, and another 1.5 s when the bullet
            // reward effect is flagged.
            if (MonoSingleton<FansMatchJDManager>.Instance.gameWinData.stat.topCardTypeId == 14) //火箭
            {
                delayTime = 1.5f;
            }
            yield return new WaitForSeconds(delayTime);
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }
            bool selfWin = false;
            // The win or lose effect lasts 1.1 s when chuntian > 1, otherwise 0.6 s. The coroutine
            // waits that long before the role effects and ParseMsgGameWin.
            float ptcFinTime = MonoSingleton<FansMatchJDManager>.Instance.gameWinData.stat.chuntian > 1 ? 1.1f : 0.6f;
            if (MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager>.Instance.mySeatId)
            {
                if (MonoSingleton<FansMatchJDManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    FansMatchJDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzWin"), transform, ptcFinTime);
                    selfWin = true;
                }
                else
                {
                    FansMatchJDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzLose"), transform, ptcFinTime);
                }
            }
            else
            {
                if (MonoSingleton<FansMatchJDManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    FansMatchJDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmLose"), transform, ptcFinTime);
                }
                else
                {
                    FansMatchJDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmWin"), transform, ptcFinTime);
                    selfWin = true;
                }
            }
            yield return new WaitForSeconds(ptcFinTime);
            yield return PlayJiesuanEffect(MonoSingleton<FansMatchJDManager>.Instance.gameWinData.roleEffects);

            MonoSingleton<FansMatchJDJiesuanMgr>.Instance.ParseMsgGameWin();
            if (MonoSingleton<FansMatchJDManager>.Instance.gameWinData.stat.chuntian > 1)
            {
                FansMatchJDTableFxCtrl.Instance.PlayFx_HML("chuntian/chuntian.prefab", transform, 2.5f);
                string chuntianVoice = TableVoiceHelper.ChunTian(MonoSingleton<FansMatchJDManager>.Instance.myGender, selfWin);
                if (chuntianVoice != null)
                {
                    SoundMgr.Instance.PlayVoice(chuntianVoice);
                }
            }
            // The gate opens only after the whole settlement sequence has finished.
            canNext = true;
        }
        #endregion

        #region 自己手牌的设置与排序
        /** 整理手牌显示 */
        private void ResetMyCards(List<CardInfoGo> cardInfoList, Transform ptrans)
        {
            // The first pass clears bomb markers on all active cards. The second marks every child
            // whose number is in mycardZhaList, whether active or not.
            for (var i = 0; i < cardInfoList.Count; i++)
            {
                for (var j = 0; j < ptrans.childCount; j++)
                {
                    if (ptrans.GetChild(j).gameObject.activeSelf)
                    {
                        var card = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                        card.SetZhaShow(false);
                    }
                }
            }
            for (var i = 0; i < ptrans.childCount; i++)
            {
                JDCardEndgameClickable card = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                for (var j = 0; j < mycardZhaList.Count; j++)
                {
                    if (card.cardnum == mycardZhaList[j])
                    {
                        card.SetZhaShow(true);
                    }
                }
            }
        }

        /// <summary>
        /// Tween sequences from the last deal animation. Each is registered with its index as text
        /// for its id.
        /// </summary>
        List<Sequence> sequences;
        /// <summary>
        /// Kills tweens by the ids "0".."n−1", the same ids SetCardList gives each deal sequence,
        /// so a redeal stops the previous deal's motion.
        /// </summary>
        private void ClearSendCardAni()
        {
            if (sequences != null && sequences.Count > 0)
            {
                for (int i = 0; i < sequences.Count; i++)
                {
                    DOTween.Kill(i.ToString());
                }
                sequences.Clear();
            }
        }

        //发牌
        private void SetCardList(List<CardInfoGo> cardInfoList, Transform ptrans,
             List<JDCardEndgameClickable> savelist, bool initShow = true, List<CardInfoGo> baseCardInfoList = null)
        {
            // Cards that take the deal animation are collected here. In base-card merge mode
            // nothing is added, so no deal animation runs.
            List<Transform> panels = new List<Transform>();

            // Returns without changes when cardInfoList is null or the hand prefab has not loaded
            // yet.
            if (cardInfoList == null || _cardPrefab == null) return;
            
            savelist.Clear();
            JDCardEndgameClickable card;

            bool selfDz = MonoSingleton<FansMatchJDManager>.Instance.mySeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId;
            List<int> addedBaseCardIndexList = new List<int>();
            ClearSendCardAni();

            for (var i = 0; i < cardInfoList.Count; i++)
            {
                // Existing children are reused in order. New ones are created only when this hand
                // is bigger than any before, and pointer handlers are attached once, at creation,
                // and only under myCardsTran.
                if (i < ptrans.childCount)
                {
                    Transform cardTrans = ptrans.GetChild(i);
                    Transform panelTrans = cardTrans.Find("Panel");
                    // Finishes and resets any running tween on the reused card's Panel before it
                    // is repositioned.
                    panelTrans.DOComplete();
                    panelTrans.LocalNormalize();
                    card = cardTrans.GetComponent<JDCardEndgameClickable>();
                }
                else
                {
                    var go = Instantiate<GameObject>(_cardPrefab, ptrans);
                    Transform cardTran = go.transform;
                    cardTran.LocalNormalize();
                    card = cardTran.gameObject.AddComponent<JDCardEndgameClickable>();

                    if (ptrans == myCardsTran)
                    {
                        EventTriggerListener.GetListener(card.gameObject).onPointerDown += OnPointerDown_Handler;
                        EventTriggerListener.GetListener(card.gameObject).onPointerUp += OnPointerUp_Handler;
                        EventTriggerListener.GetListener(card.gameObject).onPointerEnter += OnPointerEnter_Handler;
                    }
                }
                // savelist is rebuilt in hand order, which is the order setSelectEndStat uses to
                // turn a drag into an index range.
                savelist.Add(card);
                card.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);

                card.gameObject.SetActive(true);
                if (baseCardInfoList == null)
                {
                    card.ResetLocalPosition();
                    card.SetSelected(false, false);

                    Transform panel = card.transform.Find("Panel");
                    panels.Add(panel);
                    UnityExtension.SetTransActive(panel, true);
                }
                else
                {
                    // In merge mode, the first card matching an unrecorded base card hides its
                    // Panel and its index is recorded, at most three times. The search starts at
                    // the number already recorded; e.g. sorted base cards [5, 9, 30]: card 5
                    // matches at a=0, then card 9 is searched from a=1. AddBaseCards shows these
                    // hidden Panels later.
                    for (int a = addedBaseCardIndexList.Count; a < baseCardInfoList.Count; a++)
                    {
                        if (cardInfoList[i].ServerNum == baseCardInfoList[a].ServerNum && addedBaseCardIndexList.IndexOf(i) == -1)
                        {
                            if (addedBaseCardIndexList.Count < 3)
                            {
                                card.SetSelected(false, false);
                                UnityExtension.SetTransActive(card.transform.Find("Panel"), false);
                                addedBaseCardIndexList.Add(i);
                            }
                        }
                    }
                }
                // Dizhu, run and bomb markers are cleared here and set again below.
                card.SetDizhuShow(false);
                card.SetLanZhaShow(false);
                card.SetZhaShow(false);
            }

            if (baseCardInfoList != null)
            {
                GameCommon.ColorDebug(string.Format("本次数量为{0},{1}", cardInfoList.Count, addedBaseCardIndexList.Count), Color.yellow);
                // AddBaseCards runs 0.05 s later and locks input while it animates.
                StartCoroutine(AddBaseCards(cardInfoList, ptrans, addedBaseCardIndexList));
            }

            int dzCardIndex = cardInfoList.Count - 1;
            if (dzCardIndex > -1 && dzCardIndex < ptrans.childCount)
            {
                ptrans.GetChild(dzCardIndex).GetComponent<JDCardEndgameClickable>().SetDizhuShow(selfDz);
            }
            // Bomb markers come from mycardZhaList and are applied to every child with a matching
            // number.
            for (int i = 0; i < ptrans.childCount; i++)
            {
                card = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                if (mycardZhaList != null)
                {
                    for (int a = 0; a < mycardZhaList.Count; a++)
                    {
                        if (card.cardnum == mycardZhaList[a])
                        {
                            card.SetZhaShow(true);
                        }
                    }
                }
            }


            #region 发牌动画
            // The deal animation is skipped on reconnect.
            if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                int panelNum = panels.Count;
                GameCommon.ColorDebug(string.Format("本次数量为{0}", panelNum), Color.yellow);
                for (int i = 0; i < panelNum; i++)
                {
                    Transform currentPanel = panels[i];
                    Vector3 endPos = Vector3.zero;
                    currentPanel.DOKill();

                    currentPanel.localPosition = Vector3.zero;
                    currentPanel.localScale = Vector3.one;
                    currentPanel.rotation = new Quaternion(0, 0, 0, 0);

                    Sequence se = DOTween.Sequence();
                    if (sequences == null)
                    {
                        sequences = new List<Sequence>();
                    }
                    sequences.Add(se);

                    // The start delay grows with i: 0.01·(i+10)·i^1.5 / n. E.g. n=17: card 0 waits
                    // 0 s, card 4 waits 0.01·14·8/17 ≈ 0.066 s, card 16 waits 0.01·26·64/17 ≈ 0.98
                    // s.
                    se.AppendInterval((0.01f) * (i + 10) * Mathf.Pow(i, 1.5f) / panelNum);
                    // The path runs from 300 below, past an overshoot of (20, 30), to rest at zero
                    // over 0.3 s with OutQuart. The scale goes up to 1.4 in 0.15 s and back to 1
                    // in 0.15 s.
                    Vector3[] wayPoints = { endPos - new Vector3(0f, 300f, 0f), endPos + new Vector3(20f, 30f, 0f), endPos };
                    se.Append(currentPanel.DOLocalPath(wayPoints, 0.3f, PathType.Linear, PathMode.Full3D).SetEase(Ease.OutQuart));
                    se.Join(currentPanel.DORotate(new Vector3(0, 0, 0), 0.3f));
                    se.Join(currentPanel.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.15f).OnComplete(() => { currentPanel.DOScale(new Vector3(1f, 1f, 1f), 0.15f); }));
                    se.SetId(i.ToString());
                    // The start pose is set after the sequence is built: 300 below and tilted −40
                    // about z, so the first frame begins from there.
                    currentPanel.localPosition = wayPoints[0];
                    currentPanel.Rotate(new Vector3(0, 0, -40));
                }
            }
            #endregion

            // The cell size uses mycards.Count, so mycards must be set before SetCardList is
            // called.
            GridLayoutGroup myCardsTranGrid = myCardsTran.GetComponent<GridLayoutGroup>();
            if (mycards.Count > 17 && !GameCommon.IsWideScreen())
            {
                myCardsTranGrid.cellSize = narrowSpace;
            }
            else
            {
                myCardsTranGrid.cellSize = wideSpace;
            }
        }
        /// <summary>
        /// 底牌动画初始化完成
        /// </summary>
        /// <returns></returns>
        private IEnumerator AddBaseCards(List<CardInfoGo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            // After 0.05 s, non-base cards are reset and their Panels shown. Base cards fade in
            // over 0.25 s and play their drop animation, and input stays locked for 1.5 s.
            yield return new WaitForSeconds(0.05f);
            JDCardEndgameClickable card;
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                card = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                if (basecardIndexList.IndexOf(i) == -1)
                {
                    card.ResetLocalPosition();
                    card.SetSelected(false, false);

                    Transform panel = card.transform.Find("Panel");
                    UnityExtension.SetTransActive(panel, true);
                    panel.LocalNormalize();
                }
                else
                {
                    card.SetBaseCardAniInitShow();

                    // A CanvasGroup is added only if missing, so the fade works on reused cards.
                    CanvasGroup canvasGroup = card.gameObject.GetOrAddComponent<CanvasGroup>();

                    canvasGroup.alpha = 0;
                    DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1, 0.25f).SetEase(Ease.Linear);
                    card.SetBaseCardDownAni();
                }
            }
            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
        }
        /// <summary>
        /// 地主牌图标设置
        /// </summary>
        private void ResetDizhuIconShow()
        {
            bool selfDz = MonoSingleton<FansMatchJDManager>.Instance.mySeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId;
            if (!selfDz) return;
            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>().SetDizhuShow(selfDz);
                    return;
                }
            }
        }
        #endregion

        #region 牌面触摸事件
        /// <summary>
        /// The start card and current card of a drag. idnexCards is non-null only between pointer
        /// down and pointer up.
        /// </summary>
        JDCardEndgameClickable idnexCards = null;
        JDCardEndgameClickable endindexCards = null;

        /// <summary>
        /// 牌被选中
        /// </summary>
        /// <param name="go"></param>
        /// <param name="eventData"></param>
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
                return;

            // Pressing starts a drag at this card and treats it as entered right away, so a tap
            // alone covers a one-card range.
            idnexCards = go.GetComponent<JDCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);   //小于单位滑动时
        }

        /// <summary>
        /// 触摸抬起
        /// </summary>
        /// <param name="go"></param>
        /// <param name="eventData"></param>
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
                return;
            // Release turns the dragged range into selections, tells listeners the selection
            // changed and plays the click sound.
            setSelectEndStat();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_CARDS);
            SoundMgr.Instance.PlayVoice("click_cards");
        }

        private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            // Enter only counts during a drag; it extends the range to this card and updates the
            // highlights.
            if (idnexCards == null)
            {
                return;
            }
            if (lockCards || tuoguan)
                return;
            endindexCards = go.GetComponent<JDCardEndgameClickable>();
            setSelectStat();
        }
        /// <summary>
        /// 顺序选择卡牌完成 根据情况进行修改upgrade
        /// </summary>
        private void setSelectEndStat()
        {
            if (lockCards || tuoguan)
                return;

            // Both ends must be set. The range is between their indexes in mycardslist, in either
            // order, and covers active cards only.
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }
            List<int> _selectcards = new List<int>(); //新选中的牌
            List<int> _selectedCardsIndex_list = new List<int>();
            List<int> alreadySelectcards = new List<int>(); //已经选中的牌

            // begin and end come from IndexOf; a card not in mycardslist gives −1.
            int begin = mycardslist.IndexOf(idnexCards);
            int end = mycardslist.IndexOf(endindexCards);

            if (begin > end)
            {

                // In the range, unselected cards become new picks and already selected ones are
                // recorded to be toggled off. Every card loses its drag highlight.
                for (int i = 0; i < mycardslist.Count; ++i)
                {
                    if (i <= begin && i >= end)
                    {
                        if (mycardslist[i].gameObject.activeSelf)
                        {
                            if (!mycardslist[i].IsSelected())
                            {
                                _selectcards.Add(mycardslist[i].cardnum);
                                _selectedCardsIndex_list.Add(i);
                            }
                            else
                            {
                                alreadySelectcards.Add(i);
                            }
                        }
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
            else
            {

                for (int i = 0; i < mycardslist.Count; ++i)
                {
                    if (i >= begin && i <= end)
                    {
                        if (mycardslist[i].gameObject.activeSelf)
                        {
                            if (!mycardslist[i].IsSelected())
                            {
                                _selectcards.Add(mycardslist[i].cardnum);
                                _selectedCardsIndex_list.Add(i);
                            }
                            else
                            {
                                alreadySelectcards.Add(i);
                            }
                        }
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
            // The drag ends here whatever happens next.
            idnexCards = null;
            endindexCards = null;
            // Laizi mode does a plain toggle: new picks are selected and the range's previous
            // picks are unselected.
            if (isBombGoLaizi)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (_selectedCardsIndex_list.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true);
                    }
                    if (alreadySelectcards.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(false);
                    }
                }
                return;
            }
            // Outside laizi mode, a straight found in the new picks takes priority.
            List<int> streaklist = DDZJDCardHelper.GetStreakList(_selectcards);
            int _leixing = GetCardTypeByMode(_selectcards, out var mt, out var fc);
            // Bomb-go: 20 new picks reading as type 13 are all selected, and earlier selections
            // stay as they were.
            if (isBombGoGo & _selectcards.Count == 20 && _leixing == 13)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (_selectedCardsIndex_list.IndexOf(i) != -1)  //选中当前搜到的牌
                    {
                        mycardslist[i].SetSelected(true);
                    }
                }
                return;
            }
            // Other modes: if GetStreakList finds a straight, only its cards stay selected across
            // the whole hand, and earlier selections outside it are dropped.
            if (!isBombGoGo && streaklist != null && streaklist.Count > 0)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    //只选中顺子中的牌
                    mycardslist[i].SetSelected(streaklist.IndexOf(mycardslist[i].cardnum) != -1);
                }
                return;
            }
            // Fallback toggle, the same as the laizi branch.
            for (int i = 0; i < mycardslist.Count; ++i)
            {
                if (_selectedCardsIndex_list.IndexOf(i) != -1)  //选中当前搜到的牌
                {
                    mycardslist[i].SetSelected(true);
                }

                //清除已经选中的牌
                if (alreadySelectcards.IndexOf(i) != -1)
                {
                    mycardslist[i].SetSelected(false);
                }
            }
        }

        /// <summary>
        /// 静止段设置
        /// </summary>
        private void setSelectStat()
        {
            if (tuoguan)//托管模式不能选牌
            {
                return;
            }

            // Highlight-only pass while dragging: it marks the range between the two cards as
            // selecting and changes no selection.
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }
            int begin = mycardslist.IndexOf(idnexCards);
            int end = mycardslist.IndexOf(endindexCards);
            if (begin > end)
            {
                for (int i = 0; i < mycardslist.Count; ++i)
                {
                    if (i <= begin && i >= end)
                    {
                        mycardslist[i].SetSelecting(true);
                    }
                    else
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; ++i)
                {
                    if (i >= begin && i <= end)
                    {
                        mycardslist[i].SetSelecting(true);
                    }
                    else
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }
        }
        #endregion

        #region 牌斗数特效播放

        /// <summary>
        /// Hides all four badges, and after 1 s shows the parent when num &gt; 0. Every badge gets
        /// zha1Obj's "AnimBombC" clip, the badge matching num gets its own "AnimBombCLong", and
        /// that badge shows with particles. The parent hides 0.5 + 0.4 s later. A num outside 1–4
        /// shows the parent with no badge.
        /// </summary>
        IEnumerator jizhaeff(int num)
        {
            zha1Obj.SetActive(false);
            zha2Obj.SetActive(false);
            zha3Obj.SetActive(false);
            zha4Obj.SetActive(false);
            yield return new WaitForSeconds(1f);


            if (num > 0)
            {
                zhaparentObj.SetActive(true);
            }
            else
            {
                zhaparentObj.SetActive(false);
            }

            // All four read the clip from zha1Obj's Animation, so every badge shares that clip
            // until the switch below overrides one.
            zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha2Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha3Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha4Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");

            switch (num)
            {
                case 1:
                    zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 2:
                    zha2Obj.GetComponent<Animation>().clip = zha2Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 3:
                    zha3Obj.GetComponent<Animation>().clip = zha3Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 4:
                    zha4Obj.GetComponent<Animation>().clip = zha4Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
            }

            if (num == 1)
            {
                zha1Obj.SetActive(true);
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 2)
            {
                zha2Obj.SetActive(true);
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 3)
            {
                zha3Obj.SetActive(true);
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 4)
            {
                zha4Obj.SetActive(true);
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }

            yield return new WaitForSeconds(0.4f);

            zhaparentObj.SetActive(false);
        }
        #endregion

        #region 延伸功能
        /// <summary>
        /// Sets tuoguan, tells my operation view, and clears and greys or ungreys every hand card.
        /// </summary>
        private void TuoguanStateSet(bool state)
        {
            myoperaCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (JDCardEndgameClickable cardCom in mycardslist)
            {
                cardCom.SetSelected(false);
                cardCom.SetCardGray(state);
            }
        }
        //地主牌慢慢消失
        private void ChangeBaseHideCardShow(int isShow)
        {
            // isShow 1 moves the down cards one way; any other value moves them the other way.
            topCom.ChangeDownCardPos(isShow == 1);
        }
        private void UpdateMyChipInfo()
        {
            // Outside score matches, my coins show tableChip + chip.
            if (!MonoSingleton<FansMatchJDManager>.Instance.isMatch_Score)
            {
                myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
            }
        }
        private void OnMaskBgBtnClick(Button btn)
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_CLICK_TABLE_BG);
            if (MonoSingleton<FansMatchJDManager>.Instance.isMyOutTurn && !MonoSingleton<FansMatchJDManager>.Instance.isNewRound
                     && MonoSingleton<FansMatchJDManager>.Instance.canCatchCardsServer == 0)
            {
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), MonoSingleton<RoomMgr>.Instance.curRoomId,
                                                       MonoSingleton<FansMatchJDManager>.Instance.tableInfo.tableId,
                                                       MonoSingleton<FansMatchJDManager>.Instance.mySeatId,
                                                       MonoSingleton<FansMatchJDManager>.Instance.ccrc);
            }
            if (mycardslist.Count <= 0)
            {
                return;
            }
            foreach (JDCardEndgameClickable cardCom in mycardslist)
            {
                cardCom.SetSelected(false);
            }
        }
        private void SelectedPlayCard(int selectedIndex)
        {
            // selectedIndex points into the chooser's _selectableAllCardGroup. That group's type
            // is converted to the server type before sending.
            TableMsgSender.Instance.SendMsg_PlayCard(CardCommonGo.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[selectedIndex].CardList), MonoSingleton<RoomMgr>.Instance.curRoomId,
                                                     MonoSingleton<FansMatchJDManager>.Instance.tableInfo.tableId, MonoSingleton<FansMatchJDManager>.Instance.mySeatId,
                                                     MonoSingleton<FansMatchJDManager>.Instance.ccrc, MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[selectedIndex].GroupType));
        }

        private void SetBaseCardShow(object param)
        {
            // The cast happens before the null check. The reveal also needs basecardShow to be
            // non-empty, and it marks the item as used for this game.
            ShowBaseCardParam shareBaseCardInfo = (ShowBaseCardParam)param;
            if (param != null && basecardShow != null && basecardShow.Count > 0)
            {
                _usedBaseCardItem = true;
                topCom.SetBaseCardShow(basecardShow, shareBaseCardInfo.bcdesc, shareBaseCardInfo.bcmulti);
                bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<FansMatchJDManager>.Instance.tableInfo.config.basemulti, shareBaseCardInfo.bcmulti);
            }
        }

        // 刷新装扮
        private void UpdateDecoratin()
        {
            // Applies only when all_wear_change is set. It refreshes my head decoration, my clock
            // decoration and the top red point.
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
            {
                return;
            }
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }
        #endregion

        #region 火箭、飞机相关特效

        void showSelectCardsTypeAni()
        {
            // Runs when the selection changes. Exactly two cards of type 14 show the rocket
            // stand-by; fewer than four cards hide the fire and aircraft effects; otherwise the
            // type effect plays at the first selected card's position, with the aircraft part off
            // in laizi mode.
            int selectedCards_count = GetSelectCards().Count;
            int cardType = checkSelectCardType();

            if (selectedCards_count == 2 && cardType == 14)
            {
                SetRocketStandBy(true);
            }
            else
            {
                SetRocketStandBy(false);
            }
            if (selectedCards_count < 4)
            {
                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                return;
            }
            Vector3 firePos = GetFirePosition();
            bool needFeijiAni = !isBombGoLaizi;
            MonoSingleton<DDZTableCardEff>.Instance.showTypeAni(cardType, firePos, selectedCards_count, needFeijiAni);
        }

        /// <summary>
        /// Picks the card-type helper by mode. Bomb-go uses DDZBoomGoCardHelper. Laizi uses the
        /// largest valid group and returns 0 when there is none, with both outputs set to 0. Every
        /// other mode uses DDZJDCardHelper.
        /// </summary>
        private int GetCardTypeByMode(List<int> selectCards, out int mycardvalue, out int myfeijicount)
        {
            int cardType = 0;
            if (isBombGoGo)
                cardType = DDZBoomGoCardHelper.GetCardType(selectCards, out mycardvalue, out myfeijicount);
            else if (isBombGoLaizi)
            {
                CardGroupGo groupGo = CardCommonGo.GetMaxValidCardGroupGo(selectCards, null);
                if (groupGo != null)
                {
                    cardType = MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(groupGo.GroupType);
                }
                mycardvalue = 0;
                myfeijicount = 0;
            }
            else
                cardType = DDZJDCardHelper.GetCardType(selectCards, out mycardvalue, out myfeijicount);

            return cardType;
        }

        /// <summary>
        /// 检查选中的牌的牌型
        /// </summary>
        private int checkSelectCardType()
        {
            // Laizi mode reads the group that can beat the current top; other modes read the
            // selection alone.
            if (isBombGoLaizi)
                return checkSelectCardTypeGoLaizi();
            else
                return checkSelectCardTypeNormal();
        }

        /// <summary>
        /// 检查选中的牌的牌型
        /// </summary>
        private int checkSelectCardTypeNormal()
        {
            List<int> selectedCards = GetSelectCards();
            int my_value;
            int feijiCount;
            return GetCardTypeByMode(selectedCards, out my_value, out feijiCount);
        }

        /// <summary>
        /// 检查选中的牌的牌型
        /// </summary>
        private int checkSelectCardTypeGoLaizi()
        {
            int cardType = 0;
            List<int> selectedCards = GetSelectCards();
            // Same new-round rule as SendCardsHandlerNormal: an empty top list and type 0 when a
            // round starts.
            List<int> topCards = MonoSingleton<FansMatchJDManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<FansMatchJDManager>.Instance.topcards;
            int topCardType = MonoSingleton<FansMatchJDManager>.Instance.isNewRound ? 0 : MonoSingleton<FansMatchJDManager>.Instance.topCardTypeId;

            CardGroupGo groupGo = CardCommonGo.GetMatchValidCardGroupGo(selectedCards, topCards, topCardType);
            if (groupGo != null)
            {
                cardType = MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(groupGo.GroupType);
            }
            return cardType;
        }

        /// <summary>
        /// 获取可选牌组中最大的牌组
        /// </summary>
        public CardGroupGo GetMaxCardGroupGo()
        {
            // Needs at least two candidates, otherwise returns null. It compares GroupType cast to
            // ushort, then GroupLv when the types are equal, and the earlier group wins a full
            // tie.
            if (_selectableAllCardGroup != null && _selectableAllCardGroup.Count > 1)
            {
                CardGroupGo maxCardGroup = _selectableAllCardGroup[0];

                for (int i = 1; i < _selectableAllCardGroup.Count; i++)
                {
                    CardGroupGo tempCardGroupGO = _selectableAllCardGroup[i];

                    //牌型更大，或牌型相同时牌值更大
                    if ((ushort)tempCardGroupGO.GroupType > (ushort)maxCardGroup.GroupType)
                    {
                        maxCardGroup = tempCardGroupGO;
                    }
                    else if (tempCardGroupGO.GroupType == maxCardGroup.GroupType && tempCardGroupGO.GroupLv > maxCardGroup.GroupLv)
                    {
                        maxCardGroup = tempCardGroupGO;
                    }
                }
                return maxCardGroup;
            }
            return null;
        }
        Vector3 GetFirePosition()
        {
            // Stays (−1, −1, −1) when nothing is selected or no matching card has EffPos.
            // Otherwise the last card in mycardslist matching the first selected number wins.
            Vector3 firePos = new Vector3(-1f, -1f, -1f);
            List<int> selectedCards = GetSelectCards();
            if (selectedCards.Count > 0)
            {
                foreach (JDCardEndgameClickable item in mycardslist)
                {
                    if (selectedCards[0] == item.cardnum && item.EffPos != null)
                    {
                        firePos = item.EffPos.position;
                    }
                }
            }
            return firePos;
        }
        List<int> GetSelectCards()
        {
            // Returns selected, active cards in mycardslist order.
            List<int> selectedCards = new List<int>();
            foreach (JDCardEndgameClickable item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    selectedCards.Add(item.cardnum);
                }
            }
            return selectedCards;
        }

        #endregion

        #region 特效

        public void ReLoadAllEffect()
        {
            StartCoroutine(PreLoadAllEffect());
        }

        /// <summary>
        /// Static, so every instance shares it. It is keyed by theme resource path, filled by
        /// PreLoadOneEffect, and set to null in OnDisable.
        /// </summary>
        static Dictionary<string, GameObject> bbEffectDict = null;
        /// <summary>
        /// Creates the dictionary if needed, hides any shown effect, then starts loading six theme
        /// effects spread over frames. Loads are asynchronous, so an entry appears only when
        /// ResourceMgr calls back.
        /// </summary>
        public IEnumerator PreLoadAllEffect()
        {
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }

            if (transform == null)
            {
                yield break;
            }
            HideCurShowAni();
            yield return null;
            effectPoolTrans = transform.Find("EffectPool");
            // The pool canvas goes on the "Effect" sorting layer.
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect2"));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect3"));
            yield return null;
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect4"));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect5"));
            yield return null;
            // The rocket stand-by effect is loaded with a 100-unit x offset.
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady"), new Vector3(100, 0, 0));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"));
        }

        public void HideCurShowAni()
        {
            if (bbEffectDict == null)
            {
                return;
            }
            foreach (GameObject bbEffect in bbEffectDict.Values)
            {
                if (bbEffect)
                {
                    bbEffect.SetActiveEx(false);
                }
            }
        }

        //预加载特效
        public void PreLoadOneEffect(string path, Vector3 offset = new Vector3())
        {
            // A loaded path is skipped. The callback checks again, because two loads of the same
            // path can be in flight at once.
            if (bbEffectDict.ContainsKey(path))
            {
                return;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (GameObject go) =>
            {
                if (go != null && effectPoolTrans != null && !bbEffectDict.ContainsKey(path))
                {
                    // The instance is parented to the pool, hidden, offset, re-sorted by
                    // Set3DeffectLayer, then stored under its path.
                    GameObject obj = Instantiate(go, effectPoolTrans);
                    if (obj != null)
                    {
                        obj.SetActiveEx(false);
                        RectTransform rt = obj.GetComponent<RectTransform>();
                        if (rt)
                        {
                            rt.localPosition += offset;
                        }
                        Set3DeffectLayer(obj.transform);
                        if (bbEffectDict != null)
                        {
                            bbEffectDict.Add(path, obj);
                        }
                    }
                }
            });
        }

        public void Set3DeffectLayer(Transform parent)
        {
            // Rebases sort orders inside an effect prefab. Pass one finds the lowest order among
            // enabled particle renderers, enabled canvases, enabled mesh renderers and skinned
            // mesh renderers, starting from 10000, and moves children to layerUI as it scans. Pass
            // two subtracts that minimum; pass three adds 10 to each enabled renderer or canvas.
            // E.g. orders 5 and 8 become 0 and 3, then 10 and 13.
            Transform[] childs = parent.GetComponentsInChildren<Transform>(true);

            // 最小的 sortingOrder
            int mminSortingOrder = 10000;
            foreach (Transform tran in childs)
            {
                ParticleSystem ps = tran.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    Renderer rd = ps.GetComponent<Renderer>();
                    if (!rd.enabled)
                    {
                        continue;
                    }
                    int so = rd.sortingOrder;
                    if (so < mminSortingOrder)
                    {
                        mminSortingOrder = so;
                        continue;
                    }
                }

                Canvas cas = tran.GetComponent<Canvas>();
                if (cas != null && cas.enabled)
                {
                    int so = cas.sortingOrder;
                    if (so < mminSortingOrder)
                    {
                        mminSortingOrder = so;
                        continue;
                    }
                }

                MeshRenderer mr = tran.GetComponent<MeshRenderer>();
                if (mr != null && mr.enabled)
                {
                    int so = mr.sortingOrder;
                    if (so < mminSortingOrder)
                    {
                        mminSortingOrder = so;
                        continue;
                    }
                }

                SkinnedMeshRenderer sr = tran.GetComponent<SkinnedMeshRenderer>();
                if (sr != null)
                {
                    int so = sr.sortingOrder;
                    if (so < mminSortingOrder)
                    {
                        mminSortingOrder = so;
                        continue;
                    }
                }

                tran.gameObject.layer = layerUI;
            }

            // The subtraction makes the lowest order 0 whatever the prefab started with.
            foreach (Transform tran in childs)
            {
                ParticleSystem ps = tran.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    Renderer rd = ps.GetComponent<Renderer>();
                    if (rd.enabled)
                    {
                        int so = rd.sortingOrder;
                        rd.sortingOrder = so - mminSortingOrder;
                        continue;
                    }
                }

                Canvas cas = tran.GetComponent<Canvas>();
                if (cas != null && cas.enabled)
                {
                    int so = cas.sortingOrder;
                    cas.sortingOrder = so - mminSortingOrder;
                }
                else
                {
                    MeshRenderer mr = tran.GetComponent<MeshRenderer>();
                    if (mr != null && mr.enabled)
                    {
                        int so = mr.sortingOrder;
                        mr.sortingOrder = so - mminSortingOrder;
                    }
                    else
                    {
                        SkinnedMeshRenderer sr = tran.GetComponent<SkinnedMeshRenderer>();
                        if (sr != null && sr.enabled)
                        {
                            int so = sr.sortingOrder;
                            sr.sortingOrder = so - mminSortingOrder;
                        }
                    }
                }
            }

            // The +10 puts the effect above orders 0–9 on the same sorting layer.
            foreach (Transform tran in childs)
            {
                Renderer renderer = tran.GetComponent<Renderer>();
                if (renderer != null && renderer.enabled)
                {
                    renderer.sortingOrder += 10;
                    continue;
                }
                Canvas canvas = tran.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    canvas.sortingOrder += 10;
                    continue;
                }
            }
        }

        /// <summary>
        /// 火箭准备好了
        /// </summary>
        /// <param name="isShow"></param>
        public void SetRocketStandBy(bool isShow)
        {
            // Shows or hides the pooled rocketReady effect, acting only when its state changes,
            // and sends +1 or −1 to the effect counter. Themed resources play the Animator state
            // and a voice; others play the "DDZ_Rocket_3" Animation clip. Nothing happens before
            // the effect has loaded.
            string effectPathName = Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady");
            if (bbEffectDict.ContainsKey(effectPathName))
            {
                GameObject go = bbEffectDict[effectPathName];
                if (go != null)
                {
                    if (go.activeSelf != isShow)
                    {
                        go.SetActive(isShow);
                        if (isShow)
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                            if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                            {
                                go.GetComponent<Animator>().Play("DDZ_RocketEffect_start", 0, 0);
                                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha1"));
                            }
                            else
                            {
                                Animation ani = go.GetComponent<Animation>();
                                if (ani != null)
                                {

                                    ani.clip = ani.GetClip("DDZ_Rocket_3");
                                    ani.Play();
                                }
                            }
                        }
                        else
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                        }
                    }
                }
            }
        }
        //加载特效
        public IEnumerator LoadEffectFromPool(string name, float time = 3f, Transform parentTrans = null,
            float delay = 0f, Vector3 localPosition = new Vector3(), bool isLast = false, bool isfanzhuan = false, int cardNum = 0, int bombType = 0)
        {
            // Plays a pooled effect for time seconds. If it is already active, it is hidden and
            // the call ends, so a second call turns it off.
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject obj = bbEffectDict[name];
                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                    yield break;
                }

                // These prefabs override time with their own lengths, e.g. 2.7 s for the HuLi
                // effect and 3 s for the Long effect.
                if (name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab"))
                {
                    time = 2.7f;
                }
                else if (name.Contains("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab"))
                {
                    time = 2.5f;
                }
                else if (name.Contains("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab"))
                {
                    time = 2.4f;
                }
                else if (name.Contains("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab"))
                {
                    time = 3f;
                }
                else if (name.Contains("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                {
                    time = 2.85f;
                }
                Transform tran = obj.transform;
                // The effect is briefly parented to parentTrans so localPosition is applied in
                // that space, then moved back under the pool. SetParent keeps the world position,
                // so it stays where it was placed.
                if (parentTrans != null)
                {
                    tran.SetParent(parentTrans);
                    tran.localPosition = localPosition;
                    tran.SetParent(effectPoolTrans);
                }
                if (isLast)
                {
                    tran.SetAsLastSibling();
                }

                yield return new WaitForSeconds(delay);

                // The bomb blast clip depends on cardNum: "zhadanBlast1" for 0, "zhadanBlast"
                // otherwise.
                if (name == "ZhadanEff/BombBlast.prefab")
                {
                    Animation ani = obj.GetComponent<Animation>();
                    if (cardNum == 0)
                    {
                        ani.clip = ani.GetClip("zhadanBlast1");
                    }
                    else
                    {
                        ani.clip = ani.GetClip("zhadanBlast");
                    }
                }

                // An Animator state name from CheckIsUnityAni plays when it is not "".
                string unityAni = CheckIsUnityAni(name);
                if (unityAni != "")
                {
                    Animator animator = obj.GetComponent<Animator>();
                    if (animator != null)
                    {
                        animator.Play(unityAni);
                    }
                    else
                    {
                        Debug.LogError("no ani");
                    }
                }

                // Mirrors on x when isfanzhuan, otherwise forces x scale positive.
                if (isfanzhuan)
                {
                    tran.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z);
                }
                // The counter goes up before the effect shows and down after time, so the effect
                // camera stays on for that span.
                playingEffectCount++;

                obj.SetActive(true);
                DealSkeletonGraphicAndAnimation(obj);

                yield return new WaitForSeconds(time);

                playingEffectCount--;
                obj.SetActive(false);
            }
            else
            {
                Debug.LogError("no effect!");
            }
        }

        /// <summary>
        /// 播放不同配色动画
        /// </summary>
        public void PlayAnimatorTheme(string name, string aniName, Transform tran, bool isfanzhuan = false, Vector3 offset = new Vector3())
        {
            // Shows a pooled effect and plays aniName from the start, but only if the controller
            // has a clip with that name. The offset is added on every call, and this method never
            // hides the effect.
            if (string.IsNullOrEmpty(name) || tran == null)
            {
                return;
            }
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject obj = bbEffectDict[name];
                obj.SetActive(true);

                Animator ator = obj.GetComponent<Animator>();
                foreach (AnimationClip clip in ator.runtimeAnimatorController.animationClips)
                {
                    if (clip.name == aniName)
                    {
                        ator.Play(aniName, 0, 0f);
                        break;
                    }
                }

                RectTransform rt = obj.GetComponent<RectTransform>();
                if (rt)
                {
                    rt.localPosition += offset;
                }
                if (isfanzhuan)
                {
                    obj.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
        }

        /// <summary>
        /// Starts one non-looping Spine animation on the root and its children.
        /// GetComponentsInChildren with true also returns the root's own component, so the root is
        /// set again.
        /// </summary>
        private void DealSkeletonGraphicAndAnimation(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }
            DealSkeletonGraphic(obj.GetComponent<SkeletonGraphic>());
            SkeletonGraphic[] skeletonGraphics = obj.GetComponentsInChildren<SkeletonGraphic>(true);
            for (int i = 0; i < skeletonGraphics.Length; i++)
            {
                DealSkeletonGraphic(skeletonGraphics[i]);
            }

            DealSkeletonAnimation(obj.GetComponent<SkeletonAnimation>());
            SkeletonAnimation[] skeletonAnimations = obj.GetComponentsInChildren<SkeletonAnimation>(true);
            for (int i = 0; i < skeletonAnimations.Length; i++)
            {
                DealSkeletonAnimation(skeletonAnimations[i]);
            }

        }

        private void DealSkeletonGraphic(SkeletonGraphic skeleton)
        {
            if (skeleton == null)
            {
                return;
            }
            // With one animation it plays that one. Otherwise it checks the first two: a name
            // containing "pad" counts as pad, and the one matching the screen type plays. If
            // neither matches, nothing plays.
            string param = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
            if (skeleton != null)
            {
                Spine.Animation[] animations = skeleton.SkeletonData.Animations.Items;
                if (animations.Length == 1)
                {
                    skeleton.AnimationState.SetAnimation(0, animations[0], false);
                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        string index;
                        if (animations[i].Name.Contains("pad"))
                        {
                            index = "pad_ani";
                        }
                        else
                        {
                            index = "normal_ani";
                        }
                        if (index.Equals(param))
                        {
                            skeleton.AnimationState.SetAnimation(0, animations[i], false);
                            break;
                        }
                    }
                }
            }
        }

        private void DealSkeletonAnimation(SkeletonAnimation skeAni)
        {
            if (skeAni == null)
            {
                return;
            }
            if (skeAni != null)
            {
                // Same rule for SkeletonAnimation, but it scans every animation rather than only
                // the first two.
                string param = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                var animations = skeAni.skeleton.Data.Animations;
                if (animations.Count == 1)
                {
                    // With a single animation the loop just captures its name.
                    string aniName = "";
                    foreach (var item in animations)
                    {
                        aniName = item.Name;
                    }
                    skeAni.AnimationState.SetAnimation(0, aniName, false);
                }
                else
                {
                    foreach (var item in animations)
                    {
                        string index;
                        if (item.Name.Contains("pad"))
                        {
                            index = "pad_ani";
                        }
                        else
                        {
                            index = "normal_ani";
                        }
                        if (index.Equals(param))
                        {
                            skeAni.AnimationState.SetAnimation(0, item.Name, false);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps four prefab paths, compared exactly, to Animator state names, using the ipad
        /// variants on pad screens. Every other path gives "".
        /// </summary>
        public string CheckIsUnityAni(string name)
        {
            string aniName = "";

            if (name.Equals("DDZ_xiyou_2lianzha/DDZ_xiyou_2lianzha.prefab",StringComparison.Ordinal))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_2lianzha_ani_ipad" : "DDZ_xiyou_2lianzha_ani";
            }
            else if (name.Equals("DDZ_xiyou_3lianzha/DDZ_xiyou_3lianzha.prefab", StringComparison.Ordinal))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_3lianzha_ipad" : "DDZ_xiyou_3lianzha";
            }
            else if (name.Equals("DDZ_xiyou_4lianzha/DDZ_xiyou_4lianzha.prefab", StringComparison.Ordinal))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_4lianzha_ipad" : "DDZ_xiyou_4lianzha";
            }
            else if (name.Equals("DDZ_xiyou_5lianzha/DDZ_xiyou_5lianzha.prefab", StringComparison.Ordinal))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_5lianzha_ipad" : "DDZ_xiyou_5lianzha";
            }
            return aniName;
        }

        /// <summary>
        /// bombType 4, 9, 15 and 18 play their state on ptrans's Animator; 0 or any other value
        /// does nothing.
        /// </summary>
        private void ShowAtmosphere(GameObject ptrans, int bombType = 0)
        {
            if (bombType == 0)
            {
                return;
            }
            string aniName = "";
            if (bombType == 4)
            {
                aniName = "DDZ_bigbang_effect_fenwei_lang_Animation";
            }
            else if (bombType == 9)
            {
                aniName = "DDZ_bigbang_effect_fenwei_baihu_Animation";
            }
            else if (bombType == 15)
            {
                aniName = "DDZ_bigbang_effect_fenwei_fenghuang_Animation";
            }
            else if (bombType == 18)
            {
                aniName = "DDZ_bigbang_effect_fenwei_long_Animation";
            }
            if (!string.IsNullOrEmpty(aniName))
            {
                Animator ator = ptrans.GetComponent<Animator>();
                if (ator != null)
                {
                    ator.Play(aniName);
                }
            }
        }

        /// <summary>
        /// Filled from DDZBoomGoCardHelper.CheckBomb on my hand. SetZhaSelectFrame reads it, and it
        /// is only refreshed in the two bomb modes.
        /// </summary>
        private List<List<int>> mycardZhaDict;
        /// <summary>
        /// 设置连炸
        /// </summary>
        /// <param name="ptrans"></param>
        private void ResetLianZhaCards(Transform ptrans)
        {
            // Runs only in the two bomb modes. It clears run markers and grey on active cards,
            // then marks the first active card matching each run's item[0] with floor(count / 4);
            // e.g. 8 cards show 2 and 9 cards show 2.
            if (!isBombGoGo && !isBombGoLaizi)
                return;

            mycardZhaDict = DDZBoomGoCardHelper.CheckBomb(mycards);
            JDCardEndgameClickable card;
            for (int i = 0; i < ptrans.childCount; i++)
            {
                if (ptrans.GetChild(i).gameObject.activeSelf)
                {
                    card = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    card.SetLanZhaShow(false);
                    card.SetCardGray(false);
                }
            }
            foreach (List<int> item in mycardZhaDict)
            {
                for (int i = 0; i < ptrans.childCount; i++)
                {
                    card = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    if (card.gameObject.activeSelf && (item[0] == card.cardnum))
                    {
                        card.SetLanZhaShow(true);
                        card.SetZhaText((int)Math.Floor(item.Count / 4.0f));
                        break;
                    }
                }
            }
        }
        private void SetZhaSelectFrame(Transform cardsTran, Transform ptrans)
        {
            // Frames are drawn only on bomb-go tables without defenceInfo.
            if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo.defenceInfo != null)
            {
                return;
            }
            if (!isBombGoGo)
                return;

            //清空动画
            for (int i = 0; i < myBombSelectFrameTran.childCount; i++)
            {
                Destroy(myBombSelectFrameTran.GetChild(i).gameObject);
            }

            JDCardEndgameClickable card;
            // Frame height is the cell height + 30, and the step per card is the cell width plus
            // the x spacing.
            Vector2 cellsize = cardsTran.GetComponent<GridLayoutGroup>().cellSize;
            Vector2 dist = cardsTran.GetComponent<GridLayoutGroup>().spacing;
            float cellwidth = cellsize.x;
            float cellheight = cellsize.y + 30;
            float cellandspacingwidth = cellwidth + dist.x;

            int _myCardNotOut = 0;
            // Counts active cards, so a run ending on the last active card can be told apart.
            for (int i = 0; i < cardsTran.childCount; i++)
            {
                card = cardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();
                if (card.gameObject.activeSelf)
                {
                    _myCardNotOut++;
                }
            }

            foreach (List<int> item in mycardZhaDict)
            {
                for (int i = 0; i < cardsTran.childCount; i++)
                {
                    card = cardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    if (card.gameObject.activeSelf && (item[0] == card.cardnum))
                    {
                        // The run's last card is i + Count − 1. If that is past the children, the
                        // method stops and later runs get no frame.
                        int idx = i + item.Count - 1;
                        if (idx >= cardsTran.childCount)
                            return;
                        Transform start = cardsTran.GetChild(i);
                        Transform end = cardsTran.GetChild(idx);
                        Vector3 pstart = start.localPosition;
                        Vector3 pend = end.localPosition;
                        Transform frameTran = Instantiate<Transform>(mySelectFrameTran, ptrans);

                        // A run ending at the last active card spans the distance between its ends
                        // plus one cell. Any other run uses (cell + spacing)·Count. Both then add
                        // 22; e.g. cell 166 with spacing −100 and a run of 4 not at the end gives
                        // 66·4+22 = 286.
                        float frameWidth = pend.x - pstart.x + cellwidth;

                        if (idx != _myCardNotOut - 1)
                        {
                            frameWidth = cellandspacingwidth * item.Count;
                        }

                        frameWidth += 22;

                        frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(frameWidth, cellheight);
                        // The left edge sits half a cell and 5 units left of the run's first card.
                        frameTran.localPosition = new Vector3(pstart.x - cellwidth / 2 - 5, pstart.y, pstart.z);
                        frameTran.gameObject.SetActive(true);

                        Image image = frameTran.GetComponent<Image>();
                        image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
                        // Alpha fades 0→1 in six 0.5 s yoyo loops (3 s), after which the frame is
                        // destroyed.
                        image.DOColor(new Color(image.color.r, image.color.g, image.color.b, 1), 0.5f).SetLoops(6, LoopType.Yoyo)
                            .OnComplete(() =>
                            {
                                Destroy(frameTran.gameObject);
                            });

                        break;
                    }
                }
            }
        }
        #endregion

        #region 目标任务
        /// <summary>
        /// 检查是否应该显示目标任务
        /// </summary>
        public void CheckShowTargetTask()
        {
            // Shows the node when a target task exists. The view component is added when the node
            // has no children, otherwise the existing one refreshes; childCount is the test for
            // whether it was built.
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                targetTaskNode.gameObject.SetActiveEx(true);
                if (targetTaskNode.childCount < 1)
                {
                    targetTaskNode.gameObject.AddComponent<UITargetTaskBtnView>();
                }
                else
                {
                    targetTaskNode.gameObject.GetComponent<UITargetTaskBtnView>().RefrashUI();
                }
            }
            else
            {
                targetTaskNode.gameObject.SetActiveEx(false);
            }
        }
        /// <summary>
        /// 隐藏目标任务
        /// </summary>
        public void HideTargetTask()
        {
            // game_win and MatchNewGame hide the node.
            targetTaskNode.gameObject.SetActiveEx(false);
        }
        #endregion

        //比赛入口
        public void ShowFansMatchView()
        {
            fansMatchTableNode.SetView();
        }
        /// <summary>
        /// Called from OnEnable for score matches. It hides tiaofu by scaling it to zero and hides
        /// my store button.
        /// </summary>
        public void SetScoreView()
        {
            bottomCom.tiaofuObj.transform.localScale = Vector3.zero;
            myPlayerHead._storeBtn.gameObject.SetActiveEx(false);
        }
        /// <summary>
        /// Starts a new match game. It closes the gate, drops queued messages and recorder history,
        /// resets the panels to 10, clears the heads and hand, resets the operation views and turns
        /// recorder auto-show on, then opens the gate.
        /// </summary>
        public void MatchNewGame()
        {

            canNext = false;
            MonoSingleton<FansMatchJDManager>.Instance.actionList.Clear();
            Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
            Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
            Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
            HideTargetTask();
            ClearWinds();
            bottomCom.UpdateState(10);
            topCom.UpdateState(10);
            tipCom.UpdateState(10);
            tipCom.ShowRoomDesc();
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);

            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            dizhuMaoFlyCom.Reset();
            // Hand objects are hidden, not destroyed, so the next deal reuses them.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();
            //重置各个界面

            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);

            Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;

            canNext = true;

        }
    }
}
