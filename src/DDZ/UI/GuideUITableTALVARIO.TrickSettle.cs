/*
 * Animates the table's reaction to one played hand and to a settled trick. A played hand is routed
 * by its seat id to the matching operation component, which lays out the cards and shows the
 * score. That seat's card count and last-played list are then updated, and the tieDizhuSpine and
 * tieKongLongSpine sticker spines are moved to that seat. Settling chains a ball flight to the
 * winner, a lightning effect, the chip bag's EndBomb and a score flight for every seat listed. The
 * shared state that these steps read and write includes mycards, lastCardTrans, playingEffectCount
 * and the two sticker spines, which are re-parented from seat to seat. Helpers pick bomb and
 * sticker voices, split flow strings, switch the seats' recharge and payment countdowns and show
 * or hide the target-task button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QFramework;
using EvmeTia;
using DDZ.Table;
using TMPro;
using UniFramework.Event;
using Spine.Unity;

namespace DDZ.UI
{
    public partial class GuideUITableTALVARIO : UITableBaseView
    {
        /// <summary>
        /// Coroutine for one server play. The seat branch first hands the cards to that seat's
        /// component. It then waits 2 s for a bomb or 0.1 s otherwise before it shows the score and
        /// reads the out-card position and spine parents. Reading them only after the wait means
        /// they are taken once the component has laid out the new cards. The sticker-spine sequence
        /// that follows runs only when the play carries cards.
        /// </summary>
        private IEnumerator QiwangOutCard(TableCallCard callCard)
        {
            int playCardTypeId = callCard.playCardTypeId;
            int playBombTypeId = callCard.playBombTypeId;
            // Card type ids 14 and 13 both count as a bomb play. The flag picks the 2 s wait and
            // the tieKongLongSpine path rather than the tieDizhuSpine path.
            bool isPlayBomb = playCardTypeId == 14
                              || playCardTypeId == 13;
            // Cleared on every play, so ShatterCards finds nothing to shatter unless lastCardTrans
            // is set again after this point.
            lastCardTrans = null;
            // Only a bomb from another seat zeroes the chip bag's BombNum and restarts the bomb
            // standby effect. A bomb from my own seat leaves them as they are.
            if (isPlayBomb && callCard.seatId != MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                _chipBagCom.BombNum = 0;
                StartCoroutine(ResetBombStandbyFx());
            }

            // Defaults for the case where seatId matches none of the four seats: outCardPos stays
            // at zero and both spine parents stay with my own component.
            Vector3 outCardPos = Vector3.zero;
            Transform spineParent = myoperaCom.GetSpineParent();
            Transform spineParent_konglong = myoperaCom.GetKonglongSpineParent();
            
            // Stays 0 when no seat matches, and is later passed to PlayTieVoice as the sex value.
            int gender = 0;
            if (callCard.seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                // Only my seat writes mycards. The other three seats pass this same field to their
                // OutCardsHandler, so they see whatever my last play stored.
                mycards = callCard.handCards;
                string bombsSound = GetBombSound(MonoSingleton<TALVARIOManager>.Instance.myGender, true, playBombTypeId);
                myoperaCom.ClearOutCards();
                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false, 0);
                // My component's OutCardsHandler also takes mycardslist and an extra 1. Its
                // argument order differs from the other seats' calls, where sortCards comes before
                // a 0.
                myoperaCom.OutCardsHandler(callCard.cards, mycards, mycardslist, _cardPrefab_M, playCardTypeId,
                    playBombTypeId, bombsSound, 0, 0, false, 1, callCard.sortCards, callCard.stickCardTimes);
                // Refreshes my hand from the server's handCards straight after the cards leave it,
                // before the wait.
                UpdateMyHandCards(callCard.handCards);
                if (isPlayBomb)
                {
                    yield return new WaitForSeconds(2);
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                }

                myoperaCom.ShowCardScore(callCard.addMulti, callCard.plusStickMulti, callCard.plusBombMulti, callCard.tableMultiTotal);
                outCardPos = myoperaCom.GetOutCardPos();
                
                // Read again after the wait, so the sticker spines attach to the parents the
                // component holds once the cards are laid out.
                spineParent = myoperaCom.GetSpineParent();
                spineParent_konglong = myoperaCom.GetKonglongSpineParent();
                bottomCom.SetImgCantAffordState(false);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
                gender = MonoSingleton<TALVARIOManager>.Instance.myGender;
                // An empty hand after the play triggers the dawanla effect at that player's head
                // for 2 s. The other three seats do the same.
                if (callCard.handCards.Count == 0)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2.0f);
                }
            }
            else if (callCard.seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                string bombsSound =
                    GetBombSound(MonoSingleton<TALVARIOManager>.Instance.leftGender, false, playBombTypeId);
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(callCard.cards, mycards, _cardPrefab_M, playCardTypeId, playBombTypeId,
                    bombsSound, 0, 0, false, callCard.sortCards, 0, callCard.stickCardTimes);
                // The remaining count is stored on tipCom first and pushed to the component with
                // UpdateCardsNum only after the wait.
                tipCom.leftSeatCard = callCard.handCards.Count;
                if (isPlayBomb)
                {
                    yield return new WaitForSeconds(2);
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                }
                
                leftoperaCom.ShowCardScore(callCard.addMulti, callCard.plusStickMulti, callCard.plusBombMulti, callCard.tableMultiTotal);

                outCardPos = leftoperaCom.GetOutCardPos();
                spineParent = leftoperaCom.GetSpineParent();
                spineParent_konglong = leftoperaCom.GetKonglongSpineParent();
                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                gender = MonoSingleton<TALVARIOManager>.Instance.leftGender;
                // The left seat's groups go into outCardsLastPerson, the right seat's into
                // outCardsNextPerson and the opposite seat's into outCardsOppositePerson. Each
                // list is cleared and refilled with one converted card list per server group. My
                // own plays touch none of the three.
                Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
                for (var i = 0; i < callCard.outCards.Count; i++)
                {
                    var cardInfos = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                    Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Add(cardInfos);
                }
                if (callCard.handCards.Count == 0)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2.0f);
                }
            }
            else if (callCard.seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                string bombsSound =
                    GetBombSound(MonoSingleton<TALVARIOManager>.Instance.rightGender, false, playBombTypeId);
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(callCard.cards, mycards, _cardPrefab_M, playCardTypeId, playBombTypeId,
                    bombsSound, 0, 0, false, callCard.sortCards, 0, callCard.stickCardTimes);
                // Same order as the left-seat branch, but the count goes to rightSeatCard and the
                // groups to outCardsNextPerson.
                tipCom.rightSeatCard = callCard.handCards.Count;
                if (isPlayBomb)
                {
                    yield return new WaitForSeconds(2);
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                }
                
                rightoperaCom.ShowCardScore(callCard.addMulti, callCard.plusStickMulti, callCard.plusBombMulti, callCard.tableMultiTotal);
                
                outCardPos = rightoperaCom.GetOutCardPos();
                spineParent = rightoperaCom.GetSpineParent();
                spineParent_konglong = rightoperaCom.GetKonglongSpineParent();
                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                gender = MonoSingleton<TALVARIOManager>.Instance.rightGender;
                Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
                for (var i = 0; i < callCard.outCards.Count; i++)
                {
                    var cardInfos = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                    Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Add(cardInfos);
                }
                if (callCard.handCards.Count == 0)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos,
                        2.0f);
                }
            }
            else if (callCard.seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                string bombsSound = GetBombSound(MonoSingleton<TALVARIOManager>.Instance.oppositeGender,
                    false, playBombTypeId);
                oppositeoperaCom.ClearOutCards();
                oppositeoperaCom.OutCardsHandler(callCard.cards, mycards, _cardPrefab_M, playCardTypeId,
                    playBombTypeId, bombsSound, 0, 0, false, callCard.sortCards, 0, callCard.stickCardTimes);
                // Same order as the left-seat branch, but the count goes to oppositeSeatCard and
                // the groups to outCardsOppositePerson.
                tipCom.oppositeSeatCard = callCard.handCards.Count;
                if (isPlayBomb)
                {
                    yield return new WaitForSeconds(2);
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                }
                
                oppositeoperaCom.ShowCardScore(callCard.addMulti, callCard.plusStickMulti, callCard.plusBombMulti, callCard.tableMultiTotal);
                
                outCardPos = oppositeoperaCom.GetOutCardPos();
                spineParent = oppositeoperaCom.GetSpineParent();
                spineParent_konglong = oppositeoperaCom.GetKonglongSpineParent();
                oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                gender = MonoSingleton<TALVARIOManager>.Instance.oppositeGender;
                Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
                for (var i = 0; i < callCard.outCards.Count; i++)
                {
                    var cardInfos = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                    Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Add(cardInfos);
                }
                if (callCard.handCards.Count == 0)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", oppositePlayerHead.fxHeadUiPos,
                        2.0f);
                }
            }

            // A play with no cards ends the coroutine here, after the seat updates, so the sticker
            // spines keep their current state and parent.
            if (callCard.cards == null || callCard.cards.Count == 0)
            {
                yield break;
            }

            // On a sticker play, tieCard starts at the seat's out-card position and moves in 0.2 s
            // to the BoneFollower of whichever spine is active. tieKongLongSpine wins when it is
            // active. The voice, the effect and the sound all start at the same moment.
            if (callCard.stickCardTimes > 0)
            {
                // Both spines need a child named BoneFollower, because Find returns null and
                // .position would then throw.
                Vector3 pos0= tieDizhuSpine.transform.Find("BoneFollower").position;
                tieCard.transform.position = outCardPos;
                tieCard.SetActiveEx(true);
                if (tieKongLongSpine.gameObject.activeSelf) 
                {
                    pos0 = tieKongLongSpine.transform.Find("BoneFollower").position;
                }
                tieCard.transform.DOMove(pos0, 0.2f);
                PlayTieVoice(gender, callCard.stickCardTimes);
                TALVARIOTableFxCtrl.Instance.PlayFx_CiTie_Tie(CITIE_EFFECT, effectPoolTrans);
                SoundMgr.Instance.PlayVoice("qiwang_card_tie_citie");

                // The 0.3 s wait outlasts the 0.2 s move, so the card has arrived before it is
                // hidden.
                yield return new WaitForSeconds(0.3f);
                tieCard.gameObject.SetActiveEx(false);
                // Each spine that is still active plays "tie" once and is then hidden. The 0.83 s
                // and 1.0 s waits let that clip finish first.
                if (tieDizhuSpine.gameObject.activeSelf) 
                {
                    tieDizhuSpine.AnimationState.SetAnimation(0, "tie", false);
                    yield return new WaitForSeconds(0.83f);
                    tieDizhuSpine.gameObject.SetActiveEx(false);
                }
                if (tieKongLongSpine.gameObject.activeSelf) 
                {
                    tieKongLongSpine.AnimationState.SetAnimation(0, "tie", false);
                    yield return new WaitForSeconds(1.0f);
                    tieKongLongSpine.gameObject.SetActiveEx(false);
                }

                // The spine that fits this play (tieKongLongSpine for a bomb, tieDizhuSpine
                // otherwise) is moved under the current seat's parent. It is put at local zero,
                // plays "start" and then switches to a looping "loop".
                if (isPlayBomb)
                {
                    tieKongLongSpine.transform.parent = spineParent_konglong;
                    tieKongLongSpine.transform.localPosition = Vector3.zero;
                    tieKongLongSpine.gameObject.SetActiveEx(true);
                    tieKongLongSpine.AnimationState.SetAnimation(0, "start", false);
                    yield return new WaitForSeconds(1.66f);
                    tieKongLongSpine.AnimationState.SetAnimation(0, "loop", true);
                }
                else
                {
                    tieDizhuSpine.transform.parent = spineParent;
                    tieDizhuSpine.transform.localPosition = Vector3.zero;
                    tieDizhuSpine.gameObject.SetActiveEx(true);
                    // The integer Random.Range(0, 10) returns 0 to 9, so 1 comes up one time in
                    // ten. That case plays "start" with a 0.467 s wait, and every other case plays
                    // "start_xiao" with 1.6 s.
                    if (UnityEngine.Random.Range(0, 10) == 1)
                    {
                        tieDizhuSpine.AnimationState.SetAnimation(0, "start", false);
                        yield return new WaitForSeconds(0.467f);
                    }
                    else
                    {
                        tieDizhuSpine.AnimationState.SetAnimation(0, "start_xiao", false);
                        yield return new WaitForSeconds(1.6f);
                    }
                    tieDizhuSpine.AnimationState.SetAnimation(0, "loop", true);
                }
            }
            else
            {
                // Without a sticker, each active spine plays "end" once and is hidden before the
                // new spine is placed.
                if (tieDizhuSpine.gameObject.activeSelf) 
                {
                    tieDizhuSpine.AnimationState.SetAnimation(0, "end", false);
                    yield return new WaitForSeconds(0.43f);
                    tieDizhuSpine.gameObject.SetActiveEx(false);
                }
                if (tieKongLongSpine.gameObject.activeSelf) 
                {
                    tieKongLongSpine.AnimationState.SetAnimation(0, "end", false);
                    yield return new WaitForSeconds(1.0f);
                    tieKongLongSpine.gameObject.SetActiveEx(false);
                }

                if (isPlayBomb)
                {
                    tieKongLongSpine.transform.parent = spineParent_konglong;
                    tieKongLongSpine.transform.localPosition = Vector3.zero;
                    tieKongLongSpine.gameObject.SetActiveEx(true);
                    tieKongLongSpine.AnimationState.SetAnimation(0, "start", false);
                    yield return new WaitForSeconds(1.66f);
                    tieKongLongSpine.AnimationState.SetAnimation(0, "loop", true);
                }
                else
                {
                    tieDizhuSpine.transform.parent = spineParent;
                    tieDizhuSpine.transform.localPosition = Vector3.zero;
                    tieDizhuSpine.gameObject.SetActiveEx(true);
                    // Here "start" is always used with a 1.6 s wait; the one-in-ten choice happens
                    // only on the sticker path.
                    tieDizhuSpine.AnimationState.SetAnimation(0, "start", false);
                    yield return new WaitForSeconds(1.6f);
                    tieDizhuSpine.AnimationState.SetAnimation(0, "loop", true);
                }
            }
        }
        
        /// <summary>
        /// Marks cards in my hand whose cardPoint equals the point of the pattern that outCards
        /// forms. This happens only for top type ids 1 and 2, and for 13 unless its bomb type is 5.
        /// With any other top type the marks are left untouched.
        /// </summary>
        private void CheckHandCardsTie(List<int> outCards, int topCardTypeId, int topBombTypeId)
        {
            if (outCards == null || outCards.Count == 0)
            {
                return;
            }

            // -1 means no point to mark, and the method returns before it touches any card.
            int oTieCards = -1;

            // The pattern is built with the manager's allWildSet, so wild cards are resolved
            // before Point is read.
            TALVARIOCardPattern seatCardPattern =
                TALVARIOCardAnalyser.GetPattern(outCards, MonoSingleton<TALVARIOManager>.Instance.allWildSet, false);

            if (topCardTypeId == 1)
            {
                oTieCards = seatCardPattern.Point;
                // The point held by TALVARIOCardAnalyser.CARD_7_POINT never counts as a sticker point,
                // so no card gets marked for it.
                if (oTieCards == TALVARIOCardAnalyser.CARD_7_POINT)
                {
                    oTieCards = -1;
                }
            }
            else if (topCardTypeId == 2)
            {
                oTieCards = seatCardPattern.Point;
                if (oTieCards == TALVARIOCardAnalyser.CARD_7_POINT)
                {
                    oTieCards = -1;
                }
            }
            else if (topCardTypeId == 13)
            {
                // Bomb type 5 under top type 13 never yields a point.
                if (topBombTypeId == 5)
                {
                    oTieCards = -1;
                }
                else
                {
                    oTieCards = seatCardPattern.Point;
                    if (oTieCards == TALVARIOCardAnalyser.CARD_7_POINT)
                    {
                        oTieCards = -1;
                    }
                }
            }

            if (oTieCards == -1)
            {
                return;
            }

            // Only active card objects are visited. Each one gets true or false, so an earlier
            // mark on a non-matching active card is cleared. For example, point 9 turns the
            // animation on for every active card with cardPoint 9 and off for all the others.
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (mycardslist[i].gameObject.activeSelf)
                {
                    mycardslist[i].ShowTieAnim(mycardslist[i].cardPoint == oTieCards);
                }
            }
        }
        
        /// <summary>
        /// Order: the ball flies to the winner, then 1.3 s pass before the lightning. After 0.6 s
        /// more, the chip bag's EndBomb runs to completion as a nested coroutine. A further 1.3 s
        /// pass, then TrickSettleScoreFly runs. The same winLoseChips feeds the ball flight,
        /// EndBomb and the final score flight.
        /// </summary>
        private IEnumerator QiwangTrickSettle(int winSeatId, List<int> loseSeatIds, Dictionary<string, QiWangTrickSettle> winLoseChips)
        {
            DoFlyGuangDian(scoreEff.transform, winSeatId, false, true, winLoseChips);
            yield return new WaitForSeconds(1.3f);
            // playingEffectCount stays raised from the lightning until EndBomb has finished.
            playingEffectCount++;
            TALVARIOTableFxCtrl.Instance.PlayShandianFly(winSeatId, loseSeatIds);
            yield return new WaitForSeconds(0.6f);
            yield return _chipBagCom.EndBomb(winSeatId, loseSeatIds, winLoseChips);
            playingEffectCount--;
            yield return new WaitForSeconds(1.3f);
            yield return TrickSettleScoreFly(winLoseChips);
        }

        /// <summary>
        /// endFlag 0 flies a ball to the table centre and adds to the table score. Any other value
        /// flies a ball to that seat's score root. The four ifs are not chained, so with duplicate
        /// ids the last match wins, and my seat is checked last. An endFlag that matches no seat
        /// sends the ball to world zero.
        /// </summary>
        public void DoFlyGuangDian(Transform start, int endFlag, bool isDestroy = false, bool resetTableScore = false, Dictionary<string, QiWangTrickSettle> loseChips = null, long tableScore = 0, int addScore = 0, bool isFinal = false)
        {
            Vector3 pos = Vector3.zero;
            GameObject effect = bianchengqiuEff.gameObject;
            if (endFlag == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                pos = leftPlayerHead._scoreRoot.transform.position;
                effect = leftPlayerHead._scoreCellectEff;
            }

            if (endFlag == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                pos = rightPlayerHead._scoreRoot.transform.position;
                effect = rightPlayerHead._scoreCellectEff;
            }

            if (endFlag == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                pos = oppositePlayerHead._scoreRoot.transform.position;
                effect = oppositePlayerHead._scoreCellectEff;
            }

            if (endFlag == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                pos = myPlayerHead._scoreRoot.transform.position;
                effect = myPlayerHead._scoreCellectEff;
            }

            // 底池球飞到牌桌中间
            if (endFlag == 0)
            {
                // The tweens run on a fresh clone, so start can be hidden or destroyed at the end
                // of this call while the clone is still moving.
                var eff = Instantiate(bianchengqiuEff, this.transform);
                eff.position = start.position;
                eff.gameObject.SetActiveEx(true);
                // Two legs: 0.3 s to the centre, then a jump back to start and a 1.0 s InQuad
                // move. When the second leg ends, addScore is added to the manager's tableScore.
                // The third SetTableScore argument then counts from 0 up to the tableScore
                // parameter over 0.4 s. With addScore 5 and tableScore 200, the manager total
                // grows by 5 and the shown value climbs from 0 to 200.
                eff.DOMove(scoreEff.transform.position, 0.3f).OnComplete(() =>
                {
                    eff.position = start.position;
                    eff.gameObject.SetActiveEx(true);
                    eff.DOMove(scoreEff.transform.position, 1.0f)
                        .SetEase(Ease.InQuad)
                        .OnComplete(() =>
                        {
                            MonoSingleton<TALVARIOManager>.Instance.tableScore += addScore;
                            DOTween.To(delegate(float value) {
                                this.SetTableScore(MonoSingleton<TALVARIOManager>.Instance.tableScore, false, (int) value);
                            }, 0f, tableScore, 0.4f);
                            eff.gameObject.SetActiveEx(false);
                            eff.DestroySelf();
                        });
                });
                
            }
            // 飞回输家给赢家
            else
            {
                var eff = Instantiate(bianchengqiuEff, this.transform);
                eff.position = start.position;
                eff.gameObject.SetActiveEx(true);
                if (resetTableScore)
                {
                    // Called right away, not when the ball lands.
                    SetTableScore(1, false, 0);
                }

                eff.DOMove(pos, 0.3f).OnComplete(() =>
                {
                    // When the ball reaches the winner's head, every seat in loseChips shows its
                    // delta chip and its head takes the seat's final chip.
                    EventCenter.Instance.SendEvent(EventDefine.HideTableTexiaoPool, endFlag);
                    // loseChips has to be non-null whenever endFlag isn't 0, because it is
                    // enumerated here when the 0.3 s move completes. Its default null would throw
                    // at that point.
                    foreach (var item in loseChips)
                    {
                        // Keys are seat ids stored as strings, so int.Parse throws on a
                        // non-numeric key. Ids that match no seat are skipped.
                        var seatId = int.Parse(item.Key);
                        var chip = item.Value.deltaChip;
                        if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                        {
                            myoperaCom.FlyScore(chip, 0, 0);
                            // Only my head passes true to ResetPlayerTCoinCoroutine.
                            StartCoroutine(myPlayerHead.ResetPlayerTCoinCoroutine(item.Value.finalChip, true));
                        }
                        else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                        {
                            leftoperaCom.FlyScore(chip, 0, 0);
                            StartCoroutine(leftPlayerHead.ResetPlayerTCoinCoroutine(item.Value.finalChip));
                        }
                        else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                        {
                            rightoperaCom.FlyScore(chip, 0, 0);
                            StartCoroutine(rightPlayerHead.ResetPlayerTCoinCoroutine(item.Value.finalChip));
                        }
                        else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                        {
                            oppositeoperaCom.FlyScore(chip, 0, 0);
                            StartCoroutine(oppositePlayerHead.ResetPlayerTCoinCoroutine(item.Value.finalChip));
                        }
                    }

                    eff.DestroySelf();
                });
            }

            // Runs as soon as the tweens are started, not when they finish. It either destroys
            // start at once or just hides it.
            if (isDestroy)
            {
                DestroyImmediate(start.gameObject);
                return;
            }

            start.gameObject.SetActiveEx(false);
        }
        
        /// <summary>
        /// For each seat in loseChips, shows the deltaChip fly, sets the head's score and starts a
        /// coroutine that resets its coin to finalChip. The entries are read by index with
        /// ElementAt, in the dictionary's enumeration order. The coin coroutines run on their own,
        /// so this ends after one frame while they are still going.
        /// </summary>
        public IEnumerator TrickSettleScoreFly(Dictionary<string, QiWangTrickSettle> loseChips)
        {
            for (var index = 0; index < loseChips.Count; index++)
            {
                var item = loseChips.ElementAt(index);
                var seatId = int.Parse(item.Key);
                var chip = item.Value.deltaChip;
                var tcoin = item.Value.finalChip;
                if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                {
                    myoperaCom.FlyScore(chip, 0, 0);
                    myPlayerHead.SetScore(item.Value.score);
                    StartCoroutine(myPlayerHead.ResetPlayerTCoinCoroutine(tcoin, true));
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                {
                    leftoperaCom.FlyScore(chip, 0, 0);
                    leftPlayerHead.SetScore(item.Value.score);
                    StartCoroutine(leftPlayerHead.ResetPlayerTCoinCoroutine(tcoin));
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                {
                    rightoperaCom.FlyScore(chip, 0, 0);
                    rightPlayerHead.SetScore(item.Value.score);
                    StartCoroutine(rightPlayerHead.ResetPlayerTCoinCoroutine(tcoin));
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                {
                    oppositeoperaCom.FlyScore(chip, 0, 0);
                    oppositePlayerHead.SetScore(item.Value.score);
                    StartCoroutine(oppositePlayerHead.ResetPlayerTCoinCoroutine(tcoin));
                }
            }

            yield return null;
        }

        /// <summary>
        /// No voice for zero stickers. The key embeds the count: CT_MEN with tieNum 2 gives
        /// qiwang_voice_tie2_male, and any other sex value picks the female key.
        /// </summary>
        private void PlayTieVoice(int sex, int tieNum)
        {
            if (tieNum == 0)
            {
                return;
            }
            
            if (sex == (int)EmSexType.CT_MEN)
            {
                SoundMgr.Instance.PlayVoice($"qiwang_voice_tie{tieNum}_male");
            }
            else
            {
                SoundMgr.Instance.PlayVoice($"qiwang_voice_tie{tieNum}_female");
            }
        }
        
        /// <summary>
        /// Bomb type ids 3, 4 and 2 map to a mine or other sound key chosen by isMine. Type 5 sets
        /// its key from the sex check, and isMine plays no part there. Any other id returns the
        /// empty string it started with.
        /// </summary>
        private string GetBombSound(int sex, bool isMine, int outBombType)
        {
            string sounds = "";
            if (outBombType == 3)
            {
                if (isMine)
                {
                    sounds = "gdy_bomb_3_1_mine";
                }
                else
                {
                    sounds = "gdy_bomb_3_1";
                }
            }
            else if (outBombType == 4)
            {
                if (isMine)
                {
                    sounds = "gdy_bomb_3";
                }
                else
                {
                    sounds = "gdy_bomb_3_other";
                }
            }
            else if (outBombType == 2)
            {
                if (isMine)
                {
                    sounds = "gdy_bomb_3_3_mine";
                }
                else
                {
                    sounds = "gdy_bomb_3_3_other";
                }
            }
            
            if (outBombType == 5)
            {
                if (sex == (int) EmSexType.CT_MEN)
                {
                    sounds = "qiwang_voice_hongtianpao_male";
                }
                else
                {
                    sounds = "qiwang_voice_hongtianpao_male";
                }
            }

            return sounds;
        }

        /// <summary>
        /// Splits at the first full-width parentheses: "abc（xyz）def" gives reason "abc" and type
        /// "xyz", and the text after ） is dropped. If either bracket is missing, or ） comes before
        /// （, reason is the whole string and type is "data_is_null". A null str throws at IndexOf.
        /// </summary>
        private void GetFlowReasonAndType(string str, out string reason, out string type)
        {
            int startIndex = str.IndexOf("（");
            int endIndex = str.IndexOf("）");

            if (startIndex > -1 && endIndex > startIndex)
            {
                reason = str.Substring(0, startIndex);
                type = str.Substring(startIndex + 1, endIndex - startIndex - 1);
            }
            else
            {
                reason = str;
                type = "data_is_null";
            }
        }

        /// <summary>
        /// 设置玩家充值中
        /// </summary>
        /// <param name="seatId"></param>
        private void SetPlayerChongzhizhong(int seatId, int time)
        {
            // For my own seat, time is ignored. A revive bundle with 2 new products opens the B
            // gift window, one with 1 product opens the C window, and any other count opens
            // nothing. The other seats start the recharge countdown in SS format and stop the
            // payment countdown.
            if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                if (MonoSingleton<TALVARIOManager>.Instance.bankruptInfo != null &&
                    MonoSingleton<TALVARIOManager>.Instance.bankruptInfo.reviveBundle != null)
                {
                    var giftData = MonoSingleton<TALVARIOManager>.Instance.bankruptInfo.reviveBundle;
                    if (giftData.newProducts.Count == 2)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISJTResurgenceGiftBView>();
                    }
                    else if (giftData.newProducts.Count == 1)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISJTResurgenceGiftCView>();
                    }
                }
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS);
                rightPlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS);
                oppositePlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS);
                leftPlayerHead.zhifuZhongText.Stop();
            }
        }

        /// <summary>
        /// 设置玩家状态
        /// </summary>
        private void SetPlayerNormal(int seatId, long curChip, int goldBellCount)
        {
            // The other seats stop both countdowns before their coin is reset. My seat only resets
            // its coin, with the extra true flag.
            if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                myPlayerHead.ResetPlayerTCoin(curChip, true);
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Stop();
                rightPlayerHead.ResetPlayerTCoin(curChip);
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Stop();
                oppositePlayerHead.ResetPlayerTCoin(curChip);
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                leftPlayerHead.zhifuZhongText.Stop();
                leftPlayerHead.ResetPlayerTCoin(curChip);
            }
        }

        /// <summary>
        /// 设置任输状态
        /// </summary>
        private void SetPlayerRenshu(int seatId)
        {
            // For my own seat, the manager tracks a gdyBankrupt game event that carries the
            // current room id, and the local chip balance is set to 0. The other seats only stop
            // both countdowns.
            if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                var info = new string[]
                    {"card1", "give_up", "card11", MonoSingleton<RoomMgr>.Instance.curRoomId.ToString()};
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", info);
                UserData.Instance.chip = 0L;
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                leftPlayerHead.zhifuZhongText.Stop();
            }
        }

        /// <summary>
        /// 设置支付中
        /// </summary>
        private void SetPlayerZhifuzhong(int seatId, int time)
        {
            if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISJTResurgenceGiftBView>() &&
                    !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISJTResurgenceGiftCView>())
                {
                }
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                // Other seats swap the recharge countdown for a payment countdown in SS format.
                // Only the left seat also activates the payment text object before it starts.
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS);
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS);
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                leftPlayerHead.zhifuZhongText.gameObject.SetActive(true);
                leftPlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS);
            }
        }

        /// <summary>
        /// Each value list needs at least two entries: [0] is the chip amount and [1] is the coin
        /// to reset to. The chip is flown negated, so 300 shows as -300. Unknown seat ids are
        /// skipped, and the method yields one frame.
        /// </summary>
        public IEnumerator BombLoseScoreFly(Dictionary<string, List<long>> loseChips)
        {
            for (var index = 0; index < loseChips.Count; index++)
            {
                var item = loseChips.ElementAt(index);
                var seatId = int.Parse(item.Key);
                var chip = item.Value[0];
                var tcoin = item.Value[1];
                if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                {
                    myoperaCom.FlyScore(-chip, 0, 0);
                    StartCoroutine(myPlayerHead.ResetPlayerTCoinCoroutine(tcoin, true));
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                {
                    leftoperaCom.FlyScore(-chip, 0, 0);
                    StartCoroutine(leftPlayerHead.ResetPlayerTCoinCoroutine(tcoin));
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                {
                    rightoperaCom.FlyScore(-chip, 0, 0);
                    StartCoroutine(rightPlayerHead.ResetPlayerTCoinCoroutine(tcoin));
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                {
                    oppositeoperaCom.FlyScore(-chip, 0, 0);
                    StartCoroutine(oppositePlayerHead.ResetPlayerTCoinCoroutine(tcoin));
                }
            }

            yield return null;
        }
        
        /// <summary>
        /// Waits a frame, then replaces each card under lastCardTrans/outCardList with a shatter
        /// effect under outCardEff. The child count is taken before the loop. Destroy takes effect
        /// only at the end of the frame, so GetChild(i) still reaches every original child.
        /// </summary>
        private IEnumerator ShatterCards()
        {
            yield return null;
            if (lastCardTrans != null)
            {
                var outCardList = lastCardTrans.Find("outCardList");
                float outCardLength = outCardList.childCount;
                var outCardEff = lastCardTrans.Find("outCardEff");
                for(int i = 0; i < outCardLength; i++)
                {
                    Destroy(outCardList.GetChild(i).gameObject);
                }
                    
                for(int i = 0; i < outCardLength; i++)
                {
                    // The integer Random.Range(1, 3) gives 1 or 2, so each card picks Hei1 or Hei2
                    // at random.
                    string fx_name = $"{"DDZ_UI_HeiPai_TY/Hei"}{UnityEngine.Random.Range(1, 3)}.prefab";
                    TALVARIOTableFxCtrl.Instance.PlayFx(fx_name, outCardEff, 3, false, 0, false);
                }
            }
        }
        
        /// <summary>
        /// Shows the target-task node only when TargetTaskMgr reports a task. A node with no
        /// children gets a new UITargetTaskBtnView, and otherwise the view already on the node is
        /// refreshed. That refresh branch expects the component to be on the node whenever it has a
        /// child.
        /// </summary>
        public void CheckShowTargetTask()
        {
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                GameObjectEx.SetActiveEx(targetTaskNode.gameObject, true);
                if (targetTaskNode.childCount < 1)
                {
                    targetTaskNode.gameObject.AddComponent<UITargetTaskBtnView>();
                }
                else
                {
                    targetTaskNode.gameObject.GetComponent<UITargetTaskBtnView>().RefrashUI();
                }
            }
            else
            {
                GameObjectEx.SetActiveEx(targetTaskNode.gameObject, false);
            }
        }

        public void HideTargetTask()
        {
            // Hides the node whether or not a task exists.
            GameObjectEx.SetActiveEx(targetTaskNode.gameObject, false);
        }
    }
}
