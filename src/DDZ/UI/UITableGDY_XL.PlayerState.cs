/*
 * Player-state part of the four-seat table view: it reacts to bomb, recharge, payment, surrender
 * and bankruptcy events, plays score and chip animations, and resets the table between rounds and
 * when the view is disabled. Almost every method routes a seat id by comparing it with the
 * mySeatId, rightSeatId, oppositeSeatId and leftSeatId held by the shared GDYManager_XL singleton,
 * then updates the matching head or opera component. In most of them an id that matches no seat
 * changes nothing. Round flags, seat ids and the pending action list all live in that singleton,
 * so these methods mutate state that other parts of the table read. A new round is gated through
 * canNext: StartNewGameCoroutine waits for it, takes it, resets every seat, and only then hands
 * control to GDYManager_XL.StartGame.
 */
using DDZ;
using DDZ.Table;
using FMODUnity;
using Newtonsoft.Json;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
    public partial class UITableGDY_XL : UITableBaseView {

        /// <summary>
        /// 炸弹出牌音效
        /// </summary>
        /// <param name="bombLun"></param>
        /// <param name="outBombType"></param>
        /// <returns></returns>
        private string GetBombSound(bool isMine, int bombLun, int outBombType) {
            // Starts as the empty string and is returned unchanged when no branch below matches,
            // e.g. a RootBomb or King round with fewer than BoomFour cards, or an unrecognised
            // bombLun.
            string sound = "";
            // Branches first on the bomb tier (bombLun), then on the out-bomb size; from BoomFour
            // upward all sizes share one sound per tier.
            if (bombLun == (int)GDYBombType.SoftBomb) {
                if (outBombType == (int)GDYOutBombType.BoomTwo) {
                    sound = "gdy_bomb_2";
                } else if (outBombType == (int)GDYOutBombType.BoomThree) {
                    sound = "gdy_bomb_2";
                } else if (outBombType == (int)GDYOutBombType.BoomFour || outBombType >= (int)GDYOutBombType.BoomFive) {
                    sound = "gdy_bomb_2_3";
                }
            } else if (bombLun == (int)GDYBombType.WhiteBomb) {
                // In this tier and the two below it, the sound name also depends on whether the
                // local player played the bomb.
                if (outBombType == (int)GDYOutBombType.BoomTwo) {
                    if (isMine) {
                        sound = "gdy_bomb_3_1_mine";
                    } else {
                        sound = "gdy_bomb_3_1";
                    }
                } else if (outBombType == (int)GDYOutBombType.BoomThree) {
                    if (isMine) {
                        sound = "gdy_bomb_3";
                    } else {
                        sound = "gdy_bomb_3_other";
                    }
                } else if (outBombType == (int)GDYOutBombType.BoomFour || outBombType >= (int)GDYOutBombType.BoomFive) {
                    if (isMine) {
                        sound = "gdy_bomb_3_3_mine";
                    } else {
                        sound = "gdy_bomb_3_3_other";
                    }
                }

            } else if (bombLun == (int)GDYBombType.RootBomb) {
                // RootBomb and King tiers only have sounds from BoomFour upward; smaller sizes
                // fall through to the empty result.
                if (outBombType >= (int)GDYOutBombType.BoomFour) {
                    if (isMine) {
                        sound = "gdy_bomb_4_mine";
                    }
                    else
                    {
                        sound = "gdy_bomb_4";
                    }
                }
            } else if (bombLun == (int)GDYBombType.King) {
                if (outBombType >= (int)GDYOutBombType.BoomFour) {
                    if (isMine) {
                        sound = "gdy_bomb_5_mine";
                    }
                    else
                    {
                        sound = "gdy_bomb_5";

                    }
                }
            }

            return sound;
        }
        /// <summary>
        /// 处理炸弹流水的常量说明文字
        /// </summary>
        private void GetFlowReasonAndType(string str, out string reason, out string type) {
            // Looks for full-width brackets, taking the first occurrence of each: "A（B）" yields
            // reason "A" and type "B".
            int s = str.IndexOf("（");
            int e = str.IndexOf("）");
            // Requires an opening bracket and a closing bracket after it; a missing or reversed
            // pair, such as "A）B（", falls to the else branch.
            if (s > -1 && e > s) {
                reason = str.Substring(0, s);
                type = str.Substring(s + 1, e - s - 1);
            } else {
                // Without a bracketed part, the whole string becomes the reason and type is set to
                // the fixed marker "data_is_null".
                reason = str;
                type = "data_is_null";
            }
        }

        /// <summary>
        /// 玩家充值中state
        /// </summary>
        /// <param name="seatId"></param>
        private void SetPlayerChongzhizhong(int seatId, int time)
        {
            // For the local seat no countdown is shown; instead a revive gift window may open, and
            // the time argument is not used.
            if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId) {
                // Skipped during replays and when there is no bankrupt info or revive bundle.
                if (MonoSingleton<GDYManager_XL>.Instance.bankruptInfo != null && MonoSingleton<GDYManager_XL>.Instance.bankruptInfo.reviveBundle != null && (!MonoSingleton<ReplayManager>.Instance.isReplay)) {
                    ResurgenceGiftData reviveBundle = MonoSingleton<GDYManager_XL>.Instance.bankruptInfo.reviveBundle;
                    // The product count chooses the window: two products open the B view, one
                    // opens the C view, and any other count opens nothing.
                    if (reviveBundle.newProducts.Count == 2) {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGDYResurgenceGiftBView_XL>();
                    } else if (reviveBundle.newProducts.Count == 1) {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGDYResurgenceGiftCView_XL>();
                    }
                }
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                // Starts the recharge countdown on the seat's head and stops its payment
                // countdown, so that only one of the two timers runs at a time.
                rightPlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS);
                rightPlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS);
                oppositePlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS);
                leftPlayerHead.zhifuZhongText.Stop();
            }
        }
        /// <summary>
        /// 玩家其他中state
        /// </summary>
        /// <param name="seatId"></param>
        private void SetPlayerNormal(int seatId, long curChip, int goldBellCount)
        {
            // The local seat has no countdowns to stop here; only its coin display is reset, with
            // the flag set to true as in the other local-seat calls in this file.
            if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                myPlayerHead.ResetPlayerTCoin(curChip, true);
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                // Clears both countdowns before updating the coin display, which takes the seat
                // out of the recharge or payment state.
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Stop();
                rightPlayerHead.ResetPlayerTCoin(curChip, false);
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Stop();
                oppositePlayerHead.ResetPlayerTCoin(curChip, false);
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                leftPlayerHead.zhifuZhongText.Stop();
                leftPlayerHead.ResetPlayerTCoin(curChip, false);
            }
        }
        /// <summary>
        /// 设置玩家state为破产
        /// </summary>
        /// <param name="seatId"></param>
        private void SetPlayerRenshu(int seatId)
        {
            // Only the local seat sends an analytics event; remote seats just have their
            // countdowns stopped.
            if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                // Event payload in the order the tracking call expects, with the current room id
                // as the last element.
                string[] jsons = {  "card1",              //牌桌创建(1)card(1)
                                    "give_up",            //动作类型(注1)
                                    "card11",         //牌桌玩法(card12)
                                    MonoSingleton<RoomMgr>.Instance.curRoomId.ToString(),
                                 };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "gdyBankrupt", jsons);
                // Outside replays the local chip balance is set to zero; a replay leaves the real
                // balance untouched.
                if (!MonoSingleton<ReplayManager>.Instance.isReplay)
                    UserData.Instance.chip = 0;
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                leftPlayerHead.zhifuZhongText.Stop();
            }
        }
        /// <summary>
        /// 支付中state
        /// </summary>
        /// <param name="seatId"></param>
        private void SetPlayerZhifuzhong(int seatId, int time)
        {
            // For the local seat, payment state only matters when no revive gift window is open.
            if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                // If neither revive window is active, the client sends a bankrupt_process message
                // for this room, table and seat and logs an error line.
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGDYResurgenceGiftBView_XL>() && !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGDYResurgenceGiftCView_XL>())
                {
                    TableMsgSender.Instance.SendBankrupt("bankrupt_process", MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<GDYManager_XL>.Instance.tableInfo.tableId, MonoSingleton<GDYManager_XL>.Instance.mySeatId);
                    QDebug.LogError("no revive view, bankrupt!");
                }
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Stop();
                // Mirrors the recharge state: stops the recharge countdown and starts the payment
                // countdown.
                rightPlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS);
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS);
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                // The left seat also activates the payment text object before starting its
                // countdown.
                leftPlayerHead.zhifuZhongText.gameObject.SetActive(true);
                leftPlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS);
            }
        }
        /// <summary>
        /// 炸弹消除中
        /// </summary>
        /// <param name="loseChips"></param>
        /// <returns></returns>
        public IEnumerator BombLoseScoreFly(Dictionary<string, List<long>> loseChips) {
            // Each key is a seat id as a decimal string, and each value must hold at least two
            // numbers: [0] is the amount lost and [1] is the chip balance to display; a
            // non-numeric key or a shorter list throws.
            for (int i = 0; i < loseChips.Count; ++i) {
                // ElementAt walks the dictionary from the start on every pass, which is acceptable
                // for a handful of seats.
                KeyValuePair<string, List<long>> loseChip = loseChips.ElementAt(i);
                int seatId = int.Parse(loseChip.Key);
                long loseNum = loseChip.Value[0];
                long loseChip1 = loseChip.Value[1];
                if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId) {
                    // The amount is negated before flying, so a loss of 300 shows as -300, and the
                    // coin display is then animated towards Value[1], e.g. 1200.
                    myoperaCom.FlyScore(-loseNum, 0);

                    // Each coin update runs as its own coroutine, so all seats animate together
                    // instead of one after another.
                    StartCoroutine(myPlayerHead.ResetPlayerTCoinCoroutine(loseChip1, true));
                } else if (seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId) {
                    leftoperaCom.FlyScore(-loseNum, 0);
                    StartCoroutine(leftPlayerHead.ResetPlayerTCoinCoroutine(loseChip1, false));
                } else if (seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId) {
                    rightoperaCom.FlyScore(-loseNum, 0);
                    StartCoroutine(rightPlayerHead.ResetPlayerTCoinCoroutine(loseChip1, false));
                } else if (seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId) {
                    oppositeoperaCom.FlyScore(-loseNum, 0);
                    StartCoroutine(oppositePlayerHead.ResetPlayerTCoinCoroutine(loseChip1, false));
                }
            }
            // Yields once after starting every animation; the coroutine does not wait for them to
            // finish.
            yield return null;
        }
        /// <summary>
        /// 结算特效
        /// </summary>
        /// <param name="loseChips"></param>
        public IEnumerator TrickSettleScoreFly(Dictionary<string, List<long>> loseChips) {
            // Uses the same payload layout as BombLoseScoreFly, but passes the amount unnegated to
            // the win/lose display.
            for (int i = 0; i < loseChips.Count; ++i) {
                KeyValuePair<string, List<long>> loseChip = loseChips.ElementAt(i);
                int seatId = int.Parse(loseChip.Key);
                long loseNum = loseChip.Value[0];
                long loseChip1 = loseChip.Value[1];
                if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId) {
                    // The final win/lose display and the coin update both run as separate
                    // coroutines for each seat.
                    StartCoroutine(myoperaCom.ShowFinalWinLose(loseNum));
                    StartCoroutine(myPlayerHead.ResetPlayerTCoinCoroutine(loseChip1, true));
                } else if (seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId) {
                    StartCoroutine(leftoperaCom.ShowFinalWinLose(loseNum));
                    StartCoroutine(leftPlayerHead.ResetPlayerTCoinCoroutine(loseChip1, false));
                } else if (seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId) {
                    StartCoroutine(rightoperaCom.ShowFinalWinLose(loseNum));
                    StartCoroutine(rightPlayerHead.ResetPlayerTCoinCoroutine(loseChip1, false));
                } else if (seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId) {
                    StartCoroutine(oppositeoperaCom.ShowFinalWinLose(loseNum));
                    StartCoroutine(oppositePlayerHead.ResetPlayerTCoinCoroutine(loseChip1, false));
                }
            }
            // As in BombLoseScoreFly, this returns after one frame while the started animations
            // keep running.
            yield return null;
        }
        /// <summary>
        /// 粉碎卡牌
        /// </summary>
        /// <returns></returns>
        private IEnumerator ShatterCards() {
            // Waits one frame before touching the last played cards.
            yield return null;
            if (lastCardTrans != null) {
                Transform lastList = lastCardTrans.Find("outCardList");
                // The count is read once before destroying; Unity's Destroy takes effect only
                // after the current frame, so GetChild(i) still finds every child during the loop.
                float childCount = lastList.childCount;
                Transform outCardEff = lastCardTrans.Find("outCardEff");
                for (int i = 0; i < childCount; i++) {
                    Destroy(lastList.GetChild(i).gameObject);
                }
                // Plays one effect for each removed card, all parented to the outCardEff node.
                for (int i = 0; i < childCount; i++) {
                    // The integer overload of Random.Range excludes its upper bound, so this picks
                    // prefab 1 or 2.
                    string path = $"DDZ_UI_HeiPai_TY/Hei{UnityEngine.Random.Range(1, 3)}.prefab";
                    GDYTableFxCtrl_XL.Instance.PlayFx(path, outCardEff, 3.0f, false, 0, false);
                }
            }
        }

        private void PlayFx_DengYan()
        {
            // The seat index is mapped to a head: 1 is the local player, 2 is right, 3 is opposite
            // and 4 is left; any other value plays nothing.
            if (dengyanSeatIndex == 4)
            {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, leftPlayerHead.userAvatar));
            }
            else if (dengyanSeatIndex == 2)
            {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, rightPlayerHead.userAvatar));
            }
            else if (dengyanSeatIndex == 3)
            {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, oppositePlayerHead.userAvatar));
            }
            else if (dengyanSeatIndex == 1)
            {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, myPlayerHead.userAvatar));
            }
        }
        /// <summary>
        /// 获得筹码堆出现的位置
        /// </summary>
        /// <returns></returns>
        private Vector3 GetChipBagPosition(int winSId) {
            // Places the chip bag at the winning seat's last played cards.
            Vector3 pos;
            if (winSId == MonoSingleton<GDYManager_XL>.Instance.mySeatId) {
                pos = myoperaCom.GetLastOutCardPosition();
            } else if (winSId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId) {
                pos = leftoperaCom.GetLastOutCardPosition();
            } else if (winSId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId) {
                pos = rightoperaCom.GetLastOutCardPosition();
            } else {
                pos = oppositeoperaCom.GetLastOutCardPosition();
            }
            return pos;
        }
        /// <summary>
        /// 尝试刷新目标任务显示状态
        /// </summary>
        public void CheckShowTargetTask() {
            // Hides the task button whenever the manager reports no target task.
            if (!Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask()) {
                targetTaskNode.gameObject.SetActiveEx(false);
                return;
            }
            targetTaskNode.gameObject.SetActiveEx(true);
            // A node with no children is treated as not yet built, so the view component is added;
            // otherwise the existing component is refreshed.
            if (targetTaskNode.childCount < 1) {
                targetTaskNode.gameObject.AddComponent<UITargetTaskBtnView>();
            } else {
                targetTaskNode.gameObject.GetComponent<UITargetTaskBtnView>().RefrashUI();
            }
        }
        /// <summary>
        /// 结算后直接隐藏目标任务
        /// </summary>
        public void HideTargetTask() {
            // Unlike CheckShowTargetTask, this hides the node without asking the task manager.
            targetTaskNode.gameObject.SetActiveEx(false);
            return;
        }

        /// <summary>
        /// 炸弹流水显示破产的人
        /// </summary>
        /// <param name="bankruptSeatIds"></param>
        private void SetPlayerBankrupt(List<int> bankruptSeatIds)
        {
            // Ids that match no seat are ignored; the local seat needs the most work because it
            // must stop playing.
            foreach (var id in bankruptSeatIds)
            {
                if (MonoSingleton<GDYManager_XL>.Instance.mySeatId == id)
                {
                    // Closes open popups and turns off auto-play before the bankrupt flag is set,
                    // so that no popup or auto-play action is left running for a player who can no
                    // longer act.
                    ClearWinds();
                    TuoguanStateSet(false);
                    MonoSingleton<GDYManager_XL>.Instance.isBankrupt = true;
                    myoperaCom.UpdateState((int)GDYPlayerStatus.Bankrupt);
                    // Pauses the bottom controls and puts the top area into its wait state.
                    bottomCom.UpdateState((int)GDYDownStatus.Pause);
                    topCom.UpdateState((int)GDYGriffinStatus.Wait);
                }
                else if (MonoSingleton<GDYManager_XL>.Instance.leftSeatId == id)
                {
                    leftoperaCom.UpdateState((int)GDYPlayerStatus.Bankrupt);
                }
                else if (MonoSingleton<GDYManager_XL>.Instance.rightSeatId == id)
                {
                    rightoperaCom.UpdateState((int)GDYPlayerStatus.Bankrupt);
                }
                else if (MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId == id)
                {
                    oppositeoperaCom.UpdateState((int)GDYPlayerStatus.Bankrupt);
                }
            }
        }
        /// <summary>
        /// Runs when the table view closes and returns the shared manager and the sound to lobby
        /// state.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();

            MonoSingleton<GDYManager_XL>.Instance.inTable = true;
            MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin = false;
            MonoSingleton<GDYManager_XL>.Instance.isTuoGuan = false;
            // Switches the background music to the lobby track.
            SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
            // Unregisters the manager's messages so that table events stop reaching this view.
            MonoSingleton<GDYManager_XL>.Instance.UNRegisterMsg();
            // GAME_EXIT is not sent when moving directly from one table to another.
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable) {
                EventCenter.Instance.SendEvent(EventType.GAME_EXIT);
            }
            _cardPrefab = null;
            _cardPrefab_M = null;
            // Destroys the local hand's card objects, while StartNewGameCoroutine only deactivates
            // them between rounds.
            for (int i = 0; i < myCardsTran.childCount; i++) {
                Destroy(myCardsTran.GetChild(i).gameObject);
            }
            mycardslist.Clear();
            MonoSingleton<GDYManager_XL>.Instance.inQuene = false;
            MonoSingleton<GDYManager_XL>.Instance.inTable = false;
            MonoSingleton<GDYManager_XL>.Instance.multi = 1;
            // StopAllCoroutines also ends a StartNewGameCoroutine that is still waiting on
            // canNext, so a closed view never starts a game.
            QSequenceMgr.Instance.OnDestroy();
            StopAllCoroutines();
            MonoSingleton<GDYManager_XL>.Instance.actionList.Clear();
        }

        /// <summary>
        /// Closes every table popup, including the reward popups, the loading screen and both
        /// revive gift windows; SetPlayerBankrupt and StartNewGameCoroutine both call it.
        /// </summary>
        private void ClearWinds()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftBView_XL>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftCView_XL>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGameRuleView>();
        }

        private void ClearDatas()
        {
            // Seat ids go back to 0, while the two dizhu seat ids go back to -1.
            MonoSingleton<GDYManager_XL>.Instance.mySeatId = 0;
            MonoSingleton<GDYManager_XL>.Instance.leftSeatId = 0;
            MonoSingleton<GDYManager_XL>.Instance.rightSeatId = 0;
            MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId = 0;
            MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId = -1;
            MonoSingleton<GDYManager_XL>.Instance.anDizhuSeatId = -1;
            MonoSingleton<GDYManager_XL>.Instance.calledGrab = false;
            MonoSingleton<GDYManager_XL>.Instance.called = 0;
            MonoSingleton<GDYManager_XL>.Instance.dizhuCardNum = 0;
            MonoSingleton<GDYManager_XL>.Instance.selectCards.Clear();
            MonoSingleton<GDYManager_XL>.Instance.selectGetCards.Clear();
            MonoSingleton<GDYManager_XL>.Instance.canShowDesignationAni = true;
            MonoSingleton<GDYManager_XL>.Instance.isBankrupt = false;
            MonoSingleton<GDYManager_XL>.Instance.multi = 1L;
            // Called after the fields above are set, so the manager's own reset is applied last.
            MonoSingleton<GDYManager_XL>.Instance.ResetInfo();
        }
        /// <summary>
        /// 1.提交消息到队列中 -》玩家上去 2.客户端执行新一轮-》刷独立界面 3.等待队列中的动作完成
        /// </summary>
        private void StartNewGame()
        {
            // Sends the reconnect-status event before the reset coroutine starts.
            EventCenter.Instance.SendEvent(EventType.RECONNCET_STATUAS);
            StartCoroutine(StartNewGameCoroutine());
        }
        /// <summary>
        /// Used when a quick start fails.
        /// </summary>
        private void QuickStartError()
        {
            // Only when the tip component is not already in the quick-start state are the lobby
            // quick-start flag cleared and the tip set back to wait.
            if (tipCom.statSelf != (int)GDYDownStatus.Quickstart)
            {
                MonoSingleton<LobbyMgr>.Instance.isQuickStart = false;
                tipCom.UpdateState((int)GDYDownStatus.Wait);
            }
        }

        /// <summary>
        /// 开始新一局游戏
        /// </summary>
        /// <returns></returns>
        private IEnumerator StartNewGameCoroutine() 
        {
            //防止新开新局时 队列中还有消息
            MonoSingleton<GDYManager_XL>.Instance.actionList.Clear();

            // Waits each frame until canNext is set or the game-win flag is raised; either one
            // ends the wait.
            while (!canNext && !MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin) {
                yield return null;
            }
            // Takes the gate, so that a second call started meanwhile keeps waiting until the
            // reset below finishes.
            canNext = false;
            // The action list is cleared before the wait, again here and once more before
            // StartGame, so any actions queued while waiting or resetting are dropped.
            MonoSingleton<GDYManager_XL>.Instance.actionList.Clear();
            Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
            Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
            Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();

            DDZ.EventCenter.Instance.SendEvent(EventType.SHOW_BOMBS_SELECT);
            MonoSingleton<GDYManager_XL>.Instance.isBankruptNewRound = false;
            // Bankrupt flags are cleared here, so SetPlayerBankrupt has to run again to mark a
            // player in the new round.
            MonoSingleton<GDYManager_XL>.Instance.isBankrupt = false;
            _chipBagCom.StopAll();
            SniperEnd();
            GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false);
            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
            HideTargetTask();                   //暂时进入新的一局 就隐藏boss（目前没有手动清空的时机）
            ClearWinds();
            bottomCom.UpdateState((int)GDYDownStatus.Wait);
            topCom.UpdateState((int)GDYGriffinStatus.Wait);
            tipCom.UpdateState((int)GDYTopStatus.Wait);
            tipCom.ShowRoomDesc();
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);

            // The local head is not reset here; like the other heads, it only has its AI indicator
            // turned off above.
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            oppositePlayerHead.Reset();

            rightPlayerHead.chongZhiZhongText.Stop();
            rightPlayerHead.zhifuZhongText.Stop();
            oppositePlayerHead.chongZhiZhongText.Stop();
            oppositePlayerHead.zhifuZhongText.Stop();
            leftPlayerHead.chongZhiZhongText.Stop();
            leftPlayerHead.zhifuZhongText.Stop();
            // Cards are deactivated rather than destroyed, so their objects stay under
            // myCardsTran.
            for (int i = 0; i < myCardsTran.childCount; i++) {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();
            myoperaCom.UpdateState((int)GDYPlayerStatus.Wait);
            leftoperaCom.UpdateState((int)GDYPlayerStatus.Wait);
            oppositeoperaCom.UpdateState((int)GDYPlayerStatus.Wait);
            rightoperaCom.UpdateState((int)GDYPlayerStatus.Wait);
            myoperaCom.ResetOrderPic();
            leftoperaCom.ResetOrderPic();
            rightoperaCom.ResetOrderPic();
            oppositeoperaCom.ResetOrderPic();
            eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_00_loop", 0, 0);
            CloseCardNum();
            Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;
            MonoSingleton<GDYManager_XL>.Instance.actionList.Clear();
            // Opens the gate again just before the manager starts the round.
            canNext = true;
            MonoSingleton<GDYManager_XL>.Instance.StartGame(false);
        }
        /// <summary>
        /// 托管
        /// </summary>
        /// <param name="state"></param>
        private void SetRobot(bool state)
        {
            // Keeps the auto-play state and the local head's AI indicator in step.
            TuoguanStateSet(state);
            myPlayerHead.ChangeAiHeadShow(state);
        }
        /// <summary>
        /// 托管状态下 需要跨桌重连到大厅
        /// </summary>
        private void  Reconnect2Lobby_Handler()
        {
            // Without table info there is nothing to reconnect from, so the lobby is not opened.
            if (MonoSingleton<GDYManager_XL>.Instance.tableInfo == null) return;
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }
    }
}
