/*
 * Handles per-seat table reactions: it picks bomb sound keys, splits flow strings, switches head
 * countdowns, flies chip losses, shatters played cards, and resets the table for a new round or on
 * disable. Each seat-based method checks the incoming seat id against GDYManager's mySeatId,
 * rightSeatId, oppositeSeatId and leftSeatId in a fixed order, and the first match wins. An id
 * that matches none does nothing, except in GetChipBagPosition, which falls through to the
 * opposite seat. StartNewGameCoroutine shares the canNext flag: it waits for it, clears it while
 * resetting heads, operation components, hand cards and the manager's action list, then sets it
 * again and calls StartGame.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine.UI;
using QFramework;
using EvmeTia;
using Object = UnityEngine.Object;
using System;
using Cinemachine;

namespace DDZ.UI {
    public partial class GuideUITableGDY : UITableBaseView
    {
        /// <summary>
        /// Picks the sound key from the bomb round bombLun and the bomb type outBombType, and
        /// returns an empty string when nothing matches. For example, bombLun 2, type 4 and isMine
        /// false gives "gdy_bomb_3_other". Types 0 or 1, or a bombLun outside 1 to 3, return "".
        /// </summary>
        string GetBombSound(bool isMine, int bombLun, int outBombType) {
            string str = "";
            //先出炸弹
            if (bombLun == 1) {
                // In round 1 isMine is not read, and types 3 and 4 give the same key.
                if (outBombType == 3)
                    str = "gdy_bomb_2";
                else if (outBombType == 4)
                    str = "gdy_bomb_2";
                else if (outBombType == 2 || outBombType >= 5)
                    str = "gdy_bomb_2_3";
            } else if (bombLun == 2) { //三轮炸弹
                if (outBombType == 3) {
                    if (isMine) {
                        str = "gdy_bomb_3_1_mine";
                    } else {
                        str = "gdy_bomb_3_1";
                    }
                }
                else if (outBombType == 4)
                {
                    if (isMine) {
                        str = "gdy_bomb_3";
                    } else {
                        str = "gdy_bomb_3_other";
                    }
                    
                }
                else if (outBombType == 2 || outBombType >= 5) {
                    // Type 2 and every type of 5 or more share one branch, split only by whether
                    // the seat is the own seat.
                    if (isMine) {
                        str = "gdy_bomb_3_3_mine";
                    } else {
                        str = "gdy_bomb_3_3_other";
                    }
                    
                }
            } else if (bombLun == 3 && outBombType >= 2) { //回炸加4轮炸
                // In round 3 the bomb type only has to be at least 2, and the key depends only on
                // the seat.
                if (isMine) {
                    str = "gdy_bomb_4_mine";
                } else {
                    str = "gdy_bomb_4";
                }
            }

            // Callers receive "" whenever no branch assigned a key.
            return str;
        }

        /// <summary>
        /// Splits on the first full-width opening and closing parentheses: "A（B）" gives reason "A"
        /// and type "B". Any text after the closing parenthesis is dropped.
        /// </summary>
        private void GetFlowReasonAndType(string str, out string reason, out string type)
        {
            var leftIndex = str.IndexOf("（");
            var rightIndex = str.IndexOf("）");
            // The closing parenthesis must come after the opening one. Otherwise the whole string
            // becomes reason and type becomes "data_is_null". "（）" yields an empty type.
            if (leftIndex > -1 && rightIndex > leftIndex)
            {
                reason = str.Substring(0, leftIndex);
                // For "AB（CD）", leftIndex is 2 and rightIndex is 5, so this takes Substring(3, 2),
                // which is "CD".
                type = str.Substring(leftIndex + 1, rightIndex - leftIndex - 1);
            }
            else
            {
                reason = str;
                type = "data_is_null";
            }
        }

       
        
        /// <summary>
        /// For the own seat, opens a resurgence gift window chosen by how many newProducts the
        /// reviveBundle holds: 2 opens the B view and 1 opens the C view. Any other count, or
        /// missing bankruptInfo or bundle, opens nothing. For other seats, starts chongZhiZhongText
        /// counting down from time and stops zhifuZhongText, so only one of the two head countdowns
        /// runs.
        /// </summary>
        void SetPlayerChongzhizhong(int seatId, int time) {
            if (seatId == MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                if (MonoSingleton<GDYManager>.Instance.bankruptInfo!= null && MonoSingleton<GDYManager>.Instance.bankruptInfo.reviveBundle!= null)
                {
                    DDZ.Table.ResurgenceGiftData con = MonoSingleton<GDYManager>.Instance.bankruptInfo.reviveBundle;
                    if (con.newProducts.Count == 2)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGDYResurgenceGiftBView>();
                    } else if (con.newProducts.Count == 1)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGDYResurgenceGiftCView>();
                    }
                }
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS,-1);
                rightPlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS, -1);
                oppositePlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Play(time, CountdownFormat.SS, -1);
                leftPlayerHead.zhifuZhongText.Stop();
            }
        }
        
        /// <summary>
        /// For other seats, stops both head countdowns before showing curChip. The own seat has no
        /// countdowns stopped here; it only has its coin reset, with true as the second argument.
        /// </summary>
        void SetPlayerNormal(int seatId, long curChip, int  goldBellCount) {
            if (seatId== MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                myPlayerHead.ResetPlayerTCoin(curChip, true);
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Stop();
                rightPlayerHead.ResetPlayerTCoin(curChip);
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Stop();
                oppositePlayerHead.ResetPlayerTCoin(curChip);
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                leftPlayerHead.zhifuZhongText.Stop();
                leftPlayerHead.ResetPlayerTCoin(curChip);
            }
        }

        /// <summary>
        /// Own-seat give-up and the other seats are all looked up through GDYManager's seat ids.
        /// The own chip count is set to 0 locally.
        /// </summary>
        void SetPlayerRenshu(int seatId) {
            if (seatId == MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                // Builds the analytics extras as four strings, with the current room id last.
                string[] ext = new string[]{ "card1", "give_up", "card11",  MonoSingleton<RoomMgr>.Instance.curRoomId.ToString() };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", ext);
                UserData.Instance.chip = 0;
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
        /// For the own seat, this sends "bankrupt_process" with the room, table and own seat ids
        /// and logs an error, but only when neither resurgence gift window is open. For other
        /// seats, it stops chongZhiZhongText and starts zhifuZhongText counting down from time, the
        /// reverse of SetPlayerChongzhizhong.
        /// </summary>
        void SetPlayerZhifuzhong(int seatId, int time)
        {
            if (seatId == MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGDYResurgenceGiftBView>() &&
                    !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGDYResurgenceGiftCView>())
                {
                    TableMsgSender.Instance.SendBankrupt("bankrupt_process", MonoSingleton<RoomMgr>.Instance.curRoomId,
                        MonoSingleton<GDYManager>.Instance.tableInfo.tableId, MonoSingleton<GDYManager>.Instance.mySeatId);
                    QDebug.LogError("no revive view, bankrupt!");
                }
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS,-1);
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS, -1);
            }
            else if (seatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                // The left seat's countdown object is activated before Play. No other seat does
                // this.
                leftPlayerHead.zhifuZhongText.gameObject.SetActive(true);
                leftPlayerHead.zhifuZhongText.Play(time, CountdownFormat.SS, -1);
            }
        }

        /// <summary>
        /// Each key is a seat id as a string, parsed with int.Parse, so a non-numeric key throws.
        /// Value[0] is the amount lost and value[1] the new total, so a list with fewer than two
        /// entries throws. For example, {"2": [300, 1700]} with seat 2 on the right flies -300
        /// there and animates the right coin to 1700.
        /// </summary>
        public IEnumerator BombLoseScoreFly(Dictionary<string, List<long>> loseChips) {
            for (int i = 0; i < loseChips.Count; i++)
            {
                var data = loseChips.ElementAt(i);
                var seat = int.Parse(data.Key);
                var changeChip = data.Value[0];
                var curChip = data.Value[1];
                if (seat == MonoSingleton<GDYManager>.Instance.mySeatId)
                {
                    myoperaCom.FlyScore(-changeChip, 0, 0);
                    // Coin refreshes run as separate coroutines on this component. The method
                    // yields once and ends without waiting for them.
                    StartCoroutine(myPlayerHead.ResetPlayerTCoinCoroutine(curChip, true));
                } else if (seat == MonoSingleton<GDYManager>.Instance.leftSeatId)
                {
                    leftoperaCom.FlyScore(-changeChip, 0, 0);
                    StartCoroutine(leftPlayerHead.ResetPlayerTCoinCoroutine(curChip));
                } else if (seat == MonoSingleton<GDYManager>.Instance.rightSeatId) 
                {
                    rightoperaCom.FlyScore(-changeChip, 0, 0);
                    StartCoroutine(rightPlayerHead.ResetPlayerTCoinCoroutine(curChip));
                } else if (seat == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                {
                    oppositeoperaCom.FlyScore(-changeChip, 0, 0);
                    StartCoroutine(oppositePlayerHead.ResetPlayerTCoinCoroutine(curChip));
                }
            }
            yield return null;
        }

        /// <summary>
        /// Waits one frame first, then stops if there is no lastCardTrans. Each child of
        /// outCardList is destroyed, and one shatter effect is played under outCardEff per
        /// destroyed card.
        /// </summary>
        IEnumerator ShatterCards() {
            yield return null;
            if (lastCardTrans == null) yield break;
            Transform outCardList = lastCardTrans.Find("outCardList");
            // The count is read before destroying. Unity's Destroy is deferred to the end of the
            // frame, so GetChild(i) still indexes the original children in this loop.
            float childCount = outCardList.childCount;
            Transform outCardEff = lastCardTrans.Find("outCardEff");
            for (int i = 0; i < childCount; i++) {
                Destroy(outCardList.GetChild(i).gameObject);
            }
            for (int i = 0; i < childCount; i++) {//在场景里展示碎牌特效
                // The integer Random.Range excludes its upper bound, so the prefab path ends in
                // Hei1 or Hei2.
                string fx = string.Format("{0}{1}.prefab", "DDZ_UI_HeiPai_TY/Hei", UnityEngine.Random.Range(1, 3));
                GDYTableFxCtrl.Instance.PlayFx(fx, outCardEff);
            }
        }

        /// <summary>
        /// Maps dengyanSeatIndex to a head avatar: 1 is the own seat, 2 right, 3 opposite and 4
        /// left. Any other value plays nothing.
        /// </summary>
        private void PlayFx_DengYan() {
            if (dengyanSeatIndex == 4) {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, leftPlayerHead.userAvatar));
            } else if (dengyanSeatIndex == 2) {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, rightPlayerHead.userAvatar));
            } else if (dengyanSeatIndex == 3) {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, oppositePlayerHead.userAvatar));
            } else if (dengyanSeatIndex == 1) {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, myPlayerHead.userAvatar));
            }
        }

        /// <summary>
        /// Any winner id that is not the own, left or right seat, including an unknown id, uses the
        /// opposite seat's last out-card position.
        /// </summary>
        private Vector3 GetChipBagPosition(int winSId) {
            Vector3 position;
            if (winSId == MonoSingleton<GDYManager>.Instance.mySeatId) {
                position = myoperaCom.GetLastOutCardPosition();
            } else if (winSId == MonoSingleton<GDYManager>.Instance.leftSeatId) {
                position = leftoperaCom.GetLastOutCardPosition();
            } else if (winSId == MonoSingleton<GDYManager>.Instance.rightSeatId) {
                position = rightoperaCom.GetLastOutCardPosition();
            }
            else {
                position = oppositeoperaCom.GetLastOutCardPosition();
            }
            return position;
        }

        /// <summary>
        /// The add-or-refresh branch depends on whether the node has children, not on whether the
        /// component exists. The first call on an empty node adds UITargetTaskBtnView, and later
        /// calls refresh it.
        /// </summary>
        public void CheckShowTargetTask() {
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask()) {
                targetTaskNode.gameObject.SetActiveEx(true);
                if (targetTaskNode.childCount < 1) {
                    targetTaskNode.gameObject.AddComponent<UITargetTaskBtnView>();
                } else {
                    targetTaskNode.gameObject.GetComponent<UITargetTaskBtnView>().RefrashUI();
                }
            } else {
                targetTaskNode.gameObject.SetActiveEx(false);
            }
        }

        public void HideTargetTask() {
            targetTaskNode.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// For the own seat, first closes the popup windows and turns off Tuoguan state, then flags
        /// GDYManager.isBankrupt and sets state codes on the own operation, bottom and top
        /// components. Other seats only get operation state 21. An empty list changes nothing, and
        /// a duplicated id repeats the same updates.
        /// </summary>
        void SetPlayerBankrupt(List<int> bankruptSeatIds) {
            foreach (var seatId in bankruptSeatIds)
            {
                if (MonoSingleton<GDYManager>.Instance.mySeatId == seatId)
                {
                    ClearWinds();
                    TuoguanStateSet(false);

                    MonoSingleton<GDYManager>.Instance.isBankrupt = true;
                    myoperaCom.UpdateState(21);
                    bottomCom.UpdateState(198);
                    topCom.UpdateState(10);
                    
                }
                else if (MonoSingleton<GDYManager>.Instance.leftSeatId == seatId)
                {
                    leftoperaCom.UpdateState(21);
                }
                else if (MonoSingleton<GDYManager>.Instance.rightSeatId == seatId)
                {
                    rightoperaCom.UpdateState(21);
                }
                else if (MonoSingleton<GDYManager>.Instance.oppositeSeatId == seatId)
                {
                    oppositeoperaCom.UpdateState(21);
                }
            }
        }

        /// <summary>
        /// Restores the hall music and sends RecoverBgm_EVENT unless isTableToTable is set. It then
        /// drops the card prefab references, destroys hand card objects and clears mycardslist.
        /// Finally it leaves GDYManager with inQuene and inTable false and multi 1 before shutting
        /// down QSequenceMgr.
        /// </summary>
        protected override void OnDisable() {
            base.OnDisable();
            MonoSingleton<GDYManager>.Instance.inTable = true;
            SoundMgr.Instance.PlayBGAudio("bgm_hall",false);
            if(!Singleton<SniperAnchorMgr>.Instance.isTableToTable) EventCenter.Instance.SendEvent(Events.RecoverBgm_EVENT);
            _cardPrefab = null;
            _cardPrefab_M = null;

            // Destroy is deferred, so indexing children by i stays valid for the whole loop.
            for (int i = 0; i < myCardsTran.childCount; i++) {
                Object.Destroy(myCardsTran.GetChild(i).gameObject);
            }
            mycardslist.Clear();

            MonoSingleton<GDYManager>.Instance.inQuene = false;
            MonoSingleton<GDYManager>.Instance.inTable = false;
            MonoSingleton<GDYManager>.Instance.multi = 1;
            QSequenceMgr.Instance.OnDestroy();
        }

        /// <summary>
        /// Closes a fixed set of windows, the normal reward popup and the loading view. It is
        /// shared by SetPlayerBankrupt and StartNewGameCoroutine.
        /// </summary>
        void ClearWinds() {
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
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftBView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftCView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGameRuleView>();
        }

        /// <summary>
        /// Seat ids go back to 0 while dizhuSeatId and anDizhuSeatId go to -1. Selections, call
        /// flags and bankrupt state are cleared, and multi returns to 1 before GDYManager.ResetInfo
        /// runs.
        /// </summary>
        void ClearDatas() {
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
            MonoSingleton<GDYManager>.Instance.multi = 1;
            MonoSingleton<GDYManager>.Instance.ResetInfo();
        }
        void StartNewGame() {
            StartCoroutine(StartNewGameCoroutine());
        }

        /// <summary>
        /// When tipCom.statSelf is 199, nothing changes. Otherwise quick start is turned off in
        /// LobbyMgr and the tip component goes to state 10.
        /// </summary>
        void QuickStartError()
        {
            if(tipCom.statSelf != 199)
            {
                MonoSingleton<LobbyMgr>.Instance.isQuickStart = false;
                tipCom.UpdateState(10);
            }

        }

        /// <summary>
        /// The action list is cleared before waiting, again after taking canNext, and once more
        /// just before StartGame, so actions queued during the reset are dropped.
        /// </summary>
        IEnumerator StartNewGameCoroutine() {
            MonoSingleton<GDYManager>.Instance.actionList.Clear();
            // Yields frame by frame until any earlier run of this coroutine has set canNext back
            // to true.
            while (!canNext) {
                yield return null;
            }
            // Clearing canNext makes a second concurrent call wait here until this reset finishes.
            canNext = false;
            MonoSingleton<GDYManager>.Instance.actionList.Clear();
            MonoSingleton<GDYManager>.Instance.isBankruptNewRound = false;
            MonoSingleton<GDYManager>.Instance.isBankrupt = false;
            _chipBagCom.StopAll();
            SniperEnd();
            GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(false);

            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);

            HideTargetTask();
            ClearWinds();

            bottomCom.UpdateState(10);
            topCom.UpdateState(10);

            tipCom.UpdateState(10);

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

            // Hand card objects are only hidden here, unlike OnDisable, which destroys them. The
            // list of card references is still emptied.
            for (int i = 0; i < myCardsTran.childCount; i++) {
				myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();

            myoperaCom.UpdateState(10);
            leftoperaCom.UpdateState(10);
            oppositeoperaCom.UpdateState(10);
            rightoperaCom.UpdateState(10);

            CloseCardNum();


            MonoSingleton<GDYManager>.Instance.actionList.Clear();
            // canNext is restored before StartGame so a later StartNewGame can proceed.
            canNext = true;
            MonoSingleton<GDYManager>.Instance.StartGame();
        }

        /// <summary>
        /// Keeps Tuoguan state and the own head's AI display in step with one flag.
        /// </summary>
        void SetRobot(bool state) {
            TuoguanStateSet(state);
            myPlayerHead.ChangeAiHeadShow(state);
        }

        /// <summary>
        /// Opens the lobby only when GDYManager still has tableInfo, and returns silently
        /// otherwise.
        /// </summary>
        void Reconnect2Lobby_Handler()
        {
            if(MonoSingleton<GDYManager>.Instance.tableInfo == null)
            {
                return;
            }
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
        }
    }
}
