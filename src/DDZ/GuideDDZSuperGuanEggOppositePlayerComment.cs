/*
 * Drives the opposite player's seat on a card table: its bid, double and pass labels, the
 * countdown clock, the remaining-card counter with its warning light, the played cards with their
 * effects and voices, and the finishing-rank badge. Awake caches fixed child paths and resets the
 * seat to state 0, so every later call needs those children to exist. Outside code pushes state in
 * through UpdateState and UpdateByTableSeat, which both store curStat; OutCardsHandler ignores
 * normal plays unless curStat is 30. ShowOutOp is the shared switch for the ShowOps children and
 * keeps at most one of them visible. The _hadSetOrderPic flag lets ShowTouYouAni and DisplayYouPic
 * stop GameWinCheckRankInfo from replacing a badge, and ResetOrderPic clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
    /// <summary>
    /// Sits on the opposite seat's root and expects children outCardList, ShowOps with its named
    /// labels, DisplayTrans/CardCount, jingshideng, orderPic and jiefengNode, plus
    /// BottomParent/FxUiPos_Opposite two levels up.
    /// </summary>
    public class GuideDDZSuperGuanEggOppositePlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Parent of the card copies made by OutCardsHandler and UpdateByTableSeat; ClearOutCards
        /// destroys every child of it.
        /// </summary>
        private Transform outcardsTran;
        /// <summary>
        /// Anchor for the straight and pair-chain effects; the other effects look up a
        /// BottomParent/FxPai node instead.
        /// </summary>
        private Transform fxUiPosTran;
        public int cardnum = 17;//桌面显示17张牌
        /// <summary>
        /// Container whose direct children are the action labels and the clock; ShowOutOp toggles
        /// only these direct children.
        /// </summary>
        private Transform showOps;
        private Transform buchuTrans;
        private Transform jiabeiTrans;
        private Transform bujiabeiTrans;
        private Transform superJiabeiTrans;
        private Transform bujiaoTrans;
        private Transform jiaodizhuTrans;
        private Transform buqiangTrans;
        private Transform grabdizhuTrans;
        private Transform fen1Trans;
        private Transform fen2Trans;
        private Transform fen3Trans;
        /// <summary>
        /// The clock is itself a ShowOps child, so showing it through ShowOutOp hides every action
        /// label.
        /// </summary>
        private Transform naozhongTrans;
        /// <summary>
        /// 记牌器
        /// </summary>
        private GameObject paishuObj;
        /// <summary>
        /// 警示灯
        /// </summary>
        private GameObject jingshidengObj;
        //玩家的牌数
        private Text cardNumTxt;
        //计时器
        public TableClock tableClock;
        //局部更新牌数需要状态量
        private int localCardNumSave;
        //状态 为了初始化对上一个状态判定
        private int curStat = -1;
        /// <summary>
        /// Scale the played cards settle back to after their pop animation.
        /// </summary>
        private Vector3 _scale = new Vector3(1,1,1);
        /// <summary>
        /// Order matters: showOps must be found before its children, and outcardsTran and showOps
        /// before UpdateState(0), which clears cards and calls ShowOutOp; _orderPic and
        /// _jiefengNode are declared further down but cached here.
        /// </summary>
        void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            // Reading transform.parent.parent throws if the seat is not at least two levels deep.
            fxUiPosTran = transform.parent.parent.Find("BottomParent/FxUiPos_Opposite");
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
            // The TableClock is added at runtime onto the Clock node and initialised before
            // anything can call PlayCountdown.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;
            _orderPic = transform.Find("orderPic");
            _jiefengNode = transform.Find("jiefengNode");
            // Runs the initial-state branch so the seat starts with no label and no cards.
            UpdateState(0);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
           
        }


        /// <summary>
        /// 清理出牌
        /// </summary>
        public void ClearOutCards()
        {

            // Passing null hides every ShowOps child, because null never equals a child.
            ShowOutOp(null);
            // Unity's Destroy is deferred to the end of the frame, so childCount and the indices
            // stay stable inside this loop; SetActive(false) hides each card at once.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }

        }

        /// <summary>
        /// 根据座位信息初始化牌桌
        /// </summary>
        /// <param name="tseat"></param>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // The stored seat state gates OutCardsHandler, so a seat rebuilt in any state other
            // than 30 ignores normal plays until the state changes.
            curStat = tseat.state;
            // Seat states 0 and 20 only clear the seat; state 30 clears it and then rebuilds it
            // from tableState; any other state leaves the view as it was.
            switch (tseat.state)
            {
                case 0:
                case 20:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 30:

                    //游戏过程中，清理下内容。
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);

                    // Branch 15 rebuilds the bidding display, 18 the doubling display and 20 the
                    // playing display; any other tableState leaves the seat cleared.
                    if (tableState == 15)
                    {
                        // When the opposite seat is the one to act (nowop), only the clock shows,
                        // with a 10-second countdown.
                        if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
                        {
                            OpreateAll(10);
                        }
                        else
                        {
                            // callModeGrab picks which field and which label set apply: call2 with
                            // grab labels, or call with score labels.
                            if(MonoSingleton<DDZSuperGuanEggManager>.Instance.callModeGrab)
                            {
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
                        // A double value of 0 means no choice yet, so the clock shows with 3
                        // seconds; otherwise 1, 2 or 4 select a label in OutShowJiabei.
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
                        if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
                        {
                            OpreateAll(10);
                        }
                        else if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
                        {
                            //排序 出牌
                            List<CardInfo> _list = CardCommon.GetCardListSorted(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topcard);
                            List<int> _clist = new List<int>();
                            for (int i = 0; i < _list.Count; i++)
                            {
                                // Only the server numbers are kept after the common sort;
                                // OutCardsAgainSort then reorders them for topCardTypeId.
                                _clist.Add(_list[i].ServerNum);
                            }
                            //单独排序下
                            _clist = DDZSuperGuanEggCardHelper.OutCardsAgainSort(_clist, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId);

                            foreach (int item in _clist)
                            {
                                GameObject tmpcopy = GameObject.Instantiate<GameObject>(_cardPrefab_M, outcardsTran);
                                tmpcopy.transform.LocalNormalize();
                                DDZGuanEggCardEndComponent card = tmpcopy.AddComponent<DDZGuanEggCardEndComponent>();
                                // Server numbers above 53 are drawn through GetFixedServerNum and
                                // given the PeiPai tag; numbers up to 53 are drawn as they are.
                                if (item > 53)
                                {
                                    card.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(item));
                                    card.ShowOutCardPeiPaiTag();
                                }
                                else
                                {
                                    card.SetCardInfoByServerNum(item);
                                }
                            }

                        }
                        else if(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
                        {
                            //对家上家是我，那么对家不可能要不起
                            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId &&
                               MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId)
                            {
                                  ShowOutOp(buchuTrans);
                            }
                        }
                    }
                    break;
            }
        }

        //状态变动时调用
        public void UpdateState(int state)
        {
            // 0 and 20 do the same work in a different order; 199 hides labels, counter and light
            // but keeps the played cards on the table; any other value only updates curStat.
            curStat = state;
            switch (state)
            {
                case 0://初始状态
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                case 20://开局清理
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 199://局后清理牌
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// 所有牌都变成灰色
        /// </summary>
        public void GrayOutAllCard()
        {
            // Each child is expected to carry the DDZGuanEggCardEndComponent that the
            // card-building paths in this class add.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<DDZGuanEggCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// outcards holds server card numbers. islast false is a live play, with effects, voice and
        /// a pop animation; islast true is the final reveal, with an egg-aware sort and a staggered
        /// one-row layout and no effects or voice.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false)
        {
            string _voicemark = "";

            bool iscalled = false;//记录此次出牌事件是否调用过出牌声音

            // A live play is ignored unless the seat is in state 30; for example, after
            // UpdateState(199) only islast calls get through.
            if (curStat != 30 && islast == false)
            {
                return;
            }

            // An empty or null list means a pass. On a live play it shows the pass label and a
            // pass voice; on the final reveal it only clears the labels.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (islast == false)
                {
                    ShowOutOp(buchuTrans);

                    // Both flags are the negation of IsDizhu, for rightSeatId and oppositeSeatId,
                    // and go with topcards to YaoBuQi to choose a clip; null means no clip is
                    // played.
                    bool left_dz = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId);
                    bool right_dz = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId);

                    _voicemark = TableVoiceHelper.YaoBuQi(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender, left_dz, MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards, right_dz);
                    if (_voicemark != null)
                    {
                        SoundMgr.Instance.PlayVoice(_voicemark);
                    }
                }
            }
            else
            {
                #region  玩法特效
                // Only live plays get effects. Each branch that plays its own voice sets iscalled,
                // which later stops the generic play voice.
                if (islast == false)
                {
                    // outCardType codes 6, 7, 8, 13, 14 and 15 get special effects; every other
                    // type falls through to the generic voice.
                    if (outCardType == 6) //顺子
                    {
                        //播放特效
                        GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                        //播放语音
                        SoundMgr.Instance.PlayVoice("shunzi");
                        SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetShunZiVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender));
                        iscalled = true;
                    }
                    else if (outCardType == 7) //连队
                    {
                        //播放特效
                        GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
                        //播放语音
                        SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetMubanVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender));
                        iscalled = true;
                    }
                    else if (outCardType == 8) //钢板
                    {
                        //播放特效
                        var fxParentTransform = this.transform.Find("BottomParent/FxPai");
                        GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayGangBan(1003, fxParentTransform);
                        //播放：钢板
                        SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetGangbanVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender));
                        iscalled = true;
                    }
                    else if (outCardType == 13)
                    {
                        if (outBombType == 2)
                        {
                            //播放炸弹特效
                            var fxParentTransform = this.transform.Find("BottomParent/FxPai");
                            // outBombType 2 passes 2 + 3 = 5 as the star count.
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1004, fxParentTransform, outBombType + 3);
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender));
                            iscalled = true;
                        }
                        else if (outBombType == 4 || outBombType == 5 || outBombType == 6 || outBombType == 7 || outBombType == 8 || outBombType == 9 || outBombType == 10)
                        {
                            //播放小炸弹特效
                            var fxParentTransform = this.transform.Find("BottomParent/FxPai");
                            // Types 4 to 10 pass type + 2, so 4 gives 6 and 10 gives 12.
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1004, fxParentTransform, outBombType + 2);
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender));
                            iscalled = true;
                        }
                        else
                        {
                          
                            // Other bomb types, such as 3 or 11, get the 2D bomb effect built from
                            // the full card list. No voice plays here, so iscalled stays false and
                            // the generic voice still follows.
                            Transform fxParentTransform = null;
                            // On wide screens the FxPai node is two levels up, otherwise three.
                            if (GameCommon.IsWideScreen())
                                fxParentTransform = this.transform.parent.parent.Find("BottomParent/FxPai");
                            else
                                fxParentTransform = this.transform.parent.parent.parent.Find("BottomParent/FxPai");

                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayBomb2D(1004, fxParentTransform, outcards, outBombType);
                        }

                    }
                    else if (outCardType == 14)
                    {
                        //播放特效
                        var fxParentTransform = this.transform.Find("BottomParent/FxPai");
                        GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTianWangZha(1004, fxParentTransform);
                        SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetTianWangZhaVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender));
                        iscalled = true;
                    }
                    else if (outCardType == 15)
                    {
                        //播放特效
                        var fxParentTransform = this.transform.Find("BottomParent/FxPai");
                        GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTongHuaShun(1004, fxParentTransform);
                        //播放语音
                        SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetTongHuaShunVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender));
                        iscalled = true;
                    }
                }
                #endregion

                // Holds the server numbers in display order for both paths.
                List<int> _clist = new List<int>();
                if (islast == false)
                {
                    // A live play is sorted by CardCommon and then reordered for outCardType by
                    // OutCardsAgainSort.
                    List<CardInfo> _list = CardCommon.GetCardListSorted(outcards);
                    for (int i = 0; i < _list.Count; i++)
                    {
                        _clist.Add(_list[i].ServerNum);
                    }
                    //单独排序下
                    _clist = DDZSuperGuanEggCardHelper.OutCardsAgainSort(_clist, outCardType);
                }
                else
                {
                    // The final reveal wraps each number in an EggCardInfo with fengRenPeiNum and
                    // uses the egg sort only, with no type-specific reorder.
                    List<EggCardInfo> _list = new List<EggCardInfo>();
                    foreach (var item in outcards)
                    {
                        _list.Add(new EggCardInfo(item, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
                    }
                    _list = CardCommon.GetEggCardListSorted(_list);
                    foreach (var item in _list)
                    {
                        _clist.Add(item.ServerNum);
                    }
                }

                // Display index of each card, which OneCardShowLastAni uses for its column, row
                // and timing.
                int i_block = 0;
                foreach (int item in _clist)
                {
                    GameObject tmpcopy = GameObject.Instantiate<GameObject>(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    DDZGuanEggCardEndComponent card = tmpcopy.AddComponent<DDZGuanEggCardEndComponent>();
                    // Only numbers up to 53 are checked for the pure-ji tag; the fixed numbers
                    // above 53 get the PeiPai tag instead.
                    if (item > 53)
                    {
                        card.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(item));
                        card.ShowOutCardPeiPaiTag();
                    }
                    else
                    {
                        card.SetCardInfoByServerNum(item);
                        //纯鸡牌出牌标识
                        if (EggCardInfo.GetIsPureJiPaiByServerNum(item, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum))
                            card.ShowOutCardJiTag();
                    }
                    // Pop-in: the card starts invisible at scale 1.08, fades in over 0.035 s and
                    // shrinks to OutCardNarrowScale over 0.035 s, then eases back to _scale over
                    // 0.1 s.
                    if (islast == false)
                    {
                        // DOKill stops any tween already on the target before new ones are queued.
                        tmpcopy.transform.DOKill();
                        var cvgp = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                        cvgp.alpha = 0;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        cvgp.DOFade(1f, 0.035f);

                        tmpcopy.transform.DOScale(
                            MonoSingleton<TableManager>.Instance.OutCardNarrowScale,
                            0.035f
                        ).SetEase(Ease.OutQuad).onComplete += () => {

                            tmpcopy.transform.DOScale(
                                    _scale, 0.1f
                            ).SetEase(Ease.OutQuad);
                            
                        };


                        var panel = tmpcopy.transform.Find("Panel");
                        // The start height is captured before the tween, so the 4-unit rise over
                        // 0.035 s always returns to it over 0.1 s.
                        var initPosY = panel.localPosition.y;
                        var newPosY = panel.localPosition.y + 4f;
                        panel.DOKill();
                        panel.DOLocalMoveY(newPosY, 0.035f).SetEase(Ease.Linear).onComplete += () => {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };
                    }
                    else
                    {
                        //自家动画
                        OneCardShowLastAni(i_block, tmpcopy.transform.Find("Panel"), _clist.Count);
                    }

                    i_block++;
                }


                // The generic voice plays only for live plays that had no effect voice. isNewRound
                // chooses ChuPai for a lead; otherwise GuanPai, which also gets topcards, is used
                // for beating the previous play.
                if (islast == false) //正常语音判定
                {
                    if (iscalled == false) //假设这次特效没事件才语音
                    {
                        if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound == true)
                        {
                            _voicemark = TableVoiceHelper.ChuPai(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, outcards, outCardType, outBombType);
                            if (_voicemark != null)
                            {
                                SoundMgr.Instance.PlayVoice(_voicemark);
                            }
                        }
                        else
                        {
                            bool left_dz = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId);
                            bool right_dz = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId);

                            _voicemark = TableVoiceHelper.GuanPai(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, left_dz, MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards, right_dz, outcards, outCardType, outBombType);
                            if (_voicemark != null)
                            {
                                SoundMgr.Instance.PlayVoice(_voicemark);
                            }
                        }
                    }
                }

            }



        }

        /// <summary>
        /// Places each card's inner Panel by column and row and slides it back in. With lineNum 33,
        /// index 0 starts (32 − 0) × 43.8 = 1401.6 units right and moves for 0.16 + 32 × 0.016 −
        /// 0.016 = 0.656 s; index 32 starts at offset 0 and moves for 0.144 s.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            //自家最后的动画限制在一排显示
            var _panelPosX = _panel.localPosition.x; //这个地方实际上是屏幕右侧，结局动画的位置中心是0
            var _panelPosY = _panel.localPosition.y;
            var lineNum = 33; //这次只限定一行
            // index % lineNum gives the column, and the integer division index / lineNum gives the
            // row, so index 33 is row 1 and column 0.
            var _diffX = (lineNum - 1 - index % lineNum) * 43.8f;
            var _diffY = (index / lineNum) * 46.5f;

            var _closeTime = 0.016f;
            // Cards that start farther away get more time, 0.016 s for each extra column.
            var _time = 0.16f + (lineNum - 1 - index % lineNum) * _closeTime - _closeTime;

            // The panel jumps to its spread position first; the tweens below move it from there.
            _panel.localPosition = new Vector3(_panelPosX + _diffX, _panelPosY + _diffY, _panel.localPosition.z);
            // Cards past the first row are hidden, then after a delay of 0.33 s per row they snap
            // back to the base height in 0.01 s and reappear.
            if (index >= lineNum)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                // The slide aims 10 units past the original x and then settles on it in
                // _closeTime.
                _panel.DOLocalMoveX(_panelPosX - 10f, _time)
                    .SetEase(Ease.Linear)
                    .SetDelay(index / lineNum * 0.33f).onComplete += () => {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime)
                        .SetEase(Ease.Linear);
                };

                
                _panel.DOLocalMoveY(_panelPosY, 0.01f)
                    .SetEase(Ease.Linear)
                    .SetDelay(index / lineNum * 0.33f).onComplete += () => {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                // First-row cards have no vertical offset, so only the horizontal slide is needed.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10f, _time)
                    .SetEase(Ease.Linear).onComplete += () => {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime)
                        .SetEase(Ease.Linear);
                };
            }
        }

        /// <summary>
        /// 叫牌动作
        /// </summary>
        /// <param name="selfOpTime"></param>
        public void OpreateAll(int selfOpTime)
        {
            // Shows only the clock and passes the current time and selfOpTime to TableClock's
            // countdown.
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        public void OutShowCall(int callScore)
        {
            // Values outside 0 to 3 call nothing, so whatever label was showing stays.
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
        /// 抢庄操作
        /// </summary>
        /// <param name="callScore"></param>
        public void OutShowGrab(int callScore)
        {
            // Clears first, so a value other than 0 or 1 leaves no label at all, unlike
            // OutShowCall.
            ShowOutOp(null);
            // calledGrab picks between the grab labels (no grab / grab) and the call labels (no
            // call / call).
            if(MonoSingleton<DDZSuperGuanEggManager>.Instance.calledGrab == true)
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
        /// 加倍动作
        /// </summary>
        /// <param name="multi"></param>
        public void OutShowJiabei(int multi)
        {
            // Only 1, 2 and 4 map to a label; other values leave the current display unchanged.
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

        /// <summary>
        /// 加倍动作结束
        /// </summary>
        public void JiabeiEnd()
        {
            // Hides every label and the clock.
            ShowOutOp(null);
        }


        /// <summary>
        /// Single-choice switch: the matching direct child is shown and every other one hidden; a
        /// transform that is not a direct child of showOps hides them all.
        /// </summary>
        private void ShowOutOp(Transform curOp)
        {
            for (int i = 0; i < showOps.childCount; i++)
            {
                if (curOp == showOps.GetChild(i))
                {
                    //展现
                    showOps.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    //隐藏
                    showOps.GetChild(i).gameObject.SetActive(false);
                }
            }
        }


        //实时更新牌数
        public void UpdateCardsNum(int num)
        {
            // The counter shows for any value, 0 included.
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            // The warning light is on for 1 to 10 cards, so 10 turns it on while 11 and 0 turn it
            // off; both branches leave localCardNumSave equal to num.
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
        /// <summary>
        /// Badge image for the seat's finishing rank, cached in Awake.
        /// </summary>
        private Transform _orderPic;
        //该位置已经设置了 头游、二游、三游\末游标记，无需再当局结算时取这个值
        private bool _hadSetOrderPic = false;
        private Transform _jiefengNode;
        /// <summary>
        /// 结局动画，玩家头游时，出现动画， 玩家末游时则头游出现动画
        /// 开局显示
        /// </summary>
        public void ShowTouYouAni(GameObject go, Transform goParent)
        {
            // The flag is set before the coroutine runs, so a GameWinCheckRankInfo call during the
            // animation no longer assigns a rank.
            _hadSetOrderPic = true;
            StartCoroutine(BeginShowTouYouAni(go,goParent));
        }

        /// <summary>
        /// Exits early on a null prefab or parent. Otherwise it waits 1.3 s, plays the first Spine
        /// animation once when a SkeletonGraphic is present, plays the rank-1 voice, waits 2 s,
        /// then shrinks and moves the object onto the badge in 0.3 s.
        /// </summary>
        IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
        {
            if(go == null || goParent == null)
            {
                yield break;
            }
            yield return new WaitForSeconds(1.3f);
            GameObject obj = Instantiate(go, goParent);
            obj.SetActiveEx(true);
            var skeleton = obj.GetComponent<Spine.Unity.SkeletonGraphic>();
            if(skeleton != null)
            {
                skeleton.AnimationState.SetAnimation(0, skeleton.SkeletonData.Animations.Items[0], false);
            }
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, 1));
            yield return new WaitForSeconds(2f);
            obj.transform.DOScale(new Vector3(0.375f, 0.312f, 1), 0.3f);
            // Once the move ends, the temporary object is destroyed and the rank-1 badge is shown
            // in its place.
            obj.transform.DOMove(_orderPic.position, 0.3f).onComplete += () => {
                Destroy(obj);
                if(_orderPic != null)
                {
                    DisplayYouPic(1);
                }
            };
        }

        public void DisplayYouPic(int order)
        {
            // Valid ranks are 1 to 4; 4 is the only one left on the default image.
            if(order < 1 || order > 4)
            {
                return;
            }
            string pic = "guan_egg_head_mo_you.png";
            if(order == 1)
            {
                pic = "guan_egg_head_tou_you.png";
            }else if(order == 2)
            {
                pic = "guan_egg_head_er_you.png";
            }else if(order == 3)
            {
                pic = "guan_egg_head_san_you.png";
            }
            var path = "UI/Atlas/guanegg/" + pic;
            // The sprite loads asynchronously. The callback does nothing if the badge is gone or
            // the load failed, swaps the sprite only when it differs, and then shows the badge.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj)=> {
                if (_orderPic == null || obj == null)
                    return;
                if( _orderPic.GetComponent<Image>().sprite != (obj as Sprite))
                {
                    _orderPic.GetComponent<Image>().sprite = (obj as Sprite);
                }
                _orderPic.gameObject.SetActiveEx(true);                
            }, true);
            // Set right away, before the load finishes, so a later GameWinCheckRankInfo call is
            // skipped.
            _hadSetOrderPic = true;
        }
        
        /// <summary>
        /// Looks up the seat's rank from the game-win data only when no badge was set; a rank
        /// outside 1 to 4 is ignored by DisplayYouPic.
        /// </summary>
        public void GameWinCheckRankInfo(TableCallGameWin gameWin, int seatId)
        {
            if(_hadSetOrderPic == false)
            {
                int order = DDZGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, seatId);
                DisplayYouPic(order);
            }
        }

        public void ShowJiefengAni(GameObject prefab)
        {
            // The instance is not tracked, and nothing in this class destroys it.
            GameObject go = Instantiate(prefab, _jiefengNode);
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetJieFengVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender));
        }

        /// <summary>
        /// 重置该玩家座位指示灯
        /// 需要在重连或者直接重置桌位时调用，正确切换内容
        /// </summary>
        public void ResetOrderPic()
        {            
            // Clearing the flag lets the next GameWinCheckRankInfo call assign the badge again.
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }

        public void SetDisplayParent(Transform parent)
        {
            // Re-parenting is skipped when the parent is unchanged; assigning transform.parent
            // keeps the world position.
            if (transform.parent == parent)
            {
                return;
            }
            transform.parent = parent;
        }
    }
}
