/*
 * Drives the local player's seat on a card table: the action button panels, the turn clock, the
 * cards this player has played, pass and bomb feedback, and the finishing-rank animation. Awake
 * looks up every child by a fixed name and puts the seat in state 10. After that, table code calls
 * UpdateState or UpdateByTableSeat to set curStat, and OpreateNextCard to open a panel when it is
 * this player's turn. A play is usually drawn twice: once locally by OutCardsFront or a pass
 * button, and again when the result reaches OutCardsHandler. The preOutResponse and
 * prePassResponse flags link the two calls so that the pass effect does not play a second time,
 * and so that the animation call is told whether the local preview already ran.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using QFramework;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GDYMyPlayerComment_XL : MonoBehaviour
    {
        /// <summary>
        /// Alarm-clock root. Awake hides it, SetClockParent moves it under whichever panel's Clock
        /// slot is in use, and UpdateState hides it again for states 12 and 199.
        /// </summary>
        private GameObject naozhongObj; //闹钟的根节点
        private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);
        private Transform myOutCardsTran;
        private Transform myoutCardEffTran;
        private Transform fxUiPosTran;
        private Transform ops;
        private Transform activeOp;
        private Button activeHintBtn;
        public Button activeOutCardBtn;
        private Transform activeOpClockTrans;
        private Transform unactiveOp;
        private Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        private Transform unactiveOpClockTrans;
        private Transform cantAffordOp;
        private Button cantAffordBtn;
        private Transform cantAffordOpClockTrans;
        private GameObject bombMultiRoot;
        private Text bombMultiRootUpText;
        private Text bombMultiRootDownText;
        private GameObject bombMultiLimit;
        private Transform outOps;
        private Transform buchuTrans;
        /// <summary>
        /// Last seat state from UpdateState or UpdateByTableSeat. OutCardsHandler ignores non-final
        /// plays unless this is 20, and ShowBuchu cancels itself if this has become 10.
        /// </summary>
        private int curStat = -1;

        public GameObject renshuTextGo;

        /// <summary>
        /// Chinese numeral words indexed by number, 0 through 20. The bomb tag indexes it by the
        /// played card count, so it covers counts up to 20.
        /// </summary>
        private readonly string[] cnNumberString = {"零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二", "十三",
                "十四", "十五", "十六", "十七", "十八", "十九", "二十"};

        public TableClock tableClock;
        private GDYFlyScore flyScore;
        private GDYFlyScore finalWinLoseFly;
        /// <summary>
        /// Last remaining-card count seen by ShowLastCardsVoicexxx, so the announcement is not
        /// repeated for the same count.
        /// </summary>
        private int localCardNumSave;
        private Transform _orderPic;
        private bool _hadSetOrderPic;
        private Transform _jiefengNode;
        private Transform _zhaTag;
        /// <summary>
        /// Set when a pass was drawn locally before the server echo, so the echo's
        /// PassCardResponse(false) only hides the panels instead of replaying the pass effect.
        /// </summary>
        private bool prePassResponse;
        /// <summary>
        /// Set by OutCardsFront after a local preview of a play. OutCardsHandler reads it once,
        /// clears it, and passes it to the out-card animation.
        /// </summary>
        private bool preOutResponse;

        /// <summary>
        /// Resolves all UI references by child path, so renaming any of these children breaks this
        /// method with a null reference. Then resets to state 10 and styles and wires the buttons.
        /// </summary>
        private void Awake()
        {
            ops = transform.Find("OpParent");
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
            tableClock = naozhongObj.AddComponent<TableClock>();
            tableClock.Init();

            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<GDYFlyScore>();
            flyScore.Init(false);
            outOps = transform.Find("OutOps");
            buchuTrans = outOps.Find("buchu");

            myOutCardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");
            // The effects anchor lives under the grandparent's BottomParent, so this component
            // must sit two levels below the table root.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");
            bombMultiRoot = ops.Find("bombMultiRoot").gameObject;
            bombMultiRootUpText = bombMultiRoot.transform.Find("upText").GetComponent<Text>();
            bombMultiRootDownText = bombMultiRoot.transform.Find("downText").GetComponent<Text>();
            bombMultiLimit = bombMultiRoot.transform.Find("bombMultiLimit").gameObject;
            // The final win/lose flight reuses the same GDYFlyScore instance as per-play scores,
            // so the two share one display.
            finalWinLoseFly = flyScore;
            _orderPic = transform.Find("orderPic");
            _jiefengNode = transform.Find("jiefengNode");
            _zhaTag = transform.Find("ZhaTag");
            naozhongObj.gameObject.SetActive(false);
            // Must run after ops, outOps, myOutCardsTran and renshuTextGo are assigned, because
            // state 10 hides panels, clears cards and hides the text.
            UpdateState(10);
            RegisterBtnsFunc();

            UpdateOperateBtn();
        }

        /// <summary>
        /// 刷新出牌按钮样式
        /// </summary>
        private void UpdateOperateBtn()
        {
            Image activeHintImg = activeOp.Find("BtnHint").GetComponent<Image>();
            Image activeOutCardImg = activeOp.Find("BtnPlayCard").GetComponent<Image>();
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(activeHintImg, "blue");
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(activeOutCardImg, "yellow");

            Image unactivePassImg = unactiveOp.Find("BtnPass").GetComponent<Image>();
            Image unactiveHintImg = unactiveOp.Find("BtnHint").GetComponent<Image>();
            Image unactiveOutCardImg = unactiveOp.Find("BtnPlayCard").GetComponent<Image>();
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(unactivePassImg, "blue");
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(unactiveHintImg, "blue");
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(unactiveOutCardImg, "yellow");

            Image cantAffordImg = cantAffordOp.Find("BtnPass").GetComponent<Image>();
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(cantAffordImg, "blue");
        }

        /// <summary>
        /// Adds listeners only to the two pass buttons. The hint and play buttons get none here.
        /// </summary>
        private void RegisterBtnsFunc()
        {
            unactivePassBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false);
                // An empty card list is sent as the pass move, along with room, table, seat and
                // ccrc from the managers.
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId,
                    GDYManager_XL.Instance.tableInfo.tableId,
                    GDYManager_XL.Instance.mySeatId, GDYManager_XL.Instance.ccrc);
                // Shows the pass feedback right away and sets prePassResponse, so the later empty
                // play from OutCardsHandler does not repeat it.
                PassCardResponse(true);
            });

            cantAffordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false);
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId,
                    GDYManager_XL.Instance.tableInfo.tableId,
                    GDYManager_XL.Instance.mySeatId, GDYManager_XL.Instance.ccrc);
                PassCardResponse(true);
            });
        }

        /// <summary>
        /// 清除出牌列表
        /// </summary>
        /// <param name="isDestroy"></param>
        public void ClearOutCards(bool isDestroy = true)
        {
            ShowOutOp(null);
            for (int i = myOutCardsTran.childCount - 1; i >= 0; i--)
            {
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                if (isDestroy)
                {
                    // DestroyImmediate removes the child from the list at once, which is why the
                    // loop counts down: counting up would skip the child that moves into the freed
                    // index.
                    DestroyImmediate(myOutCardsTran.GetChild(i).gameObject);
                }
            }
        }

        /// <summary>
        /// Runs the score flight as a coroutine on this component, so ResetOrderPic's
        /// StopAllCoroutines also stops it. Only mode 1 passes true.
        /// </summary>
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1
                ? true
                : false, burstCount));
        }

        /// <summary>
        /// Returns the world position of the rightmost played card, or of the empty container when
        /// none is shown, shifted along x by BAG_POSITION_ADD. For example, with three cards it
        /// uses child 2's position plus that offset.
        /// </summary>
        public Vector3 GetLastOutCardPosition()
        {
            int childCount = myOutCardsTran.childCount;
            Vector3 vec;
            if (childCount > 0)
            {
                vec = myOutCardsTran.GetChild(childCount - 1).position;
            }
            else
            {
                vec = myOutCardsTran.position;
            }

            vec += new Vector3(GDYManager_XL.Instance.BAG_POSITION_ADD, 0, 0);
            return vec;
        }

        /// <summary>
        /// 通过数据刷新界面
        /// </summary>
        /// <param name="tseat"></param>
        /// <param name="tablestat"></param>
        /// <param name="_cardPrefab_M"></param>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                //等待其他玩家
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
                    bool isNewTrick = GDYManager_XL.Instance.tableInfo.stat.isNewTrick;
                    bool newCardSent = GDYManager_XL.Instance.tableInfo.stat.isNewTrickCardSent;

                    // On a new trick, nothing is shown until isNewTrickCardSent is true. On a
                    // trick already in progress, the state is always restored.
                    if (!isNewTrick || newCardSent)
                    {
                        // When it is this seat's turn, the panel and clock are restored with the
                        // server's remaining time and catch flag.
                        if (GDYManager_XL.Instance.tableInfo.stat.nowop == GDYManager_XL.Instance.mySeatId)
                        {
                            OpreateNextCard(isNewTrick, GDYManager_XL.Instance.tableInfo.stat.opLeftTime, GDYManager_XL.Instance.canCatchCardsServer);
                        }
                        else
                        {
                            if (!isNewTrick)
                            {
                                // When this seat holds the current top play, its cards are
                                // re-created from topSortCards. Index 0 is the card number and
                                // index 1 the value shown, and a mismatch marks the card as
                                // collected.
                                if (GDYManager_XL.Instance.tableInfo.stat.topseat == GDYManager_XL.Instance.mySeatId)
                                {
                                    foreach (var item in GDYManager_XL.Instance.tableInfo.stat.topSortCards)
                                    {
                                        int cardNum = item[1];
                                        bool collected = item[1] != item[0];
                                        GameObject cardObj = Instantiate(_cardPrefab_M, myOutCardsTran);
                                        cardObj.transform.LocalNormalize();
                                        cardObj.transform.localScale = GDYManager_XL.Instance.OUT_CARD_SCALE;
                                        GDYCardEndComponent cardScript = cardObj.AddComponent<GDYCardEndComponent>();
                                        cardScript.SetCardInfoByServerNum(item[0], cardNum, false, collected);
                                        cardScript.SetAnDizhuShow(false);
                                        cardScript.SetDizhuShow(false);
                                        cardScript.SetGrayShow(false);
                                    }
                                }
                                else if (GDYManager_XL.Instance.tableInfo.stat.topseat == GDYManager_XL.Instance.leftSeatId &&
                                         GDYManager_XL.Instance.tableInfo.stat.nowop == GDYManager_XL.Instance.rightSeatId && GDYManager_XL.Instance.tableInfo.stat.nowop == GDYManager_XL.Instance.oppositeSeatId)
                                {
                                    ShowOutOp(buchuTrans);
                                }
                            }
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Sets curStat and changes the visuals for known states. 10 and 21 clear panels and cards
        /// and hide or show renshuText. 12 and 199 hide panels and the clock but keep the played
        /// cards. 20 only records the state, and unlisted states change nothing but curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                //未开始
                case 10:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    renshuTextGo.SetActive(false);
                    break;
                case 21:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    renshuTextGo.SetActive(true);
                    break;
                case 12:
                    ShowOp(null);
                    ShowOutOp(null);
                    naozhongObj.SetActive(false);
                    break;
                case 199:
                    ShowOp(null);
                    ShowOutOp(null);
                    naozhongObj.SetActive(false);
                    break;
                case 20:
                    break;
            }
        }

        //结束时，将出的牌变灰
        public void GrayOutAllCard()
        {
            myOutCardsTran.localScale = GDYManager_XL.Instance.OUT_CARD_SCALE;
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).GetComponent<GDYCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// 生成出牌
        /// </summary>
        /// <param name="outcards"></param>
        /// <param name="myCards"></param>
        /// <param name="mycardslist"></param>
        /// <param name="_cardPrefab_M"></param>
        /// <param name="outCardType"></param>
        /// <param name="outBombType"></param>
        /// <param name="soundBomb"></param>
        /// <param name="bombLun"></param>
        /// <param name="bombNumber"></param>
        /// <param name="islast"></param>
        /// <param name="issvr"></param>
        /// <param name="sortCards"></param>
        /// <param name="finalWinLoseChip"></param>
        public void OutCardsHandler(List<int> outcards, List<int> myCards, List<GDYCardEndgameClickable> mycardslist
            , GameObject _cardPrefab_M, int outCardType, int outBombType, string soundBomb = "", int bombLun = 0, int bombNumber = 0, bool islast = false, 
            int issvr = 1, List<List<int>> sortCards = null, long finalWinLoseChip = 0)
        {
            string soundCardts = "";
            bool muted = false;

            // Non-final plays are ignored unless the seat is in state 20.
            if (curStat != 20 && !islast)
            {
                return;
            }

            bool isShunzi = false;

            if (outcards == null || outcards.Count == 0)
            {
                ClearOutCards(false);
                ShowOutOp(null);

                // An end-of-game reveal with no cards does not play pass feedback.
                if (!islast)
                {
                    PassCardResponse(false);
                }
            }
            else
            {
                // Reads the preview flag and clears it before any drawing, so the next play starts
                // with a false flag.
                bool _preOutResponse = preOutResponse;
                preOutResponse = false;

                // Keeps the existing card objects so the loop below can reuse them by index
                // instead of creating new ones.
                ClearOutCards(false);
                ShowOp(null);

                if (!islast)
                {
                    // Type 6 plays the shunzi effect and voice. Types 13 and 14 choose a bomb
                    // effect by bombLun and outBombType.
                    if (outCardType == 6)
                    {
                        isShunzi = true;
                        GDYTableFxCtrl_XL.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
                        SoundMgr.Instance.PlayVoice("shunzi");
                    }
                    else if (outCardType == 13 || outCardType == 14)
                    {
                        string fx = "";

                        // For rounds 1 to 3: outBombType 3 picks the first prefab, 4 the second,
                        // and 2 or any value of 5 and above the third. Round 4 uses one prefab for
                        // every type. Any other combination leaves fx empty, and it is still
                        // passed on.
                        if (bombLun == 1)
                        {
                            if (outBombType == 3)
                            {
                                fx = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab";
                            }
                            else if (outBombType == 4)
                            {
                                fx = "DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab";
                            }
                            else if (outBombType == 2 || outBombType >= 5)
                            {
                                fx = "DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab";
                            }
                        }
                        else if (bombLun == 2)
                        {
                            if (outBombType == 3)
                            {
                                fx = "DDZ_gandengyan_zhadan_4/erlunzha_02_01_zhishengji_use.prefab";
                            }
                            else if (outBombType == 4)
                            {
                                fx = "DDZ_gandengyan_zhadan_4/erlunzha_02_02_hongzhaji_use.prefab";
                            }
                            else if (outBombType == 2 || outBombType >= 5)
                            {
                                fx = "DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidiei_use.prefab";
                            }
                        }
                        else if (bombLun == 3)
                        {
                            if (outBombType == 3)
                            {
                                fx = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_use.prefab";
                            }
                            else if (outBombType == 4)
                            {
                                fx = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_use.prefab";
                            }
                            else if (outBombType == 2 || outBombType >= 5)
                            {
                                fx = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_use.prefab";
                            }
                        }
                        else if (bombLun == 4)
                        {
                            fx = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab";
                        }

                        Transform _bombParentTS = transform.parent.parent.Find("EffectPool/BombParent");
                        GDYTableFxCtrl_XL.Instance.PlayGDYBombBoomFx(transform.parent.parent.Find("BottomParent/FxPai"), bombLun, bombNumber,
                            outBombType, fx, _bombParentTS, new Vector3(-105f, 40f, 0f), true);
                    }
                }

                // Final reveals get no sorted pairs from the caller. Each card becomes [c, c], so
                // index 0 and index 1 always match.
                if (islast)
                {
                    // 如果是报牌，按异常容错
                    sortCards = new List<List<int>>();
                    foreach (int c in outcards)
                    {
                        sortCards.Add(new List<int>() { c, c });
                    }
                }

                // j is the slot index and advances once per sorted entry, even if no hand card
                // matched. Slot j therefore always lines up with sortCards[j].
                int j = 0;
                foreach (var sortCard in sortCards)
                {
                    int serverNum = sortCard[1];
                    bool collected = sortCard[1] != sortCard[0];

                    // For final reveals, collected is recomputed from the card's point: true only
                    // for the WILD_3 and WILD_4 points.
                    if (islast)
                    {
                        int point = GDYCardAnalyser.GetPointOfCard(sortCard[0]);

                        if (point == GDYCardAnalyser.WILD_3_POINT || point == GDYCardAnalyser.WILD_4_POINT)
                        {
                            collected = true;
                        }
                        else
                        {
                            collected = false;
                        }
                    }

                    foreach (GDYCardEndgameClickable card in mycardslist)
                    {
                        // With issvr non-zero, any hand card with a matching number is used. With
                        // issvr 0, the card must also be selected. The first match is hidden from
                        // the hand and the loop stops.
                        if (sortCard[0] == card.cardnum && (issvr != 0 || card.IsSelected()))
                        {
                            GameObject outCard;
                            if (j < myOutCardsTran.childCount)
                            {
                                outCard = myOutCardsTran.GetChild(j).gameObject;
                                // A reused slot may still carry a bomb tag from the last play.
                                // Instantiate names copies with a "(Clone)" suffix, so that is the
                                // name searched for and removed.
                                Transform oldTag = outCard.transform.Find(_zhaTag.name + "(Clone)");
                                if (oldTag != null)
                                {
                                    DestroyImmediate(oldTag.gameObject);
                                }
                            }
                            else
                            {
                                outCard = Instantiate(_cardPrefab_M, myOutCardsTran);
                            }

                            outCard.transform.LocalNormalize();
                            outCard.transform.localScale = GDYManager_XL.Instance.OUT_CARD_SCALE;
                            GDYCardEndComponent cardEnd = outCard.TryAddComponent<GDYCardEndComponent>();
                            cardEnd.SetCardInfoByServerNum(sortCard[0], serverNum, false, collected, islast);
                            cardEnd.SetAnDizhuShow(false);
                            cardEnd.SetDizhuShow(false);
                            cardEnd.SetGrayShow(islast);
                            card.gameObject.SetActive(false);
                            outCard.SetActiveEx(true);
                            break;
                        }
                    }

                    j++;
                }

                //加Z特效
                if (outCardType == 13)
                {
                    Transform btrans = myOutCardsTran.GetChild(0);
                    Transform ztag = Instantiate(_zhaTag, btrans);
                    Text ts = ztag.Find("Text").GetComponent<Text>();
                    ztag.localPosition = new Vector3(-60, 0, 0);
                    ztag.localScale = Vector3.one * 1.3f;
                    ztag.gameObject.SetActiveEx(true);
                    if(outcards.Count > 10)
                    {
                        ztag.GetComponent<RectTransform>().sizeDelta = new Vector2(26, 90);
                    }
                    else
                    {
                        ztag.GetComponent<RectTransform>().sizeDelta = new Vector2(26, 65);
                    }

                    if (outcards.Count >= 3)
                    {                        
                        ts.text = cnNumberString[outcards.Count] + "星";
                    }
                    else if (outcards.Count == 2) //王炸
                    {
                        ts.text = "王炸";
                    }
                }

                // An empty myCards means this play used up the hand, which the animation is told
                // along with whether the type is 13 or 14.
                bool isLastcard = myCards.Count < 1;
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGDY_XL(isLastcard, outCardType == 13 || outCardType == 14, new Vector3(0, 15f, 0), myOutCardsTran,
                    myoutCardEffTran, outcards, "selfSeat", isShunzi, outCardType, _preOutResponse);

                if (!islast)
                {
                    if (muted)
                    {
                        return;
                    }

                    // The voice is chosen from each entry's displayed value (index 1), not the
                    // hand card number.
                    List<int> sortOnlyCards = new List<int>();
                    foreach (List<int> sortCard in sortCards)
                    {
                        sortOnlyCards.Add(sortCard[1]);
                    }
                    soundCardts = TableVoiceHelper.ChuPai(GDYManager_XL.Instance.myGender, sortOnlyCards, outCardType, outBombType);

                    if (soundCardts != null)
                    {
                        SoundMgr.Instance.PlayVoice(soundCardts);
                    }

                    // soundBomb plays in addition to the card voice whenever the caller passes a
                    // non-empty name.
                    if (soundBomb != "")
                    {
                        SoundMgr.Instance.PlayVoice(soundBomb);
                    }
                }
            }
        }

        /// <summary>
        /// 出牌前
        /// </summary>
        /// <param name="outcards"></param>
        /// <param name="cardPattern"></param>
        /// <param name="mycardslist"></param>
        /// <param name="_cardPrefab_M"></param>
        public void OutCardsFront(List<int> outcards, CardPattern cardPattern, List<GDYCardEndgameClickable> mycardslist,
           GameObject _cardPrefab_M)
        {
            if (cardPattern == null)
            {
                return;
            }

            List<List<int>> sortCards = cardPattern.GetRealCardValue();

            // 大小感牌不知道为什么多了一张？手动过滤一下
            if (outcards.Count != sortCards.Count)
            {
                return;
            }

            // Unlike OutCardsHandler, this destroys old card objects and creates new ones, and it
            // also hides the bomb multiplier panel.
            ClearOutCards();
            ShowOutOp(null);
            ShowOp(null);
            ShowBombMultiRoot(0, 0, false);

            for (int i = 0; i < outcards.Count; i++)
            {
                List<int> sortCard = sortCards[i];
                bool collected = sortCard[1] != sortCard[0];
                foreach (GDYCardEndgameClickable card in mycardslist)
                {
                    if (sortCard[0] == card.cardnum && card.IsSelected() && card.gameObject.activeSelf)
                    {
                        GameObject cardObj = Instantiate(_cardPrefab_M, myOutCardsTran);
                        cardObj.transform.LocalNormalize();
                        cardObj.transform.localScale = GDYManager_XL.Instance.OUT_CARD_SCALE;
                        GDYCardEndComponent cardScript = cardObj.AddComponent<GDYCardEndComponent>();
                        cardScript.SetCardInfoByServerNum(sortCard[0], sortCard[1], false, collected);
                        cardScript.SetAnDizhuShow(false);
                        cardScript.SetDizhuShow(false);
                        cardScript.SetGrayShow(false);
                        card.gameObject.SetActive(false);
                        break;
                    }
                }
            }

            //加Z特效
            if (cardPattern is BombPattern) 
            {                
                Transform btrans = myOutCardsTran.GetChild(0);
                Transform ztag = Instantiate(_zhaTag, btrans);
                Text ts = ztag.Find("Text").GetComponent<Text>();
                ztag.localPosition = new Vector3(-60, 0, 0);
                ztag.localScale = Vector3.one * 1.3f;
                ztag.gameObject.SetActiveEx(true);
                if (outcards.Count > 10)
                {
                    ztag.GetComponent<RectTransform>().sizeDelta = new Vector2(26, 90);
                }
                else
                {
                    ztag.GetComponent<RectTransform>().sizeDelta = new Vector2(26, 65);
                }

                if (outcards.Count >= 3)
                {
                    ts.text = cnNumberString[outcards.Count] + "星";
                }
                else if (outcards.Count == 2) //王炸
                {
                    ts.text = "王炸";
                }
            }

            // The scale comes from GDYManager, not GDYManager_XL. Running tweens on the container
            // are killed first so the new animation starts clean.
            myOutCardsTran.localScale = GDYManager.Instance.OUT_CARD_SCALE;
            DOTween.Kill(myOutCardsTran, false);
            MonoSingleton<DDZTableCardEff>.Instance.outCardsAniGDY(myOutCardsTran, new Vector3(0, 15f, 0));
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            SoundMgr.Instance.PlayVoice("putongchupai");            
            // Set last, so OutCardsHandler sees it only after a full local preview.
            preOutResponse = true;
        }

        /// <summary>
        /// fromFront true means a local button press. false means the server echo. An echo that
        /// follows a local pass only hides the panels and clears the flag. Otherwise it plays the
        /// knock effect and pass voice, hides the panels, and shows the pass label after a delay.
        /// </summary>
        public void PassCardResponse(bool fromFront)
        {
            if (!fromFront && prePassResponse)
            {
                ShowOp(null);
                prePassResponse = false;
                return;
            }

            if (fromFront)
            {
                ShowOutOp(null);
            }

            GDYTableFxCtrl_XL.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_MY", buchuTrans, 1);

            // Each flag is true when that seat is not dizhuSeatId. The voice helper uses them
            // together with topcards to pick a line.
            bool isMyTeamLeft = !(GDYManager_XL.Instance.leftSeatId == GDYManager_XL.Instance.dizhuSeatId);
            bool isMyTeamMy = !(GDYManager_XL.Instance.mySeatId == GDYManager_XL.Instance.dizhuSeatId);
            string soundPass = TableVoiceHelper.YaoBuQi(GDYManager_XL.Instance.myGender, isMyTeamLeft, GDYManager_XL.Instance.topcards, isMyTeamMy);
            if (!string.IsNullOrEmpty(soundPass))
            {
                SoundMgr.Instance.PlayVoice(soundPass);
            }
            ShowOp(null);

            // The pass label appears 1.068 seconds later, and not at all if the seat has moved to
            // state 10 by then.
            StartCoroutine(ShowBuchu());

            if (fromFront)
            {
                prePassResponse = true;
            }
        }

        /// <summary>
        /// 播放本局游戏结束的飞金币
        /// </summary>
        /// <param name="finalWinLoseChip"></param>
        /// <returns></returns>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false));
            yield return null;
        }

        private IEnumerator ShowBuchu()
        {
            yield return new WaitForSeconds(1.068f);
            if (curStat == 10)
            {
                yield break;
            }
            ShowOutOp(buchuTrans);
        }

        /// <summary>
        /// 执行下一张
        /// </summary>
        /// <param name="newRound"></param>
        /// <param name="selfOpTime"></param>
        /// <param name="canCatchCards">0表示接不上，只能放弃；其他值表示可以出牌或放弃</param>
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
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);

                }
                else
                {
                    // Under auto-play no panel is shown and the clock is not re-parented, but the
                    // countdown below still starts.
                    if (!GDYManager_XL.Instance.isTuoGuan)
                    {
                        ShowOp(unactiveOp);
                        SetClockParent(unactiveOpClockTrans);
                    }                    
                }
            }

            // The countdown runs from the local time now for selfOpTime, which is the server's
            // remaining time on a restore.
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Shows the bomb round and multiplier next to whichever play panel is open. If neither the
        /// active nor the unactive panel is shown, the root is parked at (10000, 10000) and the
        /// texts are left as they were.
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
                bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(10000, 10000);
                bombMultiRoot.SetActiveEx(true);
                return;
            }

            if (activeOp.gameObject.activeSelf)
            {
                bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(173, 10);
            }

            if (unactiveOp.gameObject.activeSelf)
            {
                bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(288, 10);
            }
            bombMultiRootUpText.text = $"{bombSettle}轮炸总计";
            // The shown multiplier is capped at the room's multiplelimit, and the limit marker
            // appears once multi reaches it. For example, a limit of 16 with multi 24 shows 16
            // with the marker.
            bombMultiRootDownText.text = $"{GameCommon.ConvertLongNum2DisplayStr(Mathf.Min(multi, RoomMgr.Instance.curRoomInfo.multiplelimit))}倍";
            bombMultiLimit.SetActiveEx(multi >= RoomMgr.Instance.curRoomInfo.multiplelimit);

            bombMultiRoot.SetActiveEx(true);
            DOTween.Kill(bombMultiRoot.transform, false);

            // Tweens up to y 95 over 0.2 seconds, then resets anchoredPosition to the panel's x at
            // y 95 in case the open panel changed during the tween.
            bombMultiRoot.transform.DOLocalMoveY(95, 0.2f).onComplete = () =>
            {
                if (activeOp.gameObject.activeSelf)
                {
                    bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(173, 95);
                }

                if (unactiveOp.gameObject.activeSelf)
                {
                    bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(288, 95);
                }
            };
        }

        /// <summary>
        /// Reorders played cards for display by type: 4, 5 and 9 through SortSandai, 10 through
        /// SortFeijiWithPair, 11 and 12 through SortSidai. Any other type returns the input list
        /// itself.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> sortcardlist = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    sortcardlist = GDYCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    sortcardlist = GDYCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    sortcardlist = GDYCardHelper.SortSidai(outsortcards);
                    break;
                case 1:
                case 14:
                default:
                    sortcardlist = outsortcards;
                    break;
            }

            return sortcardlist;
        }

        /// <summary>
        /// Activates only curOp among the panel's children, so null hides them all, including
        /// bombMultiRoot. It reports whether the pass-only panel is shown (1) or not (0). If cards
        /// are selected and form a bomb that beats the top play, it shows the predicted multiplier.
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

            int forceState = curOp == cantAffordOp ? 1 : 0;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, forceState);

            if (GDYTableFxCtrl_XL.Instance._uiTableGDY.GetSelectCards().Count > 0)
            {                
                var allButtons = GDYTableFxCtrl_XL.Instance._uiTableGDY.mycardslist;
                List<int> sortcardlistvalues = new List<int>();
                foreach (var clickableCard in allButtons)
                {
                    if (clickableCard.IsSelected() && clickableCard.gameObject.activeSelf)
                    {
                        sortcardlistvalues.Add(clickableCard.cardnum);
                    }
                }
                CardPattern pattern = GDYCardAnalyser.GetPattern(GDYTableFxCtrl_XL.Instance._uiTableGDY.GetSelectCards(), GDYManager_XL.Instance.allWildSet);
                if (pattern is BombPattern || (pattern is AllWildPattern && ((AllWildPattern)pattern).IsBomb))
                {
                    // In a new round there is no top play, so the comparison uses an empty list
                    // and point -1.
                    var topCards = GDYManager_XL.Instance.isNewRound ? new List<int>() : GDYManager_XL.Instance.topcards;
                    int topPoint = topCards.Count == 0 ? -1 : GDYManager_XL.Instance.topCardPoint;
                    if (!GDYCardAnalyser.IsGreater(pattern, sortcardlistvalues, GDYTableFxCtrl_XL.Instance._uiTableGDY.mycardslist.Count, topCards, topPoint, GDYManager_XL.Instance.allWildSet))
                    {
                        ShowBombMultiRoot(0, 0, false);
                        return;
                    }
                    var selected = GDYTableFxCtrl_XL.Instance._uiTableGDY.GetSelectCards().Count;
                    if (GDYManager_XL.Instance.tableBombSettle != null && GDYManager_XL.Instance.tableBombSettle.bombInfo != null)
                    {
                        int bombSettle = GDYManager_XL.Instance.tableBombSettle.bombNumber;
                        float bombMultiNum = 0;
                        // Two cards give 4. Otherwise it is 2 to the power of (count - 2): 3 cards
                        // give 2, 4 give 4, 6 give 16. With existing bomb info this is multiplied
                        // by at least 1 from totalMulti, and the round is bombNumber + 1. For
                        // example, 5 cards with totalMulti 3 show 8 × 3 = 24.
                        if (selected == 2)
                        {
                            bombMultiNum = 4;
                        }
                        else
                        {
                            bombMultiNum = Mathf.Pow(2, selected - 2);
                        }
                        int totalMulti = GDYManager_XL.Instance.tableBombSettle.bombInfo.totalMulti;
                        bombMultiNum *= Mathf.Max(1, totalMulti);
                        bombSettle++;
                        ShowBombMultiRoot(bombSettle, (int)bombMultiNum, true);
                    }
                    else
                    {
                        int bombSettle = 1;
                        float bombMultiNum = 0;
                        if (selected == 2)
                        {
                            bombMultiNum = 4;
                        }
                        else
                        {
                            bombMultiNum = Mathf.Pow(2, selected - 2);
                        }
                        ShowBombMultiRoot(bombSettle, (int)bombMultiNum, true);
                    }                    
                }            
            }
        }

        /// <summary>
        /// Makes curOp the only active child under OutOps, where the pass label lives. null hides
        /// them all.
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

        /// <summary>
        /// Re-parents the clock and keeps its local y, centring x and zeroing z.
        /// </summary>
        private void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);
            float posY = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, posY, 0);
        }

        /// <summary>
        /// Plays the report voice only for 1 or 2 cards and only when the count changed. Any other
        /// count just updates the saved value, so going from 2 to 0 and back to 2 plays again.
        /// </summary>
        public void ShowLastCardsVoicexxx(int num)
        {
            if (num > 0 && num < 3)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string soundCardts = TableVoiceHelper.BaoPai(GDYManager_XL.Instance.myGender, num);
                    if (soundCardts != null)
                    {
                        SoundMgr.Instance.PlayVoice(soundCardts);
                    }
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }

        /// <summary>
        /// Plays the report voice for 1 or 2 cards on every call, with no repeat check.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                string soundCardts = TableVoiceHelper.BaoPai(GDYManager_XL.Instance.myGender, num);
                if (soundCardts != null)
                {
                    SoundMgr.Instance.PlayVoice(soundCardts);
                }
            }
        }

        /// <summary>
        /// Parent used by the last ShowTouYouAni call. ResetOrderPic destroys its children.
        /// </summary>
        public Transform touyouParent;

        /// <summary>
        /// Records the parent and starts the rank animation. Nothing happens if go, dabaichui or
        /// goParent is null.
        /// </summary>
        public void ShowTouYouAni(GameObject go, GameObject dabaichui,  Transform goParent, int rank, bool isUseDabaichui = false)
        {
            _hadSetOrderPic = true;
            touyouParent = goParent;
            StartCoroutine(BeginShowTouYouAni(go, dabaichui, goParent, rank, isUseDabaichui));
        }

        /// <summary>
        /// After 1.3 seconds, rank 1 with isUseDabaichui plays the Animator state "touyou".
        /// Otherwise it plays a Spine clip: rank 1 and 2 have their own clips, and any other rank
        /// uses the third. After the voice and 2 more seconds, the object shrinks and flies to the
        /// rank badge over 0.3 seconds, then is destroyed and the badge is set.
        /// </summary>
        private IEnumerator BeginShowTouYouAni(GameObject go, GameObject dabaichui, Transform goParent, int rank, bool isUseDabaichui = false)
        {
            if (go == null || dabaichui == null || goParent == null)
            {
                yield break;
            }

            yield return new WaitForSeconds(1.3f);
            GameObject obj = null;
            if (rank == 1 && isUseDabaichui)
            {
                obj = Instantiate(dabaichui, goParent);
                obj.SetActiveEx(true);
                Animator anim = obj.GetComponent<Animator>();
                if (anim != null)
                {
                    string name = "touyou";
                    anim.Play(name);
                }
            }
            else
            {
                obj = Instantiate(go, goParent);
                obj.SetActiveEx(true);
                SkeletonGraphic spineAnim = obj.GetComponent<SkeletonGraphic>();
                if (spineAnim != null)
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
                    spineAnim.AnimationState.SetAnimation(0, animName, false);
                }
            }
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(GDYManager_XL.Instance.myGender, rank));
            yield return new WaitForSeconds(2);

            obj.transform.DOScale(new Vector3(0.375f, 0.312f, 1), 0.3f);
            obj.transform.DOMove(_orderPic.position, 0.3f).onComplete = () =>
            {
                Destroy(obj);
                if (_orderPic != null)
                {
                    DisplayYouPic(rank);
                }
            };
            
        }

        /// <summary>
        /// Only ranks 1 to 4 show a badge. 1 to 3 have their own images, and 4 uses the default
        /// name. The sprite loads asynchronously, and the flag is set before the load finishes.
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
            string path = "UI/Atlas/guanegg/" + picName;

            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
            {
                // The callback may run after the badge is gone or with no asset, so both are
                // checked before it is used.
                if (_orderPic == null || obj == null)
                {
                    return;
                }
                if (_orderPic.GetComponent<Image>().sprite != (obj as Sprite))
                {
                    _orderPic.GetComponent<Image>().sprite = (obj as Sprite);
                }
                _orderPic.gameObject.SetActiveEx(true);
            });
            _hadSetOrderPic = true;
        }

        /// <summary>
        /// Creates the effect under the jiefeng node and plays its voice. Nothing here removes the
        /// effect.
        /// </summary>
        public void ShowJiefengAni(GameObject prefab)
        {
            Instantiate(prefab, _jiefengNode);
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetJieFengVoiceName(GDYManager_XL.Instance.myGender));
        }

        //调用时机：结束时候，或者重连时
        public void ResetOrderPic()
        {
            // Stops every coroutine on this component, including a pending pass label, rank
            // animation or score flight, before clearing the rank objects and hiding the badge.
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
