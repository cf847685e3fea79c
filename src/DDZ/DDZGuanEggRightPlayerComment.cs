/*
 * Drives what the table shows for the seat the manager tracks as rightSeatId: the cards that seat
 * played, the single active action indicator, the turn clock, the remaining-card counter and the
 * finishing-rank picture. UpdateByTableSeat and UpdateState rebuild the view from a state
 * snapshot. OutCardsHandler reacts to a live play by building card objects, effects and a voice
 * line. Both read the shared DDZGuanEggManager singleton for seat ids, gender, top cards and the
 * fengRenPeiNum value. curStat, set by the two update methods, decides whether later live plays
 * are drawn. _hadSetOrderPic stops a rank picture that is already set from being replaced at game
 * end.
 */
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZGuanEggRightPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Parent for the card objects built by OutCardsHandler and UpdateByTableSeat;
        /// ClearOutCards empties it.
        /// </summary>
        private Transform outcardsTran;
        private Transform myoutCardEffTran;
        /// <summary>
        /// Looked up through the grandparent, so BottomParent/FxUiPos_Right must sit two levels
        /// above this object when Awake runs.
        /// </summary>
        private Transform fxUiPosTran;
        /// <summary>
        /// Each child is one indicator, and ShowOutOp keeps at most one of them visible.
        /// naozhongTrans is also a child, so showing the clock hides every other indicator.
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
        private Transform naozhongTrans;

        private GameObject paishuObj;
        private GameObject jingshidengObj;
        private Text cardNumTxt;

        /// <summary>
        /// Added to the clock node at runtime in Awake instead of being assigned in the scene.
        /// </summary>
        public TableClock tableClock;

        Vector3 _scale = new Vector3(1f, 1f, 1f);

        public int cardnum = 17;

        /// <summary>
        /// Holds the last seat state passed to UpdateByTableSeat or UpdateState, and -1 before
        /// either runs. OutCardsHandler draws non-final plays only while this is 30.
        /// </summary>
        private int curStat = -1;

        /// <summary>
        /// Written on every UpdateCardsNum call with the latest count.
        /// </summary>
        private int localCardNumSave = 0;
        private Transform _orderPic;
        /// <summary>
        /// Set by ShowTouYouAni and DisplayYouPic, and cleared by ResetOrderPic. While it is true,
        /// GameWinCheckRankInfo leaves the rank picture alone.
        /// </summary>
        private bool _hadSetOrderPic = false;

        private Transform _jiefengNode;

        /// <summary>
        /// Caches every node first, because UpdateState(0) at the end calls ShowOutOp and
        /// ClearOutCards, and those need showOps and outcardsTran already found.
        /// </summary>
        void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff/cardsEff");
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
            // The clock must be created and initialised before OpreateAll can call PlayCountdown
            // on it.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("DisplayTrans/DDZ_gandengyan_paizhuo_yupai_effect").gameObject;

            _orderPic = transform.Find("orderPic");

            _jiefengNode = transform.Find("jiefengNode");

            // Starts from a blank seat: no indicator, no counter, no warning effect and no played
            // cards.
            UpdateState(0);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
            UpdateCardBack();
            // Subscribes only after the initial card back is applied, so later event 4206 calls
            // refresh it again.
            OnAddListener();
        }

        private void OnDestroy()
        {
            // Removes the same delegate registered in OnAddListener, so EventCenter keeps no
            // callback to a destroyed object.
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// Looks up the counter Image on every call and skips the change when that node has no
        /// Image.
        /// </summary>
        public void UpdateCardBack()
        {
            Image paiBG = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (paiBG != null)
                MonoSingleton<TableManager>.Instance.ChangeCardBg(paiBG, false);
        }

        /// <summary>
        /// Hides every indicator, then removes all played-card objects.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp();
            // Destroy only takes effect at the end of the frame, so childCount and the child
            // indices stay stable through this loop. SetActive(false) makes the cards vanish right
            // away.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Rebuilds the seat view from a snapshot. tseat.state picks the branch, and for state 30
        /// the table state picks what to show: 15 shows the call result, 18 shows the double
        /// choice, 20 shows the current top cards. Any other seat state only updates curStat.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case 0:
                case 20:
                    {
                        ClearOutCards();
                        ShowOutOp();
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                        break;
                    }
                case 30:
                    {
                        ClearOutCards();
                        ShowOutOp();
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                        // When this seat is the one acting (nowop), it shows a 10-second clock.
                        // Otherwise the grab-style or score-style result is shown, depending on
                        // callModeGrab.
                        if (tableState == 15)
                        {
                            if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop ==
                                MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId)
                            {
                                OpreateAll(10);
                                break;
                            }
                            if (MonoSingleton<DDZGuanEggManager>.Instance.callModeGrab)
                            {
                                OutShowGrab(tseat.call2);
                                break;
                            }
                            OutShowCall(tseat.call);
                        }
                        else if (tableState == 18)
                        {
                            // A double value of 0 is treated as not yet chosen, so a 3-second
                            // clock is shown instead of a result.
                            if (tseat.@double == 0)
                            {
                                OpreateAll(3);
                                break;
                            }
                            OutShowJiabei(tseat.@double);
                        }
                        else if (tableState == 20)
                        {
                            // If the seat is acting, only the clock is shown. If it holds the top
                            // play (topseat), its cards are rebuilt from tableInfo.stat.topcard.
                            if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop ==
                                MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId)
                            {
                                OpreateAll(10);
                                break;
                            }
                            if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.topseat ==
                                MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId)
                            {
                                GameObject cardGo = null;
                                DDZGuanEggCardEndComponent _cardComp;
                                List<int> _topCards = new List<int>();
                                List<CardInfo> _topCardList =
                                    CardCommon.GetCardListSorted(MonoSingleton<DDZGuanEggManager>.Instance.tableInfo
                                        .stat.topcard);
                                for (int i = 0; i < _topCardList.Count; i++)
                                {
                                    _topCards.Add(_topCardList[i].ServerNum);
                                }

                                // After the general sort, the order is adjusted again for the
                                // stored top card type, matching how OutCardsHandler orders a live
                                // play.
                                _topCards = DDZGuanEggCardHelper.OutCardsAgainSort(_topCards,
                                    MonoSingleton<DDZGuanEggManager>.Instance.topCardTypeId);
                                foreach (int serverNum in _topCards)
                                {
                                    cardGo = Instantiate(_cardPrefab_M, outcardsTran);
                                    cardGo.transform.LocalNormalize();
                                    _cardComp = cardGo.AddComponent<DDZGuanEggCardEndComponent>();
                                    // Server numbers above 53 are mapped through GetFixedServerNum
                                    // and get the PeiPai tag. Other numbers are shown as they are.
                                    if (serverNum > 53)
                                    {
                                        _cardComp.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(serverNum));
                                        _cardComp.ShowOutCardPeiPaiTag();
                                    }
                                    else
                                    {
                                        _cardComp.SetCardInfoByServerNum(serverNum);
                                    }
                                }
                            }
                            else if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.topseat ==
                                     MonoSingleton<DDZGuanEggManager>.Instance.mySeatId &&
                                     MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop ==
                                     MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId &&
                                     MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop ==
                                     MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
                            {
                                ShowOutOp(buchuTrans);
                            }
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Resets the seat for states 0, 20 and 199. Other values only update curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case 0:
                    {
                        ShowOutOp();
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                        ClearOutCards();
                        break;
                    }
                case 20:
                    {
                        ClearOutCards();
                        ShowOutOp();
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                        break;
                    }
                // Unlike 0 and 20, state 199 hides the indicators and counter but keeps the played
                // cards on the table.
                case 199:
                    {
                        ShowOutOp();
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Expects every child of outcardsTran to carry DDZGuanEggCardEndComponent, as the two
        /// card-building paths add it. A child without it would make comp null here.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                DDZGuanEggCardEndComponent comp =
                    outcardsTran.GetChild(i).GetComponent<DDZGuanEggCardEndComponent>();
                comp.SetGrayShow(true);
            }
        }

        /// <summary>
        /// Shows one play by this seat. islast switches between a live play (type effects, sorting
        /// by card type, entry animation, voice) and a final reveal (EggCardInfo sort with a
        /// staggered slide and no voice).
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType,
            bool islast = false)
        {
            string voiceName = "";
            bool noNeedVoice = false;
            // A live play is ignored unless the last recorded seat state is 30. A final reveal is
            // always drawn.
            if (curStat != 30 && !islast)
                return;

            // A null or empty list means a pass. Indicators are cleared, and for a live play the
            // buchu indicator and the voice from YaoBuQi are shown. No cards are built.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp();
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    var isDizhu = !MonoSingleton<DDZGuanEggManager>.Instance
                        .IsDizhu(MonoSingleton<DDZGuanEggManager>.Instance.mySeatId);
                    var shangjiaDizhu =
                        !MonoSingleton<DDZGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZGuanEggManager>.Instance
                            .rightSeatId);
                    voiceName = TableVoiceHelper.YaoBuQi(MonoSingleton<DDZGuanEggManager>.Instance.rightGender, isDizhu,
                        MonoSingleton<DDZGuanEggManager>.Instance.topcards, shangjiaDizhu);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName, null);
                        return;
                    }
                }
            }
            else
            {
                // Each special type plays its own effect and voice and sets noNeedVoice, which
                // skips the generic voice after the cards are drawn. Other types play no effect
                // here.
                if (!islast)
                {
                    switch (outCardType)
                    {
                        case 6:
                            DDZGuanEggTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
                            SoundMgr.Instance.PlayVoice("shunzi"); //语音
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetShunZiVoiceName(
                                MonoSingleton<DDZGuanEggManager>.Instance.rightGender)); //语音
                            noNeedVoice = true;
                            break;
                        case 7:
                            DDZGuanEggTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran);
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetMubanVoiceName(
                                MonoSingleton<DDZGuanEggManager>.Instance.rightGender)); //语音
                            noNeedVoice = true;
                            break;
                        case 8:
                            DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayGangBan(1003,
                                transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetGangbanVoiceName(
                                MonoSingleton<DDZGuanEggManager>.Instance.rightGender)); //语音
                            noNeedVoice = true;
                            break;
                        case 13:
                            // The last argument is the bomb type plus an offset. Type 2 gives 5,
                            // type 4 gives 6, types 5 to 8 give 7 to 10, and any other type such
                            // as 3 gives 6.
                            if (outBombType == 2)
                            {
                                DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab",
                                    transform.Find("BottomParent/FxPai"), outBombType + 3);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZGuanEggManager>.Instance.rightGender)); //语音
                                noNeedVoice = true;
                            }
                            else if (outBombType == 4)
                            {
                                DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab",
                                    transform.Find("BottomParent/FxPai"), outBombType + 2);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZGuanEggManager>.Instance.rightGender)); //语音
                                noNeedVoice = true;
                            }
                            else if (outBombType == 5 || outBombType == 6 || outBombType == 7 || outBombType == 8)
                            {
                                DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab",
                                    transform.Find("BottomParent/FxPai"), outBombType + 2);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZGuanEggManager>.Instance.rightGender)); //语音
                                noNeedVoice = true;
                            }
                            else
                            {
                                DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab",
                                    transform.Find("BottomParent/FxPai"), outBombType + 3);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZGuanEggManager>.Instance.rightGender)); //语音
                                noNeedVoice = true;
                            }

                            break;
                        case 14:
                            DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayTianWangZha(1003,
                                transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetTianWangZhaVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.rightGender)); //语音
                            noNeedVoice = true;
                            break;
                        case 15:
                            DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayTongHuaShun(1003,
                                transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetTongHuaShunVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.rightGender)); //语音
                            noNeedVoice = true;
                            break;
                    }
                }

                // Collects server numbers in the order they will be placed. This is also the order
                // OneCardShowLastAni uses for its index.
                List<int> _outcards = new List<int>();

                if (!islast)
                {
                    List<CardInfo> _outCardList = CardCommon.GetCardListSorted(outcards);
                    for (int i = 0; i < _outCardList.Count; i++)
                    {
                        _outcards.Add(_outCardList[i].ServerNum);
                    }

                    // Live plays are sorted by card value, then ordered again by outCardType.
                    _outcards = DDZGuanEggCardHelper.OutCardsAgainSort(_outcards, outCardType);
                }
                else
                {
                    // For a final reveal, each number is wrapped with fengRenPeiNum so
                    // GetEggCardListSorted can order the cards using that value.
                    List<EggCardInfo> _shiftOutCards = new List<EggCardInfo>();
                    foreach (int horseNum in outcards)
                    {
                        _shiftOutCards.Add(new EggCardInfo(
                            horseNum,
                            MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum));
                    }

                    _shiftOutCards = CardCommon.GetEggCardListSorted(_shiftOutCards);
                    foreach (EggCardInfo outcardInfo in _shiftOutCards)
                    {
                        _outcards.Add(outcardInfo.ServerNum);
                    }
                }

                int cardOutOrder = 0;

                // Cards are instantiated in list order, so sibling order under outcardsTran
                // follows the sorted order.
                foreach (int serverNum in _outcards)
                {
                    GameObject cardGo = Instantiate(_cardPrefab_M, outcardsTran);
                    cardGo.transform.LocalNormalize();
                    DDZGuanEggCardEndComponent _cardComp = cardGo.AddComponent<DDZGuanEggCardEndComponent>();
                    if (serverNum > 53)
                    {
                        _cardComp.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(serverNum));
                        _cardComp.ShowOutCardPeiPaiTag();
                    }
                    else
                    {
                        _cardComp.SetCardInfoByServerNum(serverNum);
                        // Only numbers of 53 or below are checked for the Ji tag. Numbers above 53
                        // get the PeiPai tag instead.
                        if (EggCardInfo.GetIsPureJiPaiByServerNum(serverNum,
                                MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum))
                            _cardComp.ShowOutCardJiTag();
                    }

                    if (!islast)
                    {
                        // Sits inside the per-card loop, so it runs once for each created card,
                        // each time passing the whole outcards list.
                        MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGuanEgg(false,
                            outCardType == 13
                            || outCardType == 14, new Vector3(61.5f, -120f, 0f),
                            outcardsTran,
                            myoutCardEffTran, outcards, "rightSeat", false);
                    }
                    else
                    {
                        // cardOutOrder counts up from 0 for each card and sets that card's row,
                        // column offset and delay.
                        OneCardShowLastAni(cardOutOrder, cardGo.transform.Find("Panel"), _outcards.Count);
                    }

                    cardOutOrder++;
                }

                if (!islast)
                {
                    // A special-type voice has already played, so the generic one is skipped.
                    if (noNeedVoice)
                        return;
                    // isNewRound picks a leading-play voice from ChuPai. Otherwise GuanPai picks
                    // one using the current top cards and both dizhu checks.
                    if (MonoSingleton<DDZGuanEggManager>.Instance.isNewRound)
                    {
                        voiceName = TableVoiceHelper.ChuPai(MonoSingleton<DDZGuanEggManager>.Instance.rightGender,
                            outcards, outCardType,
                            outBombType);
                        if (voiceName != null)
                            SoundMgr.Instance.PlayVoice(voiceName, null);
                    }
                    else
                    {
                        var isDizhu = !MonoSingleton<DDZGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZGuanEggManager>
                            .Instance.mySeatId);
                        var shangjiaDizhu =
                            !MonoSingleton<DDZGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZGuanEggManager>.Instance
                                .rightSeatId);
                        voiceName = TableVoiceHelper.GuanPai(MonoSingleton<DDZGuanEggManager>.Instance.rightGender, isDizhu,
                            MonoSingleton<DDZGuanEggManager>.Instance.topcards, shangjiaDizhu, outcards, outCardType,
                            outBombType);
                        if (voiceName != null)
                            SoundMgr.Instance.PlayVoice(voiceName, null);
                    }
                }
            }
        }

        /// <summary>
        /// Places a card at a start offset in a 9-column grid, then slides it left to 10 units past
        /// its rest X and snaps back in _closeTime. Cards in the first row start visible. Later
        /// rows stay hidden and start after 0.33 s per row.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            int passCardNum = 9;
            // Lower indices start further right. Index 0 starts (8-0)*43.8 = 350.4 right of rest,
            // index 8 starts at rest, and index 10 (column 1) starts 7*43.8 = 306.6 right.
            float passX = (passCardNum - 1 - (index % passCardNum)) * 43.8f;
            // Integer division gives the row, so index 10 is row 1, raised 46.5. The later Y tween
            // brings it back down.
            float passY = index / passCardNum * 46.5f;
            float _closeTime = 0.016f;
            // Further cards slide longer, so all cards in a row arrive at about the same pace.
            // Index 0 takes 0.16+8*0.016-0.016 = 0.272 s and index 8 takes 0.144 s.
            float _duration = 0.16f + (passCardNum - 1 - (index % passCardNum)) * _closeTime - _closeTime;
            _panel.localPosition = new Vector3(_panelPosX + passX, _panelPosY + passY, _panel.localPosition.z);
            if (index < passCardNum)
            {
                // DOKill stops any running tween on this panel before the new one starts.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _duration, false).SetEase(Ease.Linear).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.Linear);
                };
            }
            else
            {
                // The card is hidden until its row delay ends. For index 10 the X and Y tweens
                // start after 0.33 s, and the card reappears when the 0.01 s Y tween finishes.
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _duration, false).SetEase(Ease.Linear).
                    SetDelay(index / passCardNum * 0.33f).onComplete =
                    () => { _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.Linear); };
                _panel.DOLocalMoveY(_panelPosY, 0.01f, false).SetEase(Ease.Linear).
                    SetDelay(index / passCardNum * 0.33f).onComplete = () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
        }

        /// <summary>
        /// Shows only the clock and starts a countdown of selfOpTime seconds from now.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Maps call scores 0 to 3 to their indicators. Any other score leaves the current
        /// indicator unchanged, because nothing is cleared first.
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
        /// Clears all indicators first. When calledGrab is set, 0 and 1 show the grab-stage pair.
        /// Otherwise they show the call-stage pair, and any other value leaves everything hidden.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOutOp();
            if (MonoSingleton<DDZGuanEggManager>.Instance.calledGrab)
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

                return;
            }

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

        /// <summary>
        /// Maps the multiplier 1, 2 or 4 to its indicator. Any other value, such as 3, changes
        /// nothing because nothing is cleared first.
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
            ShowOutOp();
        }

        /// <summary>
        /// Activates the child that matches curOp and deactivates the rest. The default null
        /// matches no child, so it hides all of them.
        /// </summary>
        private void ShowOutOp(Transform curOp = null)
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
        /// Always shows the counter. The warning effect is on only for counts from 1 to 10, so 0 or
        /// 11 and above turn it off.
        /// </summary>
        public void UpdateCardsNum(int num)
        {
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

        /// <summary>
        /// Sets the flag before the coroutine's delay, so a GameWinCheckRankInfo call during the
        /// animation will not replace the picture.
        /// </summary>
        public void ShowTouYouAni(GameObject go, Transform goParent)
        {
            _hadSetOrderPic = true;
            StartCoroutine(BeginShowTouYouAni(go, goParent));
        }

        /// <summary>
        /// Waits 1.3 s, spawns the animation and plays its first Spine clip once along with the
        /// voice. After 2 s it shrinks and flies to _orderPic in 0.3 s, then is destroyed and rank
        /// 1 is displayed.
        /// </summary>
        IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
        {
            // Without both objects the coroutine ends and nothing is spawned. The flag set by
            // ShowTouYouAni stays true.
            if (go == null || goParent == null)
            {
                yield break;
            }

            yield return new WaitForSeconds(1.3f);
            GameObject _buyangAni = GameObject.Instantiate(go, goParent);
            _buyangAni.SetActiveEx(true);
            SkeletonGraphic graphic = _buyangAni.GetComponent<SkeletonGraphic>();
            if (graphic != null)
            {
                // Plays the first animation in the skeleton data on track 0, without looping.
                graphic.AnimationState.SetAnimation(0, graphic.SkeletonData.Animations.Items[0], false);
            }

            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.rightGender, 1));
            yield return new WaitForSeconds(2.0f);
            _buyangAni.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.3f);
            _buyangAni.transform.DOMove(_orderPic.position, 0.3f).onComplete = () =>
            {
                GameObject.Destroy(_buyangAni);
                if (_orderPic != null)
                {
                    DisplayYouPic(1);
                }
            };
        }

        /// <summary>
        /// Accepts ranks from 1 to 4. Ranks 1 to 3 have their own sprite names, and 4 falls through
        /// to the initial default name. Ranks outside that range do nothing and leave the flag as
        /// it is.
        /// </summary>
        public void DisplayYouPic(int order)
        {
            if (order < 1 || order > 4)
            {
                return;
            }

            string picname = "guan_egg_head_mo_you.png";
            if (order == 1)
            {
                picname = "guan_egg_head_tou_you.png";
            }
            else if (order == 2)
            {
                picname = "guan_egg_head_er_you.png";
            }
            else if (order == 3)
            {
                picname = "guan_egg_head_san_you.png";
            }

            var atlasPath = "UI/Atlas/guanegg/" + picname;
            // The sprite is loaded asynchronously. The callback exits if _orderPic is gone or the
            // load returned null, and it sets the sprite only when it differs from the current
            // one.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(atlasPath, typeof(Sprite), (obj) =>
            {
                if (_orderPic == null || obj == null)
                {
                    return;
                }

                if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
                {
                    _orderPic.GetComponent<Image>().sprite = obj as Sprite;
                }

                _orderPic.gameObject.SetActiveEx(true);
            }, true);
            // Set right away, before the load finishes, so a rank check arriving during the load
            // is already blocked.
            _hadSetOrderPic = true;
        }

        /// <summary>
        /// Looks up the rank for seatId in the game-win data, but only when no picture has been set
        /// this round.
        /// </summary>
        public void GameWinCheckRankInfo(TableCallGameWin gameWin, int seatId)
        {
            if (!_hadSetOrderPic)
            {
                int rank = DDZGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, seatId);
                DisplayYouPic(rank);
            }
        }

        /// <summary>
        /// The spawned prefab stays under _jiefengNode. Nothing here removes it.
        /// </summary>
        public void ShowJiefengAni(GameObject prefab)
        {
            GameObject.Instantiate(prefab, _jiefengNode);
            SoundMgr.Instance.PlayVoice(
                MonoSingleton<DDZGuanEggManager>.Instance.GetJieFengVoiceName(
                    MonoSingleton<DDZGuanEggManager>.Instance.rightGender));
        }

        /// <summary>
        /// Hides the picture and clears the flag, so the next game's rank can be shown again.
        /// </summary>
        public void ResetOrderPic()
        {
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }

        public void SetDisplayParent(Transform parent)
        {
            // Returns early when the parent is already correct, so nothing is reassigned.
            if (transform.parent == parent)
                return;
            // Assigning Transform.parent keeps the current world position, so local position and
            // scale are recalculated under the new parent.
            transform.parent = parent;
        }
    }
}
