/*
 * Drives the local player's seat on a GDY card-table guide screen: it shows or hides the operation
 * panels, shows the cards the player has played, and plays the effects and voices that go with
 * each play. Awake finds every child node by a fixed name and registers the button sounds, so all
 * other members depend on it having run first. UpdateState and UpdateByTableSeat record the seat
 * state in curStat. OutCardsHandler then checks that state before it moves selected hand cards
 * into outCardList as new card instances. ShowOp and ShowOutOp each keep at most one child of
 * their parent active, and SetClockParent moves the single countdown clock under the Clock node of
 * whichever panel is shown. Rank animations, the order picture and the bomb multiplier label are
 * shown through coroutines and DOTween callbacks. ResetOrderPic cancels those coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
    public class GuideGDYMyPlayerComment_XL : MonoBehaviour
    {
        /// <summary>
        /// The "Clock" child. Awake hides it; SetClockParent shows it and moves it under the
        /// visible panel's Clock node; UpdateState 12 and 199 hide it again.
        /// </summary>
        GameObject naozhongObj;
        Transform myOutCardsTran;
        Transform myoutCardEffTran;
        Transform fxUiPosTran;

        /// <summary>
        /// Parent of every operation panel, including callScoreOp and bombMultiRoot. ShowOp toggles
        /// all of its children together.
        /// </summary>
        Transform ops;
        Transform callScoreOp;
        /// <summary>
        /// In the shown code these buttons only get a click sound in RegisterBtnsFunc.
        /// </summary>
        Button call0Btn, call1Btn, call2Btn, call3Btn;
        GameObject call1GrayGo, call2GrayGo;
        Transform callScoreOpClockTrans;

        /// <summary>
        /// Because this root is a child of ops, any ShowOp call hides it. ShowBombMultiRoot must
        /// therefore run after the panel it sits beside is shown.
        /// </summary>
        GameObject bombMultiRoot;
        Text bombMultiRootUpText;
        Text bombMultiRootDownText;

        /// <summary>
        /// The panel without a pass button. OpreateNextCard shows it when a new round starts.
        /// </summary>
        Transform activeOp;
        Button activeHintBtn;
        public Button activeOutCardBtn;
        Transform activeOpClockTrans;

        /// <summary>
        /// The panel with a pass button. It is shown when following another play, unless the
        /// manager reports tuoguan.
        /// </summary>
        Transform unactiveOp;
        Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        Transform unactiveOpClockTrans;

        /// <summary>
        /// Shown when canCatchCards is 0. While it is visible, ShowOp sends 1 with
        /// SetGDYBombActiveCondition.
        /// </summary>
        Transform cantAffordOp;
        Button cantAffordBtn;
        Transform cantAffordOpClockTrans;

        /// <summary>
        /// Holds marker nodes above the seat, such as buchuTrans. ShowOutOp keeps at most one of
        /// them active.
        /// </summary>
        Transform outOps;
        Transform buchuTrans;

        /// <summary>
        /// Hidden in Awake and by UpdateState(10); shown only by UpdateState(21).
        /// </summary>
        public GameObject renshuTextGo;

        /// <summary>
        /// Last state given to UpdateState or UpdateByTableSeat. It stays -1 until Awake calls
        /// UpdateState(10). OutCardsHandler returns early unless it is 20 (or islast is set), and
        /// ShowBuchu gives up if it has become 10.
        /// </summary>
        int curStat = -1;
        private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);

        /// <summary>
        /// Added to the clock object at runtime in Awake rather than serialized. OpreateNextCard
        /// restarts its countdown on every turn.
        /// </summary>
        [NonSerialized]
        public TableClock tableClock;

        /// <summary>
        /// After Awake, finalWinLoseFly refers to the same GDYFlyScore component as flyScore, so
        /// final results fly from the same node as per-hand scores.
        /// </summary>
        GDYFlyScore flyScore;
        GDYFlyScore finalWinLoseFly;

        /// <summary>
        /// Last card count passed to ShowLastCardsVoicexxx, used to skip repeating the same warning
        /// voice.
        /// </summary>
        private int localCardNumSave = 0;

        /// <summary>
        /// Indexed by the number of cards in a bomb in OutCardsHandler. It holds entries for counts
        /// 0 through 20, so that index must stay in this range.
        /// </summary>
        private readonly string[] cnNumberString = new string[]{
        "零","一","二","三","四","五","六","七","八","九","十","十一","十二","十三","十四","十五",
        "十六","十七","十八","十九","二十"};

        /// <summary>
        /// Picture node for the finishing rank. DisplayYouPic sets its sprite and shows it;
        /// ResetOrderPic hides it.
        /// </summary>
        private Transform _orderPic;
        private bool _hadSetOrderPic = false;

        /// <summary>
        /// Parent for the instances made by ShowJiefengAni.
        /// </summary>
        private Transform _jiefengNode;

        /// <summary>
        /// Template that OutCardsHandler clones onto the first played card of a type 13 play.
        /// </summary>
        private Transform _zhaTag;

        /// <summary>
        /// Remembered by ShowTouYouAni so that ResetOrderPic can destroy everything spawned under
        /// it.
        /// </summary>
        public Transform touyouParent;

        /// <summary>
        /// Every path below must exist in the prefab. Transform.Find returns null for a missing
        /// name, and the chained GetComponent or .gameObject call would then throw before the rest
        /// of Awake runs.
        /// </summary>
        void Awake()
        {
            ops = transform.Find("OpParent");
            callScoreOp = ops.Find("CallScoreOp");
            call0Btn = callScoreOp.Find("BtnScore_0").GetComponent<Button>();
            call1Btn = callScoreOp.Find("BtnScore_1").GetComponent<Button>();
            call2Btn = callScoreOp.Find("BtnScore_2").GetComponent<Button>();
            call3Btn = callScoreOp.Find("BtnScore_3").GetComponent<Button>();
            call1GrayGo = callScoreOp.Find("BtnScore_1_gray").gameObject;
            call2GrayGo = callScoreOp.Find("BtnScore_2_gray").gameObject;
            callScoreOpClockTrans = callScoreOp.Find("Clock");

            bombMultiRoot = ops.Find("bombMultiRoot").gameObject;
            bombMultiRootUpText = bombMultiRoot.transform.Find("upText").GetComponent<Text>();
            bombMultiRootDownText = bombMultiRoot.transform.Find("downText").GetComponent<Text>();

            activeOp = ops.Find("PlayCardCanNotPassOp");
            activeHintBtn = activeOp.Find("BtnHint").GetComponent<Button>();
            activeOutCardBtn = activeOp.Find("BtnPlayCard").GetComponent<Button>();
            activeOpClockTrans = activeOp.Find("Clock");

            unactiveOp = ops.Find("PlayCardCanPassOp");
            unactivePassBtn = unactiveOp.Find("BtnPass").GetComponent<Button>();
            unactiveHintBtn = unactiveOp.Find("BtnHint").GetComponent<Button>();
            unactiveOutCardBtn = unactiveOp.Find("BtnPlayCard").GetComponent<Button>();
            unactiveOpClockTrans = unactiveOp.Find("Clock");

            cantAffordOp = ops.Find("CantAffordOp");
            cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
            cantAffordOpClockTrans = cantAffordOp.Find("Clock");

            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);

            naozhongObj = transform.Find("Clock").gameObject;
            // The TableClock is added here rather than found, so a second Awake on the same object
            // would add a second component.
            tableClock = naozhongObj.AddComponent<TableClock>();
            tableClock.Init();

            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<GDYFlyScore>();
            flyScore.Init(false);

            outOps = transform.Find("OutOps");
            buchuTrans = outOps.Find("buchu");

            myOutCardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");

            // This node is found two levels up in the hierarchy, under the grandparent's
            // BottomParent, so the seat must sit at that depth inside the table.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            finalWinLoseFly = flyScore;

            _orderPic = transform.Find("orderPic");
            _jiefengNode = transform.Find("jiefengNode");

            _zhaTag = transform.Find("ZhaTag");
            
            // The clock is hidden first. UpdateState(10) then hides every panel and marker, clears
            // played cards and sets curStat to 10, and only after that are the listeners attached.
            naozhongObj.gameObject.SetActive(false);
            UpdateState(10);
            RegisterBtnsFunc();
        }

        /// <summary>
        /// UnityEvent.AddListener appends, so calling this more than once would make each click
        /// play its sound, and for the pass buttons the fx call, once per registration.
        /// </summary>
        private void RegisterBtnsFunc()
        {
            call0Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
            });
            call1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
            });
            call2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
            });
            call3Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
            });
            // Both pass-style buttons also send false and 0 to PlayGDYBombStandbyFx, while the
            // call buttons only play the click sound.
            unactivePassBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false, 0);
            });
            cantAffordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false, 0);
            });
        }

        /// <summary>
        /// Also hides the out-op markers. Destroy only takes effect at the end of the frame, so
        /// childCount does not shrink during the loop and every child is visited; SetActive(false)
        /// hides each one at once.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(myOutCardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Only mode 1 becomes true for the fly call; every other mode value becomes false.
        /// </summary>
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }

        /// <summary>
        /// Uses the last child of outCardList, or the container itself when it is empty. In both
        /// cases BAG_POSITION_ADD is added to x. Children destroyed earlier in the same frame still
        /// count here.
        /// </summary>
        public Vector3 GetLastOutCardPosition()
        {
            int count = myOutCardsTran.childCount;
            Vector3 nodePos;
            if (count > 0)
            {
                nodePos = myOutCardsTran.GetChild(count - 1).position;
            }
            else
            {
                nodePos = myOutCardsTran.position;
            }

            nodePos += new Vector3(MonoSingleton<GDYManager_XL>.Instance.BAG_POSITION_ADD, 0, 0);

            return nodePos;
        }

        /// <summary>
        /// Rebuilds the seat from a server snapshot, usually on reconnect. Unlike UpdateState, it
        /// always clears the played cards for states 10, 12 and 20; other states only update
        /// curStat.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case 10:
                case 12:
                    {
                        ShowOutOp(null);
                        ShowOp(null);
                        ClearOutCards();
                    }
                    break;
                case 20:
                    {
                        ShowOutOp(null);
                        ShowOp(null);

                        ClearOutCards();

                        bool isNewTrick = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.isNewTrick;
                        bool isNewTrickCardSent = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.isNewTrickCardSent;
                        // Nothing more is restored while a new trick has started but its opening
                        // cards have not been sent. In every other case either the turn panel or
                        // the table's top play is restored.
                        if (!isNewTrick || isNewTrickCardSent)
                        {
                            if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                            {
                                // When it is this player's turn, the panel and clock are restored
                                // with the server's remaining time and its can-catch flag.
                                OpreateNextCard(isNewTrick, MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.opLeftTime, MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer);
                            }
                            else
                            {
                                if (!isNewTrick)
                                {
                                    // When this seat made the current top play, those cards are
                                    // rebuilt from topSortCards. Each entry holds the server card
                                    // number at [0] and the value to display at [1]; a card is
                                    // drawn double-backed when the two differ.
                                    if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.topseat == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                    {
                                        foreach (List<int> card in MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.topSortCards)
                                        {
                                            int le = card[1];
                                            bool isDoubleBack = card[1] != card[0];
                                            GameObject currCardObj = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                                            UnityExtension.LocalNormalize(currCardObj.transform);
                                            currCardObj.transform.localScale = MonoSingleton<GDYManager_XL>.Instance.OUT_CARD_SCALE;
                                            var tempTemplate = currCardObj.AddComponent<GDYCardEndComponent>();
                                            tempTemplate.SetCardInfoByServerNum(card[0], le, false, isDoubleBack);
                                            tempTemplate.SetAnDizhuShow(false);
                                            tempTemplate.SetDizhuShow(false);
                                            tempTemplate.SetGrayShow(false);
                                        }

                                    }
                                    else if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.topseat == MonoSingleton<GDYManager_XL>.Instance.leftSeatId &&
                                        MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager_XL>.Instance.rightSeatId &&
                                        MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                    {
                                        ShowOutOp(buchuTrans);
                                    }
                                }
                            }
                        }
                    }
                    break;
                default: { } break;
            }
        }

        /// <summary>
        /// State 10 clears everything and hides renshuTextGo. State 21 clears everything but shows
        /// it. States 12 and 199 hide the panels, markers and clock but leave played cards on the
        /// table. Any other value only updates curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case 10:
                    {
                        ShowOutOp(null);
                        ShowOp(null);
                        ClearOutCards();
                        renshuTextGo.SetActive(false);
                    }
                    break;
                case 21:
                    {
                        ShowOutOp(null);
                        ShowOp(null);
                        ClearOutCards();
                        renshuTextGo.SetActive(true);
                    }
                    break;
                case 12:
                    {
                        ShowOp(null);
                        ShowOutOp(null);
                        naozhongObj.SetActive(false);
                    }
                    break;
                case 199:
                    {
                        ShowOp(null);
                        ShowOutOp(null);
                        naozhongObj.SetActive(false);
                    }
                    break;
                default: { } break;
            }
        }

        /// <summary>
        /// Sets the container's scale to OUT_CARD_SCALE and grays each direct child. Every direct
        /// child must carry a GDYCardEndComponent, which the instances made in this class do.
        /// </summary>
        public void GrayOutAllCard()
        {
            myOutCardsTran.localScale = MonoSingleton<GDYManager_XL>.Instance.OUT_CARD_SCALE;
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).GetComponent<GDYCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Shows a play by this seat. An empty or null outcards means pass. Except when islast is
        /// set, sortCards must be non-null, with entries of [server card number, display value].
        /// islast is used for the hand left over at the end; it bypasses the state check, skips
        /// effects and voices, and grays the cards.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<int> myCards, List<GDYCardEndgameClickable> mycardslist, GameObject _cardPrefab_M,
                int outCardType, int outBombType, string soundBomb = "", int bombLun = 0, int bombNumber = 0, bool islast = false,
                int issvr = 1, List<List<int>> sortCards = null, long finalWinLoseChip = 0)
        {
            string soundpai = "";
            bool hasChuPai = false;
            if (curStat != 20 && !islast)
            {
                return;
            }

            //生成新的牌，删掉原有的牌
            bool _isPlayShunVoice = false;
            // A pass with islast set only hides the markers, because nothing else in this method
            // runs for that case.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (!islast)
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_MY", buchuTrans, 1);
                    bool isLeftNotDizhu = MonoSingleton<GDYManager_XL>.Instance.leftSeatId != MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId;
                    bool isMyNotDizhu = MonoSingleton<GDYManager_XL>.Instance.mySeatId != MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId;
                    // The pass voice depends on the gender, whether the left seat and this seat
                    // are not the dizhu seat, and the manager's topcards.
                    soundpai = TableVoiceHelper.YaoBuQi(
                        MonoSingleton<GDYManager_XL>.Instance.myGender,
                        isLeftNotDizhu, MonoSingleton<GDYManager_XL>.Instance.topcards, isMyNotDizhu);
                    if (soundpai != null)
                    {
                        SoundMgr.Instance.PlayVoice(soundpai);
                    }

                    ShowOp(null);
                    // The buchu marker appears after ShowBuchu's delay. Showing it here at once
                    // would hide it again on the same frame when ShowOutOp(null) is called.
                    StartCoroutine(ShowBuchu());
                    return;
                }
            }
            else
            {
                ShowOutOp(null);
                ShowOp(null);
                if (!islast)
                {
                    // Type 6 gets the shunzi effect and voice. The flag is also passed to the
                    // out-card animation below.
                    if (outCardType == 6)
                    {
                        _isPlayShunVoice = true;
                        GDYTableFxCtrl_XL.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran,
                            3f, false, 0, false);
                        SoundMgr.Instance.PlayVoice("shunzi");
                    }
                    else if (outCardType == 13 || outCardType == 14)
                    {
                        string strBombEff = "";
                        if (bombLun == 1)
                        {
                            if (outBombType == 3)
                                strBombEff = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab";
                            else if (outBombType == 4)
                                strBombEff = "DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab";
                            else if (outBombType == 2 || outBombType >= 5)
                                strBombEff = "DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab";
                        }
                        else if (bombLun == 2)
                        {
                            if (outBombType == 3)
                                strBombEff = "DDZ_gandengyan_zhadan_4/erlunzha_02_01_zhishengji_use.prefab";
                            else if (outBombType == 4)
                                strBombEff = "DDZ_gandengyan_zhadan_4/erlunzha_02_02_hongzhaji_use.prefab";
                            else if (outBombType == 2 || outBombType >= 5)
                                strBombEff = "DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidiei_use.prefab";
                        }
                        else if (bombLun == 3)
                        {
                            if (outBombType == 3)
                                strBombEff = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_use.prefab";
                            else if (outBombType == 4)
                                strBombEff = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_use.prefab";
                            else if (outBombType == 2 || outBombType >= 5)
                                strBombEff = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_use.prefab";
                        }
                        else if (bombLun == 4)
                        {
                            strBombEff = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab";
                        }

                        var bombContanier = transform.parent.parent.Find("EffectPool/BombParent");
                        GDYTableFxCtrl_XL.Instance.PlayGDYBombBoomFx(transform.parent.parent.Find("BottomParent/FxPai"),
                            bombLun, bombNumber, outBombType, strBombEff, bombContanier, new Vector3(-105, 40, 0), true);
                    }
                }

                //排序用的数据
                if (islast)
                {
                    // For the leftover hand, each card is paired with itself, so [0] and [1] are
                    // equal. Whether it is double-backed is then decided only by the wild-card
                    // check below.
                    sortCards = new List<List<int>>();
                    foreach (int orCard in outcards)
                    {
                        sortCards.Add(new List<int>() { orCard, orCard });
                    }
                }

                foreach (List<int> card in sortCards)
                {
                    int le = card[1];
                    bool isDoubleBack = card[1] != card[0];
                    if (islast)
                    {
                        int point = GDYCardAnalyser.GetPointOfCard(card[0]);
                        // Only cards whose point is one of the two wild points are drawn
                        // double-backed for the final hand.
                        if (point == GDYCardAnalyser.WILD_3_POINT || point == GDYCardAnalyser.WILD_4_POINT)
                        {
                            isDoubleBack = true;
                        }
                        else
                        {
                            isDoubleBack = false;
                        }
                    }
                    // Each entry takes the first active hand card with the same number. Server
                    // plays (issvr not 0) accept it even if unselected. The hand card is hidden
                    // and the search stops, so duplicate card numbers land on different hand
                    // cards. An entry with no match produces no played card.
                    for (int i = 0; i < mycardslist.Count; i++)
                    {
                        var eachcard = mycardslist[i];
                        if (card[0] == eachcard.cardnum)
                        {
                            if (issvr != 0 || eachcard.IsSelected())
                            {
                                if (eachcard.gameObject.activeSelf)
                                {
                                    GameObject currCardObj = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                                    UnityExtension.LocalNormalize(currCardObj.transform);
                                    currCardObj.transform.localScale = MonoSingleton<GDYManager_XL>.Instance.OUT_CARD_SCALE;
                                    var end = currCardObj.AddComponent<GDYCardEndComponent>();
                                    end.SetCardInfoByServerNum(card[0], le, false, isDoubleBack, islast);
                                    end.SetAnDizhuShow(false);
                                    end.SetDizhuShow(false);
                                    end.SetGrayShow(islast);
                                    eachcard.gameObject.SetActive(false);
                                    break;
                                }
                            }
                        }
                    }
                }

                // At least one played card must exist, because GetChild(0) throws on an empty
                // container. The tag is parented to the first card, not to the container, so
                // GrayOutAllCard never sees it as a card.
                if(outCardType == 13)
                {
                    Transform firstCardTransform = myOutCardsTran.GetChild(0);
                    Transform zhaTag = GameObject.Instantiate(_zhaTag, firstCardTransform);
                    Text zhaText = zhaTag.Find("Text").GetComponent<Text>();
                    zhaTag.localPosition = new Vector3(-60f, 0f);
                    zhaTag.localScale = Vector3.one * 1.3f;
                    zhaTag.gameObject.SetActiveEx(true);
                    // The taller tag is used for plays of more than 10 cards. For example, 5 cards
                    // get height 65 and the text cnNumberString[5] followed by the suffix.
                    if (outcards.Count > 10)
                    {
                        zhaTag.GetComponent<RectTransform>().sizeDelta = new Vector2(26f, 90f);
                    }
                    else
                    {
                        zhaTag.GetComponent<RectTransform>().sizeDelta = new Vector2(26f, 65f);
                    }
                    // Three or more cards use the numeral text, and exactly two use the fixed
                    // two-card text. A single card keeps whatever text the template has.
                    if (outcards.Count >= 3)
                    {
                        zhaText.text = cnNumberString[outcards.Count] + "星";
                    }
                    else if (outcards.Count == 2)
                    {
                        zhaText.text = "王炸";
                    }
                }

                /*作用只为表现*/
                bool isLastCard = myCards.Count < 1;

                //出牌特效
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGDY_XL(
                    isLastCard, (outCardType == 13 || outCardType == 14),
                    new Vector3(0, 15, 0),
                    myOutCardsTran, myoutCardEffTran, outcards, "selfSeat",
                    _isPlayShunVoice, outCardType);

                //出牌声音表现
                if (!islast)
                {
                    if (hasChuPai)
                    {
                        //说明已经播放过起牌语音了，就不应该继续后面的代码
                        return;
                    }

                    // The voice is chosen from the display values at [1] of each entry, not from
                    // the server card numbers.
                    List<int> outcomps = new List<int>();
                    foreach (List<int> cons in sortCards)
                    {
                        outcomps.Add(cons[1]);
                    }

                    soundpai = TableVoiceHelper.ChuPai(MonoSingleton<GDYManager_XL>.Instance.myGender, outcomps, outCardType, outBombType);

                    if (soundpai != null)
                    {
                        SoundMgr.Instance.PlayVoice(soundpai);
                    }

                    // The bomb voice is an extra sound played after the play voice, and only when
                    // the caller supplies one.
                    if (soundBomb != "")
                    {
                        SoundMgr.Instance.PlayVoice(soundBomb);
                    }
                }
            }
        }

        /// <summary>
        /// Starts the fly as its own coroutine and finishes after one frame, so a caller that
        /// yields on this does not wait for the fly to end.
        /// </summary>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false, 0));
            yield return null;
        }

        IEnumerator ShowBuchu()
        {
            // The delay runs before the marker appears. If UpdateState(10) runs in the meantime,
            // the marker is not shown. ResetOrderPic's StopAllCoroutines also cancels it.
            yield return new WaitForSeconds(1.068f);
            if (curStat == 10)
            {
                yield break;
            }
            ShowOutOp(buchuTrans);
        }

        /// <summary>
        /// Shows the turn panel and starts the countdown from now for selfOpTime. A new round
        /// always gets the panel without pass. A follow with canCatchCards 0 gets the can't-afford
        /// panel and raises the guide event.
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
        {
            ShowOutOp(null);
            if (newRound)
            {
                ShowOp(activeOp);
                SetClockParent(activeOpClockTrans);
            }
            else
            {
                if (canCatchCards == 0)
                {
                    ShowOp(cantAffordOp);
                    SetClockParent(cantAffordOpClockTrans);
                    //做一个要不起状态的引导通知
                    EventCenter.Instance.SendEvent(TableConst.Event.CantAffordUIOP_XL);
                }
                else
                {
                    // In tuoguan with cards that can be played, neither ShowOp nor SetClockParent
                    // is called. The previous panel and clock position stay as they were, but the
                    // countdown still restarts below.
                    if (!MonoSingleton<GDYManager_XL>.Instance.isTuoGuan)
                    {
                        ShowOp(unactiveOp);
                        SetClockParent(unactiveOpClockTrans);
                    }
                }
            }

            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Shown only beside one of the two play panels. It is placed at y 10 under the panel's x
        /// (173 or 288), then slid to local y 95 over 0.2 s. The completion callback snaps
        /// anchoredPosition to the same x with y 95.
        /// </summary>
        public void ShowBombMultiRoot(int bombSettle, int multi, bool show)
        {
            if (!show)
            {
                bombMultiRoot.SetActiveEx(false);
                return;
            }
            if (!activeOp.gameObject.activeSelf && !unactiveOp.gameObject.activeSelf)
            {
                //如果出牌操作都没有的话，不显示当次炸弹倍数
                bombMultiRoot.SetActiveEx(false);
                return;
            }
            //设置好位置，防止闪烁
            if (activeOp.gameObject.activeSelf)
            {
                bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(173f, 10f);
            }
            if (unactiveOp.gameObject.activeSelf)
            {
                bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(288f, 10f);
            }
            bombMultiRootUpText.text = string.Format("{0}轮炸总", bombSettle);
            bombMultiRootDownText.text = string.Format("{0}倍", GameCommon.ConvertLongNum2DisplayStr(multi));
            bombMultiRoot.SetActiveEx(true);
            // DOKill stops any slide still running from an earlier call, so repeated calls do not
            // stack tweens on the same transform.
            bombMultiRoot.transform.DOKill();
            bombMultiRoot.transform.DOLocalMoveY(95f, 0.2f).onComplete = () =>
            {
                //做一下位置偏移修正
                if (activeOp.gameObject.activeSelf)
                {
                    bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(173f, 95f);
                }
                if (unactiveOp.gameObject.activeSelf)
                {
                    bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(288f, 95f);
                }
            };
        }

        /// <summary>
        /// Card types 4, 5 and 9, then 10, and then 11 and 12 are reordered by the matching
        /// GDYCardHelper sort. Any other type returns the very list that was passed in.
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> sortcards = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    sortcards = GDYCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    sortcards = GDYCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    sortcards = GDYCardHelper.SortSidai(outsortcards);
                    break;
                case 1:
                case 14:
                default:
                    sortcards = outsortcards;
                    break;
            }
            return sortcards;
        }

        /// <summary>
        /// Passing null hides every child of ops. The bomb-active event gets 1 only when
        /// cantAffordOp is the panel shown, and 0 otherwise, including for null.
        /// </summary>
        void ShowOp(Transform curOp)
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
            int isAllGray = curOp == cantAffordOp? 1 : 0;
            EventCenter.Instance.SendEvent(EventId.SetGDYBombActiveCondition, isAllGray);
        }

        /// <summary>
        /// Same toggle as ShowOp for the marker nodes, but it sends no event.
        /// </summary>
        void ShowOutOp(Transform curOp)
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

        /// <summary>
        /// SetParent keeps the world position, so the local position is recomputed. Zeroing x and z
        /// then centers the clock under the new Clock node while keeping its computed local y.
        /// </summary>
        void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);
            var naozhongY = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, naozhongY, 0);
        }

        /// <summary>
        /// Plays the warning voice for 1 or 2 cards left, but only when the count differs from the
        /// last call. Any other count is stored too, so 2, 2, 1, 5, 2 plays on the first, third and
        /// fifth calls.
        /// </summary>
        public void ShowLastCardsVoicexxx(int num)
        {
            if (num > 0 && num < 3)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;

                    var soundpai = TableVoiceHelper.BaoPai(MonoSingleton<GDYManager_XL>.Instance.myGender, num);

                    if (soundpai != null)
                    {
                        SoundMgr.Instance.PlayVoice(soundpai);
                        return;
                    }
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }

        /// <summary>
        /// Unlike the method above, this plays the voice for 1 or 2 on every call.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                var soundpai = TableVoiceHelper.BaoPai(MonoSingleton<GDYManager_XL>.Instance.myGender, num);

                if (soundpai != null)
                {
                    SoundMgr.Instance.PlayVoice(soundpai);
                }
            }
        }
        
        /// <summary>
        /// Marks the order picture as set and remembers the parent before the animation has played,
        /// so ResetOrderPic can clean up even while the coroutine is still waiting.
        /// </summary>
        public void ShowTouYouAni(GameObject go, GameObject dabaichui, Transform goParent, int rank, bool isUseDabaichui = false)
        {
            _hadSetOrderPic = true;
            touyouParent = goParent;
            StartCoroutine(BeginShowTouYouAni(go, dabaichui, goParent, rank, isUseDabaichui));
        }

        IEnumerator BeginShowTouYouAni(GameObject go, GameObject dabaichui, Transform goParent, int rank, bool isUseDabaichui = false)
        {
            // Ends at once if any of the three objects is missing, so no animation, voice or
            // picture follows.
            if (go == null || dabaichui == null || goParent == null)
            {
                yield break;
            }

            yield return new WaitForSeconds(1.3f);

            GameObject newObj = null;
            // Only rank 1 with isUseDabaichui uses the Animator prefab. Every other case uses the
            // Spine prefab, where ranks above 2 share the third animation played once on track 0.
            if (rank == 1 && isUseDabaichui)
            {
                newObj = GameObject.Instantiate(dabaichui, goParent);
                newObj.SetActiveEx(true);
                var anim = newObj.GetComponent<Animator>();
                if (anim != null)
                {
                    string stateName = "touyou";
                    anim.Play(stateName);
                }
            }
            else
            {
                newObj = GameObject.Instantiate(go, goParent);
                newObj.SetActiveEx(true);
                var skelGraphic = newObj.GetComponent<SkeletonGraphic>();
                if (skelGraphic != null)
                {
                    string animName = "";
                    if (rank == 1)
                    {
                        animName = "GD_paizhuo_touyou_Animation";
                    }
                    else if (rank == 2)
                    {
                        animName = "GD_paizhuo_eryou_Animation";
                    }
                    else
                    {
                        animName = "GD_paizhuo_sanyou_Animation";
                    }
                    skelGraphic.AnimationState.SetAnimation(0, animName, false);
                }
            }
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<GDYManager_XL>.Instance.myGender, rank));
            // The instance stays in place for 2 s, then shrinks and flies to the order picture
            // over 0.3 s. It is destroyed when the move completes, and the rank picture is shown
            // at that point.
            yield return new WaitForSeconds(2f);
            newObj.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.3f);
            newObj.transform.DOMove(_orderPic.position, 0.3f).onComplete = () =>
            {
                Destroy(newObj);
                if (_orderPic != null)
                {
                    DisplayYouPic(rank);
                }
            };
        }

        /// <summary>
        /// Only orders 1 to 4 are accepted. Order 4 keeps the default picture name and orders 1 to
        /// 3 replace it. The sprite loads asynchronously, so the flag is set before the picture
        /// becomes visible.
        /// </summary>
        public void DisplayYouPic(int order)
        {
            if (order < 1 || order > 4)
            {
                return;
            }
            string picName = "guan_egg_head_mo_you.png";
            if (order == 1)
            {
                picName = "guan_egg_head_tou_you.png";
            }
            else if (order == 2)
            {
                picName = "guan_egg_head_er_you.png";
            }
            else if (order == 3)
            {
                picName = "guan_egg_head_san_you.png";
            }
            var spriteAssetPath = "UI/Atlas/guanegg/" + picName;
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(spriteAssetPath, typeof(Sprite), (obj) =>
            {
                // The callback may run after the node has been destroyed or after a failed load,
                // and in either case it does nothing.
                if (_orderPic == null || obj == null)
                {
                    return;
                }
                if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
                {
                    _orderPic.GetComponent<Image>().sprite = obj as Sprite;
                }
                _orderPic.gameObject.SetActiveEx(true);
            });
            _hadSetOrderPic = true;
        }

        /// <summary>
        /// The instance is not stored in a field, so ResetOrderPic does not remove it.
        /// </summary>
        public void ShowJiefengAni(GameObject prefab)
        {
            var newAni = GameObject.Instantiate(prefab, _jiefengNode);
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetJieFengVoiceName(MonoSingleton<GDYManager_XL>.Instance.myGender));
        }

        /// <summary>
        /// StopAllCoroutines also stops every other coroutine started on this behaviour, including
        /// pending buchu markers and score flies. Children of touyouParent are destroyed last to
        /// first.
        /// </summary>
        public void ResetOrderPic()
        {
            StopAllCoroutines();
            if (touyouParent != null)
            {
                for (int i = touyouParent.childCount - 1; i >= 0; i--)
                {
                    Destroy(touyouParent.GetChild(i).gameObject);
                }
            }
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }
    }
}
