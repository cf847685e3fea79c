/*
 * Coroutines and helpers for the Long Wang Dou table view that react to table messages (the
 * double-bet start and its results, the next turn, the game win) and manage the local player's
 * hand of card objects. Each message coroutine picks the seat's operation component and head
 * (mine, left or right) by comparing seat ids held in LWDManager, and sets canNext to true when it
 * ends; JiabeiEndHandler also clears it during its final pause. SetCardList reuses or creates card
 * children under a parent, sets their bomb and landlord marks, and either plays a staggered deal
 * animation or hands base-card placement to AddBaseCards. Pointer down, enter and up pass the
 * first and current card of a drag to setSelectStat for live highlighting and to setSelectEndStat
 * for the final selection. All three pointer handlers do nothing while lockCards or tuoguan is
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.Table;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 龙王斗牌桌
    /// </summary>
    public partial class UITableLongWangDou : UITableBaseView
    {
        /// <summary>
        /// Opens the double-bet phase after a 0.5 second pause: the local seat gets the double-bet
        /// choice and both opponents get a countdown, all using the same optime, before canNext is
        /// set to true.
        /// </summary>
        IEnumerator StartJiabeiHandler(TableCallStartJiabei startJiabei)
        {
            yield return new WaitForSeconds(0.5f);
            myoperaCom.OpreateStartJiabei(startJiabei.optime);
            leftoperaCom.OpreateAll(startJiabei.optime);
            rightoperaCom.OpreateAll(startJiabei.optime);

            canNext = true;
        }

        IEnumerator JiabeiEndHandler(TableUserJiaBei userJiaBei)
        {
            // Seat-specific voice path; it is filled only when seatId matches one of the three
            // known seats.
            string voiceJiabei = "";
            TableVoiceHelper.JiaBeiType jbtype = TableVoiceHelper.JiaBeiType.BuJiaBei;
            // Maps the multiplier to a voice type: 1 is no double, 2 is double, 4 is super double.
            // Any other value keeps the BuJiaBei default.
            switch (userJiaBei.multi)
            {
                case 1:
                    jbtype = TableVoiceHelper.JiaBeiType.BuJiaBei;
                    break;
                case 2:
                    jbtype = TableVoiceHelper.JiaBeiType.JiaBei;
                    break;
                case 4:
                    jbtype = TableVoiceHelper.JiaBeiType.ChaoJiJiaBei;
                    break;
            }

            // The super-double flag stays set across the remaining results of the phase, so one
            // super double anywhere lengthens the closing pause below. Only the closing branch
            // clears it.
            if (userJiaBei.multi == 4)
            {
                LWDManager.Instance.hasSuperJiabei = true;
            }

            if (LWDManager.Instance.mySeatId == userJiaBei.seatId)
            {
                myoperaCom.OutShowJiabei(userJiaBei.multi);
                myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voiceJiabei = TableVoiceHelper.JiaBei(LWDManager.Instance.myGender, jbtype);
            }
            else if (LWDManager.Instance.rightSeatId == userJiaBei.seatId)
            {
                rightoperaCom.OutShowJiabei(userJiaBei.multi);
                rightPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voiceJiabei = TableVoiceHelper.JiaBei(LWDManager.Instance.rightGender, jbtype);
            }
            else if (LWDManager.Instance.leftSeatId == userJiaBei.seatId)
            {
                leftoperaCom.OutShowJiabei(userJiaBei.multi);
                leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voiceJiabei = TableVoiceHelper.JiaBei(LWDManager.Instance.leftGender, jbtype);
            }

            // Skips playback when the voice helper gave back null.
            if (voiceJiabei != null)
            {
                SoundMgr.Instance.PlayVoice(voiceJiabei);
            }

            // On the last result of the phase, canNext is held false while the pause runs so no
            // next step starts before every seat's double-bet UI is closed. The pause is 1 second
            // after a super double and 0.5 seconds otherwise.
            if (userJiaBei.jiabei_end)
            {
                canNext = false;
                if (LWDManager.Instance.hasSuperJiabei)
                {
                    yield return new WaitForSeconds(1f);
                    LWDManager.Instance.hasSuperJiabei = false;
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

        /// <summary>
        /// Handles the server's next-turn message. It decides whether a new trick starts, chooses
        /// the countdown, clears the out-card areas that need it and shows the operation UI for the
        /// seat whose turn it is.
        /// </summary>
        IEnumerator NextHandler(TableCallNext callNext)
        {
            // A new trick starts when the seat holding the top cards is the one to act again
            // (every other seat passed) or when topseat is 0. Example: topseat 2 and nowop 2 gives
            // true; topseat 2 and nowop 3 gives false.
            LWDManager.Instance.isNewRound = callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0;
            
            if (LWDManager.Instance.isNewRound)
            {
                // On a new trick the card-recorder reset runs only when the recorder is set to
                // auto show.
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true; // 新一轮，记牌器可显示
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }

            // The local player gets opTime as the countdown, any other seat gets seenTime.
            nextTime = 0;
            if (callNext.seatId == LWDManager.Instance.mySeatId)
            {
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }

            if (callNext.seatId == LWDManager.Instance.mySeatId) // 轮到我
            {
                LWDManager.Instance.isMyOutTurn = true;
                // Starting the tip cycle again at index 0 and stamping the turn start time, so
                // hints and timing begin fresh on every local turn.
                tipIndex = 0;
                TempSetOpTime = DateTime.Now;
                
                if (LWDManager.Instance.isNewRound)
                {
                    // On a new trick all three out-card areas are cleared after a 0.5 second
                    // pause, so the last cards played stay visible briefly before the player
                    // leads.
                    yield return new WaitForSeconds(0.5f);

                    this.rightoperaCom.ClearOutCards();
                    this.leftoperaCom.ClearOutCards();
                    this.myoperaCom.ClearOutCards();
                    this.myoperaCom.OpreateNextCard(LWDManager.Instance.isNewRound, nextTime,LWDManager.Instance.canCatchCardsServer);
                }
                else
                {
                    // Hints are computed only when canCatchCardsServer is 1. The Tips coroutine is
                    // awaited fully, and its static allTips result is copied into tipCard only
                    // after it finishes, so the hint list matches the current top cards.
                    if (LWDManager.Instance.canCatchCardsServer == 1)
                    {
                        // 优化特殊牌规则提示
                        CheckLongDanOrDuiTips();

                        yield return DDZLongWangDouCardHelperIE.Tips(mycards, LWDManager.Instance.topcards,
                            LWDManager.Instance.topCardTypeId, isBombGoGo);
                        this.tipCard = DDZLongWangDouCardHelperIE.allTips;
                    }

                    // In the middle of a trick only this seat's own previous play is cleared, and
                    // the other seats' plays stay on the table.
                    this.myoperaCom.ClearOutCards();
                    this.myoperaCom.OpreateNextCard(LWDManager.Instance.isNewRound, nextTime,LWDManager.Instance.canCatchCardsServer);
                }
            }
            else if (callNext.seatId == LWDManager.Instance.leftSeatId)
            {
                // The left and right branches mirror the local one, without hint computation: on a
                // new trick everything is cleared after 0.5 seconds, otherwise only that seat's
                // old play.
                if (LWDManager.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    this.rightoperaCom.ClearOutCards();
                    this.myoperaCom.ClearOutCards();
                    this.leftoperaCom.ClearOutCards();
                    this.leftoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    this.leftoperaCom.ClearOutCards();
                    this.leftoperaCom.OpreateAll(nextTime);
                }
            }
            else if (callNext.seatId == LWDManager.Instance.rightSeatId)
            {
                if (LWDManager.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    this.leftoperaCom.ClearOutCards();
                    this.myoperaCom.ClearOutCards();
                    this.rightoperaCom.ClearOutCards();
                    this.rightoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    this.rightoperaCom.ClearOutCards();
                    this.rightoperaCom.OpreateAll(nextTime);
                }
            }

            // Reached on every path, including a seatId that matches no seat, in which case only
            // this flag changes.
            canNext = true;
        }

        /// <summary>
        /// Runs the end-of-game sequence: reveals every hand, grays out the cards, plays the result
        /// sounds, waits a computed delay, plays the win or lose effect, the settlement effects and
        /// the spring effect, then sets canNext.
        /// </summary>
        IEnumerator GameWinHandler()
        {
            LWDManager.Instance.PlayGameWinGoldFly(); // 结算飞金币

            ClearWinds(); //清理桌面资源
            this.bottomCom.UpdateState(199); // 关闭桌面显示内容
            topCom.ForShowJiesuan();
            TuoguanStateSet(false); //取消托管状态

            // 显示所有牌
            LWDManager.Instance.gameFinishGaInfo.leftCards = LWDManager.Instance.gameWinData.cards;
            // gameWinData.cards is indexed by seat id minus one, so seat ids here are 1-based. A
            // seat whose remaining list is empty or null played all its cards and gets the dawanla
            // effect at its head instead of a hand.
            List<int> showCardsList = LWDManager.Instance.gameWinData.cards[LWDManager.Instance.mySeatId - 1];
            if (showCardsList != null && showCardsList.Count > 0)
            {
                this.myoperaCom.ClearOutCards();
                // The local seat's call also passes mycardslist, which the opponent calls below do
                // not.
                this.myoperaCom.OutCardsHandler(showCardsList, mycardslist, this._cardPrefab_M, 0, 0,true);
            }
            else
            {
                LWDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", this.myPlayerHead.fxHeadUiPos, 2f);
            }

            showCardsList = LWDManager.Instance.gameWinData.cards[LWDManager.Instance.rightSeatId - 1];
            if (showCardsList != null && showCardsList.Count > 0)
            {
                this.rightoperaCom.ClearOutCards();
                this.rightoperaCom.OutCardsHandler(showCardsList, this._cardPrefab_M, 0, 0,true);
            }
            else
            {
                LWDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", this.rightPlayerHead.fxHeadUiPos, 2f);
            }

            showCardsList = LWDManager.Instance.gameWinData.cards[LWDManager.Instance.leftSeatId - 1];
            if (showCardsList != null && showCardsList.Count > 0)
            {
                this.leftoperaCom.ClearOutCards();
                this.leftoperaCom.OutCardsHandler(showCardsList, this._cardPrefab_M, 0, 0,true);
            }
            else
            {
                LWDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", this.leftPlayerHead.fxHeadUiPos, 2f);
            }

            this.myoperaCom.GrayOutAllCard();
            this.leftoperaCom.GrayOutAllCard();
            this.rightoperaCom.GrayOutAllCard();

            // 关闭头像点击
            this.leftPlayerHead.SwitchHeadClick(false);
            this.rightPlayerHead.SwitchHeadClick(false);
            this.myPlayerHead.SwitchHeadClick(false);

            // 播放结算声音
            float totalTime = 6f;
            // The background music is muted for 6 seconds while the result voices play. The win or
            // lose voice depends on both the local role (landlord or not) and dizhuwin being 1.
            SoundMgr.Instance.MuteBGInTime(totalTime);
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);

            if (LWDManager.Instance.dizhuSeatId == LWDManager.Instance.mySeatId)
            {
                // 我是地主
                if (LWDManager.Instance.gameWinData.dizhuwin == 1)
                {
                    SoundMgr.Instance.PlayVoice("victory");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzWin"));
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("failure");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzLose"));
                }
            }
            else
            {
                // 我是闲家
                if (LWDManager.Instance.gameWinData.dizhuwin == 1)
                {
                    SoundMgr.Instance.PlayVoice("failure");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmLose"));
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("victory");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmWin"));
                }
            }

            // The delay before the result effect adds up as 1 second, plus 1.5 if topCardTypeId is
            // 14, plus 1.5 if the bullet reward effect is showing, plus fDelay. Example: type 14
            // with no reward and no spring waits 1 + 1.5 + 0.6 = 3.1 seconds.
            yield return new WaitForSeconds(1f);

            float showTime = 0f;
            if (LWDManager.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                showTime = 1.5f; //  核弹时胜负直接蒙版
            }

            yield return new WaitForSeconds(showTime);

            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }

            bool selfWin = false;
            // fDelay is 1.1 seconds when chuntian is above 1 and 0.6 otherwise. It is passed as
            // the effect parameter and is also awaited before the settlement effects.
            float fDelay = LWDManager.Instance.gameWinData.stat.chuntian > 1 ? 1.1f : 0.6f;

            // selfWin is true for the landlord when dizhuwin is 1 and for a non-landlord
            // otherwise. It only chooses the spring voice below.
            if (LWDManager.Instance.dizhuSeatId == LWDManager.Instance.mySeatId)
            {
                if (LWDManager.Instance.gameWinData.dizhuwin == 1)
                {
                    LWDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzWin"), this.transform, fDelay);
                    selfWin = true;
                }
                else
                {
                    LWDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzLose"), this.transform, fDelay);
                }
            }
            else
            {
                if (LWDManager.Instance.gameWinData.dizhuwin == 1)
                {
                    LWDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmLose"), this.transform, fDelay);
                }
                else
                {
                    LWDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmWin"), this.transform, fDelay);
                    selfWin = true;
                }
            }

            yield return new WaitForSeconds(fDelay);

            // 播放结算效果
            yield return this.PlayJiesuanEffect(LWDManager.Instance.gameWinData.roleEffects);

            MonoSingleton<LWDJiesuanMgr>.Instance.ParseMsgGameWin();


            // 春天动效
            if (LWDManager.Instance.gameWinData.stat.chuntian > 1)
            {
                LWDTableFxCtrl.Instance.PlayFx_HML("chuntian/chuntian.prefab", this.transform, 2.5f);
                string voiceStr = TableVoiceHelper.ChunTian(MonoSingleton<LWDManager>.Instance.myGender, selfWin);
                if (voiceStr != null)
                {
                    SoundMgr.Instance.PlayVoice(voiceStr);
                }   
            }

            canNext = true;
        }

        /// <summary>
        /// Shows bomb marks for the current hand: the first pass clears the mark on every active
        /// child, and the second marks every child whose cardnum appears in mycardZhaList.
        /// </summary>
        private void ResetMyCards(List<CardInfo> cardInfoList, Transform ptrans)
        {
            // The outer loop only repeats the clearing pass once per entry of cardInfoList, so
            // with an empty cardInfoList no marks are cleared, yet the marking pass still runs.
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                for (int j = 0; j < ptrans.childCount; j++)
                {
                    if (ptrans.GetChild(j).gameObject.activeSelf)
                    {
                        var endgameClickable = ptrans.GetChild(j).GetComponent<LWDCardEndgameClickable>();
                        endgameClickable.SetZhaShow(false); // 移除之前炸弹牌显示
                    }
                }
            }

            // This pass visits inactive children too and reads mycardZhaList with no null check,
            // so the list must exist before this is called.
            for (int i = 0; i < ptrans.childCount; i++)
            {
                var endgameClickable = ptrans.GetChild(i).GetComponent<LWDCardEndgameClickable>();
                for (int j = 0; j < mycardZhaList.Count; j++)
                {
                    if (endgameClickable.cardnum == mycardZhaList[j])
                    {
                        endgameClickable.SetZhaShow(true); // 遇到炸弹牌，显示标识
                    }
                }
            }
        }

        /// <summary>
        /// Stops the deal animation: SetCardList gives each deal sequence the string id of its
        /// index, so killing ids 0 to Count-1 reaches every sequence recorded in the sequences
        /// list.
        /// </summary>
        private void ClearSendCardAni()
        {
            if (sequences!=null&&sequences.Count > 0)
            {
                for (int i = 0; i < sequences.Count; i++)
                {
                    DOTween.Kill(i.ToString());
                }

                sequences.Clear();
            }
        }

        /// <summary>
        /// Fills savelist with one card component per entry of cardInfoList, taken from the
        /// existing children of ptrans in order or newly created. With no baseCardInfoList the
        /// cards are reset and dealt with an animation. With one, matching cards are hidden and
        /// then revealed by AddBaseCards.
        /// </summary>
        private void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<LWDCardEndgameClickable> savelist
            , bool initShow = true, List<CardInfo> baseCardInfoList = null)
        {
            List<Transform> panelList = new List<Transform>();

            // Returns before savelist is cleared, so on null input the caller's list keeps its
            // previous contents.
            if (cardInfoList == null || _cardPrefab == null)
            {
                return;
            }

            savelist.Clear();

            LWDCardEndgameClickable card;
            bool isDizhu = LWDManager.Instance.mySeatId == LWDManager.Instance.dizhuSeatId;
            List<int> findedIndexList = new List<int>();
            // Earlier deal sequences are killed first, so a new layout does not race an old one on
            // reused panels.
            ClearSendCardAni();
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                // A reused child has its Panel tweens completed and its transform normalized so it
                // starts from rest. Listeners are attached only to newly created cards under
                // myCardsTran, and reused children keep the ones attached when they were created.
                if (i < ptrans.childCount)
                {
                    var cardTrans=ptrans.GetChild(i);
                    var tempPanel = cardTrans.Find("Panel");
                    tempPanel.DOComplete();
                    tempPanel.LocalNormalize();
                    card = cardTrans.GetComponent<LWDCardEndgameClickable>();
                }
                else
                {
                    Transform trans = Instantiate(this._cardPrefab, ptrans).transform;
                    trans.LocalNormalize();
                    card = trans.gameObject.AddComponent<LWDCardEndgameClickable>();

                    if (ptrans == myCardsTran)
                    {
                        EventTriggerListener.GetListener(card.gameObject).onPointerDown +=
                            OnPointerDown_Handler;
                        EventTriggerListener.GetListener(card.gameObject).onPointerUp += OnPointerUp_Handler;
                        EventTriggerListener.GetListener(card.gameObject).onPointerEnter +=
                            OnPointerEnter_Handler;
                    }
                }

                savelist.Add(card);

                card.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                card.gameObject.SetActive(true);

                if (baseCardInfoList == null)
                {
                    card.ResetLocalPosition();

                    card.SetSelected(false, false); // 先设置为取消
                    var panel = card.transform.Find("Panel");
                    panelList.Add(panel);
                    panel.SetTransActive(true);
                }
                else
                {
                    // Marks up to 4 cards that match base cards, hiding their panels for the later
                    // reveal. The scan starts at the count already found, so each base entry is
                    // consumed at most once. Example: hand [a, b, b] with base [b] marks only
                    // index 1, because for index 2 the scan starts at j = 1 and ends at once.
                    for (int j = findedIndexList.Count; j < baseCardInfoList.Count; j++)
                    {
                        if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum
                            && findedIndexList.IndexOf(i) == -1
                            && findedIndexList.Count < 4)
                        {
                            card.SetSelected(false, false); // 先设置为取消
                            card.transform.Find("Panel").SetTransActive(false);
                            findedIndexList.Add(i);
                        }
                    }
                }

                // Landlord, locked-by-bomb and bomb marks are reset on every card here. The
                // landlord mark and the bomb marks are put back below.
                card.SetDizhuShow(false);
                card.SetLanZhaShow(false); // 设置被地主炸弹锁住的标记
                card.SetZhaShow(false); // 先设置为没有炸弹图标
            }

            if (baseCardInfoList != null)
            {
                GameCommon.ColorDebug($"本次数量为{cardInfoList.Count},{findedIndexList.Count}", Color.yellow);
                StartCoroutine(AddBaseCards(cardInfoList, ptrans, findedIndexList));
            }

            // Only the last card of the new list gets the landlord mark, and only when the local
            // seat is the landlord. An empty list gives -1 and is skipped.
            int dizhuPos = cardInfoList.Count - 1;
            if (dizhuPos > -1 && dizhuPos < ptrans.childCount)
            {
                ptrans.GetChild(dizhuPos).GetComponent<LWDCardEndgameClickable>().SetDizhuShow(isDizhu); //最后一张牌显示地主标识
            }

            for (int i = 0; i < ptrans.childCount; i++) //遍历所有的牌，展示一些相关标识
            {
                card = ptrans.GetChild(i).GetComponent<LWDCardEndgameClickable>();
                if (mycardZhaList != null)
                {
                    for (int j = 0; j < mycardZhaList.Count; j++)
                    {
                        if (card.cardnum == mycardZhaList[j])
                        {
                            card.SetZhaShow(true); // 遇到炸弹牌，显示标识
                        }
                    }   
                }
            }

            // The deal animation is skipped on reconnect. Only cards collected in panelList are
            // animated, so a call with baseCardInfoList animates nothing here.
            if (!TableLogicCtrl.Instance.IsReconnect())
            {
                //播放发牌动画
                int length = panelList.Count;
                
                GameCommon.ColorDebug($"本次数量为{length}", Color.yellow);
                for (int i = 0; i < length; i++)
                {
                    Transform currentPanel = panelList[i];
                    Vector3 posend = Vector3.zero;
                    currentPanel.DOKill();
                    currentPanel.localPosition = Vector3.zero;
                    currentPanel.localScale = Vector3.one;
                    currentPanel.rotation = new Quaternion(0f, 0f, 0f, 0f);
                    Sequence sequence = DOTween.Sequence();
                    if (sequences == null)
                    {
                        sequences = new List<Sequence>();
                    }
                    sequences.Add(sequence);

                    // The stagger delay grows faster than linearly with the index. Example with 17
                    // cards: index 1 waits 0.01 * 11 * 1 / 17, about 0.006 seconds, and index 16
                    // waits 0.01 * 26 * 64 / 17, about 0.98 seconds.
                    sequence.AppendInterval(0.01f * (i + 10) * Mathf.Pow(i, 1.5f) / length);
                    // Each panel travels 0.3 seconds along a linear path from 300 units below its
                    // slot, past a point 20 right and 30 up, into its slot, rotating back to zero.
                    // It scales to 1.4 over the first 0.15 seconds and then back to 1.
                    Vector3[] path = new Vector3[3];
                    path[0] = posend - new Vector3(0f, 300f, 0f);
                    path[1] = posend + new Vector3(20f, 30f, 0f);
                    path[2] = posend;
                    sequence.Append(currentPanel.DOLocalPath(path, 0.3f, PathType.Linear, gizmoColor: null)
                        .SetEase(Ease.OutQuart));
                    sequence.Join(currentPanel.DORotate(new Vector3(0f, 0f, 0f), 0.3f));
                    sequence.Join(currentPanel.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.15f)
                        .OnComplete(() => { currentPanel.DOScale(new Vector3(1f, 1f, 1f), 0.15f); }));
                    // This id is what ClearSendCardAni kills by.
                    sequence.SetId(i.ToString());
                    // 初始位置起始位置
                    currentPanel.localPosition = path[0];
                    currentPanel.Rotate(0, 0, -40);
                }
            }

            // Cell size is chosen from the local hand count whatever ptrans was: 19 cards or fewer
            // use wideSpace, more than 19 on a narrow screen use narrowSpace, and more than 19 on
            // a wide screen use GetCardCellSize.
            var grid = myCardsTran.GetComponent<GridLayoutGroup>();

            if (mycards.Count <= 19)
            {
                grid.cellSize = wideSpace;
                return;
            }
            
            if (!GameCommon.IsWideScreen())
            {
                myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                return;
            }

            myCardsTran.GetComponent<GridLayoutGroup>().cellSize = GetCardCellSize(mycards.Count);
        }

        /// <summary>
        /// After 0.05 seconds, walks the laid-out cards: those not in basecardIndexList are reset
        /// and shown in place, and base cards fade in from alpha 0 to 1 over 0.25 seconds while
        /// their drop animation plays.
        /// </summary>
        IEnumerator AddBaseCards(List<CardInfo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                // Indexes ptrans children directly, so it relies on SetCardList having created at
                // least cardInfoList.Count children.
                var card = ptrans.GetChild(i).GetComponent<LWDCardEndgameClickable>();
                if (basecardIndexList.IndexOf(i) == -1)
                {
                    card.ResetLocalPosition();
                    card.SetSelected(false, false); // 先设置为取消
                    var panel = card.transform.Find("Panel");
                    panel.SetTransActive(true);
                    panel.LocalNormalize();
                }
                else
                {
                    card.SetBaseCardAniInitShow();
                    var canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(card.gameObject);
                    canvasGroup.alpha = 0;
                    DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1f, 0.25f).SetEase(Ease.Linear);
                    card.SetBaseCardDownAni();
                }
            }

            // Card input is blocked for 1.5 seconds so the base-card animation cannot be disturbed
            // by drags. The unlock happens even if input was locked before.
            lockCards = true; //打开后，不再允许移动牌
            yield return new WaitForSeconds(1.5f); 
            lockCards = false;
        }

        /// <summary>
        /// For the landlord only, finds the last active card in the hand, scanning from the end,
        /// and turns its landlord mark on. It does not clear the mark on other cards.
        /// </summary>
        private void ResetDizhuIconShow()
        {
            bool isDizhu = LWDManager.Instance.mySeatId == LWDManager.Instance.dizhuSeatId;

            if (!isDizhu)
            {
                return;
            }

            for (int i = myCardsTran.childCount - 1; i >= 0; i--) //遍历所有的牌，展示一些相关标识
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<LWDCardEndgameClickable>().SetDizhuShow(isDizhu); // 展示出来
                    return;
                }
            }
        }

        /// <summary>
        /// Starts a drag by recording the pressed card, then runs the enter handler with the same
        /// card, so a plain tap highlights that one card.
        /// </summary>
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
            {
                return;
            }

            idnexCards = go.GetComponent<LWDCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);
        }

        /// <summary>
        /// Ends the drag: applies the selection, asks listeners for the selected cards through
        /// EventCenter and plays the click sound. When locked or in auto-play it returns before any
        /// of these.
        /// </summary>
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
            {
                return;
            }

            setSelectEndStat();
            EventCenter.Instance.SendEvent(EventDefine.ReQue_GetSelectedCards);
            SoundMgr.Instance.PlayVoice("click_cards");
        }

        /// <summary>
        /// Ignored unless a drag is in progress (idnexCards set by pointer down). It updates the
        /// end card and refreshes the highlighted range.
        /// </summary>
        private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            if (idnexCards == null)
            {
                return;
            }

            if (lockCards || tuoguan)
            {
                return;
            }

            endindexCards = go.GetComponent<LWDCardEndgameClickable>();
            setSelectStat();
        }

        /// <summary>
        /// Turns the dragged range into a selection. In the range, in either direction, active
        /// unselected cards are queued to select and active selected cards are queued to deselect.
        /// Highlighting is cleared on every card, and both drag ends are reset so the next drag
        /// starts fresh.
        /// </summary>
        private void setSelectEndStat()
        {
            if (lockCards || tuoguan)
            {
                return;
            }

            if (idnexCards == null || endindexCards == null)
            {
                return;
            }

            List<int> selectNum = new List<int>();
            List<int> selectIndex = new List<int>();
            List<int> removeIndex = new List<int>();
            int startPos = mycardslist.IndexOf(idnexCards);
            int endPos = mycardslist.IndexOf(endindexCards);
            if (startPos > endPos)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= startPos && i >= endPos && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            selectNum.Add(mycardslist[i].cardnum);
                            selectIndex.Add(i);
                        }
                        else
                        {
                            removeIndex.Add(i);
                        }
                    }

                    mycardslist[i].SetSelecting(false);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= startPos && i <= endPos && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            selectNum.Add(mycardslist[i].cardnum);
                            selectIndex.Add(i);
                        }
                        else
                        {
                            removeIndex.Add(i);
                        }
                    }

                    mycardslist[i].SetSelecting(false);
                }
            }


            // Clearing both ends here also makes pointer enter do nothing until the next pointer
            // down.
            this.idnexCards = this.endindexCards = null;

            // 选取牌的逻辑需要判断是否有过水(选带癞子的走的逻辑)
            if (isBombGoLaizi)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (selectIndex.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true);
                    }

                    if (removeIndex.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(false);
                    }
                }

                return;
            }


            // The streak helper and the card type are worked out from the newly selected card
            // numbers only, not from cards already selected.
            List<int> streakInfo = DDZLongWangDouCardHelper.GetStreakList(selectNum);
            int cardTypeId = this.GetCardTypeByMode(selectNum, out var linkNum, out var cardNum);
            // When isBombGoGo is set, exactly 20 cards are newly selected and the type id is 13,
            // those cards are selected and nothing is deselected.
            if (isBombGoGo && selectNum.Count == 20 && cardTypeId == 13)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (selectIndex.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true);
                    }
                }
            }
            else if (!isBombGoGo && streakInfo != null && streakInfo.Count > 0)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    mycardslist[i].SetSelected(streakInfo.IndexOf(mycardslist[i].cardnum) != -1);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (selectIndex.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true);
                    }

                    if (removeIndex.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(false);
                    }
                }
            }
        }

        /// <summary>
        /// Live highlight during a drag: cards between the start and end indexes, in either order,
        /// are marked selecting and all others are unmarked. Unlike the final step it ignores
        /// lockCards, which the pointer handlers already check, and it does not skip inactive
        /// cards.
        /// </summary>
        private void setSelectStat()
        {
            if (tuoguan)
            {
                return;
            }

            if (idnexCards == null || endindexCards == null)
            {
                return;
            }

            int startPos = mycardslist.IndexOf(idnexCards);
            int endPos = mycardslist.IndexOf(endindexCards);
            if (startPos > endPos)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= startPos && i >= endPos)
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
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= startPos && i <= endPos)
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
    }
}
