/*
 * Drives the local player's seat in a GDY card table UI: the call-score and play panels, the turn
 * clock, the cards the player has put out, pass markers, bomb effects, score flies and voice
 * lines. Awake resolves every child by fixed path names, hides the clock, resets the seat with
 * UpdateState(10) and attaches click sounds. Table code then feeds it state changes through
 * UpdateState or UpdateByTableSeat and plays through OutCardsHandler. Both state methods write
 * curStat, which OutCardsHandler and the delayed pass marker read. The panels under OpParent and
 * the markers under OutOps are shown one at a time by ShowOp and ShowOutOp.
 */
namespace DDZ
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    /// <summary>
    /// Awake calls Find on the result of earlier Find calls without null checks, so the prefab must
    /// contain OpParent and its panels, OutOps/buchu, Clock, FlyScore, renshuText, outCardList and
    /// outCardEff, or a NullReferenceException is thrown.
    /// </summary>
    public class GuideGDYMyPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// The single clock object; SetClockParent moves it into the Clock slot of whichever play
        /// panel is shown, and its TableClock component runs the countdown.
        /// </summary>
        private GameObject naozhongObj;
        private Transform myOutCardsTran;
        private Transform myoutCardEffTran;
        private Transform fxUiPosTran;
        private Transform ops;
        private Transform callScoreOp;
        private Button call0Btn; //不叫分
        private Button call1Btn;
        private Button call2Btn;
        private Button call3Btn;
        private GameObject call1GrayGo; //叫1分灰色显示
        private GameObject call2GrayGo; //叫2分灰色显示

        private Transform callScoreOpClockTrans;
        /// <summary>
        /// This root is a child of ops, so every ShowOp call deactivates it along with the panels
        /// that were not chosen.
        /// </summary>
        private GameObject bombMultiRoot;
        private Text bombMultiRootUpText;
        private Text bombMultiRootDownText;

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

        private Transform outOps;
        private Transform buchuTrans; //不出

        /// <summary>
        /// Hidden by Awake and by state 10, shown only by state 21 in UpdateState.
        /// </summary>
        public GameObject renshuTextGo;
        public DDZ.UI.TableClock tableClock;
        private DDZ.UI.GDYFlyScore flyScore;

        /// <summary>
        /// Stays -1 only until Awake runs UpdateState(10); the switches handle 10, 12, 20 and 21.
        /// </summary>
        private int curStat = -1;
        /// <summary>
        /// Awake assigns it the same GDYFlyScore instance as flyScore, so final results and
        /// ordinary score flies share one component.
        /// </summary>
        private DDZ.UI.GDYFlyScore finalWinLoseFly;

        private Vector3 _scale=new Vector3(0.9f,0.9f,0.9f);
        /// <summary>
        /// Last remaining-card count seen by ShowLastCardsVoicexxx; it starts at 0, so the first
        /// call with 1 or 2 always speaks.
        /// </summary>
        private int localCardNumSave;

        private void Awake ()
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

            bombMultiRoot=ops.Find("bombMultiRoot").gameObject;
            bombMultiRootUpText=bombMultiRoot.transform.Find("upText").GetComponent<Text>();
            bombMultiRootDownText=bombMultiRoot.transform.Find("downText").GetComponent<Text>();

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
            tableClock = naozhongObj.AddComponent<DDZ.UI.TableClock>(); 
            tableClock.Init();

            // TryAddComponent is used here, while the clock gets AddComponent; each component's
            // Init runs straight after it is attached.
            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<DDZ.UI.GDYFlyScore>();
            flyScore.Init();
            
            outOps = transform.Find("OutOps");
            buchuTrans = outOps.Find("buchu"); //不出(要不起)

            myOutCardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");
            // The path is resolved from two levels up, so this object must sit as a grandchild of
            // the table root that holds BottomParent.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");
            finalWinLoseFly = flyScore;

            // The clock starts hidden and only reappears through SetClockParent; UpdateState(10)
            // then clears the panels and out cards and sets curStat to 10 before any listener
            // exists.
            naozhongObj.gameObject.SetActive(false);
            UpdateState(10);
            RegisterBtnsFunc();
        }

        /// <summary>
        /// These listeners only play the click sound; the call and pass buttons get no game action
        /// in the code shown here.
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
            unactivePassBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
            });
            cantAffordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
            });
        }

        /// <summary> 清除出牌 </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            // Destroy takes effect at the end of the frame, so childCount does not shrink during
            // the loop and index i reaches every child; SetActive(false) hides each card right
            // away until then.
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(myOutCardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 飞分
        /// </summary>
        /// <param name="num"></param>
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            // mode is reduced to a bool, true only when it equals 1; burstCount is passed on
            // unchanged.
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1,burstCount));
        }

        //获取手牌最后一张牌的位置
        public Vector3 GetLastOutCardPosition()
        {
            int childCount = myOutCardsTran.childCount;

            Vector3 lastcardPos;
            // With no out cards the container's own world position is used, so the result is
            // always defined.
            if (childCount > 0)
            {
                lastcardPos = myOutCardsTran.GetChild(childCount - 1).position;
            }
            else
            {
                lastcardPos = myOutCardsTran.position;
            }
            // Shifts the point right along world x by the manager's BAG_POSITION_ADD. For example,
            // a last card at x = 2 with an offset of 0.5 yields x = 2.5.
            lastcardPos = lastcardPos + new Vector3(GDYManager.Instance.BAG_POSITION_ADD, 0, 0); 

            return lastcardPos;
        }

        /// <summary>
        /// 根据状态更新
        /// </summary>
        /// <param name="tseat"></param>
        /// <param name="tablestat"></param>
        /// <param name="_cardPrefab_M"></param>
        public void UpdateByTableSeat(DDZ.Table.TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            // Overwrites curStat with the seat's state, so the gate in OutCardsHandler follows
            // whichever of this method and UpdateState ran last.
            curStat = tseat.state;
            switch (tseat.state)
            {
                case 10:
                case 12:
                    //防止服务器发送的切互动数椐。影响玩家做选择
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    break;
                case 20://操作
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();//首先清空自己的牌
                    bool isNewTrick = GDYManager.Instance.tableInfo.stat.isNewTrick;
                    bool isNewTrickCardSent = GDYManager.Instance.tableInfo.stat.isNewTrickCardSent;
                    // The only case that shows nothing more is a new trick whose first card has
                    // not been sent yet (isNewTrick true, isNewTrickCardSent false).
                    if (!isNewTrick || isNewTrickCardSent)
                    {
                        // isNewTrick is passed as newRound, so at the start of a trick the player
                        // gets the panel without a pass button.
                        if (GDYManager.Instance.tableInfo.stat.nowop == GDYManager.Instance.mySeatId)
                        {
                            //轮到我操作
                            OpreateNextCard(isNewTrick, GDYManager.Instance.tableInfo.stat.opLeftTime, GDYManager.Instance.canCatchCardsServer);
                        }
                        else
                        {
                            if(!isNewTrick)
                            {
                                if (GDYManager.Instance.tableInfo.stat.topseat == GDYManager.Instance.mySeatId)
                                {
                                    //显示出牌
                                    foreach (var sortcard in GDYManager.Instance.tableInfo.stat.topSortCards)
                                    {
                                        int outcardnum = sortcard[1];
                                        // Each entry is a pair: element 0 is passed as the server
                                        // card number and element 1 as the shown number. When the
                                        // two differ, the card is drawn with the islianpai flag.
                                        bool islianpai = sortcard[1] != sortcard[0];
                                        GameObject cardObj = Instantiate(_cardPrefab_M, myOutCardsTran);
                                        cardObj.transform.LocalNormalize();
                                        cardObj.transform.localScale = GDYManager.Instance.OUT_CARD_SCALE;
                                        var cardscript = cardObj.AddComponent<DDZ.UI.GDYCardEndComponent>();
                                        cardscript.SetCardInfoByServerNum(sortcard[0], outcardnum, false, islianpai, false);
                                        cardscript.SetAnDizhuShow(false);
                                        cardscript.SetDizhuShow(false);
                                        cardscript.SetGrayShow(false);
                                    }
                                }
                                else if (GDYManager.Instance.tableInfo.stat.topseat == GDYManager.Instance.leftSeatId && GDYManager.Instance.tableInfo.stat.nowop == GDYManager.Instance.rightSeatId
                                    && GDYManager.Instance.tableInfo.stat.nowop == GDYManager.Instance.oppositeSeatId)
                                {
                                    //放不起
                                    ShowOutOp(buchuTrans);
                                }
                            }
                        }
                    }
                    break;
                // State 21 changes nothing here; its result display is handled in UpdateState.
                case 21://最终结算
                default:
                    break;
            }
        }


        /// <summary>
        /// 更新牌局状态
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case 10: //env
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    renshuTextGo.SetActive(false);
                    break;
                case 21://最终结算
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    renshuTextGo.SetActive(true);
                    break;
                // Unlike 10 and 21, this state hides the panels and the clock but leaves the out
                // cards on screen.
                case 12: //end
                    ShowOp(null);
                    ShowOutOp(null);
                    naozhongObj.SetActive(false);
                    break;
                case 20: //op
                    break;
                default:
                    break;
            }
        }
        /// <summary> 飞完分后要所有牌变灰（给老子变灰！！！） </summary>
        public void GrayOutAllCard() {
            // Scales the container itself by OUT_CARD_SCALE; each card inside was already scaled
            // by the same value when it was created.
            myOutCardsTran.localScale = GDYManager.Instance.OUT_CARD_SCALE;
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                // GetComponent is used without a null check; every child this class creates gets a
                // GDYCardEndComponent.
                myOutCardsTran.GetChild(i).GetComponent<DDZ.UI.GDYCardEndComponent>().SetGrayShow(true);
            }
        }
        /// <summary> 出牌 </summary>
        /// <param name="islast">是否遮遮罩显示</param>
        public void OutCardsHandler(List<int> outcards, List<int> myCards, List<DDZ.UI.GDYCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, 
            int outCardType, int outBombType, string soundBomb = "", int bombLun = 0, int bombNumber = 0, bool islast = false, int issvr = 1, List<List<int>> sortCards=null,long finalWinLoseChip=0)
        {
            string soundvoice = "";
            bool islvpai = false;
            // Plays are ignored outside state 20 unless islast is set, so the final reveal is
            // drawn even after the round has left the play state.
            if (curStat != 20 && !islast) { //终局动作必须显示
                return;
            }

            bool isShunzi = false;
            // An empty or null list means the player passed.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (!islast)
                {
                    // A pass in normal play knocks the table, speaks the pass line and closes the
                    // panels. The pass marker is shown later by ShowBuchu, and the method returns
                    // before any card handling.
                    GDYTableFxCtrl.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_MY", buchuTrans, 1);
                    bool islord = GDYManager.Instance.leftSeatId != GDYManager.Instance.dizhuSeatId;
                    bool isdz = GDYManager.Instance.mySeatId != GDYManager.Instance.dizhuSeatId;
                    soundvoice = TableVoiceHelper.YaoBuQi(GDYManager.Instance.myGender, islord, GDYManager.Instance.topcards, isdz);
                    if (soundvoice != null)
                    {
                        SoundMgr.Instance.PlayVoice(soundvoice);
                    }
                    ShowOp(null);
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
                    // Type 6 gets the straight effect at fxUiPosTran plus its sound; types 13 and
                    // 14 get the bomb effect below.
                    if (outCardType == 6) //顺子音效
                    {
                        isShunzi = true;
                        GDYTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran,3);
                        SoundMgr.Instance.PlayVoice("shunzi");
                    }
                    else if (outCardType == 13 || outCardType == 14)
                    {
                        string fxBoomPrefab = "";
                        // The prefab is chosen by bombLun (1 to 3) and outBombType (3, 4, or 2 and
                        // 5 and up). For example, bombLun 2 with outBombType 5 picks the third
                        // round-2 prefab. Any other combination leaves the path empty, and it is
                        // still passed to PlayGDYBombBoomFx.
                        if (bombLun == 1)
                        {
                            if (outBombType == 3)
                            {
                                fxBoomPrefab = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab";
                            }
                            else if(outBombType == 4)
                            {
                                fxBoomPrefab = "DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab";
                            }
                            else if (outBombType == 2 || outBombType >= 5)
                            {
                                fxBoomPrefab = "DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab";
                            }
                        }
                        else if (bombLun == 2)
                        {
                            if (outBombType == 3)
                            {
                                fxBoomPrefab = "DDZ_gandengyan_zhadan_4/erlunzha_02_01_zhishengji_use.prefab";
                            }
                            else if(outBombType == 4)
                            {
                                fxBoomPrefab = "DDZ_gandengyan_zhadan_4/erlunzha_02_02_hongzhaji_use.prefab";
                            }
                            else if (outBombType == 2 || outBombType >= 5)
                            {
                                fxBoomPrefab = "DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidiei_use.prefab";
                            }
                        }
                        else if (bombLun == 3)
                        {
                            if (outBombType == 3)
                            {
                                fxBoomPrefab = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_use.prefab";
                            }
                            else if(outBombType == 4)
                            {
                                fxBoomPrefab = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_use.prefab";
                            }
                            else if (outBombType == 2 || outBombType >= 5)
                            {
                                fxBoomPrefab = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_use.prefab";
                            }
                        }
                        Transform fxBoomUIPos = transform.parent.parent.Find("EffectPool/BombParent");
                        // The effect is placed relative to BottomParent/FxPai and parented under
                        // EffectPool/BombParent, both found from the table root two levels up,
                        // with a fixed offset of (-105, 40, 0).
                        GDYTableFxCtrl.Instance.PlayGDYBombBoomFx(transform.parent.parent.Find("BottomParent/FxPai"), bombLun, bombNumber, outBombType, fxBoomPrefab, fxBoomUIPos, new Vector3(-105, 40, 0), true);
                    }
                }
                // For the final reveal, any sortCards passed in are replaced by [card, card] pairs
                // built from outcards. Outside the final reveal, callers must pass a non-null
                // sortCards, because the loop below iterates it directly.
                if (islast)
                {
                    sortCards = new List<List<int>>();

                    foreach (var card in outcards)
                    {
                        sortCards.Add(new List<int>() {
                            card,card
                        });
                    }
                }

                foreach (var sortcards in sortCards)
                {
                    int outcardnum = sortcards[1];
                    bool islianpai = sortcards[1] != sortcards[0];
                    // In the final reveal the pairs are always identical, so the flag instead
                    // comes from whether the card's point is one of the two wild points.
                    if (islast)
                    {
                        int cardpoint = GDYCardAnalyser.GetPointOfCard(sortcards[0]);
                        if (cardpoint == GDYCardAnalyser.WILD_3_POINT || cardpoint == GDYCardAnalyser.WILD_4_POINT)
                        {
                            islianpai = true;
                        }
                        else
                        {
                            islianpai = false;
                        }
                    }

                    // Each pair is drawn only if a matching hand card is found; a pair with no
                    // eligible hand card produces no out card.
                    foreach (var card in mycardslist)
                    {
                        if (sortcards[0] == card.cardnum)
                        {
                            // With issvr 0 only cards the player has selected in the hand can
                            // match; other values accept any active card with that number.
                            if (issvr == 0 && card.IsSelected() == false)
                            {
                                continue;
                            }
                            if (!card.gameObject.activeSelf)
                                continue;
                            var parent = myOutCardsTran;
                            GameObject cardObj = Instantiate(_cardPrefab_M, parent);
                            cardObj.transform.LocalNormalize();
                            cardObj.transform.localScale = GDYManager.Instance.OUT_CARD_SCALE;
                            var cardscript = cardObj.AddComponent<DDZ.UI.GDYCardEndComponent>();
                            cardscript.SetCardInfoByServerNum(sortcards[0], outcardnum, false, islianpai, islast);
                            cardscript.SetAnDizhuShow(false);
                            cardscript.SetDizhuShow(false);
                            cardscript.SetGrayShow(islast);
                            // Hiding the matched hand card makes a second pair with the same
                            // number match a different hand card. For example, two 5s in sortCards
                            // consume two separate 5s from the hand.
                            card.gameObject.SetActive(false);
                            break;
                        }
                    }
                }

                // Counts the hand after this play: an empty myCards marks the player's final play,
                // and types 13 or 14 mark a bomb for the shared effect call.
                bool isLastCardOut = myCards.Count < 1;
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGDY(isLastCardOut, outCardType == 13 || outCardType == 14,
                    new Vector3(0, 15, 0), myOutCardsTran, myoutCardEffTran, outcards, "selfSeat", isShunzi,outCardType); //出牌特效等
                if (!islast)
                {
                    if (islvpai)
                    {
                        return;
                    }
                    //为了方便播音效，对outsortcards进行一个分割，在播报出牌语音的时候用分割后的牌组来播音，对其它操作不产生影响
                    List<int> soundOutsortcards = new List<int>();
                    // The voice line is built from element 1 of each pair, the shown number,
                    // rather than the server number.
                    foreach (var item in sortCards)
                    {
                        soundOutsortcards.Add(item[1]);
                    }

                    soundvoice = TableVoiceHelper.ChuPai(GDYManager.Instance.myGender, soundOutsortcards, outCardType, outBombType);
                    if (soundvoice != null)
                    {
                        SoundMgr.Instance.PlayVoice(soundvoice);
                    }
                    // An extra bomb sound is played only when the caller passes a non-empty name.
                    if(soundBomb != "")
                    {
                        SoundMgr.Instance.PlayVoice(soundBomb);
                    }
                }
            }
        }
        /// <summary> 显示最终输赢值 </summary>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            // The win/lose amount flies only when out cards are on screen; otherwise an error is
            // logged and nothing flies.
            int cardnums = myOutCardsTran.childCount;
            if (cardnums > 0)
            {
                // The fly runs as its own coroutine on this component, so it continues after this
                // method's single-frame yield ends.
                StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false));
            }
            else
            {
                QDebug.LogError("last card count 0!!!!!!");
            }
            yield return null;

        }

        IEnumerator ShowBuchu()
        {
            // Waits 1.068 s before showing the marker. If UpdateState(10) ran in the meantime, the
            // marker is not shown, so a stale pass does not appear in the next round.
            yield return new WaitForSeconds(1.068f);
            if (curStat == 10) //显示过牌时直接自动调到下一轮了
            {
                yield break;
            }
            ShowOutOp(buchuTrans);
        }

        #region 本地操作

        /// <summary>
        /// Chooses one of three play panels: a new round shows the panel without pass. Otherwise, a
        /// canCatchCards of 0 shows the cannot-beat panel and raises UI_TABLE_CANT_AFFORD, and any
        /// other value shows the panel with pass.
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
                { //显示“没牌大过”按钮
                    ShowOp(cantAffordOp);
                    SetClockParent(cantAffordOpClockTrans);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
                }
                else
                {
                    ShowOp(unactiveOp);
                    SetClockParent(unactiveOpClockTrans);
                }
            }

            // The countdown starts from the local clock's current time and runs for selfOpTime,
            // whatever was left on the previous panel.
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        
        /// <summary>
        /// 显示炸弹倍数条
        /// </summary>
        public void ShowBombMultiRoot(int bombSettle, int multi,bool show)
        {
            // The bar is shown only while one of the two play panels is visible; hiding it returns
            // early without touching its text.
            if(!show){
                bombMultiRoot.SetActiveEx(false);
                return;
            }
            if(!activeOp.gameObject.activeSelf && !unactiveOp.gameObject.activeSelf){
                bombMultiRoot.SetActiveEx(false);
                return;
            }
            if(activeOp.gameObject.activeSelf){
                bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(173,10);
            }
            // If both panels were active the second check wins, so x ends at 288; only x differs
            // between the panels, 173 or 288.
            if(unactiveOp.gameObject.activeSelf){
                bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(288,10);
            }
            bombMultiRootUpText.text = $"{bombSettle}轮炸总";
            bombMultiRootDownText.text = $"{GameCommon.ConvertLongNum2DisplayStr(multi)}倍";
            bombMultiRoot.SetActiveEx(true);
            // DOKill stops any running tween on the bar, so repeated calls restart the rise
            // instead of stacking moves.
            bombMultiRoot.transform.DOKill();
            // The bar rises to local y 95 over 0.2 s. On completion it is snapped to anchored
            // (173, 95) or (288, 95) for the panel visible at that moment.
            bombMultiRoot.transform.DOLocalMoveY(95,0.2f).onComplete=()=>{
                if(activeOp.gameObject.activeSelf){
                    bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(173,95);
                }
                if(unactiveOp.gameObject.activeSelf){
                    bombMultiRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(288,95);
                }
            };
        }

        /// <summary>
        /// Reorders cards by play type: types 4, 5 and 9 go through SortSandai, type 10 through
        /// SortFeijiWithPair, and types 11 and 12 through SortSidai. Other types return the input
        /// list itself, not a copy.
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> doubleOutsortcards = new List<int>();
            switch (outCardType)
            {
                case 4://三带一
                case 5://三带二
                case 9: //飞机带单牌
                    doubleOutsortcards = GDYCardHelper.SortSandai(outsortcards);
                    break;
                case 10: //飞机带对子
                    doubleOutsortcards = GDYCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11://四带二单牌
                case 12: //飞机带双对
                    doubleOutsortcards = GDYCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    doubleOutsortcards = outsortcards;
                    break;
            }

            return doubleOutsortcards;
        }
        /// <summary>
        /// 显示Op
        /// </summary>
        /// <param name="curOp"></param>
        private void ShowOp(Transform curOp)
        {
            // Activates only the child equal to curOp and deactivates every other child, so
            // passing null hides all panels and the bomb bar.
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
            //控制其他玩家显示遮罩
            int isCantAfford = curOp == cantAffordOp ? 1 : 0; //如果进入要不起状态，则通知隐藏
            // Sends 1 only when the cannot-beat panel is shown, and 0 for every other call,
            // including null, so listeners are told again on each call.
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, isCantAfford);
        }
        /// <summary>
        /// 显示Outop
        /// </summary>
        /// <param name="curOp"></param>
        private void ShowOutOp(Transform curOp)
        {
            // Same one-at-a-time rule as ShowOp for the markers under OutOps, but no event is
            // sent; null hides them all.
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

        private void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            // SetParent keeps the clock's world position, so its local position is recomputed in
            // the new slot; the next lines then zero local x and z.
            naozhongObj.transform.SetParent(parent);
            //每次设置完坐标为0，时钟会跑到tab的左下角，所以获取y值赋值回去
            var posy = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0,posy,0);
        }

        #endregion

        /// <summary>
        /// Speaks the remaining-card warning only for 1 or 2 cards, and only when the count differs
        /// from the last one seen. Any other count resets the saved value, so 2, 2, 1 speaks twice,
        /// and 2, 5, 2 speaks twice as well.
        /// </summary>
        public void ShowLastCardsVoicexxx(int num)
        {
            if(num > 0 && num < 3)
            {
                if(num != localCardNumSave)
                {
                    localCardNumSave = num;
                    var voice = TableVoiceHelper.BaoPai(GDYManager.Instance.myGender, num);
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
        /// Same warning for 1 or 2 cards, but without the repeat check: every call with those
        /// counts speaks.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                var voice = TableVoiceHelper.BaoPai(GDYManager.Instance.myGender, num);
                if (voice != null)
                {
                    SoundMgr.Instance.PlayVoice(voice);
                }
            }        
        }
    }
}
