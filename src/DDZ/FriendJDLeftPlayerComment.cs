/*
 * Drives the left-hand seat of a friend-table Dou Dizhu board. Awake resolves child nodes once by
 * path. After that, seat and table states decide which single action label in ShowOps is visible,
 * whether played cards appear in the out-card area, and whether the card-count and warning-light
 * objects show. Every label change goes through ShowOutOp, which keeps at most one ShowOps child
 * active. curStat, written by UpdateByTableSeat and UpdateState, gates OutCardsHandler: a normal
 * play is drawn only in seat state 30. Played cards are sorted, regrouped by pattern, instantiated
 * from the given prefab and animated, while leftover cards at game end are grayed and laid out
 * nine per row. Voice keys come from TableVoiceHelper, fed by FriendJingdianManager's seat ids,
 * landlord seat and top cards.
 */
using System;
using System.Collections.Generic;
using Coffee.UIEffects;
using DDZ;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using FMODUnity;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Video;
using YooAsset;

namespace DDZ
{
    /// <summary>
    /// 斗地主好友桌面左侧玩家脚本
    /// </summary>
    public class FriendJDLeftPlayerComment:MonoBehaviour
    {

      
        /// <summary>
        /// These references are resolved by path in Awake. Transform.Find returns null for a
        /// missing child, so a renamed node surfaces as a NullReferenceException in Awake or on
        /// first use.
        /// </summary>
        Transform outcardsTran;//出牌区
        Transform fxUiPosTran;//特效binding点
        Transform showOps;//所有动作栏
        Transform buchuTrans;//不出
        Transform jiabeiTrans;//加倍
        Transform bujiabeiTrans;//不加倍
        Transform superJiabeiTrans;//超级加倍
        Transform bujiaoTrans;//不叫
        Transform jiaodizhuTrans;//叫地主
        Transform buqiangTrans;//不抢
        Transform grabdizhuTrans;//抢地主
        Transform fen1Trans;//1分
        Transform fen2Trans;//2分
        Transform fen3Trans;//3分
        Transform readyTrans;//准备
        Transform naozhongTrans;//闹钟
        GameObject paishuObj;//牌数量
        GameObject jingshidengObj;//倒计时
        Text cardNumTxt;//牌数量文字
        /// <summary>
        /// Added at runtime to the Clock node in Awake, so it is null until Awake has run.
        /// </summary>
        public TableClock tableClock;
        
     

        /// <summary>
        /// The lookups must precede UpdateState(0): that call touches showOps, paishuObj,
        /// jingshidengObj and outcardsTran.
        /// </summary>
        void Awake()
        {
        
            outcardsTran = transform.Find("outCardList");
            fxUiPosTran = transform.Find("FxUiPos");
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
            readyTrans = showOps.Find("ready");
            naozhongTrans = showOps.Find("Clock");
            // Init is called right after AddComponent so the clock is ready before OpreateAll can
            // call PlayCountdown.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;

            // Starts the seat blank: no label, no out cards, no count, no warning light.
            UpdateState(0);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
        }

        #region 逻辑内容

        /// <summary>
        /// 清出牌区
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            // Object.Destroy is deferred to the end of the frame, so childCount does not shrink
            // inside the loop and every child is visited. SetActive(false) hides each card at
            // once, because until then destroyed children still sit in the hierarchy.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                UnityEngine.GameObject.Destroy(outcardsTran.GetChild(i).gameObject);

            }
        }

        /// <summary>
        /// Last seat state set by UpdateByTableSeat or UpdateState; OutCardsHandler only draws a
        /// normal play while it is 30.
        /// </summary>
        int curStat;
        /// <summary>
        /// 根据seatmsg更新界面
        /// </summary>
        /// <param name="tseat"></param>
        /// <param name="_cardPrefab_M"></param>
        public void UpdateByTableSeat(TableSeat tseat,int tableState, GameObject _cardPrefab_M)
        {
            // Rebuilds the seat from a full seat snapshot plus the table state rather than from an
            // incremental event. States 0 and 20 blank the seat, state 30 branches on the table
            // phase, and any other state only updates curStat.
            curStat = tseat.state;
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
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    // In the grab phase the clock is shown with 10 when the turn is the left
                    // seat's; otherwise the seat's earlier answer is shown. callModeGrab picks
                    // call2 (0/1) over call (score 0 to 3).
                    if (tableState == (int)GameTableState.GRABStart)
                    {
                        //确定当前小退或者第一查看
                        if (FriendJingdianManager.Instance.tableInfo.stat.nowop == FriendJingdianManager.Instance.leftSeatId)
                        {
                            OpreateAll(10);
                        }
                        else
                        {
                            if (FriendJingdianManager.Instance.callModeGrab)
                            {
                                OutShowGrab(tseat.call2);
                            }
                            else
                            {
                                OutShowCall(tseat.call);
                            }
                        }
                    }
                    else if (tableState == (int)GameTableState.DOUBLEStart)
                    {
                        // A double value of 0 means no choice has been made yet, so the clock runs
                        // with 3; the values 1, 2 and 4 map to labels in OutShowJiabei.
                        if (tseat.@double == 0)
                        {
                            OpreateAll(3);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else if (tableState == (int)GameTableState.PLAYING)
                    {
                        // While playing, the turn shows the clock. Otherwise the stored top play
                        // is redrawn if this seat made it, with the landlord mark set on every
                        // card, unlike OutCardsHandler, which marks only the last one.
                        if (FriendJingdianManager.Instance.tableInfo.stat.nowop == FriendJingdianManager.Instance.leftSeatId)
                        {
                            OpreateAll(10);
                        }
                        else
                        {
                            if (FriendJingdianManager.Instance.tableInfo.stat.topseat == FriendJingdianManager.Instance.leftSeatId)
                            {
                                var sortcards = CardCommon.GetCardListSorted(FriendJingdianManager.Instance.tableInfo.stat.topcard, false);
                                foreach (var card in sortcards)
                                {
                                    var tmpcopy = UnityEngine.GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                                    tmpcopy.transform.LocalNormalize();
                                    var cf = tmpcopy.AddComponent<JDCardEndComponent>();
                                    cf.SetCardInfoByServerNum(card.ServerNum, false);
                                    cf.SetDizhuShow(FriendJingdianManager.Instance.dizhuSeatId == FriendJingdianManager.Instance.leftSeatId);
                                }
                            }
                            //如果是右边出牌为空。说明要不起
                            else if (FriendJingdianManager.Instance.tableInfo.stat.topseat == FriendJingdianManager.Instance.rightSeatId)
                            {
                                // The pass label is drawn only when the right seat holds the top
                                // play and the turn has reached the local seat. Every other
                                // combination leaves the area empty.
                                if (FriendJingdianManager.Instance.tableInfo.stat.nowop == FriendJingdianManager.Instance.mySeatId)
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
        /// 更新当前局的状态
        /// </summary>
        /// <param name="state"></param>
        public void UpdateState(int state)
        {
            // Lighter state switch driven by round events. 0 and 10 blank everything, 20 clears
            // cards and shows the ready label, 30 hides labels only, keeping cards and counters,
            // and 199 hides labels and counters but leaves out cards visible. Other values change
            // only curStat.
            curStat = state;
            switch (state)
            {
                case 0:
                case 10:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                case 20:
                    ClearOutCards();
                    ShowOutOp(readyTrans);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 30:
                    ShowOutOp(null);
                    break;
                case 199:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;



            }
        }

      public  int cardnum=17;
        /// <summary>
        /// 底牌 全部变灰 显示 最后余牌 
        /// </summary>
        public void GrayOutAllCard()
        {

            // Assumes every child of the out-card area has a JDCardEndComponent, which both
            // card-drawing paths add. Children already queued for destruction are still counted.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);

            }

          
        }

        /// <summary>
        /// 出牌区显示出牌
        /// </summary>
        /// <param name="outcards"></param>
        /// <param name="_cardPrefab_M"></param>
        /// <param name="outCardType">牌型</param>
        /// <param name="islast">是不是最后一局 剩余牌</param>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, bool islast = false) 
        {
            string value = "";
            // Normal plays are ignored unless the seat is in state 30; islast, used for leftover
            // cards, bypasses the gate.
            if (curStat != 30 && !islast)
            {
                return;
            }

            // A null or empty list means a pass. For leftover display (islast) nothing is drawn,
            // and the label area stays cleared.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (!islast)
                {
                    //显示不要文字
                    ShowOutOp(buchuTrans);

                    // The landlord status of the left and right seats, together with the current
                    // top cards, picks the pass voice. A null key means no voice is played.
                    bool rightIsFarmer = FriendJingdianManager.Instance.rightSeatId != FriendJingdianManager.Instance.dizhuSeatId;
                    bool leftIsFarmer = FriendJingdianManager.Instance.leftSeatId != FriendJingdianManager.Instance.dizhuSeatId;
                    value = TableVoiceHelper.YaoBuQi(FriendJingdianManager.Instance.leftGender, rightIsFarmer, FriendJingdianManager.Instance.topcards, leftIsFarmer);
                    if (value != null)
                    {
                        SoundMgr.Instance.PlayVoice(value);
                    }
                 
                }
            }
            else
            {
                // Only pattern values 6, 7, 8 to 10, 13 and 14 get an effect and a fixed voice
                // key; any other type plays nothing here. The plane and bomb effects hang under
                // this seat's grandparent instead of fxUiPos.
                if (!islast)
                {
                    //播放特效和操作音频
                    switch (outCardType)
                    {
                        case 6:
                            JDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case 7:
                            JDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case 8:
                        case 9:
                        case 10:
                            JDTableFxCtrl.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", transform.parent.parent, 3);
                            SoundMgr.Instance.PlayVoice("plane");
                            break;
                        case 13:
                            JDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1002, transform.parent.parent);
                            SoundMgr.Instance.PlayVoice("bomb");
                            break;
                        case 14:
                            JDTableFxCtrl.Instance.PlayFx_PlayCardRocket2D(fxUiPosTran, transform.parent.parent);
                            SoundMgr.Instance.PlayVoice("rocket");
                            break;
                    }
                }


                // Cards are sorted first, then reduced to server numbers, because
                // OutCardsDoubleSort and SetCardInfoByServerNum work on server numbers.
                var sortcards = CardCommon.GetCardListSorted(outcards, false);
                List<int> servercards = new List<int>();
                for (int i = 0; i < sortcards.Count; i++)
                {
                    servercards.Add(sortcards[i].ServerNum);
                }

                //出牌双重排序
                servercards = OutCardsDoubleSort(servercards, outCardType);

                //实例化牌
                var index = 0;
                foreach (var card in servercards)
                {
                    var tmpcopy = UnityEngine.GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    var cf = tmpcopy.AddComponent<JDCardEndComponent>();
                    cf.SetCardInfoByServerNum(card, false);
                    cf.SetDizhuShow(false);
                    cf.SetGrayShow(islast);

                    // Fly-in: the card starts invisible at scale 1.08, fades in and shrinks to
                    // OutCardNarrowScale over 0.035 s, then returns to scale 1 over 0.1 s, for
                    // about 0.135 s in total.
                    if (!islast)//不是最后一轮
                    {
                        //上飞效果
                        tmpcopy.transform.DOKill(false);
                        CanvasGroup cg = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                        cg.alpha = 0;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        cg.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.Linear).onComplete += () =>
                        {
                            tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.Linear);
                        };

                        //弹动效果
                        var panel = tmpcopy.transform.Find("Panel");
                        var initPosY = panel.localPosition.y;
                        var tarPos = panel.localPosition.y + 4;
                        panel.DOKill(false);
                        panel.DOLocalMoveY(tarPos, 0.035f).SetEase(Ease.OutSine).onComplete += () =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.OutSine);
                        };


                    }
                    else
                    {
                        // Leftover cards are already gray through SetGrayShow(islast) and get the
                        // row-by-row slide instead of the fly-in.
                        OneCardShowLastAni(index, tmpcopy.transform.Find("Panel"), servercards.Count);
                    }


                    index++;
                }


                //地主高亮赋值
                outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(FriendJingdianManager.Instance.dizhuSeatId == FriendJingdianManager.Instance.leftSeatId);


                if (!islast)
                {
                    // A new round uses ChuPai with just the cards and type. Otherwise GuanPai also
                    // receives the farmer flags and the current top cards. A null key plays
                    // nothing.
                    if (FriendJingdianManager.Instance.isNewRound)
                    {
                        value = TableVoiceHelper.ChuPai(FriendJingdianManager.Instance.leftGender, outcards, outCardType);
                        if (value != null)
                        {
                            SoundMgr.Instance.PlayVoice(value);
                        }
                       
                    }
                    else
                    {
                        bool rightIsFarmer = FriendJingdianManager.Instance.rightSeatId != FriendJingdianManager.Instance.dizhuSeatId;
                        bool leftIsFarmer = FriendJingdianManager.Instance.leftSeatId != FriendJingdianManager.Instance.dizhuSeatId;
                        value = TableVoiceHelper.GuanPai(FriendJingdianManager.Instance.leftGender, rightIsFarmer, FriendJingdianManager.Instance.topcards, leftIsFarmer, outcards, outCardType);
                        if (value != null)
                        {
                            SoundMgr.Instance.PlayVoice(value);
                        }
                        
                    }
                }

            }
        }

        /// <summary>
        /// Each Panel starts shifted by its column (index % 9 times -43.8) and its row (index / 9
        /// times 46.5), then slides to 10 units right of its resting x and settles back in 0.016 s.
        /// For example, index 11 is column 2, row 1: it starts 87.6 left and 46.5 up, dir_time is
        /// 0.16 + 2*0.016 - 0.016 = 0.176 s, and the row delay is 0.33 s.
        /// </summary>
        void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            var sx = _panel.localPosition.x;
            var sy = _panel.localPosition.y;

            //每列最大牌数 按9个一行
            var maxColNum = 9;

            //记录牌沿x轴偏移的值
            var tempCardX = index % maxColNum * -43.8f;
            var tempCardY = index / maxColNum * 46.5f;

            var _closeTime = 0.016f;

            // Later columns slide slightly longer: column 0 takes 0.144 s and column 8 takes 0.272
            // s, so a row fans out in sequence.
            float dir_time = 0.16f + index % maxColNum * _closeTime - _closeTime;

            _panel.localPosition = new Vector3(sx + tempCardX, sy + tempCardY, _panel.localPosition.z);

            // Cards past the first row stay hidden until their row delay (0.33 s per row) has
            // passed. The short y tween then snaps them to the resting y and shows them, while
            // their x slide starts after the same delay.
            if (index >= maxColNum)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill(false);
                _panel.DOLocalMoveX(sx + 10, dir_time).SetEase(Ease.Linear)
                    .SetDelay(index / maxColNum * 0.33f)
                    .onComplete += () =>
                    {
                        _panel.DOLocalMoveX(sx, _closeTime).SetEase(Ease.Linear);
                    };
                _panel.DOLocalMoveY(sy, 0.01f).SetEase(Ease.Linear)
                    .SetDelay(index / maxColNum * 0.33f)

                    .onComplete += () =>
                    {

                        _panel.gameObject.SetActive(true);
                    };
            }
            else
            {
                _panel.DOKill(false);
                _panel.DOLocalMoveX(sx + 10, dir_time).SetEase(Ease.Linear)
                    .onComplete += () =>
                    {
                        _panel.DOLocalMoveX(sx, _closeTime).SetEase(Ease.Linear);
                    };
            }
        }

        #region 操作区

        /// <summary>
        /// 显示闹钟并开始倒计时
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ClearOutCards();
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// 显示叫地主
        /// </summary>
        /// <param name="callScore"></param>
        public void OutShowCall(int callScore)
        {
            // Scores 0 to 3 map to the no-call label and the three score labels. Any other value
            // leaves the current labels as they were, because nothing is cleared first.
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
        /// 显示抢地主
        /// </summary>
        /// <param name="callScore"></param>
        public void OutShowGrab(int callScore)
        {
            // Cleared first, so a value other than 0 or 1 leaves no label. The manager's
            // calledGrab flag decides whether the same 0/1 answer reads as a grab or as a call.
            ShowOutOp(null);
            if (FriendJingdianManager.Instance.calledGrab)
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
        /// 显示加倍操作
        /// </summary>
        /// <param name="multi"></param>
        public void OutShowJiabei(int multi)
        {
            // Multipliers 1, 2 and 4 map to the no-double, double and super-double labels; other
            // values leave the labels unchanged.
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
        /// 加倍结束
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }
        #endregion

        #region 内部函数

        /// <summary>
        ///  随机牌 按照牌型排布
        /// </summary>
        /// <param name="outsortcards"></param>
        /// <param name="outCardType"></param>
        /// <returns></returns>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> newcardsInfo = new List<int>();

            // The int pattern is cast to CardPatternType and picks a regrouping helper. SandaiOne,
            // SandaiTwo and FeijiSan use SortSandai, FeijiTwo uses SortFeijiWithPair, and SidaiTwo
            // and SidaiTwoPair use SortSidai.
            switch ((CardPatternType)outCardType)
            {
                case CardPatternType.SandaiOne:
                case CardPatternType.SandaiTwo:
                case CardPatternType.FeijiSan:
                    newcardsInfo = DDZJDCardHelper.SortSandai(outsortcards);
                    break;
                case CardPatternType.FeijiTwo:
                    newcardsInfo = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case CardPatternType.SidaiTwo:
                case CardPatternType.SidaiTwoPair:
                    newcardsInfo = DDZJDCardHelper.SortSidai(outsortcards);
                    break;
                case CardPatternType.Single:
                case CardPatternType.Rocket:
                default:
                    // Any other pattern returns the same list instance that was passed in.
                    newcardsInfo = outsortcards;
                    break;
            }


            return newcardsInfo;
        }


        /// <summary>
        /// 显示选择操作
        /// </summary>
        /// <param name="curOp"></param>
        void ShowOutOp(Transform curOp)
        {
            // Children are compared by reference. A null argument, or a Transform that is not a
            // direct child of ShowOps, matches nothing and hides every label.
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
        /// 更新剩余牌数量
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            // The count is always shown. At 1 or 2 cards the warning light turns on and the BaoPai
            // voice plays once per distinct count: for 3→2→2→1 it plays at the first 2 and at 1.
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                 if (num != localCardNumSave)
                    {
                        localCardNumSave = num;

                        string s = TableVoiceHelper.BaoPai(FriendJingdianManager.Instance.leftGender, num);
                            if (s != null)
                            {
                            SoundMgr.Instance.PlayVoice(s);
                            }
                       
                    }
            }
            else
            {
                // Any other count (0 or 3 and up) is recorded and hides the light, so a later drop
                // back to 2 counts as new and speaks again.
                localCardNumSave = num;

                jingshidengObj.SetActive(false);
            }
        }

        /// <summary>
        /// Last count seen by UpdateCardsNum; it starts at 0 and keeps the warning voice from
        /// repeating for the same count.
        /// </summary>
        int localCardNumSave = 0;
        #endregion
        #endregion
    }
}
