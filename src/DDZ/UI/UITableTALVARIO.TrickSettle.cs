/*
 * Turns server card plays, settlements and player money states into animation, sound and widget
 * updates on a four-seat table. QiwangOutCard works out which seat played (own, left, right,
 * opposite) and calls that seat's opera component, records remaining counts and last-played cards,
 * then moves the shared tieDizhuSpine or tieKongLongSpine through end, tie, start and loop
 * animations. QiwangTrickSettle sequences a settlement: DoFlyGuangDian flies a clone from scoreEff
 * to the winner, the lightning and chip-bag bomb settlement run while playingEffectCount is
 * raised, and TrickSettleScoreFly pushes each seat's delta and final chips to its head. The
 * remaining helpers map a seat id to that seat's widgets for recharge, payment, give-up, normal
 * and bankrupt states. State shared across calls includes mycards, mycardslist, lastCardTrans and
 * the two Spine objects, which are moved between seat anchors and FXBox.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.Table;
using UnityEngine;
using DDZ;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.Serialization;
using EvmeTia;
using Spine.Unity;

namespace DDZ.UI
{
    public partial class UITableTALVARIO: UITableBaseView
    {
        #region 手牌游戏逻辑相关

        /// <summary>
        /// Retires whichever tie spines are showing: each active one plays "end", waits for it
        /// (0.45s for dizhu, 1s for kong long) and is deactivated, one after the other, so with
        /// both active this takes about 1.45s; tieCard is hidden last in every case.
        /// </summary>
        private IEnumerator HideTieSpine()
        {
            if (tieDizhuSpine.gameObject.activeSelf)
            {
                tieDizhuSpine.AnimationState.SetAnimation(0, "end", false);
                yield return new WaitForSeconds(0.45f);
                tieDizhuSpine.gameObject.SetActiveEx(false);
            }
            if(tieKongLongSpine.gameObject.activeSelf)
            {
                tieKongLongSpine.AnimationState.SetAnimation(0, "end", false);
                yield return new WaitForSeconds(1);
                tieKongLongSpine.gameObject.SetActiveEx(false);
            }
            tieCard.SetActiveEx(false);
        }

        /// <summary>
        /// 出牌处理
        /// </summary>
        /// <param name="callCard"></param>
        /// <returns></returns>
        private IEnumerator QiwangOutCard(TableCallCard callCard)
        {
            int cardTypeId = callCard.playCardTypeId;                                                       //出牌类型ID
            int bombTypeId = callCard.playBombTypeId;                                                       //炸弹类型ID
            // Card types 13 and 14 both count as a bomb. isPlayBomb picks the 2s or 0.1s wait,
            // triggers the bomb-count reset when another seat bombs, and chooses tieKongLongSpine
            // over tieDizhuSpine further down.
            bool isPlayBomb = cardTypeId == 14 ||      
                              cardTypeId == 13;
            // Cleared on every play, so ShatterCards does nothing until lastCardTrans is assigned
            // again.
            lastCardTrans = null;
            
            // Only another seat's bomb zeros our BombNum. ResetBombStandbyFx is started, not
            // awaited, so this play goes on at once.
            if (isPlayBomb && callCard.seatId != MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                _chipBagCom.BombNum = 0;                                 //对方出炸弹，我方炸弹数量重置
                StartCoroutine(ResetBombStandbyFx());                    //隐藏自己身上的炸弹待机特效
            }

            // These defaults (world origin, own-seat spine anchors, gender 0) stay in use if
            // seatId matches none of the four seats, and the spine code below still runs when
            // cards are present.
            Vector3 outCardPos = Vector3.zero;                                                                //出牌位置
            Transform spineParent = myoperaCom.GetSpineParent();
            Transform spineParent_konglong = myoperaCom.GetKonglongSpineParent();
            int gender = 0;
            if (callCard.seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                // mycards must be updated before OutCardsHandler, because this call and the other
                // seats' handlers all receive it as our current hand.
                mycards = callCard.handCards;
                // isMine is true only on this branch. For bombs, GetBombSound returns a key for
                // bomb types 2 to 5 and an empty string for anything else.
                string sound = GetBombSound(MonoSingleton<TALVARIOManager>.Instance.myGender, true, bombTypeId);
                DDZTableCardEff.Instance.HideFireEff();        //隐藏逼近火焰
                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false);
                // The own-seat handler is the only one given mycardslist and the M card prefab
                // list as well as the hand, and it takes stickCardTimes in a different argument
                // position from the other seats' calls.
                myoperaCom.OutCardsHandler(callCard.cards, mycards, mycardslist, _cardPrefab_M, cardTypeId, 
                    bombTypeId, sound, 0, 0, false, callCard.sortCards,callCard.stickCardTimes);  
                UpdateMyHandCards(callCard.handCards);
                // The same 2s / 0.1s pause appears in every seat branch and sets how long after
                // the cards go out the score, position and spine anchors are read.
                if (isPlayBomb)
                {
                    yield return new WaitForSeconds(2.0f);
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                }

                myoperaCom.ShowCardScore(callCard.addMulti,callCard.plusStickMulti,callCard.plusBombMulti,callCard.tableMultiTotal);
                // The out position and spine anchors are read after the wait, so they come from
                // the seat's state after its out-card handling.
                outCardPos = myoperaCom.GetOutCardPos();
                spineParent = myoperaCom.GetSpineParent();
                spineParent_konglong = myoperaCom.GetKonglongSpineParent();
                bottomCom.SetImgCantAffordState(false);
                // Played through the event centre so listeners that react to a pass click also run
                // after our own play.
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
                gender = MonoSingleton<TALVARIOManager>.Instance.myGender;
                // An empty hand after this play shows the dawanla effect over the player's head,
                // destroyed after 2 seconds; the other three seats do the same at their own heads.
                if (callCard.handCards.Count == 0)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, destroyTime: 2f);
                }
            }
            else if (callCard.seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                string sound = GetBombSound(MonoSingleton<TALVARIOManager>.Instance.leftGender, false, bombTypeId);
                // Other seats' previous out cards are cleared before the new ones are laid down;
                // the own seat does not call ClearOutCards here.
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(callCard.cards, mycards, _cardPrefab_M, cardTypeId, 
                    bombTypeId, sound, 0,0,false, callCard.sortCards, 0, callCard.stickCardTimes);
                // tipCom keeps each opponent's remaining card count, and UpdateCardsNum below
                // shows the same value on the seat.
                tipCom.leftSeatCard = callCard.handCards.Count; 
                if (isPlayBomb)
                {
                    yield return new WaitForSeconds(2.0f);
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                }
                leftoperaCom.ShowCardScore(callCard.addMulti,callCard.plusStickMulti,callCard.plusBombMulti,callCard.tableMultiTotal);
                outCardPos = leftoperaCom.GetOutCardPos();
                spineParent = leftoperaCom.GetSpineParent();
                spineParent_konglong = leftoperaCom.GetKonglongSpineParent();
                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                gender = MonoSingleton<TALVARIOManager>.Instance.leftGender;
                // Left seat's plays replace outCardsLastPerson, right seat's replace
                // outCardsNextPerson and opposite seat's replace outCardsOppositePerson; each
                // entry of callCard.outCards is converted on its own, so two entries give a list
                // of two card-info lists. The own seat updates none of these.
                Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
                for (int i = 0; i < callCard.outCards.Count; i++)
                {
                    var cardsInfo = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                    Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Add(cardsInfo);
                }
                if (callCard.handCards.Count == 0)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, destroyTime: 2f);
                }
            }
            else if (callCard.seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                string sound = GetBombSound(MonoSingleton<TALVARIOManager>.Instance.rightGender, false, bombTypeId);
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(callCard.cards, mycards, _cardPrefab_M, cardTypeId, 
                    bombTypeId, sound,0,0,false, callCard.sortCards, 0, callCard.stickCardTimes);
                tipCom.rightSeatCard = callCard.handCards.Count;
                if (isPlayBomb)
                {
                    yield return new WaitForSeconds(2.0f);
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                }
                rightoperaCom.ShowCardScore(callCard.addMulti,callCard.plusStickMulti,callCard.plusBombMulti,callCard.tableMultiTotal);
                outCardPos = rightoperaCom.GetOutCardPos();
                spineParent = rightoperaCom.GetSpineParent();
                spineParent_konglong = rightoperaCom.GetKonglongSpineParent();
                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                gender = MonoSingleton<TALVARIOManager>.Instance.rightGender;
                Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
                for (int i = 0; i < callCard.outCards.Count; i++)
                {
                    var cardsInfo = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                    Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Add(cardsInfo);
                }
                if (callCard.handCards.Count == 0)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, destroyTime: 2f);
                }
            }
            else if (callCard.seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                string sound = GetBombSound(MonoSingleton<TALVARIOManager>.Instance.oppositeGender, false, bombTypeId);
                oppositeoperaCom.ClearOutCards();
                oppositeoperaCom.OutCardsHandler(callCard.cards, mycards, _cardPrefab_M, cardTypeId, 
                    bombTypeId, sound,0,0,false, callCard.sortCards, 0, callCard.stickCardTimes);
                tipCom.oppositeSeatCard = callCard.handCards.Count;
                if (isPlayBomb)
                {
                    yield return new WaitForSeconds(2.0f);
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                }
                oppositeoperaCom.ShowCardScore(callCard.addMulti,callCard.plusStickMulti,callCard.plusBombMulti,callCard.tableMultiTotal);
                outCardPos = oppositeoperaCom.GetOutCardPos();
                spineParent = oppositeoperaCom.GetSpineParent();
                spineParent_konglong = oppositeoperaCom.GetKonglongSpineParent();
                oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                gender = MonoSingleton<TALVARIOManager>.Instance.oppositeGender;
                Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
                for (int i = 0; i < callCard.outCards.Count; i++)
                {
                    var cardsInfo = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                    Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Add(cardsInfo);
                }
                if (callCard.handCards.Count == 0)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", oppositePlayerHead.fxHeadUiPos, destroyTime: 2f);
                }
            }

            // A play with no cards stops here after its seat work, leaving any tie spine as it
            // was.
            if (callCard.cards == null || callCard.cards.Count == 0)
            {
                yield break;
            }
            // Stuck-card path: tieCard appears at the seat's out position and glides in 0.2s to
            // the BoneFollower child of the dizhu spine, or of the kong long spine when that one
            // is active. Both spines need a child named BoneFollower, since Transform.Find returns
            // null otherwise.
            if (callCard.stickCardTimes > 0)
            {
                Vector3 tieSpinePos = tieDizhuSpine.transform.Find("BoneFollower").position;

                tieCard.transform.position = outCardPos;
                tieCard.SetActiveEx(true);

                if (tieKongLongSpine.gameObject.activeSelf)
                {
                    tieSpinePos = tieKongLongSpine.transform.Find("BoneFollower").position;
                }
                tieCard.transform.DOMove(tieSpinePos, 0.2f);
                
                
                
                // PlayTieVoice plays nothing when stickCardTimes is 0, but this branch only runs
                // for values above 0.
                PlayTieVoice(gender,callCard.stickCardTimes);
                TALVARIOTableFxCtrl.Instance.PlayFx_CiTie_Tie(CITIE_EFFECT, effectPoolTrans);
                SoundMgr.Instance.PlayVoice($"qiwang_card_tie_citie");
                // The 0.3s wait lets the 0.2s move finish before tieCard is hidden. Each active
                // spine then plays "tie" and is deactivated in turn before a new one is shown.
                yield return new WaitForSeconds(0.3f);
                tieCard.gameObject.SetActiveEx(false);
                if (tieDizhuSpine.gameObject.activeSelf)
                {
                    tieDizhuSpine.AnimationState.SetAnimation(0, "tie", false);
                    yield return new WaitForSeconds(0.83f);
                    tieDizhuSpine.gameObject.SetActiveEx(false);
                }

                if (tieKongLongSpine.gameObject.activeSelf)
                {
                    tieKongLongSpine.AnimationState.SetAnimation(0, "tie", false);
                    yield return new WaitForSeconds(1);
                    tieKongLongSpine.gameObject.SetActiveEx(false);
                }

                // The spine is first parented to the seat anchor and zeroed so it takes that
                // anchor's world position; setting transform.parent again keeps world position, so
                // it stays at the seat while living under FXBox.
                if (isPlayBomb)
                {
                    tieKongLongSpine.transform.parent = spineParent_konglong;
                    tieKongLongSpine.transform.localPosition = Vector3.zero;
                    tieKongLongSpine.transform.parent = FXBox;
                    tieKongLongSpine.gameObject.SetActiveEx(true);
                    tieKongLongSpine.AnimationState.SetAnimation(0, "start", false);
                    yield return new WaitForSeconds(1.66f);
                    tieKongLongSpine.AnimationState.SetAnimation(0, "loop", true);
                }
                else
                {
                    tieDizhuSpine.transform.parent = spineParent;
                    tieDizhuSpine.transform.localPosition = Vector3.zero;
                    tieDizhuSpine.transform.parent = FXBox;
                    tieDizhuSpine.gameObject.SetActiveEx(true);
                    // Random.Range with ints excludes the upper bound, giving 0 to 9; only 1 picks
                    // the full "start" (about a 1 in 10 chance, 0.467s wait), and the other nine
                    // values pick "start_xiao" with a 1.6s wait before "loop".
                    int randomNum = UnityEngine.Random.Range(0, 10);
                    if (randomNum == 1)
                    {
                        tieDizhuSpine.AnimationState.SetAnimation(0, "start", false);
                        yield return new WaitForSeconds(0.4670f);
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
                // Without stuck cards the old spines play "end" (0.43s dizhu, 1s kong long)
                // instead of "tie", then the same spine for this play type is placed and started
                // with "start" and a fixed wait.
                if (tieDizhuSpine.gameObject.activeSelf)
                {
                    tieDizhuSpine.AnimationState.SetAnimation(0, "end", false);
                    yield return new WaitForSeconds(0.43f);
                    tieDizhuSpine.gameObject.SetActiveEx(false);
                }

                if (tieKongLongSpine.gameObject.activeSelf)
                {
                    tieKongLongSpine.AnimationState.SetAnimation(0, "end", false);
                    yield return new WaitForSeconds(1);
                    tieKongLongSpine.gameObject.SetActiveEx(false);
                }

                if (isPlayBomb)
                {
                    tieKongLongSpine.transform.parent = spineParent_konglong;
                    tieKongLongSpine.transform.localPosition = Vector3.zero;
                    tieKongLongSpine.transform.parent = FXBox;
                    tieKongLongSpine.gameObject.SetActiveEx(true);
                    tieKongLongSpine.AnimationState.SetAnimation(0, "start", false);
                    yield return new WaitForSeconds(1.66f);
                    tieKongLongSpine.AnimationState.SetAnimation(0, "loop", true);
                }
                else
                {
                    tieDizhuSpine.transform.parent = spineParent;
                    tieDizhuSpine.transform.localPosition = Vector3.zero;
                    tieDizhuSpine.transform.parent = FXBox;
                    tieDizhuSpine.gameObject.SetActiveEx(true);
                    tieDizhuSpine.AnimationState.SetAnimation(0, "start", false);
                    yield return new WaitForSeconds(1.6f);
                    tieDizhuSpine.AnimationState.SetAnimation(0, "loop", true);
                }
            }
        }



        /// <summary>
        /// 七王结算
        /// </summary>
        /// <param name="winSeatId">赢家座次</param>
        /// <param name="loseSeatIds">输家座次</param>
        /// <param name="winLoseChips">输赢金额</param>
        private IEnumerator QiwangTrickSettle(int winSeatId,List<int> loseSeatIds,Dictionary<string, QiWangTrickSettle> winLoseChips)
        {
            // Timeline of about 3.2s plus EndBomb: the clone flies from scoreEff to the winner and
            // the table score is set to 1 at launch; after 1.3s the lightning plays, after 0.6s
            // more the chip-bag settlement is awaited, and after another 1.3s the scores fly.
            DoFlyGuangDian(scoreEff.transform, winSeatId, resetTableScore: true,
                loseChips: winLoseChips);                                       //飞特效 
            yield return new WaitForSeconds(1.3f);
            // playingEffectCount is raised only around the lightning and EndBomb, so other code
            // reading it sees this settlement as busy only for that stretch.
            playingEffectCount++;
            TALVARIOTableFxCtrl.Instance.PlayShandianFly(winSeatId, loseSeatIds);
            yield return new WaitForSeconds(0.6f);
            yield return _chipBagCom.EndBomb(winSeatId, loseSeatIds, winLoseChips);    //播放炸弹结算                                              
            playingEffectCount--;
            yield return new WaitForSeconds(1.3f);
            yield return TrickSettleScoreFly(winLoseChips);                //飞分数特效
        }
        
        //检查七王手牌是否有铁
        private void CheckHandCardsTie(List<int> outCards, int topCardTypeId, int topBombTypeId)
        {
            // Null or empty input leaves all cards as they were, without clearing earlier tie
            // marks.
            if (outCards == null || outCards.Count == 0)
            {
                return;
            }
            
            // -1 means no tie point. Only table types 1, 2 and 13 can set one, and the pattern's
            // point is dropped when it equals CARD_7_POINT.
            int talvarioTiePoint = -1;
            // The pattern is read with the table's wild card set, so its Point is what the
            // analyser sees with wilds counted.
            var pattern = TALVARIOCardAnalyser.GetPattern(outCards,MonoSingleton<TALVARIOManager>.Instance.allWildSet,false);
            if (topCardTypeId == 1)                                                              //单
            {
                talvarioTiePoint = pattern.Point;
                if (talvarioTiePoint == TALVARIOCardAnalyser.CARD_7_POINT)
                {
                    talvarioTiePoint = -1;
                }
            }
            else if (topCardTypeId == 2)                                                              //对
            {
                talvarioTiePoint = pattern.Point;
                if (talvarioTiePoint == TALVARIOCardAnalyser.CARD_7_POINT)
                {
                    talvarioTiePoint = -1;
                }
            }
            else if (topCardTypeId == 13)                                             //桌牌炸弹
            {
               
                // A type 13 table bomb of bomb type 5 never gives a tie point; any other bomb type
                // uses the pattern point like single and pair.
                if (topBombTypeId == 5)
                {
                    talvarioTiePoint = -1;
                }
                else
                {
                    talvarioTiePoint = pattern.Point;
                    if (talvarioTiePoint == TALVARIOCardAnalyser.CARD_7_POINT)
                    {
                        talvarioTiePoint = -1;
                    }
                }
            }

            if (talvarioTiePoint == -1)
            {
                return;
            }
            
            // Only active cards are touched, and each is set on or off, so earlier marks are
            // cleared too; with a point of 9, every active card of point 9 gets ShowTieAnim(true)
            // and the rest get false.
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (mycardslist[i].gameObject.activeSelf)
                {
                    mycardslist[i].ShowTieAnim(mycardslist[i].cardPoint == talvarioTiePoint);
                }
            }
        }
        
        /// <summary>
        /// endFlag is checked against all four seat ids with separate ifs, so a later match wins.
        /// With no match and no 0, the clone flies to world origin and eff stays bianchengqiuEff.
        /// endFlag 0 sends it to scoreEff instead, and the reset of the table score is skipped.
        /// </summary>
        public void DoFlyGuangDian(Transform start, int endFlag, bool isDestroy = false,bool resetTableScore = false, Dictionary<string, QiWangTrickSettle> loseChips = null,long tableScore = 0,int addScore = 0,bool isFinal = false)
        {
            Vector3 endPos = Vector3.zero;
            GameObject eff = bianchengqiuEff.gameObject;
            
            if (endFlag == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                endPos = leftPlayerHead._scoreRoot.transform.position;
                eff = leftPlayerHead._scoreCellectEff;
            }

            if (endFlag == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                endPos = rightPlayerHead._scoreRoot.transform.position;
                eff = rightPlayerHead._scoreCellectEff;
            }

            if (endFlag == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                endPos = oppositePlayerHead._scoreRoot.transform.position;
                eff = oppositePlayerHead._scoreCellectEff;
            }

            if (endFlag == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                endPos = myPlayerHead._scoreRoot.transform.position;
                eff = myPlayerHead._scoreCellectEff;
            }

            if (endFlag == 0)
            {
                var canvas = transform;
                // A fresh clone of bianchengqiuEff is made under this view for each call and
                // starts at start's position. On arrival after 0.3s the target's collect effect is
                // hidden and the clone is destroyed or only hidden, following isDestroy.
                Transform flyEffect = Instantiate(bianchengqiuEff, canvas);
                flyEffect.position = start.position;
                flyEffect.gameObject.SetActiveEx(true);
                flyEffect.DOMove(scoreEff.transform.position, 0.3f).OnComplete(delegate
                {
                    eff.gameObject.SetActiveEx(false);

                    if (isDestroy)
                    {
                        DestroyImmediate(flyEffect.gameObject);                                   
                    }
                    else
                    {
                        flyEffect.gameObject.SetActiveEx(false);                                   
                    }
                });
            }
            else
            {
                var canvas = transform;
                Transform flyEffect = Instantiate(bianchengqiuEff, canvas);
                flyEffect.position = start.position;
                flyEffect.gameObject.SetActiveEx(true);
                
                if (resetTableScore)
                {
                    // The score is set when the flight starts, not when it lands.
                    SetTableScore(1);                                                          //游戏桌面分数重置为 1
                } 
                
                flyEffect.DOMove(endPos, 0.3f).OnComplete(delegate
                {
                    eff.gameObject.SetActiveEx(false);
                    
                    if (isDestroy)
                    {
                        DestroyImmediate(flyEffect.gameObject);                                     //销毁飞出去的特效
                    }
                    else
                    {
                        flyEffect.gameObject.SetActiveEx(false);                                    //隐藏飞出去的特效
                    }
                });
            }

            // start is destroyed or hidden right after the tween is set up; the clone already
            // copied its position. From QiwangTrickSettle, start is scoreEff with isDestroy false,
            // so scoreEff is only hidden.
            if (isDestroy)
            {
                DestroyImmediate(start.gameObject);
            }
            else
            {
                start.gameObject.SetActiveEx(false);
            }
        }
        
        /// <summary>
        /// 七王游戏桌面分数飞行特效
        /// </summary>
        /// <param name="loseChips"></param>
        /// <returns></returns>
        public IEnumerator TrickSettleScoreFly(Dictionary<string, QiWangTrickSettle> loseChips, bool isFinal = false)
        {
            // Keys must be numeric seat ids, as Int32.Parse throws on anything else. Keys that
            // match no seat are skipped without error.
            for (int i = 0; i < loseChips.Count; i++)
            {
                var player = loseChips.ElementAt(i);
                int seatId = Int32.Parse(player.Key);
                long deltaScore = player.Value.deltaChip;
                long finalScore = player.Value.finalChip;
                // Each seat shows its delta with FlyScore and animates its coin display to
                // finalChip in a coroutine that is started but not awaited; only the own seat
                // passes true to the reset.
                if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                {
                    myoperaCom.FlyScore(deltaScore, 0);
                    StartCoroutine(myPlayerHead.ResetPlayerTCoinCoroutine(finalScore,true));
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                {
                    leftoperaCom.FlyScore(deltaScore, 0);
                    StartCoroutine(leftPlayerHead.ResetPlayerTCoinCoroutine(finalScore));
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                {
                    rightoperaCom.FlyScore(deltaScore, 0);
                    StartCoroutine(rightPlayerHead.ResetPlayerTCoinCoroutine(finalScore));
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                {
                    oppositeoperaCom.FlyScore(deltaScore, 0);
                    StartCoroutine(oppositePlayerHead.ResetPlayerTCoinCoroutine(finalScore));
                }
            }

            // Returns after one frame, while the coin coroutines started above may still be
            // running.
            yield return null;
        }
        
        /// <summary>
        /// Builds the voice key from the count and sex: sex 0 is male, any other value is female,
        /// so tieNum 2 with sex 1 plays "qiwang_voice_tie2_female". A count of 0 plays nothing.
        /// </summary>
        private void PlayTieVoice(int sex,int tieNum)
        {
            if (tieNum == 0)
            {
                return;
            }
            if (sex == 0)
            {
                SoundMgr.Instance.PlayVoice($"qiwang_voice_tie{tieNum}_male");
            }
            else
            {
                SoundMgr.Instance.PlayVoice($"qiwang_voice_tie{tieNum}_female");
            }
        }
        
        #endregion

        #region 逻辑处理
        
        /// <summary>
        /// Bomb types 3, 4 and 2 map to fixed talvario keys, type 5 is checked separately and maps
        /// to the hongtianpao voice key, and every other type gives an empty string.
        /// </summary>
        private string GetBombSound(int sex,bool isMine,int outBombType)
        {
            string sound = "";
            if (outBombType == 3)
            {
                sound = "talvario_bomb_3xing";
            }
            else if (outBombType == 4)
            {
                sound = "talvario_bomb_4xing";
            }
            else if (outBombType == 2)
            {
                sound = "talvario_bomb_wangzha";
            }

            if (outBombType == 5)
            {
                if (sex == 0)
                {
                    sound = "qiwang_voice_hongtianpao_male";
                }
                else
                {
                    sound = "qiwang_voice_hongtianpao_male";
                }
            }
            return sound;
        }


        /// <summary>
        /// 得到流水 原因和类型
        /// </summary>
        /// <param name="str"></param>
        /// <param name="reason"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private void GetFlowReasonAndType(string str, out string reason, out string type)
        {
            // Splits on full-width brackets, using the first of each. "Gift（Daily）x" gives reason
            // "Gift" and type "Daily", and text after the closing bracket is dropped. With no
            // opening bracket, or with the first closing bracket before it, the whole string is
            // the reason and type is "data_is_null".
            int left = str.IndexOf("（");
            int right = str.IndexOf("）");
            if (left > -1 && right > left)
            {
                reason = str.Substring(0, left);
                type = str.Substring(left + 1, (right - left - 1));
            }
            else
            {
                reason = str;
                type = "data_is_null";
            }
        }



        private void SetPlayerChongzhizhong(int seatId, int time)
        {
           
           // For the own seat, a revive gift window opens only outside replays and when
           // bankruptInfo and its reviveBundle exist: two new products open the B view, one opens
           // the C view, and any other count opens nothing.
           if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)                                                           //可重置场景(我破产)       
            {
                if (MonoSingleton<TALVARIOManager>.Instance.bankruptInfo != null && MonoSingleton<TALVARIOManager>.Instance.bankruptInfo.reviveBundle != null && !MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    ResurgenceGiftData reviveBundle = MonoSingleton<TALVARIOManager>.Instance.bankruptInfo.reviveBundle;
                    if (reviveBundle.newProducts.Count == 2)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISJTResurgenceGiftBView>();
                    }
                    else if (reviveBundle.newProducts.Count == 1)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISJTResurgenceGiftCView>();
                    }
                }
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)                                                   //右边玩家
            {
                // Other seats hide their pass marker, start the recharge countdown of time seconds
                // in SS format and stop any payment countdown, so only one of the two runs at a
                // time.
                rightoperaCom.HideBuchu();
                //右侧玩家
                rightPlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS, -1, null, null, null, null, true);
                rightPlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)                                                //对家玩家
            {
                oppositeoperaCom.HideBuchu();
                //对家玩家
                oppositePlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS, -1, null, null, null, null, true);  
                oppositePlayerHead.zhifuZhongText.Stop();
            }
            else if(seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)                                                     //左边玩家
            {
                leftoperaCom.HideBuchu();
                //左侧玩家
                leftPlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS, -1, null, null, null, null, true);  
                leftPlayerHead.zhifuZhongText.Stop();
            }
        }
        
        private void SetPlayerNormal(int seatId, long curChip, int goldBellCount)
        {
            // The own seat only refreshes its coin display and caches the value in curSelfChip;
            // other seats also stop both countdowns before showing curChip.
            if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                myPlayerHead.ResetPlayerTCoin(curChip,true);
                curSelfChip = curChip;
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)                                                   //右边玩家
            {
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Stop();
                rightPlayerHead.ResetPlayerTCoin(curChip);

            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)                                                //对家玩家
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Stop();
                oppositePlayerHead.ResetPlayerTCoin(curChip);

            }
            else if(seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)                                                     //左边玩家
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                leftPlayerHead.zhifuZhongText.Stop();
                leftPlayerHead.ResetPlayerTCoin(curChip);

            }
        }

        private void SetPlayerRenshu(int seatId)
        {
            //自己认输
            if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                // Giving up on the own seat logs a qwBankrupt analytics event tagged with the
                // current room id, and outside replays it also zeros the local user's chip
                // balance.
                string[] extraData = {"card1", "give_up", "card11", MonoSingleton<RoomMgr>.Instance.curRoomId.ToString()};
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "qwBankrupt", extraData);
                
                if (!MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    var userData = UserData.Instance;
                    userData.chip = 0;
                }
                
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                // Other seats only have their recharge and payment countdowns stopped.
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Stop();
            }
            else if(seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                leftPlayerHead.zhifuZhongText.Stop();
            }
        }
        private void SetPlayerZhifuzhong(int seatId, int time)
        {
            if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                // If neither revive gift window is open on the own seat, a bankrupt_process
                // message goes to the server with room, table and seat ids and the method returns;
                // with either window open it does nothing.
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISJTResurgenceGiftBView>() && !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISJTResurgenceGiftCView>())
                {
                    TableMsgSender.Instance.SendBankrupt("bankrupt_process", MonoSingleton<RoomMgr>.Instance.curRoomId,
                        MonoSingleton<TALVARIOManager>.Instance.tableInfo.tableId, MonoSingleton<TALVARIOManager>.Instance.mySeatId);
                    QDebug.LogError("no revive view, bankrupt!");
                    return;
                }
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)                                                   //右边玩家
            {
                // Other seats swap the recharge countdown for the payment countdown of time
                // seconds. The left seat also forces the payment text object active before
                // starting it.
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS, -1, null, null, null, null, true);
            }
            else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)                                                //对家玩家
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS, -1, null, null, null, null, true);
            }
            else if(seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)                                                     //左边玩家
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                leftPlayerHead.zhifuZhongText.gameObject.SetActive(true);
                leftPlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS, -1, null, null, null, null, true);
            }
        }

        /// <summary>
        /// Waits one frame, then replaces every card under lastCardTrans/outCardList with shatter
        /// effects; with no lastCardTrans set it does nothing.
        /// </summary>
        private IEnumerator ShatterCards()
        {
            yield return null;
            if (lastCardTrans != null)
            {
                Transform outCardList = lastCardTrans.Find("outCardList");
                // The count is read before destroying. Object.Destroy takes effect at end of
                // frame, so GetChild(i) stays valid through the loop.
                float childCnt = outCardList.childCount;
                Transform outCardEff = lastCardTrans.Find("outCardEff");
                for (int i = 0; i < childCnt; i++)
                {
                    Destroy(outCardList.GetChild(i).gameObject);
                }

                for (int i = 0; i < childCnt; i++)
                {
                    // One effect per destroyed card is played at outCardEff; Random.Range(1, 3)
                    // with ints gives 1 or 2, choosing between two prefab variants.
                    string path = string.Format("{0}{1}.prefab", "DDZ_UI_HeiPai_TY/Hei", UnityEngine.Random.Range(1, 3));
                    TALVARIOTableFxCtrl.Instance.PlayFx(path, outCardEff, 3);    //炸弹特效
                }
            }
        }
        
        public void CheckShowTargetTask()
        {
            // The child count decides first setup: with no children the button view component is
            // added to the node, otherwise the existing component is asked to refresh.
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                this.targetTaskNode.gameObject.SetActiveEx(true);
                if (this.targetTaskNode.childCount < 1)
                {
                    this.targetTaskNode.gameObject.AddComponent<UITargetTaskBtnView>();
                }
                else
                {
                    this.targetTaskNode.gameObject.GetComponent<UITargetTaskBtnView>().RefrashUI();
                }
            }
            else
            {
                this.targetTaskNode.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Hides the target task node whatever CheckShowTargetTask last decided.
        /// </summary>
        public void HideTargetTask()
        {
            this.targetTaskNode.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 设置玩家破产
        /// </summary>
        /// <param name="bankruptSeatIds"></param>
        private void SetPlayerBankrupt(List<int> bankruptSeatIds)
        {
            // Each listed seat gets opera state 21. The own seat also clears open windows, turns
            // auto-play off, sets the manager's isBankrupt flag and moves the bottom and top bars
            // to their states. An empty list or unknown seat ids change nothing.
            foreach (int seatId in bankruptSeatIds)
            {
                if (MonoSingleton<TALVARIOManager>.Instance.mySeatId == seatId)
                {
                    ClearWinds();
                    TuoguanStateSet(false);
                    MonoSingleton<TALVARIOManager>.Instance.isBankrupt = true;                                                    //破产记录
                    myoperaCom.UpdateState(21);
                    bottomCom.UpdateState(198);
                    topCom.UpdateState(10);
                }
                else if (MonoSingleton<TALVARIOManager>.Instance.leftSeatId == seatId)
                {
                    leftoperaCom.UpdateState(21);
                }
                else if (MonoSingleton<TALVARIOManager>.Instance.rightSeatId == seatId)
                {
                    rightoperaCom.UpdateState(21);
                }
                else if (MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId == seatId)
                {
                    oppositeoperaCom.UpdateState(21);
                }
            }
        }

        #endregion
    }
}
