/*
 * Rebuilds the table view from server data, either from a full table snapshot or from a new deal,
 * and keeps the local player's hand cards laid out and animated. TableinfoHandler refreshes the
 * other three seats, then branches on the table state; in states 18 and 20 it rebuilds the hand
 * without animation and restores turn, auto and tip data. GameReadyHandler picks this seat's cards
 * from the deal, animates them in through SetCardList, waits, then plays follow-up effects and the
 * first-card animation. SetCardList reuses or creates card children under the hand transform; when
 * only part of the hand was dealt it starts RefreshCardHandler, which later rebinds the whole
 * sorted hand. Each deal tween is tagged with an increasing seqId string, so ClearSendCardAni can
 * kill the ones started since the last clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class UITableGoFastChip : UITableBaseView
    {
        #region 请求处理

        /// <summary>
        /// 桌子维度的请求包
        /// </summary>
        /// <param name="_tableInfo"></param>
        /// <returns></returns>
        IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            // The local seat is refreshed first and unconditionally; seat ids are 1-based, so
            // every PlayerInfos lookup uses seatId - 1 while tableseatDict is keyed by the seat id
            // itself.
            myoperaCom.playerinfo.SetPlayerNormalInfo(GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.mySeatId], myPlayerHead.transform.parent, myPlayerHead.transform.localPosition);
            myoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.mySeatId - 1].eliminated == 1);

            // A uid above zero means the seat is occupied; empty seats are skipped and keep
            // whatever they showed before.
            if (GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.rightSeatId].uid > 0)
            {
                int currAvatar = GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.rightSeatId].user_info.currAvatar;
                // Avatar ids below 10001 fall back to a default chosen by sex, e.g. currAvatar 0
                // with sex 1 becomes 10002, and sex 0 gives 10001.
                if (currAvatar < 10001)
                    currAvatar = (GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.rightSeatId].user_info.sex == 0 ? 10001 : 10002);
                // The old table object is destroyed only when the resolved avatar id changed, so
                // an unchanged avatar keeps its object and no frame is skipped.
                if (rroleid != currAvatar)
                {
                    if (rtabelObj != null)
                    {
                        GameObject.Destroy(rtabelObj);
                    }
                    // Destroy takes effect at the end of the frame, so yielding one frame after it
                    // lets the old object go before this seat is refreshed.
                    rroleid = currAvatar;
                    // 等待等级特效
                    yield return null;
                }

                // Player info is set before the head, eliminated and gold displays so those calls
                // read the new data for this seat.
                rightoperaCom.SetPlayerInfo(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.rightSeatId - 1]);
                rightoperaCom.playerinfo.SetPlayerNormalInfo(GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.rightSeatId], rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
                rightoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.rightSeatId - 1].eliminated == 1);
                rightoperaCom.SetPaishuState(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.rightSeatId - 1].eliminated);
                rightoperaCom.playerinfo.NewUpdatePlayerNormalGold(GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.rightSeatId].chip, false);

                rightoperaCom.DisplayYouPic(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.rightSeatId - 1].rank);
            }
            // Same sequence as the right seat, applied to the left seat with its own cached avatar
            // id and table object.
            if (GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.leftSeatId].uid > 0)
            {
                int currAvatar = GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.leftSeatId].user_info.currAvatar;
                if (currAvatar < 10001)
                    currAvatar = (GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.leftSeatId].user_info.sex == 0 ? 10001 : 10002);
                if (lroleid != currAvatar)
                {
                    if (ltabelObj != null)
                    {
                        GameObject.Destroy(ltabelObj);
                    }
                    lroleid = currAvatar;
                    // 等待等级特效
                    yield return null;
                }

                leftoperaCom.SetPlayerInfo(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.leftSeatId - 1]);
                leftoperaCom.playerinfo.SetPlayerNormalInfo(GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.leftSeatId], leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
                leftoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.leftSeatId - 1].eliminated == 1);
                leftoperaCom.SetPaishuState(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.leftSeatId - 1].eliminated);
                leftoperaCom.playerinfo.NewUpdatePlayerNormalGold(GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.leftSeatId].chip, false);

                leftoperaCom.DisplayYouPic(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.leftSeatId - 1].rank);
            }
            // Same sequence again for the opposite seat.
            if (GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.oppositeSeatId].uid > 0)
            {
                int currAvatar = GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.oppositeSeatId].user_info.currAvatar;
                if (currAvatar < 10001)
                    currAvatar = (GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.oppositeSeatId].user_info.sex == 0 ? 10001 : 10002);
                if (oroleid != currAvatar)
                {
                    if (otabelObj != null)
                    {
                        GameObject.Destroy(otabelObj);
                    }
                    oroleid = currAvatar;
                    // 等待等级特效
                    yield return null;
                }
                oppositeoperaCom.SetPlayerInfo(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.oppositeSeatId - 1]);
                oppositeoperaCom.playerinfo.SetPlayerNormalInfo(GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.oppositeSeatId], oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition, false);
                oppositeoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.oppositeSeatId - 1].eliminated == 1);
                oppositeoperaCom.SetPaishuState(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.oppositeSeatId - 1].eliminated);
                oppositeoperaCom.playerinfo.NewUpdatePlayerNormalGold(GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.oppositeSeatId].chip, false);
                oppositeoperaCom.DisplayYouPic(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.oppositeSeatId - 1].rank);
            }

            // These resets run for every state before the switch, so each state branch starts from
            // a hidden effect and a hidden normal tip and right button.
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            myoperaCom.playerinfo.SwitchHeadClick(true);
            tipCom.ShowNormalTip(false);
            tipCom.SetRightBtnShow(false);
            RoomInfo roomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            // Only states 10, 40, 18 and 20 change the view further; any other state falls through
            // with the seat refresh above and the reset of the tip.
            switch (GoFastChipManager.Instance.tableInfo.stat.state)
            {
                default:
                    break;
                // In state 10 the refund display is reset on all four seats and the state-0 event
                // is sent.
                case 10:
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
                    myoperaCom.playerinfo.ResetRefund();
                    leftoperaCom.playerinfo.ResetRefund();
                    rightoperaCom.playerinfo.ResetRefund();
                    oppositeoperaCom.playerinfo.ResetRefund();
                    break;
                case 40:
                    topCom.updateState(GoFastChipManager.Instance.tableInfo.stat.state);
                    bottomCom.UpdateStat(GoFastChipManager.Instance.tableInfo.stat.state);

                    tipCom.UpdateStat(GoFastChipManager.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                    break;
                // States 18 and 20 share one branch; only state 20 also turns off the automatic
                // display of the card recorder.
                case 18:
                case 20:
                    if (GoFastChipManager.Instance.tableInfo.stat.state == 20)
                    {
                        Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = false;
                    }
                    GameObjectEx.SetActiveEx(selectChip, false);
                    GoFastChipManager.Instance.inGame = true;
                    topCom.updateState(GoFastChipManager.Instance.tableInfo.stat.state);
                    bottomCom.UpdateStat(GoFastChipManager.Instance.tableInfo.stat.state);
                    tipCom.UpdateStat(GoFastChipManager.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                    // On reconnect the bottom component is driven with state 20 even if the table
                    // reported 18, overriding the call just above.
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        bottomCom.UpdateStat(20);
                    }
                    List<int> mycards = GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.mySeatId].card;
                    // The zha list and cardDictionary are computed from the raw server card
                    // numbers, not from the sorted CardInfo list.
                    mycardZhaList = GoFastCardHelper.FindZhadanList(mycards);
                    List<CardInfo> cardInfoList = new List<CardInfo>();
                    for (int i = 0; i < mycards.Count; i++)
                    {
                        cardInfoList.Add(new CardInfo(mycards[i]));
                    }

                    cardInfoList = CardCommon.GetCardListSorted(cardInfoList);
                    // All existing hand cards are hidden first so children beyond the new count
                    // stay hidden after SetCardList reuses the leading ones.
                    HideAllMyCards();
                    GoFastCardHelper.FindZhadanNum(mycards, out cardDictionary);

                    // Card count picks the hand scale and grid spacing: 17 to 27 cards give 0.8
                    // and -114, 28 to 32 give 0.745 and -120, any other count keeps 1 and -100;
                    // e.g. 25 cards are drawn at 0.8 scale with -114 spacing.
                    float cardsScale = 1f;
                    float sp = -100f;
                    if (cardInfoList.Count >= 17 && cardInfoList.Count <= 27)
                    {
                        cardsScale = 0.8f;
                        sp = -114f;
                    }
                    else if (cardInfoList.Count >= 28 && cardInfoList.Count <= 32)
                    {
                        cardsScale = 0.745f;
                        sp = -120f;
                    }
                    GridLayoutGroup mygrid = myCardsTran.GetComponent<GridLayoutGroup>();
                    mygrid.spacing = new Vector2(sp, 0);
                    myCardsTran.localScale = Vector3.one * cardsScale;
                    mygrid.cellSize = wideSpace;

                    // The same list is passed as full hand and as shown cards, so the offset
                    // inside SetCardList is zero and no refresh coroutine starts; initShow false
                    // places the cards without the deal animation.
                    SetCardList(cardInfoList, myCardsTran, mycardslist, cardInfoList, false);
                    UpdateMyHandCards(mycards);

                    myoperaCom.ShowOp(null);
                    // One frame passes after the operation panel is reset, before the per-seat
                    // turn state is applied below.
                    yield return null;

                    // topcards is taken from the snapshot only when a top card type is set;
                    // otherwise the previous value stays until the check below clears it.
                    if (GoFastChipManager.Instance.tableInfo.stat.topCardTypeId > 0)
                    {
                        GoFastChipManager.Instance.topcards = GoFastChipManager.Instance.tableInfo.stat.topcard;
                    }

                    // isYaobuqi is true when the seat that played the top cards is the one to act
                    // again, or when no seat has played (topseat 0); e.g. topseat 3 and nowop 3
                    // gives true.
                    bool isYaobuqi = GoFastChipManager.Instance.tableInfo.stat.topseat == GoFastChipManager.Instance.tableInfo.stat.nowop || GoFastChipManager.Instance.tableInfo.stat.topseat == 0;
                    // The local seat receives the whole stat object while the other seats receive
                    // only its state value.
                    myoperaCom.UpdateByTableSeat(GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.mySeatId], GoFastChipManager.Instance.tableInfo.stat, isYaobuqi, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.leftSeatId], GoFastChipManager.Instance.tableInfo.stat.state, isYaobuqi, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.rightSeatId], GoFastChipManager.Instance.tableInfo.stat.state, isYaobuqi, _cardPrefab_M);
                    oppositeoperaCom.UpdateByTableSeat(GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.oppositeSeatId], GoFastChipManager.Instance.tableInfo.stat.state, isYaobuqi, _cardPrefab_M);

                    // robot equal to 1 marks the local seat as auto-played; the flag is stored in
                    // tuoguan so RefreshCardHandler can gray cards the same way later.
                    var isAuto = GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.mySeatId].robot == 1;
                    myoperaCom.TuoguanHandler(isAuto);
                    tuoguan = isAuto;

                    for (int i = 0; i < mycardslist.Count; i++)
                    {
                        mycardslist[i].SetSelected(false);
                        mycardslist[i].SetCardGray(isAuto);
                    }
                    // Card counts are stored on tipCom for every seat, but the seat badges below
                    // are updated only for players with eliminated equal to 0.
                    tipCom.leftSeatCard = GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.rightSeatId].card.Count;
                    tipCom.oppositeSeatCard = GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.oppositeSeatId].card.Count;

                    if (Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.oppositeSeatId - 1].eliminated == 0)
                    {
                        oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                    }
                    if (Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.leftSeatId - 1].eliminated == 0)
                    {
                        leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    }
                    if (Singleton<GoFastContrlMgr>.Instance.PlayerInfos[GoFastChipManager.Instance.rightSeatId - 1].eliminated == 0)
                    {
                        rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    }
                    myoperaCom.playerinfo.SetHPState(1);
                    myoperaCom.playerinfo.SetCardCount(mycards.Count);

                    // On the local turn with cards to beat, input is unlocked and tips are
                    // computed against topcards, starting again at index 0.
                    if (GoFastChipManager.Instance.tableInfo.stat.nowop == GoFastChipManager.Instance.mySeatId && !isYaobuqi)
                    {
                        lockCards = false;
                        tipsindex = 0;
                        tipCard.Clear();
                        tipCard = GoFastCardHelper.Tips(GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.mySeatId].card, GoFastChipManager.Instance.topcards);
                    }
                    else if (GoFastChipManager.Instance.tableInfo.stat.nowop == GoFastChipManager.Instance.mySeatId)
                    {
                        GoFastChipManager.Instance.topcards = null;
                    }
                    break;
            }
            // canNext is set only after every branch has finished, including the frames yielded
            // above.
            canNext = true;
            yield break;
        }

        /// <summary>
        /// 游戏准备
        /// </summary>
        /// <param name="gameReady"></param>
        /// <returns></returns>
        IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            List<int> mycards = null;
            List<int> sendCards = null;
            // Seat ids 1 to 4 select cards0 to cards3 and the matching sendCards list; sendCards
            // are the cards shown in this deal, mycards the whole hand.
            if (GoFastChipManager.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
                sendCards = gameReady.sendCards0;
            }
            else if (GoFastChipManager.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
                sendCards = gameReady.sendCards1;
            }
            else if (GoFastChipManager.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
                sendCards = gameReady.sendCards2;
            }
            else if (GoFastChipManager.Instance.mySeatId == 4)
            {
                mycards = gameReady.cards3;
                sendCards = gameReady.sendCards3;
            }

            List<int> newMy = new List<int>(mycards);
            List<CardInfo> cardInfoList = new List<CardInfo>();

            for (int i = 0; i < mycards.Count; i++)
            {
                cardInfoList.Add(new CardInfo(mycards[i]));
            }
            // Both lists are sorted the same way, so the dealt cards line up with the tail of the
            // sorted hand in SetCardList.
            cardInfoList = CardCommon.GetCardListSorted(cardInfoList);
            List<CardInfo> sendCardInfoList = new List<CardInfo>();
            for (int i = 0; i < sendCards.Count; i++)
            {
                sendCardInfoList.Add(new CardInfo(sendCards[i]));
            }
            sendCardInfoList = CardCommon.GetCardListSorted(sendCardInfoList);
            // Gray is cleared on the old card list before the new deal replaces it.
            for (int i = 0; i < mycardslist.Count; i++)
            {
                mycardslist[i].SetCardGray(false);
            }
            float cardsScale = 1.0f;
            float sp = -100f;
            if (cardInfoList.Count >= 17 && cardInfoList.Count <= 27)
            {
                cardsScale = 0.8f;
                sp = -114f;
            }
            else if (cardInfoList.Count >= 28 && cardInfoList.Count <= 32)
            {
                cardsScale = 0.745f;
                sp = -120f;
            }
            GridLayoutGroup mygrid = myCardsTran.GetComponent<GridLayoutGroup>();
            mygrid.spacing = new Vector2(sp, 0);
            myCardsTran.localScale = Vector3.one * cardsScale;
            mygrid.cellSize = wideSpace;

            // zhadannum is kept for jizhaeff, which starts only after the deal animation wait.
            int zhadannum = GoFastCardHelper.FindZhadanNum(mycards, out cardDictionary);

            // initShow defaults to true here, so the dealt cards play the fly-in animation.
            SetCardList(cardInfoList, myCardsTran, mycardslist, sendCardInfoList);
            myoperaCom.playerinfo.SetCardCount(mycards.Count);

            SoundMgr.Instance.PlayVoice("mopai");
            SetCardsNum(gameReady);
            // The 2.5 second wait lets the staggered deal tweens, and the refresh coroutine when
            // the lists differ, finish before the hand markings and effects below.
            yield return new WaitForSeconds(2.5f);

            StartCoroutine(jizhaeff(zhadannum));

            UpdateMyHandCards(mycards);

            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            _GoFastChipTableFxCtrl.PlayGoFastBombStandbyFx(false, 0);

            // The first-card animation for the starting seat runs inside this coroutine, so
            // canNext is set only after it ends.
            yield return PlayFirstCardAni(gameReady.firstSeat);

            canNext = true;
            yield break;
        }

        #region 已联调

        /// <summary>
        /// 记牌器初始化
        /// </summary>
        /// <param name="gameReady"></param>
        private void SetCardsNum(TableCallGameReady gameReady)
        {
            // Counts are zeroed first so a seat that matches no index below shows 0.
            tipCom.leftSeatCard = 0;
            tipCom.rightSeatCard = 0;
            tipCom.oppositeSeatCard = 0;
            List<List<int>> cards = new List<List<int>>();
            cards.Add(gameReady.cards0); cards.Add(gameReady.cards1); cards.Add(gameReady.cards2); cards.Add(gameReady.cards3);

            // List index i is seat i + 1; the local seat matches none of the three branches, so
            // its count is not written here.
            for (int i = 0; i < cards.Count; i++)
            {
                if (i == GoFastChipManager.Instance.leftSeatId - 1)
                {
                    tipCom.leftSeatCard = cards[i].Count;
                }
                else if (i == GoFastChipManager.Instance.rightSeatId - 1)
                {
                    tipCom.rightSeatCard = cards[i].Count;
                }
                else if (i == GoFastChipManager.Instance.oppositeSeatId - 1)
                {
                    tipCom.oppositeSeatCard = cards[i].Count;
                }
            }
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
        }

        /// <summary>
        /// 清除动画
        /// </summary>
        void ClearSendCardAni()
        {
            // seqId is never reset, so each call kills only the ids from lastClearId up to seqId -
            // 1, e.g. lastClearId 17 and seqId 34 kills ids "17" to "33".
            if (seqId > 0)
            {
                for (int i = lastClearId; i < seqId; i++)
                {
                    DOTween.Kill(i.ToString());
                }

                lastClearId = seqId;
                sequences.Clear();
            }
        }

        /// <summary>
        /// 设置牌组
        /// </summary>
        /// <param name="cardInfoList">目前所有手牌列表</param>
        /// <param name="ptrans"></param>
        /// <param name="savelist">保存用来操控的牌</param>
        /// <param name="sendCardInfoList">需要显示的牌</param>
        private void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<GoFastCardEndgameClickable> savelist, List<CardInfo> sendCardInfoList, bool initShow = true)
        {
            // Collects the Panel child of each shown card so the animation pass below can work on
            // the panels only.
            var transformsList = new List<Transform>();

            // Nothing changes when there are no cards to show or no card prefab; savelist keeps
            // its previous entries in that case.
            if (sendCardInfoList == null || _cardPrefab == null)
                return;


            // 清掉保存的牌
            savelist.Clear();
            // Earlier deal tweens are killed before panels are reused, so an old sequence cannot
            // move a card that is now shown again.
            ClearSendCardAni();
            GoFastCardEndgameClickable clickable;
            // Shown cards are placed at the end of the full hand: with 27 cards held and 17 sent,
            // diffStart is 10 and children 10 to 26 are reused or created.
            int diffStart = cardInfoList.Count - sendCardInfoList.Count;
            // 刷新每张牌的显示内容
            for (int i = 0; i < sendCardInfoList.Count; i++)
            {
                // Existing children are reused when present; otherwise a new card is created under
                // ptrans.
                if (diffStart + i < ptrans.childCount)
                {
                    Transform child = ptrans.GetChild(diffStart + i);
                    Transform panelTran = child.Find("Panel");
                    // DOComplete jumps any running tween on the panel to its end before the panel
                    // is reset, so a leftover tween cannot overwrite the reset.
                    panelTran.DOComplete();
                    panelTran.LocalNormalize();
                    clickable = child.GetComponent<GoFastCardEndgameClickable>();
                }
                else
                {
                    //实例化
                    Transform card = GameObject.Instantiate<GameObject>(_cardPrefab, ptrans).transform;
                    card.LocalNormalize();
                    clickable = card.gameObject.AddComponent<GoFastCardEndgameClickable>();
                    // Pointer handlers are added only when the new card has no
                    // EventTriggerListener yet, which avoids subscribing twice.
                    if (!clickable.GetComponent<EventTriggerListener>())
                    {
                        EventTriggerListener trigger = EventTriggerListener.GetListener(clickable.gameObject);
                        trigger.onPointerDown += OnPointerDown_Handler;
                        trigger.onPointerUp += OnPointerUp_Handler;
                        trigger.onPointerEnter += OnPointerEnter_Handler;
                    }
                }
                // savelist holds only the shown cards, in the same order as sendCardInfoList.
                savelist.Add(clickable);
                clickable.SetCardInfoByNum(sendCardInfoList[i].ServerNum, initShow);
                clickable.gameObject.SetActive(true);
                clickable.ResetLocalPosition();
                clickable.SetCardGray(false);
                clickable.SetSelected(false);
                clickable.SetZhaShow(false);

                var _panel = clickable.transform.Find("Panel");
                transformsList.Add(_panel);
                _panel.SetTransActive(true);
            }

            if (initShow)
            {
                // Each panel gets its own sequence with an id from seqId, so ClearSendCardAni can
                // kill it later by that string.
                int reConCount = transformsList.Count;
                GameCommon.ColorDebug(string.Format("本次数量为{0}" , reConCount), Color.yellow);

                for (int i = 0; i < reConCount; i++)
                {
                    var currentPanel = transformsList[i];
                    Vector3 defaultPos = Vector3.zero;
                    // Running tweens are killed and position, scale and rotation reset before a
                    // new sequence is built on the panel.
                    currentPanel.DOKill();
                    currentPanel.localPosition = Vector3.zero;
                    currentPanel.localScale = Vector3.one;
                    currentPanel.rotation = new Quaternion(0, 0, 0, 0);

                    Sequence mySequence = DOTween.Sequence();

                    sequences.Add(mySequence);

                    // The start delay grows with i to the power 1.5 over the card count; with 17
                    // cards, card 0 waits 0 seconds and card 16 waits 0.01 * 26 * 64 / 17, about
                    // 0.98 seconds.
                    mySequence.AppendInterval(0.01f * (i + 10) * Mathf.Pow(i, 1.5f) / reConCount);
                    // The panel moves along a path from 300 units below its slot, over a point 20
                    // right and 30 up, into its slot, taking 0.3 seconds with an OutQuart ease.
                    mySequence.Append(currentPanel.DOLocalPath(new Vector3[] { defaultPos - new Vector3(0, 300, 0), defaultPos + new Vector3(20, 30, 0), defaultPos }, 0.3f, PathType.Linear, PathMode.Full3D, 10).SetEase(Ease.OutQuart));
                    mySequence.Join(currentPanel.DORotate(new Vector3(0, 0, 0), 0.3f));
                    // The scale grows to 1.4 over 0.15 seconds and its callback shrinks it back to
                    // 1 over another 0.15, matching the 0.3 second move.
                    mySequence.Join(currentPanel.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.15f).OnComplete(() =>
                    {
                        currentPanel.DOScale(new Vector3(1, 1, 1), 0.15f);
                    }));

                    mySequence.SetId(seqId.ToString());

                    // The start pose is set after the sequence is built but before it plays, so
                    // each card waits out its delay 300 units below, turned -40 degrees.
                    currentPanel.localPosition = defaultPos - new Vector3(0, 300, 0);
                    currentPanel.Rotate(0, 0, -40);
                    seqId++;
                }
            }
            else
            {
                // Without the animation, each panel is only reset in place.
                int reConCount = transformsList.Count;
                GameCommon.ColorDebug(string.Format("本次数量为{0}", reConCount), Color.yellow);
                for (int i = 0; i < reConCount; i++)
                {
                    transformsList[i].LocalNormalize();
                }
            }

            // The hand is rebuilt again only when part of it was shown, as in a deal where
            // sendCards is smaller than the full hand.
            if(cardInfoList.Count != sendCardInfoList.Count)
            {
                StartCoroutine(RefreshCardHandler(cardInfoList, ptrans));
            }
        }

        /// <summary>
        /// 如果数量数据不匹配，要有动画表现
        /// </summary>
        /// <param name="cardInfoList"></param>
        /// <param name="ptrans"></param>
        /// <returns></returns>
        IEnumerator RefreshCardHandler(List<CardInfo> cardInfoList, Transform ptrans)
        {
            // The 1.3 second wait gives the staggered deal time to play before the hand is closed
            // up and refilled.
            yield return new WaitForSeconds(1.3f);
            GridLayoutGroup myCardsGroup = ptrans.GetComponent<GridLayoutGroup>();
            float spacX = myCardsGroup.spacing.x;
            // Spacing tweens from its current value to -163 over 0.15 seconds to pull the cards
            // together; the 0.2 second wait lets that finish first.
            DOTween.To((value) => myCardsGroup.spacing = new Vector2(value, 0), spacX, -163, 0.15f);
            yield return new WaitForSeconds(0.2f);

            // mycardslist is cleared and refilled here whatever ptrans is, so it always ends up
            // holding the cards under ptrans from index 0.
            mycardslist.Clear();
            GoFastCardEndgameClickable clickable;
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                // Children are rebound from index 0 to the full sorted hand, so cards shown
                // earlier at the end now get their final values.
                if (i < ptrans.childCount)
                {
                    Transform child = ptrans.GetChild(i);
                    child.Find("Panel").LocalNormalize();
                    clickable = child.GetComponent<GoFastCardEndgameClickable>();
                }
                else
                {
                    //实例化
                    Transform card = GameObject.Instantiate<GameObject>(_cardPrefab, ptrans).transform;
                    card.LocalNormalize();
                    clickable = card.gameObject.TryAddComponent<GoFastCardEndgameClickable>();
                    // Pointer handlers are added to new cards only when they are created under the
                    // local hand transform.
                    if (ptrans == myCardsTran)
                    {
                        EventTriggerListener.GetListener(clickable.gameObject).onPointerDown += OnPointerDown_Handler;
                        EventTriggerListener.GetListener(clickable.gameObject).onPointerUp += OnPointerUp_Handler;
                        EventTriggerListener.GetListener(clickable.gameObject).onPointerEnter += OnPointerEnter_Handler;
                    }
                }
                mycardslist.Add(clickable);
                clickable.SetCardInfoByNum(cardInfoList[i].ServerNum, false);
                clickable.gameObject.SetActive(true);
                clickable.ResetLocalPosition();
                clickable.SetSelected(false);
                // Gray follows the stored tuoguan flag, matching the gray set in TableinfoHandler.
                clickable.SetCardGray(tuoguan);
                clickable.SetZhaShow(false);
                clickable.transform.Find("Panel").SetTransActive(true);
            }

            // The spread-out ease comes from the Curve component on a child named "curve"; spacing
            // returns from -163 to the value saved before closing, over 0.25 seconds.
            AnimationCurve animationCurve = transform.Find("curve").GetComponent<Curve>().curveZhuanPan;
            DOTween.To((value) => myCardsGroup.spacing = new Vector2(value, 0), -163, spacX, 0.25f)
                .SetEase(animationCurve);
        }
       



        /// <summary>
        /// Sorts the raw card numbers the same way as the hand layout before RefreshZha, so the
        /// markings are in the same order as the cards on screen.
        /// </summary>
        void UpdateMyHandCards(List<int> cards)
        {
            List<CardInfo> cardInfoList = new List<CardInfo>();
            for (int i = 0; i < cards.Count; i++)
            {
                cardInfoList.Add(new CardInfo(cards[i]));
            }
            cardInfoList = CardCommon.GetCardListSorted(cardInfoList);
            RefreshZha(cardInfoList, myCardsTran);
        }

        /// <summary>
        /// Applies the same count tiers as TableinfoHandler and GameReadyHandler, e.g. 30 cards
        /// give 0.745 scale and -120 spacing, then rebuilds the layout at once so the card
        /// positions are correct in this frame.
        /// </summary>
        void FitHandCards(List<int> mycards)
        {
            float cardsScale = 1.0f;
            float sp = -100f;
            if (mycards.Count >= 17 && mycards.Count <= 27)
            {
                cardsScale = 0.8f;
                sp = -114f;
            }
            else if (mycards.Count >= 28 && mycards.Count <= 32)
            {
                cardsScale = 0.745f;
                sp = -120f;
            }
            GridLayoutGroup mygrid = myCardsTran.GetComponent<GridLayoutGroup>();
            mygrid.spacing = new Vector2(sp, 0);
            myCardsTran.localScale = Vector3.one * cardsScale;
            mygrid.cellSize = wideSpace;
            LayoutRebuilder.ForceRebuildLayoutImmediate(myCardsTran.GetComponent<RectTransform>());
            // cardDictionary is rebuilt from the given cards so it matches the hand just laid out.
            cardDictionary.Clear();
            GoFastCardHelper.FindZhadanNum(mycards, out cardDictionary);

        }
        #endregion

        #endregion
    }
}
