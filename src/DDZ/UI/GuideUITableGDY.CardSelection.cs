/*
 * Drives the guided table's hand-card input and the effects tied to it. A press, drag and release
 * over the player's cards selects a range, but only cards in the guide's allowed list respond. The
 * pointer handlers share the lockCards, tuoguan, idnexCards and endindexCards fields: a press
 * records the start card, each enter records the end card and previews the range, and a release
 * commits it and clears both cards. SetGuideSelectCards must run before any pointer event, because
 * every handler checks membership in guideSelectCards. Other methods turn the selection into bomb
 * effects and multipliers, refresh hand and seat displays, and place sniper anchor windows and
 * effects on seat heads.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using QFramework;
using Cinemachine;
using Newtonsoft.Json;
using DDZ.Table;

namespace DDZ.UI
{
    public partial class GuideUITableGDY : UITableBaseView
    {
        #region maybe clear
        private static Dictionary<string, GameObject> bbEffectDict = new Dictionary<string, GameObject>();

        // 飞行时间
        public static float flyTime = 0.2f;

        #endregion

        #region 残局
        /// <summary>
        /// Expects ptrans to have at least cardInfoList.Count children, each with a
        /// GDYCardEndgameClickable. Cards whose index is not in basecardIndexList return to rest,
        /// unselected, with their Panel shown. Listed cards start hidden and play the down
        /// animation. lockCards blocks all pointer handlers for the 1.5s animation window; if the
        /// coroutine is stopped during that wait, the flag stays set.
        /// </summary>
        IEnumerator AddBaseCards(List<CardInfo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                GDYCardEndgameClickable gc = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                if (basecardIndexList.IndexOf(i) == -1)
                {
                    // 没有参与底牌发牌的
                    gc.ResetLocalPosition();
                    gc.SetSelected(false);
                    gc.transform.Find("Panel").SetTransActive(true);
                    continue;
                }
                gc.SetBaseCardAniInitShow();
                // TryAddComponent adds a CanvasGroup or reuses an existing one, so repeated runs
                // do not stack groups; alpha restarts at 0 and tweens linearly to 1 over 0.25s.
                CanvasGroup canvasGroup = gc.gameObject.TryAddComponent<CanvasGroup>();
                canvasGroup.alpha = 0;
                DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1, 0.25f).SetEase(Ease.Linear);
                gc.SetBaseCardDownAni();
            }
            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;

        }

        // 重置地主图标显示
        private void ResetDizhuIconShow()
        {
            // Only the seat equal to dizhuSeatId shows the icon. The scan runs from the last child
            // backwards and marks only the first active child it meets: with 17 children where 16
            // and 15 are inactive, child 14 gets the icon.
            bool isdizhu = MonoSingleton<GDYManager>.Instance.mySeatId == MonoSingleton<GDYManager>.Instance.dizhuSeatId;
            if (!isdizhu)
            {
                // 不是地主，显示到没意义
                return;
            }
            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>().SetDizhuShow(isdizhu);
                    return;
                }
            }
        }
        private void ResetAnDizhuIconShow()
        {
            // Same backwards scan as ResetDizhuIconShow, but checked against anDizhuSeatId and
            // shown through SetAnDizhuShow.
            bool isdizhu = MonoSingleton<GDYManager>.Instance.mySeatId == MonoSingleton<GDYManager>.Instance.anDizhuSeatId;
            if (!isdizhu)
            {
                // 不是地主，显示到没意义
                return;
            }
            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>().SetAnDizhuShow(isdizhu);
                    return;
                }
            }
        }

        //引导可操作节点
        public void SetGuideSelectCards(object param)
        {
            // The `as` cast leaves guideSelectCards null for any param that is not a
            // List<GameObject>; the pointer handlers call Contains on this list.
            guideSelectCards = param as List<GameObject>;
        }

        #endregion

        /// <summary>
        /// Ignored while cards are locked, during tuoguan, or for objects outside the guide list.
        /// Calling the enter handler right away makes the pressed card both start and end, so a
        /// plain tap previews exactly one card.
        /// </summary>
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
            {
                return;
            }

            if(!guideSelectCards.Contains(go)){
                return;
            }

            // The start card stays set until setSelectEndStat clears it; OnPointerEnter_Handler
            // does nothing while it is null.
            idnexCards = go.GetComponent<GDYCardEndgameClickable>();

            OnPointerEnter_Handler(go, eventData);
        }



        /// <summary>
        /// UI_TABLE_SELECT_CARDS and the click sound fire after setSelectEndStat even when that
        /// method returns early because no start or end card was recorded.
        /// </summary>
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
            {
                return;
            }

            if(!guideSelectCards.Contains(go)){
                return;
            }

            setSelectEndStat();

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_CARDS);//出牌引导

            SoundMgr.Instance.PlayVoice("click_cards");
        }

        /// <summary>
        /// Hovering without a prior press does nothing, because idnexCards is set only by
        /// OnPointerDown_Handler.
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

            if(!guideSelectCards.Contains(go)){
                return;
            }

            // Replaced on every enter during a drag, so the preview always spans from the pressed
            // card to the card under the pointer.
            endindexCards = go.GetComponent<GDYCardEndgameClickable>();
            setSelectStat();
        }

        /// <summary>
        /// Commits a drag as a toggle over the inclusive range between the two cards' positions in
        /// mycardslist. Active cards in the range that are unselected and clickable become
        /// selected; active ones that are already selected or not clickable are deselected.
        /// Example: pressing index 5 and releasing on 2 with card 3 already selected deselects 3
        /// and selects 2, 4 and 5.
        /// </summary>
        private void setSelectEndStat()
        {
            if (lockCards || tuoguan) { return; }
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }

            List<int> newselectcards = new List<int>();
            List<int> newselectyuan = new List<int>();
            List<int> newselectyuan_no = new List<int>();
            // IndexOf gives -1 for a card missing from mycardslist, so the range then starts from
            // index 0; if both are missing, no index matches.
            int sindex = mycardslist.IndexOf(idnexCards);
            int eindex = mycardslist.IndexOf(endindexCards);

            // The two branches differ only in bound order; this one handles a drag that ends to
            // the left of where it started.
            if (sindex > eindex)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    // Inactive cards are skipped, so hidden cards are neither selected nor
                    // deselected by the drag.
                    if (i <= sindex && i >= eindex && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected() && mycardslist[i].IsCanClick())
                        {
                            newselectcards.Add(mycardslist[i].cardnum);
                            newselectyuan.Add(i);
                        }
                        else
                        {
                            newselectyuan_no.Add(i);
                        }
                    }
                    // The selecting highlight is cleared on every clickable card, in range or not,
                    // since the preview ends here.
                    if (mycardslist[i].IsCanClick())
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= sindex && i <= eindex && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected() && mycardslist[i].IsCanClick())
                        {
                            newselectcards.Add(mycardslist[i].cardnum);
                            newselectyuan.Add(i);
                        }
                        else
                        {
                            newselectyuan_no.Add(i);
                        }
                    }
                    if (mycardslist[i].IsCanClick())
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }

            // Selection is applied in a second pass, so the first pass reads each card's selected
            // state before any change.
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (newselectyuan.IndexOf(i) != -1)
                {
                    mycardslist[i].SetSelected(true, true);
                }
                if (newselectyuan_no.IndexOf(i) != -1)
                {
                    mycardslist[i].SetSelected(false, true);
                }
            }

            //重置索引
            idnexCards = null;
            endindexCards = null;

            // Mirrors the selection into GDYManager.selectCards, which only happens when exactly
            // four cards are selected.
            CheckSelectCardsNum();


            // Counted with isActiveAndEnabled, which also needs the parents active and the
            // component enabled, unlike the activeSelf checks above.
            int sendCardsCount = 0;
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (mycardslist[i].IsSelected() && mycardslist[i].isActiveAndEnabled)
                {
                    sendCardsCount += 1;
                }
            }
            
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD_END, sendCardsCount);
        }

        /// <summary>
        /// Preview only: it sets the selecting highlight but never the selected state. Unlike the
        /// commit, it does not skip inactive cards and does not check lockCards;
        /// OnPointerEnter_Handler already checks lockCards before calling it.
        /// </summary>
        private void setSelectStat()
        {
            if (tuoguan) { return; }

            if (idnexCards == null || endindexCards == null) {
                return;
            }

            int sindex = mycardslist.IndexOf(idnexCards);
            int eindex = mycardslist.IndexOf(endindexCards);

            if (sindex > eindex)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= sindex && i >= eindex)
                    {
                        if (mycardslist[i].IsCanClick())
                        {
                            mycardslist[i].SetSelecting(true);
                        } else
                        {
                            // Shown once for each non-clickable card in range, and again on every
                            // enter that keeps that card in range.
                            GameCommon.ShowTips("地主牌不可以交换");
                        }
                    }
                    else if (mycardslist[i].IsCanClick())
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= sindex && i <= eindex)
                    {
                        if (mycardslist[i].IsCanClick())
                        {
                            mycardslist[i].SetSelecting(true);
                        } else
                        {
                            GameCommon.ShowTips("地主牌不可以交换");
                        }
                    }
                    else if (mycardslist[i].IsCanClick())
                    {
                            mycardslist[i].SetSelecting(false);
                    }
                }
            }
        }

        // 托管状态
        private void TuoguanStateSet(bool state)
        {
            // The tuoguan flag makes every pointer handler return early; all cards are deselected
            // either way and greyed only while the state is true.
            bottomCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (GDYCardEndgameClickable gc in mycardslist)
            {
                gc.SetSelected(false, true);
                gc.SetCardGray(state);
            }
        }
        // 底牌显隐更改
        private void ChangeBaseHideCardShow(int isShow)
        {
        }


        // 更新筹码显示
        private void UpdateMyChipInfo()
        {
            // The displayed amount is the sum of tableChip and chip.
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
        }


        // 出牌标记
        private void SelectedPlayCard(int startPoint)
        {
            // 发送出牌指令
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
        }


        //显示底牌
        private void SetBaseCardShow(object param)
        {
            ShowBaseCardParam info = (ShowBaseCardParam)param;
            if (param != null)
            {
                // Runs only when basecardShow has cards. The description and multiplier from the
                // param go to the top component, and the multiplier display is refreshed with the
                // config's basemulti and the same bcmulti.
                if (basecardShow != null && basecardShow.Count > 0)
                {
                    _usedBaseCardItem = true;
                    topCom.SetBaseCardShow(basecardShow, info.bcdesc, info.bcmulti);
                    //更新底牌倍数
                    bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<GDYManager>.Instance.tableInfo.config.basemulti, info.bcmulti);
                }
            }
        }

        /**
         *  换装
         * */
        private void UpdateDecoratin()
        {
            //是否有装扮变化
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
            {
                // Nothing is refreshed unless all_wear_change is set; otherwise the head, the
                // clock decoration with 1001 and the red point are updated together.
                return;
            }
            this.myPlayerHead.UpdateMyPlayerDecoratin();
            this.myoperaCom.tableClock.SetDecoration(1001);
            this.topCom.Updateredpoint();
        }
        /// <summary>
        /// Classifies the current selection with the wild set: a bomb pattern, or an all-wild
        /// pattern flagged as a bomb, shows the standby effect at its BombStar; anything else hides
        /// it.
        /// </summary>
        IEnumerator ResetBombStandbyFx()
        {
            CardPattern pattern = GDYCardAnalyser.GetPattern(GetSelectCards(), MonoSingleton<GDYManager>.Instance.allWildSet);
            if (pattern is BombPattern || (pattern is AllWildPattern patternAw && patternAw.IsBomb))
            {
                GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(true, pattern.BombStar);
            }
            else
            {
                GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(false, 0);
            }
            yield return null;
        }

        //显示选择牌炸弹类型动画
        private void showSelectCardsTypeAni()
        {
            // The old flame is hidden first, so it does not remain once the selection stops being
            // a bomb.
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            //切换选中牌的炸弹表现
            CardPattern pattern = GDYCardAnalyser.GetPattern(GetSelectCards(), MonoSingleton<GDYManager>.Instance.allWildSet);
            if (pattern is BombPattern || (pattern is AllWildPattern patternAw && patternAw.IsBomb))
            {//显示炸弹效果
                GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(true, pattern.BombStar);
                //增加烈火效果
                int cardlen = GetSelectCards().Count;
                // Returns (-1,-1,-1) when no matching selected card has an EffPos.
                Vector3 firePosition = this.GetFirePosition();
                // The flame gets runs of adjacent positions, so a split selection such as
                // positions 3,4 and 7 gives two groups.
                List<List<int>> continuousGroups = GroupConsecutiveNumbers(GetSelectCardsIndexes());

                MonoSingleton<DDZTableCardEff>.Instance.ShowZhaDanFireCommom(cardlen, firePosition, continuousGroups, false);

                // Shown multiplier: 2 cards give 4, otherwise 2^(n-2), times the recorded
                // totalMulti (at least 1). The bomb number shown is the recorded count plus one.
                // Example: 5 cards, totalMulti 3, bombNumber 1 gives 8*3 = 24 shown as bomb 2.
                if (MonoSingleton<GDYManager>.Instance.tableBombSettle != null && MonoSingleton<GDYManager>.Instance.tableBombSettle.bombInfo != null)
                {
                    int number = MonoSingleton<GDYManager>.Instance.tableBombSettle.bombNumber;
                    float rtmulti = 0;
                    if (cardlen == 2)
                    {
                        rtmulti = 4;
                    }
                    else
                    {
                        rtmulti = Mathf.Pow(2, (cardlen - 2));
                    }
                    int bombmulti = MonoSingleton<GDYManager>.Instance.tableBombSettle.bombInfo.totalMulti;
                    rtmulti = rtmulti * Mathf.Max(1, bombmulti);

                    number++;
                    myoperaCom.ShowBombMultiRoot(number, (int)rtmulti, true);
                }
                else
                {
                    // With no settle record, the selection counts as bomb 1 and no earlier
                    // multiplier applies: 6 cards show 16.
                    int number = 1;
                    float rtmulti = 0;
                    if (cardlen == 2)
                    {
                        rtmulti = 4;
                    }
                    else
                    {
                        rtmulti = Mathf.Pow(2, (cardlen - 2));
                    }

                    myoperaCom.ShowBombMultiRoot(number, (int)rtmulti, true);
                }

                
            }
            else
            {//去除待机效果
                GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(false, 0);
            }
        }

        /// <summary>
        /// Positions are collected in ascending list order, which GroupConsecutiveNumbers relies on
        /// to find runs.
        /// </summary>
        private List<int> GetSelectCardsIndexes()
        {
            var result = new List<int>();
            for (int i = 0; i < mycardslist.Count; i++)
            {
                var card = mycardslist[i];
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    result.Add(i);
                }
            }
            return result;
        }

        /// <summary>
        /// Splits a list into runs that increase by exactly 1: [1,2,3,6,7,9] gives
        /// [[1,2,3],[6,7],[9]]. Empty input gives an empty list; a descending list gives one
        /// single-item group per value.
        /// </summary>
        static List<List<int>> GroupConsecutiveNumbers(List<int> inputList)
        {
            List<List<int>> result = new List<List<int>>();

            if (inputList.Count == 0)
            {
                return result;
            }

            List<int> currentGroup = new List<int> { inputList[0] };

            for (int i = 1; i < inputList.Count; i++)
            {
                if (inputList[i] == inputList[i - 1] + 1)
                {
                    currentGroup.Add(inputList[i]);
                }
                else
                {
                    result.Add(currentGroup);
                    currentGroup = new List<int> { inputList[i] };
                }
            }

            result.Add(currentGroup); // 添加最后一个连续区间

            return result;
        }
        //检测选择牌的类型
        private int checkSelectCardType(){
            // Only the returned type code is used; both out values are discarded.
            return DDZJDCardHelper.GetCardType(this.GetSelectCards(), out var typeCardNumber, out var typeCommon, 0);
        }

        /// <summary>
        /// Uses the value of the first selected card in list order and returns the effect position
        /// of the first active, selected card with that value and an EffPos; with duplicate values,
        /// the earlier one wins.
        /// </summary>
        private Vector3 GetFirePosition()
        {
            Vector3 res = new Vector3(-1,-1,-1);
            List<int> sc = GetSelectCards();
            if(sc.Count > 0)
            {
                foreach(GDYCardEndgameClickable gc in mycardslist)
                {
                    if(sc[0] == gc.cardnum && gc.IsSelected() && gc.gameObject.activeSelf && gc.EffPos != null)
                    {
                        res = gc.EffPos.position;
                        break;
                    }
                }
            }
            return res;
        }

        // 获取选中的牌
        private List<int> GetSelectCards()
        {
            // Values come out in mycardslist order and include duplicates.
            List<int> newlist = new List<int>();
            foreach (GDYCardEndgameClickable gc in mycardslist)
            {
                if (gc.IsSelected() && gc.gameObject.activeSelf)
                {
                    newlist.Add(gc.cardnum);
                }
            }
            return newlist;
        }

        /// <summary>
        /// Hides one active card per listed value, so [5,5] hides two different cards worth 5. A
        /// value with no active match is skipped.
        /// </summary>
        private void HideMyCard(List<int> cards)
        {
            foreach (int card in cards)
            {
                foreach (GDYCardEndgameClickable ce in mycardslist)
                {
                    if (ce.cardnum == card && ce.gameObject.activeSelf)
                    {
                        ce.gameObject.SetActive(false);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Deactivates every child of myCardsTran, including ones not in mycardslist.
        /// </summary>
        private void HideAllMyCards()
        {
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// GDYManager.selectCards is cleared and refilled only when exactly four active cards are
        /// selected; any other count leaves its previous contents unchanged.
        /// </summary>
        private void CheckSelectCardsNum()
        {
            int number = 0;
            foreach (GDYCardEndgameClickable gc in mycardslist)
            {
                if (gc.IsSelected() && gc.gameObject.activeSelf)
                {
                    number++;
                }
            }

            if (number == 4)
            {
                MonoSingleton<GDYManager>.Instance.selectCards.Clear();
                foreach (GDYCardEndgameClickable gc in mycardslist)
                {
                    if (gc.IsSelected() && gc.gameObject.activeSelf)
                    {
                        MonoSingleton<GDYManager>.Instance.selectCards.Add(gc.cardnum);
                    }
                }
            }
        }

        /// <summary>
        /// refundCardInfo is indexed by seat id minus one, so seat ids start at 1. Only the local
        /// head is passed true; the other three are passed false.
        /// </summary>
        private void OnDealRefund(Table.TableInfo _tableInfo)
        {
            if (_tableInfo.refundCardInfo != null)
            {
                if (_tableInfo.refundCardInfo[MonoSingleton<GDYManager>.Instance.mySeatId-1].refundCard)
                {
                    myPlayerHead.ShowRefundCard(true);
                }

                if (_tableInfo.refundCardInfo[MonoSingleton<GDYManager>.Instance.leftSeatId - 1].refundCard)
                {
                    leftPlayerHead.ShowRefundCard(false);
                }
                if (_tableInfo.refundCardInfo[MonoSingleton<GDYManager>.Instance.rightSeatId - 1].refundCard)
                {
                    rightPlayerHead.ShowRefundCard(false);
                }
                if (_tableInfo.refundCardInfo[MonoSingleton<GDYManager>.Instance.oppositeSeatId - 1].refundCard)
                {
                    oppositePlayerHead.ShowRefundCard(false);
                }

            }
        }
        /// <summary>
        /// Seats other than left, right and opposite, including the local seat, are ignored. The
        /// count is stored in tipCom and then pushed to that seat's operation component.
        /// </summary>
        private void UpdatePlayerCardNum(int seat, int cardNum)
        {
            if (seat == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                tipCom.leftSeatCard = cardNum;
                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            }
            else if (seat == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                tipCom.rightSeatCard = cardNum;
                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            }
            else if (seat == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                tipCom.oppositeSeatCard = cardNum;
                oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
            }
        }

        /// <summary>
        /// mycards takes the passed list reference itself. The hand is rebuilt as one CardInfo per
        /// value and laid out through SetCardList into mycardslist.
        /// </summary>
        private void UpdateMyHandCards(List<int> cards)
        {
            mycards = cards;
            List<CardInfo> cards0 = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                cards0.Add(new CardInfo(mycards[i]));
            }
            SetCardList(cards0, myCardsTran, mycardslist, false);
        }

        /// <summary>
        /// Result 0 swaps the matching radar for the fail view, 1 opens the matching view and 2
        /// opens the matched view. The radar view is closed for every result value.
        /// </summary>
        private void SniperAnchorMatchResult()
        {
            var matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (matchResult.result == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorMatchingRadarView>();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>();
            }
            else if (matchResult.result == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>();
            }
            else if (matchResult.result == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>();
        }

        private void SniperAnchorGameResult()
        {
            // The result is read after the 4.5s delay, not at call time, so it reflects whatever
            // sniperResult holds then.
            GameCommon.DelayExecute(4.5f, (_) =>
            {
                SniperAnchorGameResultImp();
            });
        }

        private void SniperAnchorGameResultImp()
        {
            var sniperResult = Singleton<SniperAnchorMgr>.Instance.sniperResult;
            if (sniperResult.result == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
            }
            else if (sniperResult.result == 1)
            {
                // A success with count 0 opens the big success view; any other count opens the
                // normal success view.
                if (sniperResult.count == 0)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();
                }
            }
            else if (sniperResult.result == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
            }
            else if (sniperResult.result == 3)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
            }
        }


        /// <summary>
        /// Streamer id 0 means no stream, so nothing is shown. Every seat whose uid differs from
        /// the streamer gets the hunter icon; the streamer's own seat is left unchanged.
        /// </summary>
        private void ShowSniperHunters(int streamId)
        {
            if (streamId == 0)
                return;
            foreach (var item in MonoSingleton<GDYManager>.Instance.tableseatDict)
            {
                int pos = item.Key;
                int uid = item.Value.uid;
                if (streamId != uid)
                {
                    if (pos == MonoSingleton<GDYManager>.Instance.mySeatId)
                    {
                        myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if (pos == MonoSingleton<GDYManager>.Instance.rightSeatId)
                    {
                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if (pos == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                    {
                        oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if (pos == MonoSingleton<GDYManager>.Instance.leftSeatId)
                    {
                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                }
            }
        }

        private void ShowSniperStreamEffect(int streamId)
        {
            if (streamId == 0)
                return;
            // Stays null when the streamer sits at none of the four seats, and the method then
            // returns; if several seats matched, the last one in dictionary order would win.
            Transform pos = null;
            foreach (var item in MonoSingleton<GDYManager>.Instance.tableseatDict)
            {
                int posi = item.Key;
                int uid = item.Value.uid;
                if (streamId == uid)
                {
                    if (posi == MonoSingleton<GDYManager>.Instance.mySeatId)
                    {
                        pos = myPlayerHead.sniperAnchorPos;
                    }
                    else if (posi == MonoSingleton<GDYManager>.Instance.rightSeatId)
                    {
                        pos = rightPlayerHead.sniperAnchorPos;
                    }
                    else if (posi == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                    {
                        pos = oppositePlayerHead.sniperAnchorPos;
                    }
                    else if (posi == MonoSingleton<GDYManager>.Instance.leftSeatId)
                    {
                        pos = leftPlayerHead.sniperAnchorPos;
                    }
                }
            }
            if (pos == null)
                return;
            // Only one effect instance exists at a time; any previous one is destroyed before a
            // new one is created.
            if (sniperAnchorObj)
            {
                GameObject.Destroy(sniperAnchorObj);
            }
            // Instantiated under the seat's anchor with worldPositionStays true, so it keeps the
            // prefab's world placement until the tween moves it.
            sniperAnchorObj = GameObject.Instantiate(sniperAnchorFx, pos, true);
            sniperAnchorObj.SetActive(true);
            Animator ani = sniperAnchorObj.GetComponent<Animator>();
            ani.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0);
            // The opposite seat gets a straight 1s move; the side seats get a 1s arc from FXBox
            // with height 3. Both tweens call ani.Play(0) on completion.
            if (pos == oppositePlayerHead.sniperAnchorPos)//对家显示
            {
                sniperAnchorObj.transform.DOMove(pos.transform.position, 1).SetEase(Ease.InSine).onComplete = () =>
                {
                    ani.Play(0);
                };
            }
            else//左右侧两家
            {
                DOTween.To(value =>
                {
                    sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3, value);
                }, 0f, 1f, 1f).SetEase(Ease.InSine).onComplete = () =>
                {
                    ani.Play(0);
                };
            }
        }

        private void SniperAnchorPlaySniperEffect()
        {
            if (Singleton<SniperAnchorMgr>.Instance.matchResult == null)
                return;
            var matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            int streamId = matchResult != null ? matchResult.streamerId : 0;
            ShowSniperStreamEffect(streamId);
        }

        /// <summary>
        /// x and z, and the base y, are interpolated linearly; 4*h*t*(1-t) is added to y, which is
        /// 0 at both ends and peaks at h when t is 0.5. With height 3: t=0.5 adds 3, t=0.25 adds
        /// 2.25.
        /// </summary>
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            Func<float, float> func = x => 4 * (-height * x * x + height * x);
            var mid = Vector3.Lerp(start, end, t);
            return new Vector3(mid.x, func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }

        public void ShowRadarEmpty()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
        }

        /// <summary>
        /// Clears all four hunter icons and destroys any live sniper effect, undoing
        /// ShowSniperHunters and ShowSniperStreamEffect.
        /// </summary>
        private void SniperEnd()
        {
            myPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            if (sniperAnchorObj)
            {
                GameObject.Destroy(sniperAnchorObj);
            }
        }
    }
}
