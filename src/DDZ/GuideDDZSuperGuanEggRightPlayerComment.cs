/*
 * Drives the right-hand seat's display at a card table: the played cards, a status marker, the
 * countdown clock, the remaining-card count with its warning light, and the rank picture. Awake
 * looks up the child nodes and must run before any other method, since each one reads those
 * fields. ShowOutOp is the shared switch that leaves at most one ShowOps child visible, and the
 * calling, doubling and clock methods all go through it. curStat, set by UpdateByTableSeat and
 * UpdateState, decides whether OutCardsHandler renders a play. _hadSetOrderPic is set when a rank
 * picture is shown and cleared by ResetOrderPic, so GameWinCheckRankInfo adds one only if none was
 * set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using UnityEngine.UI;
using YooAsset;
using DG.Tweening;
using DDZ.Bridge;
using System.Linq;
using Newtonsoft.Json;
using Spine.Unity;
using UDecimal = System.Decimal;
using Newtonsoft.Json.Linq;

namespace DDZ
{
    public class GuideDDZSuperGuanEggRightPlayerComment : MonoBehaviour
    {
        Transform outcardsTran;
        Transform fxUiPosTran;
        Transform showOps;
        Transform buchuTrans;
        Transform jiabeiTrans;
        Transform bujiabeiTrans;
        Transform superJiabeiTrans;
        Transform bujiaoTrans;
        Transform jiaodizhuTrans;
        Transform buqiangTrans;
        Transform grabdizhuTrans;
        Transform fen1Trans;
        Transform fen2Trans;
        Transform fen3Trans;
        /// <summary>
        /// The "Clock" node is itself a child of ShowOps, so showing it through ShowOutOp hides
        /// every other status marker, and the reverse.
        /// </summary>
        Transform naozhongTrans;
        GameObject paishuObj;
        GameObject jingshidengObj;
        Text cardNumTxt;
        /// <summary>
        /// Created in Awake by adding a new TableClock to the clock node, so it is null until Awake
        /// has run.
        /// </summary>
        public TableClock tableClock;
        public int cardnum = 17;
        /// <summary>
        /// Starts at -1, and Awake resets it to 0 through UpdateState(0); OutCardsHandler renders
        /// only when it is 30 or when islast is true.
        /// </summary>
        private int curStat = -1;
        /// <summary>
        /// Final scale that each freshly played card settles to after its pop-in tween.
        /// </summary>
        private Vector3 _scale = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// Last count passed to UpdateCardsNum; every branch there leaves it equal to that count.
        /// </summary>
        private int localCardNumSave;

        /// <summary>
        /// Rank picture node; DisplayYouPic loads the sprite for ranks 1 to 4 into its Image.
        /// </summary>
        Transform _orderPic;
        // 是否已设置完游佩图
        bool _hadSetOrderPic = false;

        Transform _jiefengNode;
        void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            // Searched two levels up from this seat, so it depends on the table hierarchy;
            // play-type effects in OutCardsHandler are placed here.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Right");

            showOps = transform.Find("ShowOps");
            buchuTrans = showOps.Find("buchu");
            jiabeiTrans = showOps.Find("jiabei");
            bujiabeiTrans = showOps.Find("bujiabei");
            superJiabeiTrans = showOps.Find("superJiabei");
            bujiaoTrans = showOps.Find("bujiao");
            jiaodizhuTrans = showOps.Find("jiaodizhu");
            buqiangTrans = showOps.Find("buqiang");
            grabdizhuTrans = showOps.Find("grabdizhu");
            fen1Trans = showOps.Find("1fen");
            fen2Trans = showOps.Find("2fen");
            fen3Trans = showOps.Find("3fen");

            naozhongTrans = showOps.Find("Clock");
            // AddComponent attaches a fresh TableClock each time Awake runs, and Init is called
            // before any countdown can start.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;

            _orderPic = this.transform.Find("orderPic");       // 右边位置index = 2  游佩图
            _jiefengNode = this.transform.Find("jiefengNode"); // 解封特效节点

            // Sets curStat to 0, hides all markers and clears played cards; the count and warning
            // light are hidden again right after.
            UpdateState(0);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
        }

        /// <summary>
        /// Hides the status markers, then removes every played card under outCardList.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                // Destroy only takes effect at the end of the frame, so childCount and the indices
                // stay stable through this loop; SetActive(false) hides each card right away.
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Rebuilds the seat from a server seat snapshot, with the seat state and the table state
        /// taken together. States 0 and 20 clear everything, 10 changes nothing, and 30 clears and
        /// then shows whatever fits the table phase.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat,int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case 0://空闲
                case 20:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 10://正在玩
                    break;
                case 30://不出
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    
                    // Table state 15 is the calling phase: the clock if this seat is to act,
                    // otherwise its recorded call or grab choice.
                    if (tableState == 15)
                    {
                        //显示叫牌按钮
                        if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId)
                        {
                            // Starts the clock with a countdown value of 10.
                            OpreateAll(10);
                        }
                        else
                        {
                            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.callModeGrab)
                            {
                                // call2 holds the grab-mode choice and call holds the score-mode
                                // choice; callModeGrab decides which one is shown.
                                OutShowGrab(tseat.call2);
                            }
                            else
                            {
                                OutShowCall(tseat.call);
                            }
                        }
                    }
                    else if (tableState == 18)
                    {
                        // A zero double value means this seat has not chosen yet, so the clock
                        // runs with a value of 3; otherwise OutShowJiabei maps 1, 2 or 4 to its
                        // marker.
                        if (tseat.@double == 0)
                        {
                            OpreateAll(3);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else if (tableState == 20)
                    {
                        //轮到自己操作了
                        if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId)
                        {
                            OpreateAll(10);
                        }
                        //显示别人的出牌
                        else if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId)
                        {
                            // Rebuilds the table's top play when this seat owns it: the cards are
                            // sorted, turned into server numbers, and sorted again for the
                            // manager's topCardTypeId.
                            var list = CardCommon.GetCardListSorted(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topcard);
                            List<int> outcards_1 = new List<int>();
                            for (int i = 0; i < list.Count; i++)
                            {
                                outcards_1.Add(list[i].ServerNum);
                            }
                            outcards_1 = DDZSuperGuanEggCardHelper.OutCardsAgainSort(outcards_1, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId);
                            foreach (int num in outcards_1)
                            {
                                var tmpcopy = GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                                tmpcopy.transform.LocalNormalize();
                                var tmpchoice = tmpcopy.AddComponent<DDZGuanEggCardEndComponent>();
                                // Server numbers above 53 are drawn as the card from
                                // GetFixedServerNum and get the PeiPai tag; 0 to 53 are drawn as
                                // they are.
                                if (num > 53)
                                {
                                    tmpchoice.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(num));
                                    tmpchoice.ShowOutCardPeiPaiTag();
                                }
                                else
                                {
                                    tmpchoice.SetCardInfoByServerNum(num);
                                }
                            }
                        }
                        //显示空的出牌
                        else if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId &&
                        (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId && MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId))
                        {
                            // Shows only the pass marker, with no cards.
                            ShowOutOp(buchuTrans);
                        }

                    }
                    break;
            }
        }
        
        
        /// <summary>
        ///切换状态  
        /// </summary>
        public void UpdateState(int state)
        {
            // Sets curStat directly; states 10 and 30 change nothing else.
            curStat = state;
            switch (state)
            {
                case 0:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                case 10:
                    break;
                case 20:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                // Paused state: hides the markers, count and light but keeps the played cards on
                // show.
                case 199://无人操作（不是开始，暂停）
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 30://不出
                    break;
            }
        }

        /// <summary>
        /// Every child of outCardList needs a DDZGuanEggCardEndComponent, which both card-building
        /// paths in this class add.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<DDZGuanEggCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Renders one play by this seat. With islast false it is a live turn: it plays the type
        /// effect and voice, builds the cards with a pop-in tween, then plays a generic voice line.
        /// With islast true it lays out the seat's final cards with a sliding row animation and
        /// plays no effects or voice.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false)
        {
            string tmp = "";

            bool hadDouble = false;

            // A live play is ignored unless the seat is in state 30, which UpdateState or
            // UpdateByTableSeat set.
            if (curStat != 30 && !islast)
            {
                return;
            }

            // An empty or null list is a pass. For a live play it shows the pass marker and the
            // YaoBuQi voice; for a final showing it only hides the markers.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    // Each flag is true when that seat is not the landlord (IsDizhu false); both
                    // go to the voice helper with the current top cards.
                    bool ownerss = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
                    bool aiss = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId);
                    tmp = TableVoiceHelper.YaoBuQi(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender, ownerss, MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards, aiss);
                    if (tmp != null)
                    {
                        SoundMgr.Instance.PlayVoice(tmp);
                    }
                }
            }
            else
            {
                if (!islast)
                {
                    // Types 6, 7, 8, 14 and 15, and type 13 with bomb type 2 or 4 to 10, play
                    // their own effect and voice. They set hadDouble so the generic voice at the
                    // end is skipped.
                    switch (outCardType)
                    {
                        case 6:
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3, false);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetShunZiVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender));
                            hadDouble = true;
                            break;
                        case 7:
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3, false);
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetMubanVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender));
                            hadDouble = true;
                            break;
                        case 8:
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayGangBan(1003, this.transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetGangbanVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender));
                            hadDouble = true;
                            break;
                        case 13:
                            if (outBombType == 2)
                            {
                                // For bomb type 2 the effect gets 2 + 3 = 5 as its third argument,
                                // while types 4 to 10 get bomb type + 2, so 4 gives 6 and 10 gives
                                // 12.
                                GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1003, this.transform.Find("BottomParent/FxPai"), outBombType + 3);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender));
                                hadDouble = true;
                            }
                            else if (outBombType == 4 || outBombType == 5 || outBombType == 6 || outBombType == 7 || outBombType == 8 || outBombType == 9 || outBombType == 10)
                            {
                                GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1003, this.transform.Find("BottomParent/FxPai"), outBombType + 2);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender));
                                hadDouble = true;
                            }
                            else
                            {
                                // Any other bomb type plays the 2D bomb effect with no voice and
                                // leaves hadDouble false, so the generic voice still plays. Its
                                // parent node is found two levels up on wide screens and three
                                // levels up otherwise.
                                GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayBomb2D(1003, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), outcards, outBombType);
                            }
                            break;
                        case 14:
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTianWangZha(1003, this.transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetTianWangZhaVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender));
                            hadDouble = true;
                            break;
                        case 15:
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTongHuaShun(1003, this.transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetTongHuaShunVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender));
                            hadDouble = true;
                            break;

                    }
               }
                // Live plays are sorted and then sorted again by outCardType. Final showings are
                // wrapped as EggCardInfo with the manager's fengRenPeiNum and sorted by
                // GetEggCardListSorted.
                List<int> outcards_1 = new List<int>();
                if (!islast)
                {
                    var list = CardCommon.GetCardListSorted(outcards);
                    for (int i = 0; i < list.Count; i++)
                    {
                        outcards_1.Add(list[i].ServerNum);
                    }
                    outcards_1 = DDZSuperGuanEggCardHelper.OutCardsAgainSort(outcards_1, outCardType);
                }
                else
                {
                    List<EggCardInfo> list = new List<EggCardInfo>();
                    foreach (int outCard in outcards)
                    {
                        list.Add(new EggCardInfo(outCard, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
                    }
                    list = CardCommon.GetEggCardListSorted(list);
                    foreach (var item in list)
                    {
                        outcards_1.Add(item.ServerNum);
                    }
                }

                // Position of each card in display order, used by OneCardShowLastAni to pick its
                // row, column and timing.
                int k = 0;
                foreach (var num in outcards_1)
                {
                    var tmpcopy = GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    var tmpchoice = tmpcopy.AddComponent<DDZGuanEggCardEndComponent>();
                    if (num > 53)
                    {
                        tmpchoice.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(num));
                        tmpchoice.ShowOutCardPeiPaiTag();
                    }
                    else
                    {
                        tmpchoice.SetCardInfoByServerNum(num);
                        // Normal cards that the helper reports as pure Ji cards for the current
                        // fengRenPeiNum get the Ji tag.
                        if (EggCardInfo.GetIsPureJiPaiByServerNum(num, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum))
                        {
                            tmpchoice.ShowOutCardJiTag();
                        }
                    }  

                    if (!islast)
                    {
                        // Stops any earlier tweens on the new card before the pop-in starts. The
                        // card fades in from alpha 0 over 0.035s and scales from 1.08 to
                        // OutCardNarrowScale in the same time, then to _scale over 0.1s.
                        tmpcopy.transform.DOKill();

                        CanvasGroup _cg = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                        _cg.alpha = 0;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);

                        _cg.DOFade(1, 0.035f);

                        tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = () =>
                        {
                            tmpcopy.transform.DOScale(_scale, 0.1f).SetEase(Ease.OutQuad);
                        };

                        Transform panel = tmpcopy.transform.Find("Panel");
                        // The start Y is captured before the tween, so the panel rises 4 units and
                        // then returns exactly to where it began.
                        float initPosY = panel.localPosition.y;
                        float posMoveY = panel.localPosition.y + 4;
                        panel.DOKill();
                        panel.DOLocalMoveY(posMoveY, 0.035f, false).SetEase(Ease.Linear).onComplete = () =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f, false).SetEase(Ease.Linear);
                        };
                    }
                    else
                    {
                        OneCardShowLastAni(k, tmpcopy.transform.Find("Panel"), outcards_1.Count);
                    }
                    k++;
                }
                if (outcardsTran.childCount > 0)
                {
                    DDZGuanEggCardEndComponent _gComp = outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<DDZGuanEggCardEndComponent>();
                }

                if (!islast)
                {
                    // A special effect already played its own voice, so the generic voice line is
                    // skipped.
                    if (hadDouble)
                    {
                        return;
                    }

                    // The opening play of a round uses the ChuPai line; a play that beats the top
                    // cards uses GuanPai with the landlord flags.
                    if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound)
                    {
                        tmp = TableVoiceHelper.ChuPai(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, outcards, outCardType, outBombType);
                        if (tmp != null)
                        {
                            SoundMgr.Instance.PlayVoice(tmp);
                        }
                    }
                    else
                    {
                        bool owner = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
                        bool ai = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId);
                        tmp = TableVoiceHelper.GuanPai(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender, owner, MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards, ai, outcards, outCardType, outBombType);
                        if (tmp != null)
                        {
                            SoundMgr.Instance.PlayVoice(tmp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lays out final cards in rows of 9, counting columns from the right. Index 0 starts 8 ×
        /// 43.8 = 350.4 to the right of its panel and index 8 starts at offset 0; index 9 begins a
        /// second row 46.5 higher. Each panel then slides to 10 left of its own X and snaps back.
        /// </summary>
        void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;

            int _panelMaxNum = 9;

            float tmp = (_panelMaxNum - 1 - index % _panelMaxNum) * 43.8f;
            float tmpPosY = (index / _panelMaxNum) * 46.5f;
            float _closeTime = 0.016f;
            // Cards farther right slide longer: index 0 takes 0.16 + 8 × 0.016 − 0.016 = 0.272s
            // and index 8 takes 0.144s.
            float _time = 0.16f + (_panelMaxNum - 1 - index % _panelMaxNum) * _closeTime - _closeTime;
            _panel.localPosition = new Vector3(_panelPosX + tmp, _panelPosY + tmpPosY, _panel.localPosition.z);

            // Cards past the first row stay hidden and start after a 0.33s delay per row. A short
            // Y tween returns them to their original Y and switches them visible when it ends.
            if(index >= _panelMaxNum)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _time, false).SetEase(Ease.Linear).SetDelay((index / _panelMaxNum) * 0.33f).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f, false).SetEase(Ease.Linear).SetDelay((index / _panelMaxNum) * 0.33f).onComplete = () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _time, false).SetEase(Ease.Linear).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.Linear);
                };
            }
        }

        /// <summary>
        /// Shows only the clock and starts its countdown from the current time with the given
        /// value.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ShowOutOp(naozhongTrans);

            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Scores 0 to 3 map to their markers; any other score leaves the current marker as it is.
        /// </summary>
        public void OutShowCall(int callScore)
        {
            switch (callScore)
            {
                case 0:
                    ShowOutOp(bujiaoTrans);
                    break;
                case 1:
                    ShowOutOp(fen1Trans);
                    break;
                case 2:
                    ShowOutOp(fen2Trans);
                    break;
                case 3:
                    ShowOutOp(fen3Trans);
                    break;
            }
        }
        /// <summary>
        /// Clears the markers first, so a score other than 0 or 1 leaves them all hidden;
        /// calledGrab decides whether the grab or the call wording is shown.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOutOp(null);
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case 0:
                        ShowOutOp(buqiangTrans);
                        break;
                    case 1:
                        ShowOutOp(grabdizhuTrans);
                        break;
                }
            }
            else
            {
                switch (callScore)
                {
                    case 0:
                        ShowOutOp(bujiaoTrans);
                        break;
                    case 1:
                        ShowOutOp(jiaodizhuTrans);
                        break;
                }
            }
        }
        /// <summary>
        /// Doubling values 1, 2 and 4 map to no double, double and super double; any other value
        /// leaves the markers unchanged.
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            switch (multi)
            {
                case 1:
                    ShowOutOp(bujiabeiTrans);
                    break;
                case 2:
                    ShowOutOp(jiabeiTrans);
                    break;
                case 4:
                    ShowOutOp(superJiabeiTrans);
                    break;
            }
        }

        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }

        /// <summary>
        /// Makes only the given ShowOps child visible; null, or a transform that is not a direct
        /// child, hides them all.
        /// </summary>
        void ShowOutOp(Transform curOp)
        {
            for (int i = 0; i < showOps.childCount; i++)
            {
                if (curOp == showOps.GetChild(i))
                {
                    showOps.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    showOps.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 剩余牌数
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            // The count is always shown. The warning light is on only for 1 to 10 cards, so 10
            // turns it on while 11 or 0 turns it off.
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            if (num > 0 && num < 11)
            {
                jingshidengObj.SetActive(true);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                }
            }
            else
            {
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }

        public void ShowTouYouAni(GameObject go, Transform goParent)
        {
            // The flag is set before the coroutine starts, so a settlement check arriving during
            // the delays will not add a second picture, even if the coroutine exits early.
            _hadSetOrderPic = true;
            StartCoroutine(BeginShowTouYouAni(go, goParent));
        }
        IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
        {
            if (go == null || goParent == null)
            {
                yield break;
            }

            // After 1.3s the prefab is instantiated, plays its first Spine animation once and
            // plays the first-rank voice for myGender. After 2 more seconds it shrinks and flies
            // to the rank picture over 0.3s.
            yield return new WaitForSeconds(1.3f);

            GameObject obj = GameObject.Instantiate(go, goParent);
            obj.SetActiveEx(true);
            SkeletonGraphic skeletonGraph = obj.GetComponent<SkeletonGraphic>();
            if (skeletonGraph != null)
            {
                skeletonGraph.AnimationState.SetAnimation(0, skeletonGraph.SkeletonData.Animations.Items[0], false);
            }
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, 1));

            yield return new WaitForSeconds(2.0f);
            obj.transform.DOScale(new Vector3(0.375f, 0.312f, 1), 0.3f);
            // When the flight ends the animation object is destroyed and rank 1 is shown in the
            // picture node.
            obj.transform.DOMove(_orderPic.position, 0.3f).onComplete = () =>
                    {
                        UnityEngine.Object.Destroy(obj);

                        if (_orderPic != null)
                        {
                            DisplayYouPic(1);
                        }      
                    };
        }

        /// <summary>
        /// Ranks outside 1 to 4 are ignored. Ranks 1 to 3 have their own sprites, and rank 4 keeps
        /// the default name.
        /// </summary>
        public void DisplayYouPic(int order)
        {
            if(order < 1 || order > 4)
            {
                return;
            }

            string assName = "guan_egg_head_mo_you.png";
            if (order == 1)
            {
                assName = "guan_egg_head_tou_you.png";
            }
            else if (order == 2)
            {
                assName = "guan_egg_head_er_you.png";
            }
            else if (order == 3)
            {
                assName = "guan_egg_head_san_you.png";
            }
            string url = "UI/Atlas/guanegg/" + assName;
            // The sprite loads asynchronously; the callback returns early if the node is gone or
            // nothing loaded, and it only reassigns the sprite when it differs.
            ResourceMgr.Instance.LoadAsync(url, typeof(Sprite), (obj) =>
            {
                if (_orderPic == null)
                {
                    return;
                }

                if(obj == null)
                {
                    return;
                }

                if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
                {
                    _orderPic.GetComponent<Image>().sprite = obj as Sprite;
                }
                _orderPic.gameObject.SetActiveEx(true);
            });

            // Set as soon as the load is requested, whether or not the sprite ever arrives.
            _hadSetOrderPic = true;
        }

        // 结算时，如果没有设置过游佩图，需要结算前补一个
        public void GameWinCheckRankInfo(TableCallGameWin gameWin, int seatId)
        {
            // The rank comes from the settlement manager for this seat; DisplayYouPic ignores
            // values outside 1 to 4.
            if (!_hadSetOrderPic)
            {
                int order = DDZGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, seatId);
                DisplayYouPic(order);
            }
        }

        public void ShowJiefengAni(GameObject prefab)
        {
            // The new instance is placed under the jiefeng node; this class keeps no reference to
            // it.
            GameObject.Instantiate(prefab, _jiefengNode);
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetJieFengVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender));
        }

        // 重置时候调用，隐藏游佩图
        public void ResetOrderPic()
        {
            // Hides the picture and clears the flag, so the next settlement can fill it in again.
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }

        public void SetDisplayParent(Transform parent)
        {
            // Setting Transform.parent keeps the world position; the check skips the reassignment
            // when the parent is already the same.
            if(this.transform.parent == parent)
            {
                return;
            }
            this.transform.parent = parent;
        }
    }
}
