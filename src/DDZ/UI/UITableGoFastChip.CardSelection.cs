/*
 * Drives the player's side of a four-seat card table view: it runs the first-player announcement,
 * reacts to each server turn message, rebuilds the hand with bomb-count badges, turns pointer
 * drags into card selections, previews bomb effects for the current selection, and resets the view
 * when it closes. Most methods share mycardslist, whose order matches the hand's child order, and
 * the selection state of the cards in it. A drag needs pointer down first, which sets the start
 * card (idnexCards), then pointer enters, which move the end card (endindexCards), then pointer
 * up, which commits the selection and clears both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
public partial class UITableGoFastChip : UITableBaseView
{
    /// <summary>
    /// Coroutine of about 2.3 seconds in all: a 0.8s banner (which one depends on whether curRound
    /// is 1), a 1s marker at the centre, a 0.5s tween to the seat's GetShouChuPos, and then
    /// ShowShouChu on that seat. If seat matches none of the four seat ids, the marker flies to
    /// Vector3.zero and no seat gets ShowShouChu.
    /// </summary>
    private IEnumerator PlayFirstCardAni(int seat)
    {
        if (Singleton<GoFastContrlMgr>.Instance.curRound == 1)
        {
            DDZ_Biaodekuai_hongtao3xianchu.gameObject.SetActiveEx(true);
            yield return new WaitForSeconds(0.8f);
        }
        else
        {
            DDZ_2024_Biaodekuai_shouchu.gameObject.SetActiveEx(true);
            yield return new WaitForSeconds(0.8f);
        }
        // Both banners are hidden whichever one was shown, so neither branch needs its own
        // cleanup.
        DDZ_Biaodekuai_hongtao3xianchu.gameObject.SetActiveEx(false);
        DDZ_2024_Biaodekuai_shouchu.gameObject.SetActiveEx(false);

        // The previous run's DOMove left the marker at a seat position, so it is put back at the
        // anchored centre before it is shown again.
        DDZ_Biaodekuai_shouchu.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        DDZ_Biaodekuai_shouchu.gameObject.SetActiveEx(true);
        yield return new WaitForSeconds(1f);
        Vector3 moveTo = Vector3.zero;
        if (seat == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
        {
            moveTo = rightoperaCom.playerinfo.GetShouChuPos();
        }
        else if (seat == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
        {
            moveTo = leftoperaCom.playerinfo.GetShouChuPos();
        }
        else if (seat == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
        {
            moveTo = oppositeoperaCom.playerinfo.GetShouChuPos();
        }
        else if (seat == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
        {
            moveTo = myoperaCom.playerinfo.GetShouChuPos();
        }

        DDZ_Biaodekuai_shouchu.transform.DOMove(moveTo, 0.5f);
        // The wait matches the 0.5s tween, so the marker is hidden only after it reaches the seat.
        yield return new WaitForSeconds(0.5f);
        DDZ_Biaodekuai_shouchu.gameObject.SetActiveEx(false);

        if (seat == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
        {
            rightoperaCom.playerinfo.ShowShouChu(true);
        }
        else if (seat == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
        {
            leftoperaCom.playerinfo.ShowShouChu(true);
        }
        else if (seat == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
        {
            oppositeoperaCom.playerinfo.ShowShouChu(true);
        }
        else if (seat == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
        {
            myoperaCom.playerinfo.ShowShouChu(true);
        }
    }
    /// <summary>
    /// Coroutine that handles one turn message. A new round means the lead came back to the seat
    /// holding the top play (topseat equals nowop) or that nobody holds it (topseat 0); for
    /// example, topseat 3 with nowop 3 clears every seat's played cards. The branch taken depends
    /// on which seat must act now.
    /// </summary>
    private IEnumerator NextHandler(TableCallNext callNext)
    {
        bool isnewround = callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0;

        if (isnewround)
        {
            // The card recorder may be shown only once a new round starts; auto-show opens it at
            // once if that setting is on.
            Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
            if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
            {
                Singleton<CardPlayerMgr>.Instance.AutoShowCardRecorder();
            }
        }

        if (callNext.seatId == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
        {
            // The hand layout shrinks as the hand grows: fewer than 17 cards gives scale 1 and
            // spacing -100, 17 to 27 gives 0.8 and -114, 28 to 32 gives 0.745 and -120, and more
            // than 32 falls back to the defaults.
            float scale = 1f;
            float spacing = -100f;
            if (mycardslist.Count >= 17 && mycardslist.Count <= 27)
            {
                scale = 0.8f;
                spacing = -114;
            }
            else if (mycardslist.Count >= 28 && mycardslist.Count <= 32)
            {
                scale = 0.745f;
                spacing = -120f;
            }
            GridLayoutGroup groupcompoentCard = myCardsTran.GetComponent<GridLayoutGroup>();
            groupcompoentCard.spacing = new Vector2(spacing, 0);
            myCardsTran.localScale = Vector3.one * scale;
            groupcompoentCard.cellSize = wideSpace;
            // Forcing the rebuild gives the cards their final positions before the player starts
            // touching them in this turn.
            LayoutRebuilder.ForceRebuildLayoutImmediate(myCardsTran.GetComponent<RectTransform>());





            if (isnewround)
            {
                // The half-second pause keeps the last plays on screen briefly before every seat's
                // played cards are cleared; the other seat branches do the same.
                yield return new WaitForSeconds(0.5f);
                rightoperaCom.ClearOutCards();
                leftoperaCom.ClearOutCards();
                myoperaCom.ClearOutCards(true);
                oppositeoperaCom.ClearOutCards();
            }

            // My own played cards are cleared on every one of my turns, not only when a new round
            // starts.
            myoperaCom.ClearOutCards(true);

            if (callNext.stat.topseat != 0 && callNext.stat.topseat != MonoSingleton<GoFastChipManager>.Instance.mySeatId)
            {
                List<int> temList = new List<int>();

                // Only active cards count, because played cards stay in mycardslist but are
                // hidden.
                foreach (var item in mycardslist)
                {
                    if (item.gameObject.activeSelf)
                    {
                        temList.Add(item.cardnum);
                    }
                }

                // tipsindex goes back to 0 so that hint cycling starts from the first suggestion
                // for this new top play.
                tipsindex = 0;
                tipCard.Clear();
                tipCard = GoFastCardHelper.Tips(temList, callNext.stat.topcard);
                // When nothing can beat the top play, the clock runs for 5 seconds in mode 0 and
                // CanNotCatchCards then sends a pass automatically.
                if (callNext.canCatchCards == 0)
                {
                    leftoperaCom.NaozhongHide();
                    rightoperaCom.NaozhongHide();
                    oppositeoperaCom.NaozhongHide();
                    myoperaCom.OpreateNextCard(isnewround, 5, 0);
                    tipCom.ShowNormalTip(true);
                    canNext = true;

                    _coroutine = StartCoroutine(CanNotCatchCards());
                }
                else
                {
                    leftoperaCom.NaozhongHide();
                    rightoperaCom.NaozhongHide();
                    oppositeoperaCom.NaozhongHide();
                    MonoSingleton<GoFastChipManager>.Instance.topcards = callNext.stat.topcard;
                    myoperaCom.OpreateNextCard(isnewround, callNext.opTime,1);
                }
            }
            else
            {
                leftoperaCom.NaozhongHide();
                rightoperaCom.NaozhongHide();
                oppositeoperaCom.NaozhongHide();
                myoperaCom.OpreateNextCard(isnewround, callNext.opTime,1);
            }
        }
        else if (callNext.seatId == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
        {
            // Each opponent branch follows the same pattern: hide the other two opponents' clocks
            // and my TiChuPai prompt, clear the acting seat's played cards, and start its clock
            // with opTime; on a new round all four seats are cleared first.
            if (isnewround)
            {
                yield return new WaitForSeconds(0.5f);
                leftoperaCom.ClearOutCards();
                myoperaCom.ClearOutCards(true);
                oppositeoperaCom.ClearOutCards();
                rightoperaCom.ClearOutCards();

                leftoperaCom.NaozhongHide();
                oppositeoperaCom.NaozhongHide();
                myoperaCom.TiChuPaiHide();
                rightoperaCom.NaozhongShow(callNext.opTime);
            }
            else
            {
                leftoperaCom.NaozhongHide();
                oppositeoperaCom.NaozhongHide();
                myoperaCom.TiChuPaiHide();
                rightoperaCom.ClearOutCards();
                rightoperaCom.NaozhongShow(callNext.opTime);
            }
        }
        else if (callNext.seatId == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
        {
            if (isnewround)
            {
                yield return new WaitForSeconds(0.5f);
                rightoperaCom.ClearOutCards();
                myoperaCom.ClearOutCards(true);
                oppositeoperaCom.ClearOutCards();
                leftoperaCom.ClearOutCards();

                rightoperaCom.NaozhongHide();
                oppositeoperaCom.NaozhongHide();
                myoperaCom.TiChuPaiHide();
                leftoperaCom.NaozhongShow(callNext.opTime);
            }
            else
            {
                rightoperaCom.NaozhongHide();
                oppositeoperaCom.NaozhongHide();
                myoperaCom.TiChuPaiHide();
                leftoperaCom.ClearOutCards();
                leftoperaCom.NaozhongShow(callNext.opTime);
            }
        }
        else if (callNext.seatId == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
        {
            if (isnewround)
            {
                yield return new WaitForSeconds(0.5f);
                leftoperaCom.ClearOutCards();
                rightoperaCom.ClearOutCards();
                myoperaCom.ClearOutCards(true);
                oppositeoperaCom.ClearOutCards();

                leftoperaCom.NaozhongHide();
                rightoperaCom.NaozhongHide();
                myoperaCom.TiChuPaiHide();
                oppositeoperaCom.NaozhongShow(callNext.opTime);
            }
            else
            {
                leftoperaCom.NaozhongHide();
                rightoperaCom.NaozhongHide();
                myoperaCom.TiChuPaiHide();
                oppositeoperaCom.ClearOutCards();
                oppositeoperaCom.NaozhongShow(callNext.opTime);
            }
        }

        // ccrc is saved and canNext set only after any wait in the branches above, so both lag the
        // message by 0.5s on a new round.
        MonoSingleton<GoFastChipManager>.Instance.ccrc = callNext.stat.ccrc;
        canNext = true;
    }
    IEnumerator CanNotCatchCards()
    {
        // The 5 seconds match the time passed to OpreateNextCard when nothing can beat the top
        // play; an empty card list is sent as the pass.
        yield return new WaitForSeconds(5f);
        SendCardsMsg(new List<int>());
    }

    /// <summary>
    /// Rebuilds mycardslist from the existing children of ptrans instead of creating objects.
    /// Children past cardInfoList.Count are hidden, and the rest get the card data in order. It
    /// also consumes cardDictionary: the first card of a rank with a bomb count gets the badge, and
    /// that rank's count is then zeroed so later cards of the same rank get none. If cardInfoList
    /// or _cardPrefab is null, it returns and leaves mycardslist untouched.
    /// </summary>
    private void RefreshZha(List<CardInfo> cardInfoList, Transform ptrans)
    {
        if (cardInfoList == null || _cardPrefab == null)
        {
            return;
        }
        mycardslist.Clear();
        for (int i = 0; i < ptrans.childCount; i++)
        {
            if (i >= cardInfoList.Count)
            {
                ptrans.GetChild(i).gameObject.SetActiveEx(false);
            }
            else
            {
                var obj = ptrans.GetChild(i).GetComponent<GoFastCardEndgameClickable>();
                obj.transform.LocalNormalize();
                obj.SetZhaShow(false);
                // SetCardInfoByNum runs only when the number changes, so a reused object that
                // already shows this card keeps its visuals.
                if (obj.cardnum != cardInfoList[i].ServerNum)
                {
                    obj.SetCardInfoByNum(cardInfoList[i].ServerNum);
                }

                // Numbers above 51 are counted together under keys 52 and 53. A combined count of
                // 2, 3 or 4 sets badge text 1, 2 or 3, and any other count shows no badge.
                if (cardInfoList[i].ServerNum > 51)
                {
                    int blackCount = 0;
                    int redCount = 0;
                    if (cardDictionary.ContainsKey(52))
                    {
                        blackCount = cardDictionary[52];
                    }
                    if (cardDictionary.ContainsKey(53))
                    {
                        redCount = cardDictionary[53];
                    }
                    if (blackCount + redCount == 2)
                    {
                        obj.SetZhaShow(true);
                        obj.SetZhaText(1);
                    }
                    if (blackCount + redCount == 3)
                    {
                        obj.SetZhaShow(true);
                        obj.SetZhaText(2);
                    }
                    if (blackCount + redCount == 4)
                    {
                        obj.SetZhaShow(true);
                        obj.SetZhaText(3);
                    }

                    // Both keys are zeroed after the first such card, so only that card carries
                    // the badge.
                    cardDictionary[53] = 0;
                    cardDictionary[52] = 0;
                }
                else
                {
                    // Maps a number to the rank key used by cardDictionary; results 1 and 2 move
                    // to 14 and 15. For example, 13 gives 13%13+1 = 1, so the key is 14, and 5
                    // gives key 6. The indexer below requires cardDictionary to hold every key
                    // reached, or it throws KeyNotFoundException.
                    var curnum = cardInfoList[i].ServerNum % 13 + 1;
                    if (curnum < 3)
                    {
                        curnum += 13;
                    }
                    // A rank counted 4 or more times gets a badge showing that count, for example
                    // 4 for four of a kind.
                    if (cardDictionary[curnum] >= 4)
                    {
                        obj.SetZhaShow(true);
                        obj.SetZhaText(cardDictionary[curnum]);
                    }
                    cardDictionary[curnum] = 0;
                }
                // Reused objects may still hold a selected state, an offset, a card back or a grey
                // tint from an earlier hand, so all of these are reset.
                obj.SetSelected(false);
                obj.ResetLocalPosition();
                obj.SetBackShow(false);
                obj.SetCardGray(false);
                obj.gameObject.SetActiveEx(true);

                mycardslist.Add(obj);
            }
        }
        // Children were just shown or hidden, so the layout is rebuilt at once to close the gaps.
        LayoutRebuilder.ForceRebuildLayoutImmediate(ptrans.GetComponent<RectTransform>());
    }

    private void HideAllMyCards()
    {
        // Deselects and hides every child of myCardsTran but leaves mycardslist as it is.
        for (int i = 0; i < myCardsTran.childCount; i++)
        {
            myCardsTran.GetChild(i).GetComponent<GoFastCardEndgameClickable>().SetSelected(false);
            myCardsTran.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Teardown when the table view is disabled: it unregisters messages, sends the exit event
    /// unless the move is table to table, switches to the hall music, destroys the hand card
    /// objects and the per-seat objects, and clears the manager's queue and in-table flags.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        MonoSingleton<GoFastChipManager>.Instance.UNRegisterMsg();
        if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
        {
            EventCenter.Instance.SendEvent(LotteryTicketEvent.EP_ExitGoFastTable);
        }
        
        SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);

        _cardPrefab = null;
        _cardPrefab_M = null;

        // The card objects are destroyed as well as dropped from the list, so a later RefreshZha
        // finds only the children that remain.
        foreach (var item in mycardslist)
        {
            Destroy(item.gameObject);
        }
        mycardslist.Clear();

        if (ltabelObj != null)
        {
            Destroy(ltabelObj);
        }
        if (rtabelObj != null)
        {
            Destroy(rtabelObj);
        }
        if (otabelObj != null)
        {
            Destroy(otabelObj);
        }
        if (mytabelObj != null)
        {
            Destroy(mytabelObj);
        }
        if (myuiObj != null)
        {
            Destroy(myuiObj);
        }

        MonoSingleton<GoFastChipManager>.Instance.inQuene = false;
        MonoSingleton<GoFastChipManager>.Instance.inTable = false;
        QSequenceMgr.Instance.OnDestroy();//清理队列

       
    }

    #region 按下滑动

    public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
    {
        // While tuoguan is on, touches are ignored, so no drag anchor is set.
        if (tuoguan)
        {
            return;
        }

        // The pressed card is both the start and the first end of the drag, so a plain tap selects
        // a range of one card.
        idnexCards = go.GetComponent<GoFastCardEndgameClickable>();
        OnPointerEnter_Handler(go, eventData);


    }

    public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
    {
        if (tuoguan)
        {
            return;
        }
        // The click sound plays even when no drag was started, because it comes after the call,
        // which may return early.
        setSelectEndStat();
        SoundMgr.Instance.PlayVoice("click_cards");
    }

    private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
    {
        // Enter events count only during a drag that pointer down started.
        if (idnexCards == null)
        {
            return;
        }
        endindexCards = go.GetComponent<GoFastCardEndgameClickable>();
        setSelectStat();

    }

    /// <summary>
    /// Commits the dragged range, which includes both end cards in either drag direction. Active
    /// cards in the range are split into unselected ones (their indexes in cards, their values in
    /// cardsnums) and already selected ones (cardhave). If more than 10 cards are newly picked, or
    /// GetStreakList finds no pattern, the range is toggled: for example, a drag over indexes 2 to
    /// 5 with index 3 already selected selects 2, 4 and 5 and deselects 3.
    /// </summary>
    private void setSelectEndStat()//移动选择结束状态
    {
        if (tuoguan)
        {
            return;
        }

        if (idnexCards == null || endindexCards == null)
        {
            return;
        }

        List<int> cardsnums = new List<int>();
        List<int> cards = new List<int>();
        List<int> cardhave = new List<int>();
        int beginindexnum = mycardslist.IndexOf(idnexCards);
        int endindexnum = mycardslist.IndexOf(endindexCards);


        if (beginindexnum > endindexnum)
        {
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (i <= beginindexnum && i >= endindexnum)
                {
                    if (mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            cardsnums.Add(mycardslist[i].cardnum);
                            cards.Add(i);
                        }
                        else
                        {
                            cardhave.Add(i);
                        }
                    }
                }

                // Every card loses its drag highlight, inside the range or not.
                mycardslist[i].SetSelecting(false);
            }
        }
        else
        {
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (i >= beginindexnum && i <= endindexnum)
                {
                    if (mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            cardsnums.Add(mycardslist[i].cardnum);
                            cards.Add(i);
                        }
                        else
                        {
                            cardhave.Add(i);
                        }
                    }
                }

                mycardslist[i].SetSelecting(false);
            }
        }

        var list = GoFastCardHelper.GetStreakList(cardsnums);

        // More than 10 newly picked cards skip pattern matching and toggle the range directly.
        if (cards.Count > 10)//超过10张牌直接选中
        {
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (cards.IndexOf(i) != -1)
                {
                    mycardslist[i]?.SetSelected(true);
                }

                if (cardhave.IndexOf(i) != -1)
                {
                    mycardslist[i]?.SetSelected(false);
                }
            }
        }
        else if (list != null && list.Count > 0)//牌型选择的牌
        {
            // When a pattern is found, it replaces the selection across the whole hand, not only
            // the range. The first card of each value in the list is selected, cards with other
            // values are deselected, and later cards repeating a listed value keep whatever state
            // they had.
            var nums = new List<int>();
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (!nums.Contains(mycardslist[i].cardnum))
                {
                    mycardslist[i]?.SetSelected(!(list.IndexOf(mycardslist[i].cardnum) == -1));
                    if (list.IndexOf(mycardslist[i].cardnum) != -1)
                    {
                        nums.Add(mycardslist[i].cardnum);
                    }
                }
            }
        }
        else
        {

            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (cards.IndexOf(i) != -1)
                {
                    mycardslist[i]?.SetSelected(true);
                }

                if (cardhave.IndexOf(i) != -1)
                {
                    mycardslist[i]?.SetSelected(false);
                }
            }
        }


        // Clearing both anchors ends the drag, so stray enter events do nothing until the next
        // pointer down.
        idnexCards = null;
        endindexCards = null;
    }



    private void setSelectStat()//移动选择中状态
    {
        // Highlights the range between the two anchors while dragging and removes the highlight
        // everywhere else. Hidden cards inside the range get the flag too, and setSelectEndStat
        // ignores them later.
        if (tuoguan)
        {
            return;
        }
        if (idnexCards == null || endindexCards == null)
        {
            return;
        }


        int beginindexnum = mycardslist.IndexOf(idnexCards);
        int endindexnum = mycardslist.IndexOf(endindexCards);


        if (beginindexnum > endindexnum)
        {
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (i <= beginindexnum && i >= endindexnum)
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
                if (i >= beginindexnum && i <= endindexnum)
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
    #endregion
    /// <summary>
    /// 手动点牌 炸弹直接出 ani
    /// </summary>
    private void showSelectCardsTypeAni()
    {
        // The previous fire effect is hidden first, so a selection that is no longer a bomb leaves
        // nothing behind. For any other type, the standby effect is turned off with bomb 0.
        MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
        int score = 0;
        int value = 0;
        int type = GoFastCardHelper.GetCardType(GetSelectCards(), out score, out value);

        if (type == CARD_TYPE.CARD_TYPE_BOMB)
        {
            // 计算出选中牌型的分数
            int bscore = 0;
            var bomb = GoFastCardHelper.GetBombType(GetSelectCards(), out bscore);

            // The fire effect gets the total count of selected cards, together with their hand
            // indexes grouped into consecutive runs.
            var notfilterByRule = GetSelectCards().Count;
            Vector3 firePoint = GetFirePosition();

            // For example, selected indexes [2,3,4,7,8] become [[2,3,4],[7,8]], one group per
            // contiguous block of the hand.
            List<List<int>> selectCardsIdxs = GroupConsecutiveNumbers(GetSelectCardsIndexes());

            _GoFastChipTableFxCtrl.PlayGoFastBombStandbyFx(true, bomb);
            MonoSingleton<DDZTableCardEff>.Instance.ShowZhaDanFireGoFast(notfilterByRule, firePoint, selectCardsIdxs, bomb);
        }
        else
        {
            _GoFastChipTableFxCtrl.PlayGoFastBombStandbyFx(false, 0);
        }
    }

    /// <summary>
    /// 获取出火火焰位置(出牌区域附近)
    /// </summary>
    /// <returns></returns>
    private Vector3 GetFirePosition()
    {
        // (-1,-1,-1) is returned when nothing is selected or no matching card has an EffPos.
        // Otherwise the position comes from the first active selected card whose value equals the
        // first selected value.
        Vector3 point = new Vector3(-1, -1, -1);
        var selectCards = GetSelectCards();
        if (selectCards.Count > 0)
        {
            foreach (var item in mycardslist)
            {
                if (selectCards[0] == item.cardnum && item.IsSelected() && item.gameObject.activeSelf)
                {
                    if (item.EffPos != null)
                    {
                        point = item.EffPos.position;
                        break;
                    }
                }
            }
        }
        return point;
    }

    /// <summary>
    /// 查找选中cards在当前手牌手牌的下标
    /// </summary>
    /// <returns></returns>
    private List<int> GetSelectCardsIndexes()
    {
        var indexes = new List<int>();
        // Indexes come out in ascending order because of the loop, which GroupConsecutiveNumbers
        // relies on.
        for (int i = 0; i < mycardslist.Count; i++)
        {
            GoFastCardEndgameClickable component = mycardslist[i];
            if (component.IsSelected() && component.gameObject.activeSelf)
            {
                indexes.Add(i);
            }
        }
        return indexes;
    }

    /// <summary>
    /// 取消牌的选中状态
    /// </summary>
    private void CancelSelectCards()
    {
        // Only active cards are deselected; hidden cards keep their flag.
        for (int i = 0; i < mycardslist.Count; i++)
        {
            GoFastCardEndgameClickable component = mycardslist[i];
            if (component.gameObject.activeSelf)
            {
                component.SetSelected(false);
            }
        }
    }

    /// <summary>
    /// Splits an ascending list into runs where each item is exactly one more than the one before;
    /// any other step starts a new group. An empty input gives an empty list, and [5] gives [[5]].
    /// </summary>
    static List<List<int>> GroupConsecutiveNumbers(List<int> inputList)
    {
        List<List<int>> groupedLists = new List<List<int>>();

        if (inputList.Count == 0)
            return groupedLists;

        List<int> currentGroup = new List<int> { inputList[0] };

        for (int i = 1; i < inputList.Count; i++)
        {
            if (inputList[i] == inputList[i - 1] + 1)
            {
                currentGroup.Add(inputList[i]);
            }
            else
            {
                groupedLists.Add(currentGroup);
                currentGroup = new List<int> { inputList[i] };
            }
        }

        // The last open group is added after the loop, since only a break in a run adds a group
        // inside it.
        groupedLists.Add(currentGroup);

        return groupedLists;
    }








    /// <summary>
    /// Closes the popups that must not cover a new game; the two GoFast windows are closed with the
    /// extra true argument, unlike in ClearWinds.
    /// </summary>
    private void GameStartClearWinds()
    {
        UIRewardPopupsMgr.Instance.CloseWindowNormal();

        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastChipResurgencesGiftView>(true);
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastScoreRecordView>(true);
    }

    private void ClearWinds()
    {
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBombChargeView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();

        UIRewardPopupsMgr.Instance.CloseWindowNormal();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastChipResurgencesGiftView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastScoreRecordView>();
    }

    void Reconnect2Lobby_Handler()
    {
        // Without table info there is nothing to go back from, so the lobby is opened only while a
        // table is known.
        if (MonoSingleton<GoFastChipManager>.Instance.tableInfo == null)
        {
            return;
        }

        MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
    }

    private void UpdateDecoratin()
    {
        // Nothing is refreshed unless the decoration manager reports a change in what is worn; the
        // clock gets the fixed decoration id 1001.
        if (!Singleton<DecorationMgr>.Instance.all_wear_change)
        {
            return;
        }

        myoperaCom.playerinfo.UpdateMyPlayerDecoratin();
        myoperaCom._tableClock.SetDecoration(1001);
        topCom.Updateredpoint();
    }

    private void UpdateDecoratinRedPoint()
    {
        topCom.Updateredpoint();
    }

    private void UpdateSelectCoin()
    {
        // Returns the table to the chip-selection state: it clears queued actions and the table,
        // resets every seat's head, status and timers, shows the chip selector, hides the continue
        // prompt and empties the score data.
        MonoSingleton<GoFastChipManager>.Instance.actionList.Clear();

        ClearTable();
        myoperaCom.playerinfo.ChangeAiHeadShow(false);
        leftoperaCom.playerinfo.ChangeAiHeadShow(false);
        rightoperaCom.playerinfo.ChangeAiHeadShow(false);
        oppositeoperaCom.playerinfo.ChangeAiHeadShow(false);
        bottomCom.UpdateStat(10);



        oppositeoperaCom.SetPaishuState(0);
        rightoperaCom.SetPaishuState(0);
        leftoperaCom.SetPaishuState(0);

        leftoperaCom.SetJingDengState(0);
        rightoperaCom.SetJingDengState(0);
        oppositeoperaCom.SetJingDengState(0);

        leftoperaCom.playerinfo.chongZhiZhongText.Stop();
        leftoperaCom.playerinfo.zhifuZhongText.Stop();

        rightoperaCom.playerinfo.chongZhiZhongText.Stop();
        rightoperaCom.playerinfo.zhifuZhongText.Stop();

        oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
        oppositeoperaCom.playerinfo.zhifuZhongText.Stop();

        myoperaCom.playerinfo.ResetSelfHead();
        rightoperaCom.playerinfo.Reset();
        leftoperaCom.playerinfo.Reset();
        oppositeoperaCom.playerinfo.Reset();

        myoperaCom.TuoguanHandler(false);
        myoperaCom.playerinfo.SetMyPlayerNormalInfo(false);

        tipCom.SetRightBtnShow(true);
        selectChip.SetActiveEx(true);
        DDZ_2024_UI_biaodeikuai_shifojixu.SetActiveEx(false);

        MonoSingleton<GoFastChipManager>.Instance.scoreString.Clear();
        MonoSingleton<GoFastChipManager>.Instance.currentCoin = "0";

        // The entry-ticket badge shows only when the user's chip is below chipModeMinChip and at
        // least one "dashi" ticket is held; the count is capped in the display, so 150 shows "99+"
        // and 7 shows "7".
        if (Singleton<GoFastContrlMgr>.Instance.chipModeMinChip > UserData.Instance.chip &&
            MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("dashi") > 0)
        {
            var ticketCount = MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("dashi");

            // Inside this branch the count is already known to be positive, so this always shows
            // the badge.
            goFastRuChangKa.SetActiveEx(ticketCount > 0);

            if (ticketCount > 99)
            {
                goFastRuChangKaTxt.text = "99+";
            }
            else
            {
                goFastRuChangKaTxt.text = ticketCount.ToString();
            }
        }
        else
        {
            goFastRuChangKa.SetActiveEx(false);
        }

        limiteDes.text = Singleton<GoFastContrlMgr>.Instance.goFastEnterRoomResult.roomLimit;
    }

    void ShowShifoujixu(GoFastPlayerInfo playerInfo)
    {
        // Other windows are closed first, so the continue prompt stays on top.
        ClearWinds();
        DDZ_2024_UI_biaodeikuai_shifojixu.SetActiveEx(true);
        shifoujixuCoinCountText.text = GameCommon.ConvertLongNum2DisplayStr(playerInfo.matchDelt);

        // TryAddComponent lets repeated prompts reuse one countdown on the label. The label reads
        // "继 续（Ns）" while counting down from playerInfo.timeout seconds, and when it reaches the
        // end the code sends SendGoFastChipContinue(0).
        _clockCountdown = shifoujixuContinueText.gameObject.TryAddComponent<QUICountdown>();
        _clockCountdown.InitUI("");
        _clockCountdown.SetLeftAndRightStr("继 续（", "s）", "0");
        _clockCountdown.Play(playerInfo.timeout,CountdownFormat.SS, -1, delegate (object obj)
        {
            Singleton<GoFastContrlMgr>.Instance.SendGoFastChipContinue(0);
        });
    }
}
}
