/*
 * Drives the on-table display for the right-hand opponent seat: the cards that seat played, its
 * bid, grab, double and pass markers, its countdown clock, its card counter and a warning light.
 * Awake looks up child transforms by path, so the prefab must contain them before any other method
 * runs. Callers either restore a whole snapshot through UpdateByTableSeat or push changes one at a
 * time through UpdateState, OutCardsHandler, the OutShow methods and UpdateCardsNum. Every marker
 * change goes through ShowOutOp, which keeps at most one ShowOps child visible. curStat is set by
 * both update paths and decides whether a normal play is drawn.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.UI;
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
    public class FriendJDRightPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Parent that receives one instantiated card per played card; ClearOutCards empties it.
        /// </summary>
        Transform outcardsTran;
        Transform fxUiPosTran;
        /// <summary>
        /// Container whose children are mutually exclusive markers (pass, call, grab, double,
        /// ready, clock); only ShowOutOp toggles them.
        /// </summary>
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
        Transform readyTrans;
        Transform naozhongTrans;
        GameObject paishuObj;
        GameObject jingshidengObj;
        Text cardNumTxt;
        public int cardnum = 17;

        public TableClock tableClock;//倒计时，闹钟
        /// <summary>
        /// Last seat state from UpdateState or UpdateByTableSeat; OutCardsHandler draws a normal
        /// play only while it is 30.
        /// </summary>
        int curStat;

        /// <summary>
        /// Last count passed to UpdateCardsNum, kept so the low-card voice line plays once per
        /// distinct count of 1 or 2.
        /// </summary>
        int localCardNumSave;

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
            // The clock component is added at runtime rather than expected on the prefab, and Init
            // runs before any countdown can start.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;
            // Starts in state 0, which hides every marker, the counter and the warning light and
            // clears any leftover played cards.
            UpdateState(0);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
        }

        /// <summary>
        /// 点准备，清理上一局的牌（需要立即执行）
        /// </summary>
        public void ClearOutCards()
        {
            // Markers are hidden before the played cards are removed.
            ShowOutOp(null);
            for (var i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 对局开始调用，赋上牌信息
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // The snapshot's seat state replaces curStat so later OutCardsHandler calls are gated
            // the same way as after UpdateState.
            curStat = tseat.state;
            switch (tseat.state)
            {
                // Seat states 0 and 20 have nothing to redraw, so the seat is reset to a blank
                // display.
                case 0:
                case 20:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 30:
                    // Seat state 30 first resets everything, then rebuilds only what the table
                    // phase implies.
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    // Table state 15: if this seat is the one acting, its clock runs with a
                    // countdown of 10; otherwise its recorded answer is shown, taken from call2 in
                    // grab mode and from call otherwise.
                    if (tableState == 15)
                    {
                        if (FriendJingdianManager.Instance.tableInfo.stat.nowop == FriendJingdianManager.Instance.rightSeatId)
                        {
                            OpreateAll(10);
                        }
                        else if (FriendJingdianManager.Instance.callModeGrab)
                        {
                            OutShowGrab(tseat.call2);
                        }
                        else
                        {
                            OutShowCall(tseat.call);
                        }
                    }
                    else if (tableState == 18)
                    {
                        // Table state 18: a double value of 0 means no answer yet, so a countdown
                        // of 3 is shown; any other value goes to OutShowJiabei.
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
                        // Table state 20 restores the trick: the clock if this seat is acting, its
                        // cards if it holds the current top cards, or the pass marker when the
                        // local player holds the top cards and the left seat acts next.
                        if (FriendJingdianManager.Instance.tableInfo.stat.nowop == FriendJingdianManager.Instance.rightSeatId)
                        {
                            OpreateAll(10);
                        }
                        else if (FriendJingdianManager.Instance.tableInfo.stat.topseat == FriendJingdianManager.Instance.rightSeatId)
                        {
                            // Cards are rebuilt without animation, and unlike OutCardsHandler
                            // every card gets the landlord badge when this seat is the landlord.
                            List<CardInfo> _cardInfolist = CardCommon.GetCardListSorted(FriendJingdianManager.Instance.tableInfo.stat.topcard);
                            foreach (CardInfo _cardInfo in _cardInfolist)
                            {
                                var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                                tmpcopy.transform.LocalNormalize();
                                JDCardEndComponent cf = tmpcopy.AddComponent<JDCardEndComponent>();
                                cf.SetCardInfoByServerNum(_cardInfo.ServerNum);
                                cf.SetDizhuShow(FriendJingdianManager.Instance.dizhuSeatId == FriendJingdianManager.Instance.rightSeatId);
                            }
                        }
                        else if (FriendJingdianManager.Instance.tableInfo.stat.topseat == FriendJingdianManager.Instance.mySeatId
                            && FriendJingdianManager.Instance.tableInfo.stat.nowop == FriendJingdianManager.Instance.leftSeatId)
                        {
                            ShowOutOp(buchuTrans);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 状态调整接口
        /// </summary>
        public void UpdateState(int state)
        {
            // curStat is stored even for values the switch below ignores.
            curStat = state;
            switch (state)
            {
                //---默认状态，无出牌信息，只隐藏Tran
                case 0:
                // States 0 and 10 are handled alike.
                case 10:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                //---对局开始，清空出牌，展示准备图标
                case 20:
                    ClearOutCards();
                    ShowOutOp(readyTrans);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                // State 30 clears markers only and keeps played cards, the counter and the warning
                // light.
                case 30:
                    ShowOutOp(null);
                    break;
                // State 199 hides markers, counter and light but leaves played cards on the table.
                case 199:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
            }
        }

        public void GrayOutAllCard()
        {
            // Relies on each child carrying a JDCardEndComponent, which both card-building paths
            // in this class add to every card they create.
            for (var i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// 处理玩家出牌逻辑
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, bool islast = false)
        {
            string voicekey = "";
            // Normal plays are ignored unless the seat is in state 30; the final reveal with
            // islast bypasses this gate.
            if (curStat != 30 && !islast)
            {
                return;
            }
            // A null or empty list is a pass.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                // During play the pass marker is shown and a voice line is chosen; on the final
                // reveal an empty hand only clears the markers.
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    // leftdz is true when the local player is not the landlord and rightdz when
                    // this seat is not; both go to the voice picker with the current top cards.
                    bool leftdz = FriendJingdianManager.Instance.mySeatId == FriendJingdianManager.Instance.dizhuSeatId ? false : true;
                    bool rightdz = FriendJingdianManager.Instance.rightSeatId == FriendJingdianManager.Instance.dizhuSeatId ? false : true;
                    voicekey = TableVoiceHelper.YaoBuQi(FriendJingdianManager.Instance.rightGender, leftdz, FriendJingdianManager.Instance.topcards, rightdz);
                    // A null key means no voice line; the same check follows every voice picker
                    // here.
                    if (voicekey != null)
                    {
                        SoundMgr.Instance.PlayVoice(voicekey);
                    }
                }
            }
            else
            {
                //0，不出  1，牌  2，炸  3，大炸弹  4，4带2  5，4带2对  6，顺子  7，连对  8，飞机  9，飞机带1  10，飞机带2  11，三带1  12，三带2  13，炸弹  14，火箭 15春天
                if (!islast)
                {
                    // Effects and sounds only accompany live plays: types 6 and 7 play at
                    // fxUiPosTran, plane types 8 to 10 and bomb 13 at the grandparent transform,
                    // and rocket 14 uses both; other types get neither.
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
                        case 8: case 9: case 10://飞机
                            JDTableFxCtrl.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", transform.parent.parent, 3);
                            SoundMgr.Instance.PlayVoice("plane");
                            break;
                        case 13:
                            JDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1003, this.transform.parent.parent, 0);
                            SoundMgr.Instance.PlayVoice("bomb");
                            break;
                        case 14:
                            JDTableFxCtrl.Instance.PlayFx_PlayCardRocket2D(fxUiPosTran, this.transform.parent.parent);
                            SoundMgr.Instance.PlayVoice("rocket");
                            break;
                    }
                }

                //出牌显示
                List<CardInfo> _cardInfolist = CardCommon.GetCardListSorted(outcards);
                // The sorted CardInfo list is flattened back to server numbers so
                // OutCardsDoubleSort can regroup combination types.
                List<int> _cardnumsorted = new List<int>();
                for (int i = 0; i < _cardInfolist.Count; i++)
                {
                    _cardnumsorted.Add(_cardInfolist[i].ServerNum);
                }
                _cardnumsorted = OutCardsDoubleSort(_cardnumsorted, outCardType);
                // idx is the card's position in display order, used only by the final-reveal
                // layout.
                int idx = 0;
                foreach (int _trueNum in _cardnumsorted)
                {
                    GameObject tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    JDCardEndComponent cf = tmpcopy.AddComponent<JDCardEndComponent>();
                    cf.SetCardInfoByServerNum(_trueNum);
                    // Badges start off; after the loop only the last card gets the landlord badge.
                    cf.SetDizhuShow(false);
                    cf.SetGrayShow(islast);
                    
                    if (!islast)
                    {
                        // Live-play pop: the card starts transparent at 1.08 scale, fades in over
                        // 0.035 s while shrinking to OutCardNarrowScale, then eases back to scale
                        // 1 over 0.1 s.
                        tmpcopy.transform.DOKill();
                        var cg = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
                        cg.alpha = 0.0f;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        cg.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale,0.035f).SetEase(Ease.OutQuad).onComplete = delegate {
                            tmpcopy.transform.DOScale(Vector3.one,0.1f).SetEase(Ease.OutQuad);
                        };

                        // At the same time the inner Panel rises 4 units and returns to its
                        // starting height, giving a small bounce.
                        Transform panel = tmpcopy.transform.Find("Panel");
                        float initPosY = panel.localPosition.y;
                        float endPosY = panel.localPosition.y + 4;
                        panel.DOKill();
                        panel.DOLocalMoveY(endPosY, 0.035f).SetEase(Ease.Linear).onComplete = delegate {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };
                    }
                    else
                    {
                        // Final-reveal cards are laid out in rows of nine instead of popping in.
                        OneCardShowLastAni(idx, tmpcopy.transform.Find("Panel"), _cardnumsorted.Count);
                    }
                    idx++;
                }
                // New cards are appended last, so the last child is the last card created here;
                // this branch always creates at least one card.
                outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<JDCardEndComponent>().
                    SetDizhuShow(FriendJingdianManager.Instance.dizhuSeatId == FriendJingdianManager.Instance.rightSeatId);

                if (!islast)
                {
                    // In a new round the seat leads, so ChuPai picks the line; otherwise GuanPai
                    // picks a line for beating the previous play, using the same landlord flags as
                    // the pass case.
                    if (FriendJingdianManager.Instance.isNewRound)
                    {
                        voicekey = TableVoiceHelper.ChuPai(FriendJingdianManager.Instance.rightGender, outcards, outCardType, 0);
                        if (voicekey != null)
                        {
                            SoundMgr.Instance.PlayVoice(voicekey);
                        }
                    }
                    else
                    {
                        bool leftdz = FriendJingdianManager.Instance.mySeatId == FriendJingdianManager.Instance.dizhuSeatId ? false : true;
                        bool rightdz = FriendJingdianManager.Instance.rightSeatId == FriendJingdianManager.Instance.dizhuSeatId ? false : true;
                        voicekey = TableVoiceHelper.GuanPai(FriendJingdianManager.Instance.rightGender, leftdz, FriendJingdianManager.Instance.topcards,
                            rightdz, outcards, outCardType, 0);
                        if (voicekey != null)
                        {
                            SoundMgr.Instance.PlayVoice(voicekey);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places one final-reveal card in rows of nine and slides it in. The column offset counts
        /// from the row's right end: index 0 gets (9-1-0)*43.8 = 350.4 and index 8 gets 0, while
        /// index 9 starts a second row raised by 46.5. fTime shrinks along the row: index 0 gives
        /// 0.16+8*0.016-0.016 = 0.272 s and index 8 gives 0.144 s.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            int _OneRowNumForLast = 9;
            float _SingleCardOffset = (_OneRowNumForLast - 1 - index % _OneRowNumForLast) * 43.80f;
            float _SingleCardOffsetY = (index / _OneRowNumForLast) * 46.5f;
            float _closeTime = 0.016f;
            float fTime = 0.16f + (((_OneRowNumForLast - 1) - index % _OneRowNumForLast) * _closeTime) - _closeTime;
            _panel.localPosition = new Vector3(_panelPosX + _SingleCardOffset, _panelPosY + _SingleCardOffsetY, _panel.localPosition.z);

            // Cards from the second row on start hidden and raised; after a delay of 0.33 s per
            // row, a 0.01 s move drops them to their original y and its completion shows them,
            // while the x slide waits for the same delay.
            if (index >= _OneRowNumForLast) //只有9张以上会触发该动画
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                // The offset is only a starting point: each panel slides to 10 units left of its
                // own original x over fTime, then settles back onto it over 0.016 s.
                _panel.DOLocalMoveX(_panelPosX - 10f, fTime)
                              .SetEase(Ease.Linear)
                              .SetDelay((index / _OneRowNumForLast) * 0.33f)
                              .onComplete = delegate
                              {
                                  _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                              };
                _panel.DOLocalMoveY(_panelPosY, 0.01f)
                              .SetEase(Ease.Linear)
                              .SetDelay((index / _OneRowNumForLast) * 0.33f)
                              .onComplete = delegate
                              {
                                  _panel.gameObject.SetActive(true);
                              };
            }
            else
            {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10f, fTime)
                              .SetEase(Ease.Linear)
                              .onComplete = delegate
                              {
                                  _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                              };
            }
        }

        /// <summary>
        /// Shows only the clock marker and starts its countdown from now with the given length;
        /// callers in this class pass 10 for calling and playing and 3 for doubling.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Scores 0 to 3 map to the no-call marker and the 1, 2 and 3 point markers; any other
        /// value leaves the current marker as it was.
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
        /// Unlike OutShowCall this clears markers first, so a value other than 0 or 1 leaves none
        /// shown; calledGrab chooses between the grab pair and the call pair.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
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
        /// Values 1, 2 and 4 map to the no-double, double and super-double markers; any other value
        /// leaves the current marker as it was.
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
                case 4://x4
                    ShowOutOp(superJiabeiTrans);
                    break;
            }
        }

        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }

        /// <summary>
        /// Reorders sorted server numbers for combination types through DDZJDCardHelper: 4, 5 and 9
        /// through SortSandai, 10 through SortFeijiWithPair, 11 and 12 through SortSidai; every
        /// other type, including 1 and 14, keeps the sorted order.
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> _cardnumSorted = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    _cardnumSorted = DDZJDCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    _cardnumSorted = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    _cardnumSorted =  DDZJDCardHelper.SortSidai(outsortcards);
                    break;
                case 1:
                case 14:
                default:
                    _cardnumSorted = outsortcards;
                    break;
            }
            return _cardnumSorted;
        }

        /// <summary>
        /// Activates only the child equal to curOp and deactivates the rest; null, or a transform
        /// that is not a child of showOps, hides them all.
        /// </summary>
        private void ShowOutOp(Transform curOp)
        {
            for (var i = 0; i < showOps.childCount; i++)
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
        /// Shows the counter with num. Counts of 1 and 2 light the warning and play the report
        /// voice once per new value, so 2 then 1 plays twice while repeated 2 plays once; any other
        /// count turns the light off and records the count, so a later drop to 1 or 2 plays again.
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string voiceKey = TableVoiceHelper.BaoPai(FriendJingdianManager.Instance.rightGender, num);
                    if (voiceKey != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceKey);
                    }
                }
            }
            else
            {
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }
    }
}
