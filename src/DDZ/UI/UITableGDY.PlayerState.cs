/*
 * Updates the four table seats (mine, left, right, opposite) when bankruptcy states, bombs and
 * round changes arrive, and resets table state at round start and on disable. Most methods compare
 * a server seat id with GDYManager's seat fields in turn and act on the matching seat's head,
 * operation component or countdown labels; ids that match no seat are ignored, except in
 * GetChipBagPosition. Bombs get a sound name and chip-loss animations, target-task rewards get a
 * timed popup, and StartNewGameCoroutine uses the shared canNext flag so only one round reset runs
 * at a time.
 */
namespace DDZ.UI
{
    using DDZ.Table;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using EvmeTia;
    using UnityEngine;
    using UnityEngine.UI;

    public partial class UITableGDY : UITableBaseView
    {
        /// <summary>
        /// Chooses a sound name from the bomb round (bombLun) and bomb type; isMine only matters
        /// from round 2 on. Types 2 and 5 and above share a branch. For example, bombLun 2, type 4,
        /// isMine false gives "gdy_bomb_3_other", and bombLun 3 with any type of 2 or more gives
        /// "gdy_bomb_4_mine" or "gdy_bomb_4".
        /// </summary>
        private string GetBombSound(bool isMine, int bombLun, int outBombType)
        {
            // Stays empty when no branch matches, for example bombLun 0 or 4, or any outBombType
            // below 2.
            string str = "";
            if (bombLun == 1)
            {
                if (outBombType == 3)
                {
                    str = "gdy_bomb_2";
                }
                else if (outBombType == 4)
                {
                    str = "gdy_bomb_2";
                }
                else if ((outBombType == 2) || (outBombType >= 5))
                {
                    str = "gdy_bomb_2_3";
                }
            }
            else if (bombLun == 2)
            {
                if (outBombType == 3)
                {
                    if (isMine)
                    {
                        str = "gdy_bomb_3_1_mine";
                    }
                    else
                    {
                        str = "gdy_bomb_3_1";
                    }
                }
                else if (outBombType == 4)
                {
                    if (isMine)
                    {
                        str = "gdy_bomb_3";
                    }
                    else
                    {
                        str = "gdy_bomb_3_other";
                    }
                }
                else if ((outBombType == 2) || (outBombType >= 5))
                {
                    if (isMine)
                    {
                        str = "gdy_bomb_3_3_mine";
                    }
                    else
                    {
                        str = "gdy_bomb_3_3_other";
                    }
                }
            }
            else if ((bombLun == 3) && (outBombType >= 2))
            {
                if (isMine)
                {
                    str = "gdy_bomb_4_mine";
                }
                else
                {
                    str = "gdy_bomb_4";
                }
            }
            return str;
        }

        /// <summary>
        /// Splits text of the form "reason（type）" at the first full-width parentheses. "pay（card）"
        /// gives reason "pay" and type "card", and any text after the closing parenthesis is
        /// dropped.
        /// </summary>
        private void GetFlowReasonAndType(string str, out string reason, out string type)
        {
            int index = str.IndexOf("（");
            int closeIndex = str.IndexOf("）");
            // Requiring the close to follow the open keeps the Substring length from going
            // negative. "a（）" gives index 1 and closeIndex 2, so type is Substring(2, 0), an empty
            // string; a missing or reversed pair falls to the else branch.
            if ((index > -1) && (closeIndex > index))
            {
                reason = str.Substring(0, index);
                type = str.Substring(index + 1, (closeIndex - index) - 1);
            }
            else
            {
                reason = str;
                type = "data_is_null";
            }
        }

        /// <summary>
        /// For the own seat, opens a revive gift window picked by the product count: 2 products
        /// open the B view, 1 opens the C view, and any other count opens nothing. It is skipped
        /// during replay or when there is no bankrupt info. Other seats start a recharging
        /// countdown of time seconds and stop the paying countdown, so only one of the two labels
        /// runs.
        /// </summary>
        private void SetPlayerChongzhizhong(int seatId, int time)
        {
            if (seatId == MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                if (((MonoSingleton<GDYManager>.Instance.bankruptInfo != null) && (MonoSingleton<GDYManager>.Instance.bankruptInfo.reviveBundle != null)) && !MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    ResurgenceGiftData reviveBundle = MonoSingleton<GDYManager>.Instance.bankruptInfo.reviveBundle;
                    if (reviveBundle.newProducts.Count == 2)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGDYResurgenceGiftBView>(null, null);
                    }
                    else if (reviveBundle.newProducts.Count == 1)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGDYResurgenceGiftCView>(null, null);
                    }
                }
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS, -1, null, null, null, null, true);
                rightPlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS, -1, null, null, null, null, true);
                oppositePlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS, -1, null, null, null, null, true);
                leftPlayerHead.zhifuZhongText.Stop();
            }
        }

        /// <summary>
        /// Returns a seat to its normal state with its new chip count. The own seat only refreshes
        /// its chips, with the true flag. Other seats also stop both the recharging and paying
        /// countdowns, which SetPlayerChongzhizhong and SetPlayerZhifuzhong start.
        /// </summary>
        private void SetPlayerNormal(int seatId, long curChip, int goldBellCount)
        {
            if (seatId == MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                myPlayerHead.ResetPlayerTCoin(curChip, true);
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Stop();
                rightPlayerHead.ResetPlayerTCoin(curChip, false);
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Stop();
                oppositePlayerHead.ResetPlayerTCoin(curChip, false);
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                leftPlayerHead.zhifuZhongText.Stop();
                leftPlayerHead.ResetPlayerTCoin(curChip, false);
            }
        }

        /// <summary>
        /// Handles a seat giving up. For the own seat it tracks a gdyBankrupt analytics event
        /// tagged give_up with the current room id. Other seats stop both of their countdowns.
        /// </summary>
        private void SetPlayerRenshu(int seatId)
        {
            if (seatId == MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                string[] args = new string[] { "card1", "give_up", "card11", MonoSingleton<RoomMgr>.Instance.curRoomId.ToString() };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", args);

                // The local chip balance is zeroed only outside replay, so watching a replay
                // leaves the stored balance unchanged.
                if (!MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    UserData.Instance.chip = 0L;
                }
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                leftPlayerHead.zhifuZhongText.Stop();
            }
        }

        /// <summary>
        /// Handles the paying state. For the own seat, when neither revive gift window is open, it
        /// reports bankrupt_process to the server with the room, table and seat ids. A window
        /// opened earlier by SetPlayerChongzhizhong therefore stops this report. Other seats switch
        /// from the recharging countdown to a paying countdown of time seconds.
        /// </summary>
        private void SetPlayerZhifuzhong(int seatId, int time)
        {
            if (seatId == MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGDYResurgenceGiftBView>() && !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGDYResurgenceGiftCView>())
                {
                    TableMsgSender.Instance.SendBankrupt("bankrupt_process", MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<GDYManager>.Instance.tableInfo.tableId, MonoSingleton<GDYManager>.Instance.mySeatId);
                    QDebug.LogError("no revive view, bankrupt!");
                }
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS, -1, null, null, null, null, true);
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS, -1, null, null, null, null, true);
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                // For the left seat the label's GameObject is made active before the countdown
                // plays.
                leftPlayerHead.zhifuZhongText.gameObject.SetActive(true);
                leftPlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS, -1, null, null, null, null, true);
            }
        }

        /// <summary>
        /// Each key in loseChips is a seat id as a string, and each value list holds the chips lost
        /// at [0] and the new balance at [1]. A key that does not parse as an int or a list with
        /// fewer than two items throws. For example, {"3": [500, 1200]} for the left seat flies
        /// -500 from its operation component and animates its head balance to 1200.
        /// </summary>
        public IEnumerator BombLoseScoreFly(Dictionary<string, List<long>> loseChips)
        {
            for (int index = 0; index < loseChips.Count; index++)
            {
                KeyValuePair<string, List<long>> pair = loseChips.ElementAt<KeyValuePair<string, List<long>>>(index);
                int chipSeatId = int.Parse(pair.Key);
                long loseChip = pair.Value[0];
                long chip = pair.Value[1];
                if (chipSeatId == MonoSingleton<GDYManager>.Instance.mySeatId)
                {
                    this.myoperaCom.FlyScore(-loseChip, 0, 0);
                    base.StartCoroutine(this.myPlayerHead.ResetPlayerTCoinCoroutine(chip, true));
                    // Each matched seat moves on to the next entry. Seats matching none of the
                    // four are skipped.
                    continue;
                }
                if (chipSeatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
                {
                    this.leftoperaCom.FlyScore(-loseChip, 0, 0);
                    base.StartCoroutine(this.leftPlayerHead.ResetPlayerTCoinCoroutine(chip, false));
                    continue;
                }
                if (chipSeatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
                {
                    this.rightoperaCom.FlyScore(-loseChip, 0, 0);
                    base.StartCoroutine(this.rightPlayerHead.ResetPlayerTCoinCoroutine(chip, false));
                    continue;
                }
                if (chipSeatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                {
                    this.oppositeoperaCom.FlyScore(-loseChip, 0, 0);
                    base.StartCoroutine(this.oppositePlayerHead.ResetPlayerTCoinCoroutine(chip, false));
                }
            }
            // Every animation is started before this single yield, so the caller resumes one frame
            // later while the chip coroutines keep running.
            yield return null;
        }

        /// <summary>
        /// Waits one frame, then removes every card shown under lastCardTrans/outCardList and plays
        /// one shatter effect per removed card under outCardEff, each with the 3f argument.
        /// </summary>
        private IEnumerator ShatterCards()
        {
            yield return null;
            if (this.lastCardTrans != null)
            {
                Transform cardEfftrans = this.lastCardTrans.Find("outCardList");
                // The child count is read before any Destroy. Unity destroys objects at the end of
                // the frame, so GetChild(i) stays valid throughout the first loop and the count
                // also sets how many effects play.
                float childCount = cardEfftrans.childCount;
                Transform effectNode = this.lastCardTrans.Find("outCardEff");
                for (int i = 0; i < childCount; i++)
                {
                    UnityEngine.Object.Destroy(cardEfftrans.GetChild(i).gameObject);
                }
                for (int j = 0; j < childCount; j++)
                {
                    // The integer overload of Random.Range excludes its maximum, so this picks
                    // Hei1 or Hei2.
                    string stName = string.Format("{0}{1}.prefab", "DDZ_UI_HeiPai_TY/Hei", UnityEngine.Random.Range(1, 3));
                    GDYTableFxCtrl.Instance.PlayFx(stName, effectNode, 3f, false, 0, false);
                }
            }
        }

        /// <summary>
        /// Maps dengyanSeatIndex to an avatar: 1 is mine, 2 right, 3 opposite, 4 left. Any other
        /// value plays no effect.
        /// </summary>
        private void PlayFx_DengYan()
        {
            if (dengyanSeatIndex == 4)
            {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, leftPlayerHead.userAvatar));
                return;
            }
            if (dengyanSeatIndex == 2)
            {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, rightPlayerHead.userAvatar));
                return;
            }
            if (dengyanSeatIndex == 3)
            {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, oppositePlayerHead.userAvatar));
                return;
            }
            if (dengyanSeatIndex == 1)
            {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, myPlayerHead.userAvatar));
            }
        }

        /// <summary>
        /// Gives the last out-card position of the winning seat. An id matching none of mine, left
        /// or right falls through to the opposite seat, including 0 after ClearDatas.
        /// </summary>
        private Vector3 GetChipBagPosition(int winSId)
        {
            Vector3 lastOutCardPosition;
            if (winSId == MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                lastOutCardPosition = myoperaCom.GetLastOutCardPosition();
            }
            else if (winSId == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                lastOutCardPosition = leftoperaCom.GetLastOutCardPosition();
            }
            else if (winSId == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                lastOutCardPosition = rightoperaCom.GetLastOutCardPosition();
            }
            else
            {
                lastOutCardPosition = oppositeoperaCom.GetLastOutCardPosition();
            }
            return lastOutCardPosition;
        }

        /// <summary>
        /// Shows the target-task node only when a target task exists. A node with no children gets
        /// a new UITargetTaskBtnView component; otherwise the existing component refreshes its UI.
        /// </summary>
        public void CheckShowTargetTask()
        {
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                targetTaskNode.gameObject.SetActiveEx(true);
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
                targetTaskNode.gameObject.SetActiveEx(false);
            }
        }

        public void HideTargetTask()
        {
            targetTaskNode.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Marks each listed seat as bankrupt with operation state 21. For the own seat it first
        /// closes every popup, turns off auto-play and sets isBankrupt, then moves the bottom bar
        /// to state 198 and the top bar to 10. A duplicate id repeats the same updates, and ids
        /// matching no seat are ignored.
        /// </summary>
        private void SetPlayerBankrupt(List<int> bankruptSeatIds)
        {
            foreach (int bankruptSeatId in bankruptSeatIds)
            {
                if (MonoSingleton<GDYManager>.Instance.mySeatId == bankruptSeatId)
                {
                    ClearWinds();
                    TuoguanStateSet(false);
                    MonoSingleton<GDYManager>.Instance.isBankrupt = true;
                    myoperaCom.UpdateState(21);
                    bottomCom.UpdateState(198);
                    topCom.UpdateState(10);
                }
                else if (MonoSingleton<GDYManager>.Instance.leftSeatId == bankruptSeatId)
                {
                    leftoperaCom.UpdateState(21);
                }
                else if (MonoSingleton<GDYManager>.Instance.rightSeatId == bankruptSeatId)
                {
                    rightoperaCom.UpdateState(21);
                }
                else if (MonoSingleton<GDYManager>.Instance.oppositeSeatId == bankruptSeatId)
                {
                    oppositeoperaCom.UpdateState(21);
                }
            }
        }

        /// <summary>
        /// Runs only when shouldShowTargetTask is set and a task exists.
        /// </summary>
        private void ShowTargetTask()
        {
            if (shouldShowTargetTask)
            {
                if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
                {
                    StartCoroutine(IEShowTargetTask());
                    // StartCoroutine runs IEShowTargetTask at once, up to its first yield. By the
                    // time this line clears targetTaskResult, the reward count and chest key have
                    // already been read.
                    Singleton<TargetTaskMgr>.Instance.targetTaskResult = null;
                }
            }
        }

        /// <summary>
        /// Shows the reward popup, writes "+count" for the first reward, loads that reward's chest
        /// sprite through dicChest, waits aniTime seconds and hides the popup. It needs at least
        /// one reward and a dicChest entry for its itemId, or it throws.
        /// </summary>
        private IEnumerator IEShowTargetTask()
        {
            if (targetTask != null)
            {
                targetTask.SetActiveEx(true);
            }
            // When targetTask is null, box and num stay null, and the text write and sprite
            // callback check for that.
            Image box = targetTask?.transform.Find("target_task_node/box").GetComponent<Image>();
            Text num = targetTask?.transform.Find("target_task_node/num").GetComponent<Text>();
            if (num != null)
            {
                num.text = string.Format("+{0}", Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].count);
            }
            // The arguments, including the dicChest lookup, are evaluated before this first yield,
            // which is why ShowTargetTask can null the result right after starting the coroutine.
            yield return StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Singleton<TargetTaskMgr>.Instance.dicChest[Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].itemId], typeof(Sprite), delegate (UnityEngine.Object obj)
            {
                Sprite sprite = obj as Sprite;
                if (box != null)
                {
                    box.sprite = sprite;
                }
            }, true, false));
            yield return new WaitForSeconds(Singleton<TargetTaskMgr>.Instance.aniTime);
            if (targetTask != null)
            {
                targetTask.SetActiveEx(false);
            }
        }

        /// <summary>
        /// On leaving the table, restores hall music, unregisters table messages, drops the card
        /// prefab references and destroys the own-hand card objects. It then clears queue and table
        /// flags, resets the multiplier to 1 and tears down the sequence manager.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<GDYManager>.Instance.inTable = true;
            SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            // The leave-scene event is skipped when moving straight from one table to another.
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);
            }
            _cardPrefab = null;
            _cardPrefab_M = null;
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                UnityEngine.Object.Destroy(myCardsTran.GetChild(i).gameObject);
            }
            mycardslist.Clear();
            MonoSingleton<GDYManager>.Instance.inQuene = false;
            MonoSingleton<GDYManager>.Instance.inTable = false;
            MonoSingleton<GDYManager>.Instance.multi = 1L;
            QSequenceMgr.Instance.OnDestroy();
        }

        /// <summary>
        /// Closes every in-game popup, including both revive gift windows, the chat panel, the
        /// store and the loading overlay. It runs on own bankruptcy and at each new round.
        /// </summary>
        private void ClearWinds()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>(true, null);
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftBView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftCView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGameRuleView>(true, null);
        }

        /// <summary>
        /// Resets the manager's per-table data: all four seat ids go to 0, and both dizhu seat ids
        /// go to -1 since no seat holds them. Selections, call flags, the bankrupt flag and the
        /// multiplier are also reset before ResetInfo runs.
        /// </summary>
        private void ClearDatas()
        {
            MonoSingleton<GDYManager>.Instance.mySeatId = 0;
            MonoSingleton<GDYManager>.Instance.leftSeatId = 0;
            MonoSingleton<GDYManager>.Instance.rightSeatId = 0;
            MonoSingleton<GDYManager>.Instance.oppositeSeatId = 0;
            MonoSingleton<GDYManager>.Instance.dizhuSeatId = -1;
            MonoSingleton<GDYManager>.Instance.anDizhuSeatId = -1;
            MonoSingleton<GDYManager>.Instance.calledGrab = false;
            MonoSingleton<GDYManager>.Instance.called = 0;
            MonoSingleton<GDYManager>.Instance.dizhuCardNum = 0;
            MonoSingleton<GDYManager>.Instance.selectCards.Clear();
            MonoSingleton<GDYManager>.Instance.selectGetCards.Clear();
            MonoSingleton<GDYManager>.Instance.canShowDesignationAni = true;
            MonoSingleton<GDYManager>.Instance.isBankrupt = false;
            MonoSingleton<GDYManager>.Instance.multi = 1L;
            MonoSingleton<GDYManager>.Instance.ResetInfo();
        }

        /// <summary>
        /// Broadcasts the new-round event before the reset coroutine starts.
        /// </summary>
        private void StartNewGame()
        {
            EventCenter.Instance.SendEvent(UIEventType.GDY_XL_TABLE_NEW_ROUND);
            StartCoroutine(StartNewGameCoroutine());
        }

        /// <summary>
        /// Unless the tip component is in state 199, cancels quick start and returns the tip to
        /// state 10.
        /// </summary>
        private void QuickStartError()
        {
            if (tipCom.statSelf != 199)
            {
                MonoSingleton<LobbyMgr>.Instance.isQuickStart = false;
                tipCom.UpdateState(10);
            }
        }

        /// <summary>
        /// Waits frame by frame until canNext is true, then claims it, so overlapping calls reset
        /// the table one after another. The action list is cleared again after the wait because
        /// actions may have queued during it, and once more before canNext is released and
        /// StartGame runs.
        /// </summary>
        private IEnumerator StartNewGameCoroutine()
        {
            MonoSingleton<GDYManager>.Instance.actionList.Clear();
            while (!canNext)
            {
                yield return null;
            }
            canNext = false;
            MonoSingleton<GDYManager>.Instance.actionList.Clear();
            MonoSingleton<GDYManager>.Instance.isBankruptNewRound = false;
            MonoSingleton<GDYManager>.Instance.isBankrupt = false;
            _chipBagCom.StopAll();
            SniperEnd();
            GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(false, 0);
            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
            HideTargetTask();
            ClearWinds();
            bottomCom.UpdateState(10);
            topCom.UpdateState(10);
            tipCom.UpdateState(10);
            tipCom.ShowRoomDesc();
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            oppositePlayerHead.Reset();
            rightPlayerHead.chongZhiZhongText.Stop();
            rightPlayerHead.zhifuZhongText.Stop();
            oppositePlayerHead.chongZhiZhongText.Stop();
            oppositePlayerHead.zhifuZhongText.Stop();
            leftPlayerHead.chongZhiZhongText.Stop();
            leftPlayerHead.zhifuZhongText.Stop();
            // The own hand's card objects are hidden here rather than destroyed as in OnDisable,
            // so they stay under myCardsTran.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();
            myoperaCom.UpdateState(10);
            leftoperaCom.UpdateState(10);
            oppositeoperaCom.UpdateState(10);
            rightoperaCom.UpdateState(10);
            CloseCardNum();
            MonoSingleton<GDYManager>.Instance.actionList.Clear();
            canNext = true;
            MonoSingleton<GDYManager>.Instance.StartGame(false);
        }

        /// <summary>
        /// Keeps auto-play and the AI head icon on the own seat in step.
        /// </summary>
        private void SetRobot(bool state)
        {
            TuoguanStateSet(state);
            myPlayerHead.ChangeAiHeadShow(state);
        }

        /// <summary>
        /// Returns to the lobby only when table info is present.
        /// </summary>
        private void Reconnect2Lobby_Handler()
        {
            if (MonoSingleton<GDYManager>.Instance.tableInfo != null)
            {
                MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
            }
        }
    }
}
