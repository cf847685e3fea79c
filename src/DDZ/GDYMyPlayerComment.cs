/*
 * Drives the local player's seat on a card table. It shows the operation panels, the clock, the
 * played-card area, pass feedback and a bomb multiplier preview. Awake resolves child nodes by
 * name and wires the call-score and pass buttons to network messages. Server updates set curStat
 * through UpdateState or UpdateByTableSeat, and OutCardsHandler only draws plays while curStat is
 * 20 or for the final reveal. Local plays and passes are drawn at once by OutCardsFront and
 * PassCardResponse(true). Those calls set preOutResponse and prePassResponse, so the matching
 * server echo does not draw or play the effects a second time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DDZ.Table;
using DG.Tweening;

namespace DDZ
{
    /// <summary>
    /// Expects the children OpParent, renshuText, Clock, FlyScore, OutOps, outCardList and
    /// outCardEff. It also expects a grandparent holding BottomParent and EffectPool.
    /// Transform.Find returns null for a missing name, so Awake would then throw.
    /// </summary>
    public class GDYMyPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Clock object that gets a TableClock in Awake. It stays hidden until SetClockParent moves
        /// it into the operation panel being opened.
        /// </summary>
        private GameObject naozhongObj;
        
        /// <summary>
        /// Container for the instantiated played-card objects. ClearOutCards empties it, and its
        /// child count drives GetLastOutCardPosition and ShowFinalWinLose.
        /// </summary>
        private Transform myOutCardsTran; //手机屏幕上最下面的牌
        private Transform myoutCardEffTran;
        /// <summary>
        /// Located from two levels up, under BottomParent. It is the anchor for the straight (type
        /// 6) effect in OutCardsHandler.
        /// </summary>
        private Transform fxUiPosTran;
        
        /// <summary>
        /// Parent of the operation panels and of bombMultiRoot. ShowOp keeps at most one of its
        /// children active, so every ShowOp call also hides the bomb multiplier panel unless the
        /// preview logic shows it again.
        /// </summary>
        Transform ops;
        Transform callScoreOp; //叫分
        private Button call0Btn;
        private Button call1Btn;
        private Button call2Btn;
        private Button call3Btn;
        
        Transform activeOp; //没有手牌顶上时，操作的按钮
        private Button activeHintBtn;
        public Button activeOutCardBtn;
        Transform activeOpClockTrans;
        
        /// <summary>
        /// Panel with the bomb round count and capped multiplier. ShowBombMultiRoot positions it
        /// beside whichever play panel is active.
        /// </summary>
        private GameObject bombMultiRoot;
        private Text bombMultiRootUpText;
        private Text bombMultiRootDownText;
        private GameObject bombMultiLimit;
        
        Transform unactiveOp; //有手牌顶上时，第一个按钮选择“要不起”
        private Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        Transform unactiveOpClockTrans;
        
        Transform cantAffordOp; //剩余的牌都要不起 
        private Button cantAffordBtn;
        Transform cantAffordOpClockTrans;
        
        /// <summary>
        /// ShowOutOp keeps at most one child of this node active. buchuTrans is one of those
        /// children.
        /// </summary>
        Transform outOps; //其他人出牌对应的前端操作，比如要不起，出牌
        
        private Transform buchuTrans;

        public GameObject renshuTextGo;
        public TableClock tableClock;
        private GDYFlyScore flyScore;
        /// <summary>
        /// Assigned the same GDYFlyScore instance as flyScore in Awake.
        /// </summary>
        private GDYFlyScore finalWinLoseFly;
        
        /// <summary>
        /// Read and written only by ShowLastCardsVoicexxx.
        /// </summary>
        int localCardNumSave = 0; //前端记录的最近一次播放的报牌的牌数, 防止重复播放
        /// <summary>
        /// Last state set by UpdateState or UpdateByTableSeat. OutCardsHandler returns early unless
        /// it is 20 (or the call is the final reveal), and ShowBuchu aborts when it has become 10.
        /// </summary>
        int curStat = -1;


        /// <summary>
        /// True after a pass was shown locally from a button. The next server pass,
        /// PassCardResponse(false), then only hides the panels and clears this flag instead of
        /// replaying the knock effect and voice.
        /// </summary>
        bool prePassResponse = false;
        /// <summary>
        /// Set by OutCardsFront after it draws the played cards locally. OutCardsHandler reads and
        /// clears it, and when it was true keeps those cards instead of clearing and recreating
        /// them.
        /// </summary>
        bool preOutResponse = false;
        
        Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);

        /// <summary>
        /// Assignment order matters. ops, outOps, myOutCardsTran and renshuTextGo must all be
        /// resolved before the closing UpdateState(10), which calls ShowOp, ShowOutOp and
        /// ClearOutCards on them.
        /// </summary>
        void Awake()
        {
            ops = transform.Find("OpParent");
            
            //叫分操作区域
            callScoreOp = ops.Find("CallScoreOp");
            call0Btn = callScoreOp.Find("BtnScore_0").GetComponent<Button>();
            call1Btn = callScoreOp.Find("BtnScore_1").GetComponent<Button>();
            call2Btn = callScoreOp.Find("BtnScore_2").GetComponent<Button>();
            call3Btn = callScoreOp.Find("BtnScore_3").GetComponent<Button>();
            
            //先出牌操作区域
            activeOp = ops.Find("PlayCardCanNotPassOp");
            activeHintBtn = activeOp.Find("BtnHint").GetComponent<Button>();
            activeOutCardBtn = activeOp.Find("BtnPlayCard").GetComponent<Button>();
            activeOpClockTrans = activeOp.Find("Clock");
            
            //后出牌操作区域
            unactiveOp = ops.Find("PlayCardCanPassOp");
            unactivePassBtn = unactiveOp.Find("BtnPass").GetComponent<Button>();
            unactiveHintBtn = unactiveOp.Find("BtnHint").GetComponent<Button>();
            unactiveOutCardBtn = unactiveOp.Find("BtnPlayCard").GetComponent<Button>();
            unactiveOpClockTrans = unactiveOp.Find("Clock");
            
            //后出牌要不起区域
            cantAffordOp = ops.Find("CantAffordOp");
            cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
            cantAffordOpClockTrans = cantAffordOp.Find("Clock");
            
            //跨霸区域
            bombMultiRoot = ops.Find("bombMultiRoot").gameObject;
            bombMultiRootUpText = bombMultiRoot.transform.Find("upText").GetComponent<Text>();
            bombMultiRootDownText = bombMultiRoot.transform.Find("downText").GetComponent<Text>();
            bombMultiLimit = bombMultiRoot.transform.Find("bombMultiLimit").gameObject;
            
            //人数提示区域
            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);

            //计时器
            naozhongObj = transform.Find("Clock").gameObject;
            // The clock component is added at runtime and Init must run before PlayCountdown is
            // used in OpreateNextCard.
            tableClock = naozhongObj.AddComponent<TableClock>();
            tableClock.Init();

            //闪牌评分
            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<GDYFlyScore>();
            flyScore.Init(false);
            
            // 操作的位置
            outOps = transform.Find("OutOps");
            buchuTrans = outOps.Find("buchu");
            
            myOutCardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");

            // Found relative to the grandparent, so this object must sit exactly two levels below
            // the node that owns BottomParent.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");
            
            finalWinLoseFly = flyScore;
            // Hidden until a turn starts; SetClockParent reactivates it.
            naozhongObj.gameObject.SetActive(false);
            
            // Resets the seat view, then attaches listeners and applies button skins once. Running
            // RegisterBtnsFunc again would add duplicate listeners.
            UpdateState(10); // 开始游戏 发牌
            RegisterBtnsFunc();
            UpdateOperateBtn();
        }

        /// <summary>
        /// Fetches the Image of each button by the same child names used in Awake and asks
        /// TableManager to skin it. Pass, hint and call-0 get blue, play and calls 1–3 get yellow.
        /// The gray BtnScore_1_gray and BtnScore_2_gray images are skinned only here and get no
        /// listeners.
        /// </summary>
        void UpdateOperateBtn() //操作牌按钮
        {
            //先出牌操作区域
            Image btnHintActive = activeOp.Find("BtnHint").GetComponent<Image>();
            Image btnPlayCardActive = activeOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btnHintActive, "blue", "");
            TableManager.Instance.ChangeOperateBtn(btnPlayCardActive, "yellow", "");
            
            //活动出牌操作区域
            Image btnPassActive = unactiveOp.Find("BtnPass").GetComponent<Image>();
            Image btnHintActive2 = unactiveOp.Find("BtnHint").GetComponent<Image>();
            Image btnPlayCardActive2 = unactiveOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btnPassActive, "blue", "");
            TableManager.Instance.ChangeOperateBtn(btnHintActive2, "blue", "");
            TableManager.Instance.ChangeOperateBtn(btnPlayCardActive2, "yellow", "");

            //叫分操作区域
            Image btnCallScore0 = callScoreOp.Find("BtnScore_0").GetComponent<Image>();
            Image btnCallScore1 = callScoreOp.Find("BtnScore_1").GetComponent<Image>();
            Image btnCallScore2 = callScoreOp.Find("BtnScore_2").GetComponent<Image>();
            Image btnCallScore3 = callScoreOp.Find("BtnScore_3").GetComponent<Image>();
            Image btnCallScore1Gray = callScoreOp.Find("BtnScore_1_gray").GetComponent<Image>();
            Image btnCallScore2Gray = callScoreOp.Find("BtnScore_2_gray").GetComponent<Image>();
            
            TableManager.Instance.ChangeOperateBtn(btnCallScore0, "blue", "");
            TableManager.Instance.ChangeOperateBtn(btnCallScore1, "yellow", "");
            TableManager.Instance.ChangeOperateBtn(btnCallScore2, "yellow", "");
            TableManager.Instance.ChangeOperateBtn(btnCallScore3, "yellow", "");
            TableManager.Instance.ChangeOperateBtn(btnCallScore1Gray, "gray", "");
            TableManager.Instance.ChangeOperateBtn(btnCallScore2Gray, "gray", "");
            
            //活动出牌全要不起区域
            Image btnPassActive2 = cantAffordOp.Find("BtnPass").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btnPassActive2, "blue", "");
        }

        /// <summary>
        /// Call buttons send their fixed score 0–3 with the room, table and seat ids. Both pass
        /// buttons send an empty card list plus ccrc, then draw the pass locally without waiting
        /// for the server.
        /// </summary>
        void RegisterBtnsFunc()
        {
            call0Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId,
                    GDYManager.Instance.tableInfo.tableId, GDYManager.Instance.mySeatId);
            });
            
            call1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId,
                    GDYManager.Instance.tableInfo.tableId, GDYManager.Instance.mySeatId);
                
            });
            
            call2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId,
                    GDYManager.Instance.tableInfo.tableId, GDYManager.Instance.mySeatId);
            });
            
            call3Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId,
                    GDYManager.Instance.tableInfo.tableId, GDYManager.Instance.mySeatId);
            });

            unactivePassBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(false);
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId,
                    GDYManager.Instance.tableInfo.tableId, GDYManager.Instance.mySeatId, GDYManager.Instance.ccrc);
                // fromFront true also sets prePassResponse, so the server's echo of this pass only
                // hides the panels.
                PassCardResponse(true);
            });
            
            cantAffordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(false);
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId,
                    GDYManager.Instance.tableInfo.tableId, GDYManager.Instance.mySeatId, GDYManager.Instance.ccrc);
                PassCardResponse(true);
            });
        }

        //清除出牌节点
        public void ClearOutCards()
        {
            // Also hides the out-op labels. Destroy is deferred to the end of the frame, so
            // childCount and the indexes stay valid through the loop; SetActive(false) makes each
            // card vanish immediately.
            ShowOutOp(null);
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(myOutCardsTran.GetChild(i).gameObject);
            }
        }

        //闪炸加分减分
        //参数：num 加减的分数  mode：飞行动画参数(0/1 加减分)
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            // mode 1 becomes true for the fly animation and any other value false. The coroutine
            // runs on this component, so it stops if this object is disabled or destroyed.
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }
        
        //手机屏幕上最下面打出牌的最右边的位置
        public Vector3 GetLastOutCardPosition()
        {
            // Uses the last child's world position, or the container's own position when no card
            // was played. It then shifts right by BAG_POSITION_ADD; for example, a last card at x
            // 3.2 with an offset of 0.5 gives x 3.7.
            int count = myOutCardsTran.childCount;
            
            Vector3 outAniPosition;
            if (count > 0)
            {
                outAniPosition = myOutCardsTran.GetChild(count - 1).position;
            }
            else
            {
                outAniPosition = myOutCardsTran.position;
            }
            // 防止喷子动画把最后一张牌给盖住
            outAniPosition += new Vector3(GDYManager.Instance.BAG_POSITION_ADD, 0f, 0f);
            return outAniPosition;
        }

        //根据牌桌内位置获取前端数据
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            // Rebuilds the seat from a TableSeat and tableInfo.stat. States 10 and 12 clear panels
            // and cards. State 20 clears, then either opens this seat's turn or redraws the top
            // play it holds. Any other state only updates curStat.
            curStat = tseat.state;
            int seatStat = tseat.state;
            switch (seatStat)
            {
                case 10:
                case 12:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    break;
                case 20:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    bool isNewTrick = GDYManager.Instance.tableInfo.stat.isNewTrick;
                    bool isNewTrickCardSent = GDYManager.Instance.tableInfo.stat.isNewTrickCardSent;
                    // Skips everything when a new trick has begun but its opening card is not yet
                    // sent. In that case no panel and no cards are shown.
                    if (!isNewTrick || isNewTrickCardSent)
                    {
                        if (GDYManager.Instance.tableInfo.stat.nowop == GDYManager.Instance.mySeatId)
                        {
                            // isNewTrick is passed as newRound, so a new trick opens the no-pass
                            // panel and an ongoing one chooses between the pass panels by
                            // canCatchCardsServer.
                            OpreateNextCard(isNewTrick, GDYManager.Instance.tableInfo.stat.opLeftTime,
                                GDYManager.Instance.canCatchCardsServer);
                        }
                        else
                        {
                            if (!isNewTrick)
                            {
                                if (GDYManager.Instance.tableInfo.stat.topseat ==
                                    GDYManager.Instance.mySeatId)
                                {
                                    //显示上家牌
                                    foreach (var card in GDYManager.Instance.tableInfo.stat.topSortCards)
                                    {
                                        // Each entry is a pair. Element 0 is the card's own number
                                        // and element 1 the server number it is shown as. The card
                                        // is flagged wild when they differ, e.g. {12, 7} is wild
                                        // and {12, 12} is not.
                                        int serverNum = card[1];
                                        var isWild = card[1] != card[0];
                                        GameObject cardtmp = Instantiate(_cardPrefab_M, myOutCardsTran);
                                        cardtmp.transform.LocalNormalize();
                                        cardtmp.transform.localScale = GDYManager.Instance.OUT_CARD_SCALE;
                                        GDYCardEndComponent cardEnd = cardtmp.AddComponent<GDYCardEndComponent>();
                                        cardEnd.SetCardInfoByServerNum(card[0], serverNum, false, isWild);
                                        cardEnd.SetAnDizhuShow(false);
                                        cardEnd.SetDizhuShow(false);
                                        cardEnd.SetGrayShow(false);
                                    }
                                }
                                else if (GDYManager.Instance.tableInfo.stat.topseat ==
                                         GDYManager.Instance.leftSeatId
                                         && GDYManager.Instance.tableInfo.stat.nowop ==
                                         GDYManager.Instance.rightSeatId
                                         && GDYManager.Instance.tableInfo.stat.nowop ==
                                         GDYManager.Instance.oppositeSeatId)
                                {
                                    ShowOutOp(buchuTrans);
                                }
                            }
                        }
                    }

                    break;
            }
        }

        //根据牌桌状态前端设置
        public void UpdateState(int state)
        {
            // Only states 10, 21 and 12 change the view. 10 and 21 clear panels and cards and
            // differ only in the renshu text, while 12 hides panels and the clock but keeps played
            // cards. Other values still matter because OutCardsHandler requires 20.
            curStat = state;
            //开始时候隐藏闹钟  后面打牌时候统一再显示
            switch (state)
            {
                case 10: // 开始游戏
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    renshuTextGo.SetActive(false);
                    break;
                case 21: //前贴
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    renshuTextGo.SetActive(true);
                    break;
                case 12:
                    ShowOp(null);
                    ShowOutOp(null);
                    naozhongObj.SetActive(false);
                    break; //继续游戏 发牌
            }
        }
        
        //灰掉排都上的牌 一局打完之后直接灰掉
        public void GrayOutAllCard()
        {
            // Every child must carry GDYCardEndComponent, otherwise GetComponent yields null and
            // the call throws.
            myOutCardsTran.localScale = GDYManager.Instance.OUT_CARD_SCALE;
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).GetComponent<GDYCardEndComponent>().SetGrayShow(true);
            }
        }

        //出牌 outCardType :特殊牌型
        public void OutCardsHandler(List<int> outcards,List<int> myCards,List<GDYCardEndgameClickable> mycardslist,
             GameObject _cardPrefab_M,int outCardType, int outBombType, string soundBomb = "", int bombLun = 0, 
            int bombNumber = 0, bool islast = false, int issvr=1, List<List<int>> sortCards = null, long finalWinLoseChip = 0)
        {
            // Applies a server-reported play for this seat. An empty list is a pass. Otherwise it
            // redraws the cards unless OutCardsFront already did, plays straight or bomb effects,
            // runs the out-card animation and finally the voice lines.
            string voice = "";
            bool volumeMute = false;
            //不允许出牌的状态下不能出牌
            if (curStat != 20 && !islast)
            {
                return;
            }

            bool isFeijiAndGirl = false;
            if (outcards == null || outcards.Count == 0)
            {
                //吼不起 先清除上一个人牌打出的牌 再把按钮前端逻辑相应的继续隐藏
                ClearOutCards();
                ShowOutOp(null);

                if (islast) //最后一次打完 服务器会发送null的协议 不处理
                {
                }
                else
                {
                    // With prePassResponse set this only hides the panels; otherwise it plays the
                    // full pass feedback for a pass that was not made from a button here.
                    PassCardResponse(false);
                }
            }
            else
            {
                //先把客户端已有的删掉再创建
                var deletePrintCards = preOutResponse;
                preOutResponse = false;

                if (!deletePrintCards)
                {
                    ClearOutCards();
                    ShowOutOp(null);
                }
                // Runs for every non-empty play, whether or not the cards were already drawn.
                ShowOp(null);

                #region 播放闪炸

                if (!islast)
                {
                    // Type 6 plays the straight effect and sets isFeijiAndGirl for the animation.
                    // Types 13 and 14 choose a prefab by bombLun (1–3) and outBombType (3, 4, or 2
                    // / 5 and up); e.g. bombLun 2 with outBombType 6 selects erlunzha_02_03. Other
                    // combinations leave the name empty and still call PlayGDYBombBoomFx.
                    switch (outCardType)
                    {
                        case 6:
                            isFeijiAndGirl = true;
                            GDYTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3.0f);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case 13:
                        case 14:
                            string bombPrefabName = "";
                            if (bombLun == 1)
                            {
                                if (outBombType == 3)
                                {
                                    bombPrefabName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab";
                                }
                                else if (outBombType == 4)
                                {
                                    bombPrefabName = "DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab";
                                }
                                else if (outBombType == 2 ||
                                         outBombType >= 5)
                                {
                                    bombPrefabName = "DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab";
                                }
                            }
                            else if (bombLun == 2)
                            {
                                if (outBombType == 3)
                                {
                                    bombPrefabName = "DDZ_gandengyan_zhadan_4/erlunzha_02_01_zhishengji_use.prefab";
                                }
                                else if (outBombType == 4)
                                {
                                    bombPrefabName = "DDZ_gandengyan_zhadan_4/erlunzha_02_02_hongzhaji_use.prefab";
                                }
                                else if (outBombType == 2 ||
                                         outBombType >= 5)
                                {
                                    bombPrefabName = "DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidiei_use.prefab";
                                }
                            }
                            else if (bombLun == 3)
                            {
                                if (outBombType == 3)
                                {
                                    bombPrefabName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_use.prefab";
                                }
                                else if (outBombType == 4)
                                {
                                    bombPrefabName = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_use.prefab";
                                }
                                else if (outBombType == 2 ||
                                         outBombType >= 5)
                                {
                                    bombPrefabName = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_use.prefab";
                                }
                            }
                            // Effect nodes come from the grandparent, and the bomb effect is
                            // offset by (-105, 40).
                            Transform bombParent = transform.parent.parent.Find("EffectPool/BombParent");
                            GDYTableFxCtrl.Instance.PlayGDYBombBoomFx(transform.parent.parent.Find("BottomParent/FxPai"),
                                bombLun, bombNumber, outBombType, bombPrefabName, bombParent, new Vector3(-105,40), true);
                            break;
                    }
                }
                #endregion

            // The final reveal carries only raw numbers, so pairs are built with both elements
            // equal. Wildness is then decided from the card point below rather than from the pair.
            if (islast)
            {
                sortCards = new List<List<int>>();
                foreach (var cardNum in outcards)
                {
                    sortCards.Add(new List<int> {cardNum, cardNum});
                }
            }

            // Non-final calls must supply sortCards. It is iterated here when the cards are
            // redrawn, and again for the voice even when they are not.
            if (!deletePrintCards)
            {
                foreach (var card in sortCards)
                {
                    int serverNum = card[1];
                    var isWild = card[1] != card[0];
                    //最后一次前端判断是否是wild
                    if (islast)
                    {
                        // On the final reveal a card counts as wild only if its point equals one
                        // of the two wild point constants.
                        var point = GDYCardAnalyser.GetPointOfCard(card[0]);
                        if (point == GDYCardAnalyser.WILD_3_POINT || point == GDYCardAnalyser.WILD_4_POINT)
                            isWild = true;
                        else
                            isWild = false;
                    }

                    //遍历已有手牌  找到编号相同并且选中状态的牌  那张牌隐藏  创建新的牌显示到打牌区域
                    foreach (var mycard in mycardslist)
                    {
                        if (card[0] == mycard.cardnum)
                        {
                            if (issvr != 0 || mycard.IsSelected())
                            {
                                if (mycard.gameObject.activeSelf)
                                {
                                    GameObject cardtmp = Instantiate(_cardPrefab_M, myOutCardsTran);
                                    cardtmp.transform.LocalNormalize();
                                    cardtmp.transform.localScale = GDYManager.Instance.OUT_CARD_SCALE;
                                    GDYCardEndComponent cardEnd = cardtmp.AddComponent<GDYCardEndComponent>();
                                    cardEnd.SetCardInfoByServerNum(card[0], serverNum, false, isWild, islast);
                                    cardEnd.SetAnDizhuShow(false);
                                    cardEnd.SetDizhuShow(false);
                                    // The final reveal is drawn grayed.
                                    cardEnd.SetGrayShow(islast);
                                    mycard.gameObject.SetActive(false);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // An empty remaining hand and a bomb type (13 or 14) are passed as flags to the
            // out-card animation; deletePrintCards tells it the cards were already drawn.
            bool isNoCard = myCards.Count < 1;
            MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGDY(
                isNoCard,
                outCardType == 13 || outCardType == 14,
                new Vector3(0, 15, 0),
                myOutCardsTran,
                myoutCardEffTran,
                outcards,
                "selfSeat",
                isFeijiAndGirl,
                outCardType,
                deletePrintCards);


                if (!islast)
                {
                    //打牌提示语音
                    if (volumeMute)
                    {
                        return;
                    }
                    var finalCardVoice = new List<int>();
                    // Voice uses element 1 of each pair, so wild cards are announced as the value
                    // they were played as.
                    foreach (var card in sortCards)
                    {
                        finalCardVoice.Add(card[1]);
                    }

                    voice = TableVoiceHelper.ChuPai(GDYManager.Instance.myGender, finalCardVoice, outCardType,
                        outBombType);
                    if (voice != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice);
                    }

                    if (soundBomb != "")
                    {
                        SoundMgr.Instance.PlayVoice(soundBomb);
                    }
                } // is last
            }
        }
        
        //出牌成功的前端处理函数
        public void OutCardsFront(List<int> outcards,CardPattern cardPattern, List<GDYCardEndgameClickable> mycardslist, GameObject _cardPrefab_M)
        {
            // Draws this seat's play immediately after a local play, before the server confirms
            // it. It returns silently for a null pattern or when the pattern's pair count differs
            // from outcards. On success it hides the panels and the bomb preview, moves selected
            // hand cards to the play area and sets preOutResponse.
            if (null == cardPattern)
                return;

            List<List<int>> outsortcards = cardPattern.GetRealCardValue();

            if (outcards.Count != outsortcards.Count)
                return;

            ClearOutCards();
            //打牌后前端直接设置自己的状态 没有此位置的操作了
            ShowOutOp(null);
            ShowOp(null);
            ShowBombMultiRoot(0, 0, false);
            for (int i = 0; i < outcards.Count; i++)
            {
                var card = outsortcards[i];
                int serverNum = card[1];
                var isWild = card[1] != card[0];
                //遍历已有手牌  找到编号相同并且选中状态的牌  那张牌隐藏  创建新的牌显示到打牌区域
                foreach (var mycard in mycardslist)
                {
                    // Unlike the server path, a hand card must be selected as well as active to be
                    // moved.
                    if (card[0] == mycard.cardnum && mycard.IsSelected())
                    {
                        if (mycard.gameObject.activeSelf)
                        {
                            GameObject cardtmp = Instantiate(_cardPrefab_M, myOutCardsTran);
                            cardtmp.transform.LocalNormalize();
                            cardtmp.transform.localScale = GDYManager.Instance.OUT_CARD_SCALE;
                            GDYCardEndComponent cardEnd = cardtmp.AddComponent<GDYCardEndComponent>();
                            cardEnd.SetCardInfoByServerNum(card[0], serverNum, false, isWild);
                            cardEnd.SetAnDizhuShow(false);
                            cardEnd.SetDizhuShow(false);
                            cardEnd.SetGrayShow(false);
                            mycard.gameObject.SetActive(false);
                            break;
                        }
                    }
                }
            }

            myOutCardsTran.localScale = GDYManager.Instance.OUT_CARD_SCALE;

            // Kills running tweens on the container so a previous animation cannot overlap the new
            // one.
            myOutCardsTran.DOKill();
            MonoSingleton<DDZTableCardEff>.Instance.outCardsAniGDY(myOutCardsTran, new Vector3(0, 15, 0));
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            
            SoundMgr.Instance.PlayVoice("putongchupai");
            preOutResponse = true;
        }

        /// <summary>
        /// Two paths. A server pass arriving after a local pass (fromFront false, flag set) only
        /// hides the panels and clears the flag. Otherwise the knock effect, pass voice and delayed
        /// buchu label play, and a button pass also hides out-op labels and sets the flag.
        /// Sequence: button → effect, flag true; server → hide, flag false.
        /// </summary>
        public void PassCardResponse(bool fromFront)
        {
            if (!fromFront && prePassResponse)
            {
                ShowOp(null);
                prePassResponse = false;
            }
            else
            {
                if (fromFront)
                    ShowOutOp(null);
                GDYTableFxCtrl.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_MY", buchuTrans, 1);
                // upDizhu is true when the left seat is not dizhuSeatId, and myself is true when
                // this seat is not dizhuSeatId; both go to YaoBuQi along with topcards.
                bool upDizhu = GDYManager.Instance.leftSeatId != GDYManager.Instance.dizhuSeatId;
                bool myself = GDYManager.Instance.mySeatId != GDYManager.Instance.dizhuSeatId;
                string voice = TableVoiceHelper.YaoBuQi(GDYManager.Instance.myGender, upDizhu,
                    GDYManager.Instance.topcards, myself);
                if (!string.IsNullOrEmpty(voice))
                {
                    SoundMgr.Instance.PlayVoice(voice);
                }
                ShowOp(null);
                StartCoroutine(ShowBuchu());
                if (fromFront)
                    prePassResponse = true;
            }
        }

        //最后胜利 或者失败的时候飘分
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            // Flies finalWinLoseChip only when played cards exist and logs an error otherwise. The
            // fly coroutine runs on its own; this routine ends after one frame.
            int count = myOutCardsTran.childCount;

            if (count > 0)
            {
                if (count > 9)
                    count = 9;
                int index = count / 2;
                
                StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false));
            }
            else
            {
                QDebug.LogError("last card count 0!!!!!!");
            }

            yield return null;
        }
        
        //不出牌后的状态处理
        IEnumerator ShowBuchu()
        {
            // Delays the buchu label by 1.068 seconds after the pass feedback starts.
            yield return new WaitForSeconds(1.068f);
            if (curStat == 10) //后端说不要播放出牌动画了提前结束了游戏
            {
                yield break;
            }
            ShowOutOp(buchuTrans);
        }

        //需要操作的状态处理函数
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
        {
            // A new round opens the panel without a pass button. Otherwise canCatchCards 0 opens
            // the pass-only panel and raises UI_TABLE_CANT_AFFORD, and any other value opens the
            // pass-or-play panel. The clock moves into the chosen panel.
            ShowOutOp(null);

            if (newRound) //新开一轮可以出任意牌
            {
                ShowOp(activeOp);
                SetClockParent(activeOpClockTrans);
            }
            else //不能到下家 要么要不起 要么出牌；能到下家，可以过牌也可以出牌
            {
                if (canCatchCards == 0) //到不了下家
                {
                    ShowOp(cantAffordOp);
                    SetClockParent(cantAffordOpClockTrans);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
                }
                else //能到下家
                {
                    ShowOp(unactiveOp);
                    SetClockParent(unactiveOpClockTrans);
                }
            }

            // The countdown is based on the local DateTime.Now and the server-provided remaining
            // time.
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// show false just hides the panel. With neither play panel visible it is parked at (10000,
        /// 10000) and shown without refreshing its texts. Otherwise it starts at y 10 beside the
        /// active panel (x 173, or x 288 for unactiveOp, which wins if both are active), slides to
        /// y 95 in 0.2 s, then snaps to the final anchored position.
        /// </summary>
        public void ShowBombMultiRoot(int bombSettle, int multi, bool show)
        {
            if (!show)
            {
                bombMultiRoot.SetActiveEx(false);
            }
            else
            {
                // 先将bombMultiRoot放到屏幕外面，再显示出来
                if (!activeOp.gameObject.activeSelf && !unactiveOp.gameObject.activeSelf)
                {
                    // 当操作按钮都不显示时，也将bombMultiRoot往外面放
                    bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(10000, 10000);
                    bombMultiRoot.SetActiveEx(true);
                    return;
                }
                else
                {
                    if (activeOp.gameObject.activeSelf)
                        bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(173, 95 - 85);
                    if (unactiveOp.gameObject.activeSelf)
                        bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(288, 95 - 85);
                }

                bombMultiRootUpText.text = $"{bombSettle}轮炸总计";
                // The multiplier is capped at the room's multiplelimit, and the limit marker
                // appears once multi reaches it; e.g. multi 16 with limit 8 shows 8 and the
                // marker.
                bombMultiRootDownText.text = $"{GameCommon.ConvertLongNum2DisplayStr(Mathf.Min(multi, RoomMgr.Instance.curRoomInfo.multiplelimit))}倍";
                bombMultiLimit.SetActiveEx(multi >= RoomMgr.Instance.curRoomInfo.multiplelimit);
                bombMultiRoot.SetActiveEx(true);

                bombMultiRoot.transform.DOKill();
                bombMultiRoot.transform.DOLocalMoveY(95, 0.2f).onComplete = () =>
                {
                    if (activeOp.gameObject.activeSelf)
                        bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(173, 95);
                    if (unactiveOp.gameObject.activeSelf)
                        bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(288, 95);
                };               
            }
        }

        //对要发出的牌进行重新的排序
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> doubleCards = new List<int>();

            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    doubleCards = GDYCardHelper.SortSandai(outsortcards);
                    break;
                case 10: //二飞机带对子
                    doubleCards = GDYCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11: //四带二（牌）
                case 12:
                    doubleCards = GDYCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    doubleCards = outsortcards;
                    break;
            }

            return doubleCards;
        }

        /// <summary>
        /// Activates only the child equal to curOp, so null hides all panels including
        /// bombMultiRoot. It broadcasts 1 when the pass-only panel is shown and 0 otherwise. With
        /// cards selected it then recomputes the bomb preview, which is shown only for a bomb
        /// pattern that beats the current top play.
        /// </summary>
        public void ShowOp(Transform curOp)
        {
            for (int i = 0; i < ops.childCount; i++)
            {
                if (curOp == ops.GetChild(i))
                {
                    ops.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    ops.GetChild(i).gameObject.SetActive(false);
                }
            }
            
            int cantCover = curOp == cantAffordOp ? 1 : 0;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE,cantCover);

            //当前有选择打出的牌时
            if (GDYTableFxCtrl.Instance._uiTableGDY.GetSelectCards().Count > 0)
            {
                // 筛选出选择的牌
                List<int> chooseCards = new List<int>();
                foreach (var mycard in GDYTableFxCtrl.Instance._uiTableGDY.mycardslist)
                {
                    if (mycard.IsSelected() && mycard.gameObject.activeSelf)
                    {
                        chooseCards.Add(mycard.cardnum);
                    }
                }
                var pattern = GDYCardAnalyser.GetPattern(GDYTableFxCtrl.Instance._uiTableGDY.GetSelectCards(), GDYManager.Instance.allWildSet);
                if (pattern is BombPattern
                    || pattern is AllWildPattern bombPattern && bombPattern.IsBomb)
                {
                    // On a new round the top play is treated as empty with point -1, so any valid
                    // bomb passes IsGreater.
                    List<int> topCards = GDYManager.Instance.isNewRound
                        ? new List<int>()
                        : GDYManager.Instance.topcards;
                    int topPoint = topCards.Count == 0 ? -1 : GDYManager.Instance.topCardPoint;
                    //炸弹大小是基于张数，只有一种情况是任何炸弹都打不过上家了，那就是上家已经是5张炸弹了
                    //所以显示跨霸信息时直接基于选择出的牌的数量计算，不用分任何类型
                    //比上一首牌大的时候，才考虑显示炸弹倍数
                    if (!GDYCardAnalyser.IsGreater(pattern, chooseCards,
                            GDYTableFxCtrl.Instance._uiTableGDY.mycardslist.Count,
                            topCards, topPoint, GDYManager.Instance.allWildSet))
                    {
                        ShowBombMultiRoot(0, 0, false);
                        return;
                    }

                    // Two selected cards give a fixed 4; otherwise 2^(count-2), so 3, 4, 5 and 6
                    // cards give 2, 4, 8 and 16.
                    int selectCount = GDYTableFxCtrl.Instance._uiTableGDY.GetSelectCards().Count;
                    //可以考虑炸弹倍数的显示，需要判断炸弹的局数
                    if (GDYManager.Instance.tableBombSettle != null && GDYManager.Instance.tableBombSettle.bombInfo!=null)
                    {
                        int bombNumber = GDYManager.Instance.tableBombSettle.bombNumber;
                        float multi = 0;
                        if (selectCount == 2) //王炸 固定 X4
                        {
                            multi = 4f;
                        }
                        else
                        {
                            multi = Mathf.Pow(2f, selectCount - 2f);
                        }

                        int preMulti = GDYManager.Instance.tableBombSettle.bombInfo.totalMulti;
                        // The previous total multiplier (at least 1) is multiplied in and the
                        // round count advanced; e.g. a prior total of 8 with bombNumber 1 and a
                        // 5-card bomb shows round 2 and 64.
                        multi *= Mathf.Max(1, preMulti);
                        
                        bombNumber++;
                        ShowBombMultiRoot(bombNumber, (int) multi, true);
                    }
                    //如果没有之前没有过炸弹  在选择状态时候显示是准备打几炸
                    else
                    {
                        // Without earlier bomb info the preview is round 1 with the bare
                        // multiplier, e.g. 4 cards show 4.
                        int bombSettle = 1; //这是第几轮炸 1一轮炸  2二轮炸
                        float multi = 0;
                        if (selectCount == 2) //王炸 固定 X4
                        {
                            multi = 4f;
                        }
                        else //增值炸 2  4 8 16 增值炸的倍数为张数 -2
                        {
                            multi = Mathf.Pow(2f, selectCount - 2f);
                        }
                        ShowBombMultiRoot(bombSettle, (int) multi, true);
                    }
                }
            }
        }

        /// <summary>
        /// Same one-active-child rule as ShowOp, applied to the out-op labels; null hides them all.
        /// </summary>
        private void ShowOutOp(Transform curOp)
        {
            for (int i = 0; i < outOps.childCount; i++)
            {
                if (curOp == outOps.GetChild(i))
                {
                    outOps.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    outOps.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            // SetParent keeps the world position by default. The local y read next is therefore in
            // the new parent's space, and only x and z are reset to zero.
            naozhongObj.transform.SetParent(parent);
            float posY = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, posY, 0);
        }

        //显示还剩几张牌闹钟下播放的音效
        public void ShowLastCardsVoicexxx(int num)
        {
            //记录前一个值, 牌数变化时才播放音效
            //去掉等于0张的时候遍历代码会有太多的重复播放  要放到判定前面
            if (num > 0 && num < 3)
            {
                //因为不能连续重复相同的音效
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string voice = TableVoiceHelper.BaoPai(GDYManager.Instance.myGender, num);
                    if (voice != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice);
                    }
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }

        /// <summary>
        /// Same voice without de-duplication: every call with 1 or 2 plays it.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            //去掉等于0张的时候遍历代码会有太多的重复播放  要放到判定前面
            if (num > 0 && num < 3)
            {
                string voice = TableVoiceHelper.BaoPai(GDYManager.Instance.myGender, num);
                if (voice != null)
                {
                    SoundMgr.Instance.PlayVoice(voice);
                }
            }
        }
    }
}
