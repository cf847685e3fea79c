/*
 * Shows the results of server messages on the four-seat table: bomb charges with the bankruptcy
 * and revive steps that follow, continue choices, game wins, and a bomb-count animation. Each
 * handler finds the seat component (my, left, right or opposite) by comparing a 1-based seat id
 * with the seat ids on the shared GoFastChipManager, then updates that seat's player info,
 * countdown texts and effects. BoomChargeHandler starts chongZhiZhongText on bankrupt seats;
 * BombChargeResultHandler and ReviveHandler stop it later, and ReviveHandler also writes the
 * eliminated flag into GoFastContrlMgr.PlayerInfos. GameWinHandler, BoomChargeHandler and jizhaeff
 * return IEnumerator, so their waits only take effect when Unity runs them as coroutines.
 */
#define UNITY_ASSERTIONS
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QFramework;
using DDZ.UI;
using DDZ.Table;
using UnityEngine.Networking;

namespace DDZ.UI
{
    public partial class UITableGoFastChip : UITableBaseView
    {
        /// <summary>
        /// Handles the outcome of a bomb charge for one seat, where a result of 1 counts as
        /// success. The local seat only gets ShowZaizhan with that boolean. Each other seat first
        /// has both countdown texts stopped, then either ShowZaizhan(true) on success or
        /// SetPlayerEliminated(true) otherwise. A chargeSeatId that matches none of the four seat
        /// ids changes nothing.
        /// </summary>
        private void BombChargeResultHandler(TableRunBombChargeResultCmdResult bombChargeResult)
        {
            if (bombChargeResult.chargeSeatId == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
            {
                // Any result other than 1, such as 0 or 2, passes false here.
                myoperaCom.ShowZaizhan(bombChargeResult.result == 1);
            }
            else if (bombChargeResult.chargeSeatId == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
            {
                // chongZhiZhongText is started for bankrupt seats in BoomChargeHandler, so both
                // texts are stopped before the outcome replaces them.
                leftoperaCom.playerinfo.zhifuZhongText.Stop();
                leftoperaCom.playerinfo.chongZhiZhongText.Stop();
                if (bombChargeResult.result == 1)
                {
                    leftoperaCom.ShowZaizhan(true);
                }
                else
                {
                    // Any result other than 1 eliminates the seat. The local-seat branch above
                    // never calls SetPlayerEliminated.
                    leftoperaCom.playerinfo.SetPlayerEliminated(true);
                }
            }
            else if (bombChargeResult.chargeSeatId == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
            {
                rightoperaCom.playerinfo.zhifuZhongText.Stop();
                rightoperaCom.playerinfo.chongZhiZhongText.Stop();
                if (bombChargeResult.result == 1)
                {
                    rightoperaCom.ShowZaizhan(true);
                }
                else
                {
                    rightoperaCom.playerinfo.SetPlayerEliminated(true);
                }
            }
            else if (bombChargeResult.chargeSeatId == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
            {
                oppositeoperaCom.playerinfo.zhifuZhongText.Stop();
                oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
                if (bombChargeResult.result == 1)
                {
                    oppositeoperaCom.ShowZaizhan(true);
                }
                else
                {
                    oppositeoperaCom.playerinfo.SetPlayerEliminated(true);
                }
            }
        }
        /// <summary>
        /// continueId indexes _continueVoiceList, so it must be a valid index. The entry is used as
        /// a format string with "_female" for sex 1 or "_male" for sex 0. Any other sex value
        /// leaves the entry unformatted. Example: continueId 1 and sex 0 plays
        /// "bdk_chengshengzhuiji", then entry 1 formatted with "_male".
        /// </summary>
        private void PlayContinueVoice(int continueId, int sex)
        {
            string continueStr = _continueVoiceList[continueId];
            if (sex == 1)
            {
                continueStr = string.Format(continueStr, "_female");
            }
            if (sex == 0)
            {
                continueStr = string.Format(continueStr, "_male");
            }
            // Only id 1 picks the first fixed clip. Every other id, including 0, plays the second
            // one before the gendered line.
            if (continueId == 1)
            {
                SoundMgr.Instance.PlayVoice("bdk_chengshengzhuiji");
            }
            else
            {
                SoundMgr.Instance.PlayVoice("bdk_jianhaojiushou");
            }
            SoundMgr.Instance.PlayVoice(continueStr);
        }
        /// <summary>
        /// isContinue does two jobs: it indexes the continue voice list and acts as a flag. A value
        /// of 1 shows ShowXuzhan(true). A value of 0 shows ShowXuzhan(false) and also plays
        /// ShowTouYouAni with the message's rank. The seat's gender comes from the matching gender
        /// field on GoFastChipManager.
        /// </summary>
        private void ContinueHandler(GoFastChipContinueInfo continueInfo)
        {
            if (continueInfo.seatId == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
            {
                PlayContinueVoice(continueInfo.isContinue, MonoSingleton<GoFastChipManager>.Instance.myGender);
                // The xuzhan countdown and node are cleared before the choice is shown, so the
                // waiting state does not stay on screen beside the result.
                myoperaCom.playerinfo.xuzhanZhongText.Stop();
                myoperaCom.playerinfo.xuzhan.SetActiveEx(false);
                myoperaCom.ShowXuzhan(continueInfo.isContinue == 1);
                if (continueInfo.isContinue == 0)
                {
                    // All seats share the same prefabs and parent node. Only the rank differs
                    // between calls.
                    myoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, continueInfo.rank);
                }
            }
            else if (continueInfo.seatId == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
            {
                PlayContinueVoice(continueInfo.isContinue, MonoSingleton<GoFastChipManager>.Instance.leftGender);
                leftoperaCom.playerinfo.xuzhanZhongText.Stop();
                leftoperaCom.playerinfo.xuzhan.SetActiveEx(false);
                leftoperaCom.ShowXuzhan(continueInfo.isContinue == 1);
                if (continueInfo.isContinue == 0)
                {
                    leftoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, continueInfo.rank);
                }
            }
            else if (continueInfo.seatId == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
            {
                PlayContinueVoice(continueInfo.isContinue, MonoSingleton<GoFastChipManager>.Instance.rightGender);
                rightoperaCom.playerinfo.xuzhanZhongText.Stop();
                rightoperaCom.playerinfo.xuzhan.SetActiveEx(false);
                rightoperaCom.ShowXuzhan(continueInfo.isContinue == 1);
                if (continueInfo.isContinue == 0)
                {
                    rightoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, continueInfo.rank);
                }
            }
            else if (continueInfo.seatId == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
            {
                PlayContinueVoice(continueInfo.isContinue, MonoSingleton<GoFastChipManager>.Instance.oppositeGender);
                oppositeoperaCom.playerinfo.xuzhanZhongText.Stop();
                oppositeoperaCom.playerinfo.xuzhan.SetActiveEx(false);
                oppositeoperaCom.ShowXuzhan(continueInfo.isContinue == 1);
                if (continueInfo.isContinue == 0)
                {
                    oppositeoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, continueInfo.rank);
                }
            }
            // The hide runs on all four seats after the delay, whichever seat matched and even
            // when none did. A continue message for one seat can therefore hide another seat's
            // display if their delays overlap.
            GameCommon.DelayExecute(1, (obj) =>
            {
                myoperaCom.HideXuzhan();
                leftoperaCom.HideXuzhan();
                rightoperaCom.HideXuzhan();
                oppositeoperaCom.HideXuzhan();
            });
        }
        /// <summary>
        /// Plays the end-of-game sequence in a fixed order. It first resets the UI state, then
        /// waits, locks the head buttons, switches the audio and reveals the other three seats'
        /// remaining cards. Next it runs the settlement effect to completion and finally opens the
        /// settlement UI. On a final win, MatchEndHandler runs and all four seats move to state
        /// 199; otherwise only the local seat changes state.
        /// </summary>
        private IEnumerator GameWinHandler(TableCallGameWin gameWin, bool isFinalGameWin)
        {
            ClearWinds();
            bottomCom.UpdateStat(20);
            myoperaCom.TuoguanHandler(false);
            if (isFinalGameWin)
            {
                MatchEndHandler();
                myoperaCom.UpdateState(199);
                leftoperaCom.UpdateState(199);
                rightoperaCom.UpdateState(199);
                oppositeoperaCom.UpdateState(199);
            }
            else
            {
                myoperaCom.UpdateState(199);
            }
            // A positive winSeatId adds 2.6 s to the 1.3 s below. For example, winSeatId 3 waits
            // 3.9 s in total before the cards appear, while 0 waits 1.3 s.
            if (gameWin.winSeatId>0)
            {
                yield return new WaitForSeconds(2.6f);
            }
            yield return new WaitForSeconds(1.3f);
            leftoperaCom.playerinfo.SwitchHeadClick(false);
            rightoperaCom.playerinfo.SwitchHeadClick(false);
            oppositeoperaCom.playerinfo.SwitchHeadClick(false);
            myoperaCom.playerinfo.SwitchHeadClick(false);
            SoundMgr.Instance.MuteBGInTime(6);
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            SoundMgr.Instance.PlayVoice("victory");
            List<int> cardList = new List<int>();
            // Cards are looked up with seatId - 1, so the seat ids must be 1-based and
            // gameWin.cards must hold an entry at each seat's index (rightSeatId 2 reads
            // cards[1]). A null or empty entry leaves that seat untouched. The local seat's cards
            // are not redrawn. The opposite seat is redrawn without
            // OutCardsTransChangePosOnJieSuan, unlike left and right.
            if (gameWin.cards != null && gameWin.cards.Count>0)
            {
                cardList = gameWin.cards[MonoSingleton<GoFastChipManager>.Instance.rightSeatId - 1];
                if (cardList != null && cardList.Count > 0)
                {
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OutCardsTransChangePosOnJieSuan();
                    rightoperaCom.OutCardsHandler(cardList, _cardPrefab_M, true);
                }
                cardList = gameWin.cards[MonoSingleton<GoFastChipManager>.Instance.leftSeatId - 1];
                if (cardList != null && cardList.Count > 0)
                {
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OutCardsTransChangePosOnJieSuan();
                    leftoperaCom.OutCardsHandler(cardList, _cardPrefab_M, true);
                }
                cardList = gameWin.cards[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId - 1];
                if (cardList != null && cardList.Count > 0)
                {
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OutCardsHandler(cardList, _cardPrefab_M, true);
                }
            }
            // Yielding the IEnumerator makes the coroutine run the effect to its end before going
            // on. The effects are read from the manager's gameWinData rather than from gameWin.
            yield return PlayJiesuanEffect(MonoSingleton<GoFastChipManager>.Instance.gameWinData.roleEffects);
            
            // Both branches check that the table window is still active, so no settlement UI opens
            // if the table closed during the waits above. isShowWindow decides whether
            // GoFastChipJiesuanMgr parses the result or UIJiesuanGoFastChip opens directly.
            if (gameWin.isShowWindow)
            {
                ClearWinds();
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGoFastChip>())
                {
                    GoFastChipJiesuanMgr.Instance.ParseMsgGameWin();
                }
            }
            else
            {
                ClearWinds();
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGoFastChip>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanGoFastChip>();
                }
            }
            // canNext is only set after every wait has finished. If the coroutine is stopped
            // early, canNext keeps its previous value.
            canNext = true;
        }
        /// <summary>
        /// Expects bombChargeInfo to hold four entries, where index i belongs to seat id i + 1. The
        /// first pass shows each seat's armour count and counts seats whose userArmour is 1. The
        /// second pass builds the gold-fly data. The last part handles bankruptcy, but only when
        /// bombCharge.bankrupt is set.
        /// </summary>
        private IEnumerator BoomChargeHandler(TableRunBombChargeCmdResult bombCharge)
        {
            int useCount = 0;
            for (int i = 0; i < 4; i++)
            {
                if (i + 1 == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
                {
                    myoperaCom.playerinfo.SetDunNum(bombCharge.bombChargeInfo[i].armourCount);
                }
                else if (i + 1 == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
                {
                    leftoperaCom.playerinfo.SetDunNum(bombCharge.bombChargeInfo[i].armourCount);
                }
                else if (i + 1 == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
                {
                    rightoperaCom.playerinfo.SetDunNum(bombCharge.bombChargeInfo[i].armourCount);
                }
                else if (i + 1 == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
                {
                    oppositeoperaCom.playerinfo.SetDunNum(bombCharge.bombChargeInfo[i].armourCount);
                }
                // This count is taken for every index, whether or not the index matched a seat.
                // For example, two seats using armour still show the node once, for a single 2 s
                // wait.
                if (bombCharge.bombChargeInfo[i].userArmour == 1)
                {
                    useCount++;
                }
            }
            if (useCount > 0)
            {
                DDZ_biaodekuai_dun_use.gameObject.SetActiveEx(true);
                yield return new WaitForSeconds(2f);
            }
            // The node is hidden on both paths. With useCount 0 it is never shown and there is no
            // wait.
            DDZ_biaodekuai_dun_use.gameObject.SetActiveEx(false);
            // Keys 1001, 1002, 1003 and 1004 go to the my, left, right and opposite seats in that
            // order. Each value is [trueDelta, final, 0, 0]. An index that matches no seat id gets
            // no entry.
            Dictionary<int, List<long>> resultGoldFlyInfo = new Dictionary<int, List<long>>();
            for (int i = 0; i < 4; i++)
            {
                BombChargeInfo info = bombCharge.bombChargeInfo[i];
                if (i + 1 == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
                {
                    resultGoldFlyInfo[1001] = new List<long>()
                    {
                        info.trueDelta,
                        info.final,
                        0,
                        0
                    };
                }
                else if (i + 1 == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
                {
                    resultGoldFlyInfo[1002] = new List<long>()
                    {
                        info.trueDelta,
                        info.final,
                        0,
                        0
                    };
                }
                else if (i + 1 == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
                {
                    resultGoldFlyInfo[1003] = new List<long>()
                    {
                        info.trueDelta,
                        info.final,
                        0,
                        0
                    };
                }
                else if (i + 1 == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
                {
                    resultGoldFlyInfo[1004] = new List<long>()
                    {
                        info.trueDelta,
                        info.final,
                        0,
                        0
                    };
                }
            }
            // The gold fly is started without waiting, so the bankruptcy steps below run straight
            // away.
            _GoFastChipTableFxCtrl.PlayFx_ResultGoldFly(resultGoldFlyInfo);
            // Each seat's own bankrupt flag is read with seatId - 1 as the index.
            // bombCharge.bankrupt has to be true for any of them to be checked.
            if (bombCharge.bankrupt)
            {
                int count = 0;
                if (bombCharge.bombChargeInfo[MonoSingleton<GoFastChipManager>.Instance.mySeatId - 1].bankrupt)
                {
                    // The end time is wall-clock based. For example, realtimeSinceStartup 100.0
                    // plus optime 15 gives 115.0, and the same optime is stored as the countdown.
                    // After that, windows are cleared, the revive flow starts and the card
                    // selection is cancelled.
                    Singleton<GoFastContrlMgr>.Instance.GoFastResurgenceGiftEndTime = Time.realtimeSinceStartup + bombCharge.optime;
                    Singleton<GoFastContrlMgr>.Instance.MyReviveCountDown = bombCharge.optime;
                    ClearWinds();
                    Singleton<GoFastContrlMgr>.Instance.GoFastChipEnterRevive();
                    CancelSelectCards();
                    count++;
                }
                if (bombCharge.bombChargeInfo[MonoSingleton<GoFastChipManager>.Instance.leftSeatId - 1].bankrupt)
                {
                    // The other seats show a charging countdown that runs for optime. It is
                    // stopped later by BombChargeResultHandler or ReviveHandler.
                    leftoperaCom.playerinfo.chongZhiZhongText.Play(bombCharge.optime);
                    leftoperaCom.playerinfo.zhifuZhongText.Stop();
                    count++;
                }
                if (bombCharge.bombChargeInfo[MonoSingleton<GoFastChipManager>.Instance.rightSeatId - 1].bankrupt)
                {
                    rightoperaCom.playerinfo.chongZhiZhongText.Play(bombCharge.optime);
                    rightoperaCom.playerinfo.zhifuZhongText.Stop();
                    count++;
                }
                if (bombCharge.bombChargeInfo[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId - 1].bankrupt)
                {
                    oppositeoperaCom.playerinfo.chongZhiZhongText.Play(bombCharge.optime);
                    oppositeoperaCom.playerinfo.zhifuZhongText.Stop();
                    count++;
                }
                // Needs roleEffects with a non-empty roleId, and its effects must be non-null for
                // Contains. "effects_defaultAll" is checked first and passes 1 as the third
                // argument; "effects_default" passes 0.
                if (bombCharge.roleEffects != null && !string.IsNullOrEmpty(bombCharge.roleEffects.roleId))
                {
                    if (bombCharge.roleEffects.effects.Contains("effects_defaultAll"))
                    {
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(bombCharge.roleEffects.roleId, "killAct", 1, 1, "role");
                    }
                    else if (bombCharge.roleEffects.effects.Contains("effects_default"))
                    {
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(bombCharge.roleEffects.roleId, "killAct", 0, 1, "role");
                    }
                }
            }
            // Ends the coroutine after one more frame.
            yield return null;
        }
        /// <summary>
        /// When isRevived is true, the local seat closes the gift view, shows ShowZaizhan, sets
        /// armour and gold (with the extra true flag) and moves to state 30. Other revived seats
        /// also stop both countdown texts. When isRevived is false, the seat is eliminated. In both
        /// cases the matching PlayerInfos entries are updated afterwards.
        /// </summary>
        private void ReviveHandler(GoFastReviveResResult info)
        {
            if (info.isRevived)
            {
            	//复活后修改当前奖池信息
            	Singleton<GoFastContrlMgr>.Instance.curJackpot = info.myJackpot;
                // The jackpot above is updated before this seat check, so it changes even when the
                // revived seat is not the local one.
                if (info.seatId == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastChipResurgencesGiftView>();
                    myoperaCom.ShowZaizhan(true);
                    myoperaCom.playerinfo.SetDunNum(info.armourCount);
                    myoperaCom.playerinfo.NewUpdatePlayerNormalGold(info.chip, true);
                    myoperaCom.UpdateState(30);
                }
                else if (info.seatId == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
                {
                    leftoperaCom.playerinfo.chongZhiZhongText.Stop();
                    leftoperaCom.playerinfo.zhifuZhongText.Stop();
                    leftoperaCom.ShowZaizhan(true);
                    leftoperaCom.playerinfo.SetDunNum(info.armourCount);
                    leftoperaCom.playerinfo.NewUpdatePlayerNormalGold(info.chip);
                }
                else if (info.seatId == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
                {
                    rightoperaCom.playerinfo.chongZhiZhongText.Stop();
                    rightoperaCom.playerinfo.zhifuZhongText.Stop();
                    rightoperaCom.ShowZaizhan(true);
                    rightoperaCom.playerinfo.SetDunNum(info.armourCount);
                    rightoperaCom.playerinfo.NewUpdatePlayerNormalGold(info.chip);
                }
                else if (info.seatId == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
                {
                    oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
                    oppositeoperaCom.playerinfo.zhifuZhongText.Stop();
                    oppositeoperaCom.ShowZaizhan(true);
                    oppositeoperaCom.playerinfo.SetDunNum(info.armourCount);
                    oppositeoperaCom.playerinfo.NewUpdatePlayerNormalGold(info.chip);
                }
            }
            else
            {
                // The local seat does not stop countdown texts here. Its revive countdown is
                // handled by GoFastContrlMgr, which BoomChargeHandler set up.
                if (info.seatId == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
                {
                    myoperaCom.playerinfo.SetPlayerEliminated(true);
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastChipResurgencesGiftView>();
                }
                else if (info.seatId == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
                {
                    leftoperaCom.playerinfo.SetPlayerEliminated(true);
                    leftoperaCom.playerinfo.chongZhiZhongText.Stop();
                    leftoperaCom.playerinfo.zhifuZhongText.Stop();
                }
                else if (info.seatId == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
                {
                    rightoperaCom.playerinfo.SetPlayerEliminated(true);
                    rightoperaCom.playerinfo.chongZhiZhongText.Stop();
                    rightoperaCom.playerinfo.zhifuZhongText.Stop();
                }
                else if (info.seatId == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
                {
                    oppositeoperaCom.playerinfo.SetPlayerEliminated(true);
                    oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
                    oppositeoperaCom.playerinfo.zhifuZhongText.Stop();
                }
            }
            // Every PlayerInfos entry whose seatId matches is updated, with 0 for revived and 1
            // otherwise. This happens even if no seat component matched above.
            for (int i = 0; i < Singleton<GoFastContrlMgr>.Instance.PlayerInfos.Count; i++)
            {
                if (Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i].seatId == info.seatId)
                {
                    if (info.isRevived)
                    {
                        Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i].eliminated = 0;
                    }
                    else
                    {
                        Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i].eliminated = 1;
                    }
                }
            }
        }
        /// <summary>
        /// Random.Range with integer arguments excludes the upper bound, so the index is 0, 1 or 2
        /// and _dawanleVoiceList needs at least three entries. The entry is formatted by sex the
        /// same way as in PlayContinueVoice. The car clip plays before the gendered line, and
        /// paocheEff is hidden again after a 1.5 delay.
        /// </summary>
        private void DaWanLeEffect(int sex)
        {
            int daWanLeVoiceId = UnityEngine.Random.Range(0, 3);
            string daWanLeStr = _dawanleVoiceList[daWanLeVoiceId];
            if (sex == 1)
            {
                daWanLeStr = string.Format(daWanLeStr, "_female");
            }
            if (sex == 0)
            {
                daWanLeStr = string.Format(daWanLeStr, "_male");
            }
            SoundMgr.Instance.PlayVoice("gofast_dawanle_car");
            SoundMgr.Instance.PlayVoice(daWanLeStr);
            paocheEff.SetActiveEx(true);
            GameCommon.DelayExecute(1.5f, (obj) =>
            {
                paocheEff.SetActiveEx(false);
            });
        }
        /// <summary>
        /// num from 1 to 4 chooses which of the four bomb nodes plays. All four nodes are hidden
        /// first, and the parent is shown only when num &gt; 0. For example, num 3 activates
        /// zha3Obj, waits 0.5 s and then 0.4 s, and hides the parent after 0.9 s. Values of 0 or
        /// above 4 activate no node and just wait 0.4 s.
        /// </summary>
        IEnumerator jizhaeff(int num)
        {
            zha1Obj.SetActive(false);
            zha2Obj.SetActive(false);
            zha3Obj.SetActive(false);
            zha4Obj.SetActive(false);
            if (num > 0)
            {
                zhaparentObj.SetActive(true);
            }
            else
            {
                zhaparentObj.SetActive(false);
            }
            zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha2Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha3Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha4Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");

            // Only the node chosen by num ends up with AnimBombCLong. Values outside 1 to 4 keep
            // the clips set just above.
            switch (num)
            {
                case 1:
                    zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 2:
                    zha2Obj.GetComponent<Animation>().clip = zha2Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 3:
                    zha3Obj.GetComponent<Animation>().clip = zha3Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 4:
                    zha4Obj.GetComponent<Animation>().clip = zha4Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                default:
                    break;
            }


            if (num == 1)
            {
                zha1Obj.SetActive(true);
                // Transform.Find returns null when the path is missing, and calling GetComponent
                // on that null throws. Each node must therefore contain both particle children at
                // these paths.
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 2)
            {
                zha2Obj.SetActive(true);
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 3)
            {
                zha3Obj.SetActive(true);
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 4)
            {
                zha4Obj.SetActive(true);
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            // This final wait runs for every num, so the parent stays visible for 0.4 s after the
            // 0.5 s node wait.
            yield return new WaitForSeconds(0.4f);
            zhaparentObj.SetActive(false);
        }
    }
}
