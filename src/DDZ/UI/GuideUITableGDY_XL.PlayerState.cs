/*
 * Tracks each player's state on the four-seat table view. Seat ids come from the GDYManager_XL
 * singleton and are mapped to the my, left, right and opposite head and operation components.
 * Through that mapping the view shows recharge and payment countdowns, coin resets, bankrupt
 * states and settlement score animations. It also picks bomb voice keys, splits flow strings and
 * plays card and avatar effects. State is shared through manager fields such as seat ids,
 * isBankrupt, isPlayrGameWin and actionList, and through view fields such as canNext.
 * StartNewGameCoroutine and OnDisable reset that state in a fixed order before a new round or when
 * the view goes inactive.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;
using System;
using EvmeTia;
using DG.Tweening;

namespace DDZ.UI
{
    public partial class GuideUITableGDY_XL : UITableBaseView
    {
        /// <summary>
        /// 炸弹语音
        /// </summary>
        private string GetBombSound(bool isMine, int bombLun, int outBombType)
        {
            // Returns a sound key chosen from the bomb round (bombLun) and outBombType. Any
            // combination not listed below leaves the empty string: bombLun 0 or above 4, or
            // outBombType 0 or 1 in any round.
            string type = "";
            if (bombLun == 1)
            {
                // In the first round isMine is not consulted, and outBombType 3 and 4 give the
                // same key.
                if (outBombType == 3)
                {
                    type = "gdy_bomb_2";
                }
                else if (outBombType == 4)
                {
                    type = "gdy_bomb_2";
                }
                else if (outBombType == 2 || outBombType >= 5)
                {
                    type = "gdy_bomb_2_3";
                }
            }
            else if (bombLun == 2)
            {
                // From the second round on, the key also splits on isMine. Example: bombLun 2,
                // outBombType 5, isMine false gives "gdy_bomb_3_3_other".
                if (outBombType == 3)
                {
                    if (isMine)
                    {
                        type = "gdy_bomb_3_1_mine";
                    }
                    else
                    {
                        type = "gdy_bomb_3_1";
                    }
                }
                else if (outBombType == 4)
                {
                    if (isMine)
                    {
                        type = "gdy_bomb_3";
                    }
                    else
                    {
                        type = "gdy_bomb_3_other";
                    }
                }
                else if (outBombType == 2 || outBombType >= 5)
                {
                    if (isMine)
                    {
                        type = "gdy_bomb_3_3_mine";
                    }
                    else
                    {
                        type = "gdy_bomb_3_3_other";
                    }
                }
            }
            else if (bombLun == 3)
            {
                // Rounds 3 and 4 treat every outBombType of 2 or more alike and differ only by
                // isMine.
                if (outBombType >= 2)
                {
                    if (isMine)
                    {
                        type = "gdy_bomb_4_mine";
                    }
                    else
                    {
                        type = "gdy_bomb_4";
                    }
                }
            }
            else if (bombLun == 4)
            {
                if (outBombType >= 2)
                {
                    if (isMine)
                    {
                        type = "gdy_bomb_5_mine";
                    }
                    else
                    {
                        type = "gdy_bomb_5";
                    }
                }
            }

            return type;
        }

        /// <summary>
        ///  根据资金流水字符串解析reason和type
        /// </summary>
        private void GetFlowReasonAndType(string str, out string reason, out string type)
        {
            // Splits on the first full-width opening and closing parentheses. Example: "A（B）C"
            // yields reason "A" and type "B"; any text after the closing mark is dropped. str must
            // not be null, or IndexOf throws.
            int leftIndex = str.IndexOf("（");
            int rightIndex = str.IndexOf("）");
            // The closing-after-opening test also rejects a string whose first closing mark comes
            // before its first opening one. Such strings, and strings with no marks, return the
            // whole string as reason and "data_is_null" as type.
            if (leftIndex > -1 && rightIndex > leftIndex)
            {
                reason = str.Substring(0, leftIndex);
                type = str.Substring(leftIndex + 1, rightIndex - leftIndex - 1);
            }
            else
            {
                reason = str;
                type = "data_is_null";
            }
        }

        private void SetPlayerChongzhizhong(int seatId, int time)
        {
            // Seats are matched against the manager's seat ids in the order mine, right, opposite,
            // left; the first match wins and an unmatched seat does nothing. For other seats the
            // recharge countdown starts with time and the payment text stops, so only one of the
            // two shows.
            if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                if (MonoSingleton<GDYManager_XL>.Instance.bankruptInfo != null && MonoSingleton<GDYManager_XL>.Instance.bankruptInfo.reviveBundle != null)
                {
                    ResurgenceGiftData resurgenceGiftData = MonoSingleton<GDYManager_XL>.Instance.bankruptInfo.reviveBundle;
                    // The product count selects the gift window: 2 opens the B view, 1 opens the C
                    // view, and any other count opens nothing. Nothing opens either when
                    // bankruptInfo or its reviveBundle is null.
                    if (resurgenceGiftData.newProducts.Count == 2)     //复活礼包B版
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGDYResurgenceGiftBView_XL>(null, null);
                    }
                    else if (resurgenceGiftData.newProducts.Count == 1) //复活礼包C版
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGDYResurgenceGiftCView_XL>(null, null);
                    }
                }
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Play(time);
                rightPlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Play(time);
                oppositePlayerHead.zhifuZhongText.Stop();
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Play(time);
                leftPlayerHead.zhifuZhongText.Stop();
            }
        }

        private void SetPlayerNormal(int seatId, long curChip, int goldBellCount)
        {
            // Returns a seat to the normal state with curChip as its coin value. The own seat only
            // resets its coin display. Other seats also stop both countdown texts and pass false
            // as the second argument to ResetPlayerTCoin.
            if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                myPlayerHead.ResetPlayerTCoin(curChip);
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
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

        private void SetPlayerRenshu(int seatId)
        {
            if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                // When the own seat concedes, a "gdyBankrupt" tracking event tagged with the
                // current room id is sent and the locally held chip count is set to 0. Other seats
                // only stop their countdown texts.
                string[] par1 = { "card1", "give_up", "card11", MonoSingleton<RoomMgr>.Instance.curRoomId.ToString() };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", par1);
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

        private void SetPlayerZhifuzhong(int seatId, int time)
        {
            // Mirror of SetPlayerChongzhizhong for payment: on other seats the recharge text stops
            // and the payment countdown plays with time.
            if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                //支付正在返回
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGDYResurgenceGiftBView_XL>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGDYResurgenceGiftCView_XL>();
                }
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                rightPlayerHead.chongZhiZhongText.Stop();
                rightPlayerHead.zhifuZhongText.Play(time);
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.chongZhiZhongText.Stop();
                oppositePlayerHead.zhifuZhongText.Play(time);
            }
            else if (seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                leftPlayerHead.chongZhiZhongText.Stop();
                // Only the left seat explicitly activates the payment text object before playing
                // it.
                leftPlayerHead.zhifuZhongText.gameObject.SetActive(true);
                leftPlayerHead.zhifuZhongText.Play(time);
            }
        }

        //炸弹结算分数飞入
        public IEnumerator BombLoseScoreFly(Dictionary<string, List<long>> loseChips)
        {
            // Each entry maps a seat id string to a list. Element 0 is the score the seat loses,
            // and element 1 is the coin value handed to its head's coin coroutine. int.Parse
            // throws on a non-numeric key, and a list with fewer than two items throws on the
            // index. Example: key "2" with [300, 1200] calls FlyScore(-300, 0) and starts the coin
            // coroutine with 1200 on whichever head has seat 2.
            for (int i = 0; i < loseChips.Count; i++)
            {
                KeyValuePair<string, List<long>> keyPair = loseChips.ElementAt(i);
                int seatId = int.Parse(keyPair.Key);
                long ownscore = keyPair.Value[0];
                long flyscore = keyPair.Value[1];
                if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                {
                    // The loss is shown negated. Only the own head passes true to its coin
                    // coroutine.
                    myoperaCom.FlyScore(-ownscore, 0);
                    StartCoroutine(myPlayerHead.ResetPlayerTCoinCoroutine(flyscore, true));
                }
                else if (seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                {
                    leftoperaCom.FlyScore(-ownscore, 0);
                    StartCoroutine(leftPlayerHead.ResetPlayerTCoinCoroutine(flyscore));
                }
                else if (seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                {
                    rightoperaCom.FlyScore(-ownscore, 0);
                    StartCoroutine(rightPlayerHead.ResetPlayerTCoinCoroutine(flyscore));
                }
                else if(seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                {
                    oppositeoperaCom.FlyScore(-ownscore, 0);
                    StartCoroutine(oppositePlayerHead.ResetPlayerTCoinCoroutine(flyscore));
                }
            }
            // Every per-seat animation is started as its own coroutine on this view. This
            // coroutine therefore ends after one frame, and a caller that yields on it does not
            // wait for those animations.
            yield return null;
        }

        //正常结算分数飞入
        public IEnumerator TrickSettleScoreFly(Dictionary<string, List<long>> loseChips)
        {
            // Same entry layout as BombLoseScoreFly. Here element 0 goes unnegated to
            // ShowFinalWinLose, which is itself started as a separate coroutine.
            for (int i = 0; i < loseChips.Count; i++)
            {
                KeyValuePair<string, List<long>> keyPair = loseChips.ElementAt(i);
                int seatId = int.Parse(keyPair.Key);
                long ownscore = keyPair.Value[0];
                long flyscore = keyPair.Value[1];
                if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                {
                    StartCoroutine(myoperaCom.ShowFinalWinLose(ownscore));
                    StartCoroutine(myPlayerHead.ResetPlayerTCoinCoroutine(flyscore, true));
                }
                else if (seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                {
                    StartCoroutine(leftoperaCom.ShowFinalWinLose(ownscore));
                    StartCoroutine(leftPlayerHead.ResetPlayerTCoinCoroutine(flyscore));
                }
                else if (seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                {
                    StartCoroutine(rightoperaCom.ShowFinalWinLose(ownscore));
                    StartCoroutine(rightPlayerHead.ResetPlayerTCoinCoroutine(flyscore));
                }
                else if (seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                {
                    StartCoroutine(oppositeoperaCom.ShowFinalWinLose(ownscore));
                    StartCoroutine(oppositePlayerHead.ResetPlayerTCoinCoroutine(flyscore));
                }
            }
            yield return null;
        }

        //碎牌效果
        IEnumerator ShatterCards()
        {
            // Waits one frame before reading lastCardTrans and does nothing if it is null.
            // Otherwise it expects "outCardList" and "outCardEff" children, and calling Find on a
            // missing one leaves a null that the next line dereferences.
            yield return null;
            if (lastCardTrans != null)
            {
                Transform outCards = lastCardTrans.Find("outCardList");
                // The child count is captured before any destroy. Unity defers Destroy to the end
                // of the frame, so GetChild(i) stays valid through the first loop, and the second
                // loop plays one effect per removed card.
                float moveSpeed = outCards.childCount;
                Transform outEff = lastCardTrans.Find("outCardEff");
                for (int i = 0; i < moveSpeed; i++)
                {
                    GameObject.Destroy(outCards.GetChild(i).gameObject);
                }

                for (int i = 0; i < moveSpeed; i++)
                {
                    // Random.Range with int bounds excludes the maximum, so each effect path ends
                    // in Hei1 or Hei2.
                    string path = $"{"DDZ_UI_HeiPai_TY/Hei"}{UnityEngine.Random.Range(1, 3)}.prefab";
                    GDYTableFxCtrl_XL.Instance.PlayFx(path, outEff, 3f);
                }
            }
        }
        private void PlayFx_DengYan()
        {
            // dengyanSeatIndex picks the head: 1 own, 2 right, 3 opposite, 4 left; any other value
            // plays nothing. Each case starts the pooled DENG_YAN_PREFAB coroutine on that head's
            // avatar with the same arguments.
            if (dengyanSeatIndex == 4)
            {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, leftPlayerHead.userAvatar, 0, Vector3.zero));
            }
            else if (dengyanSeatIndex == 2)
            {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, rightPlayerHead.userAvatar, 0, Vector3.zero));
            }
            else if (dengyanSeatIndex == 3)
            {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, oppositePlayerHead.userAvatar, 0, Vector3.zero));
            }
            else if (dengyanSeatIndex == 1)
            {
                StartCoroutine(LoadEffectFromPool(DENG_YAN_PREFAB, 1.533f, myPlayerHead.userAvatar, 0, Vector3.zero));
            }
        }

        private Vector3 GetChipBagPosition(int winSId)
        {
            // Returns the winner's last played card position. A seat id matching neither mine,
            // left nor right falls through to the opposite seat, so the zero default is always
            // replaced.
            Vector3 pos = Vector3.zero;
            if (winSId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                pos = myoperaCom.GetLastOutCardPosition();
            }
            else if (winSId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                pos = leftoperaCom.GetLastOutCardPosition();
            }
            else if (winSId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                pos = rightoperaCom.GetLastOutCardPosition();
            }
            else
            {
                pos = oppositeoperaCom.GetLastOutCardPosition();
            }
            return pos;
        }

        //目标任务
        public void CheckShowTargetTask()
        {
            // The node is shown only while TargetTaskMgr reports a target task and is hidden
            // otherwise.
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                targetTaskNode.gameObject.SetActiveEx(true);
                // A first showing is detected by the node having no child transforms; in that case
                // UITargetTaskBtnView is added. Once children exist, the component is expected to
                // be attached already and is only refreshed.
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
            // StartNewGameCoroutine calls this before each new round.
            targetTaskNode.gameObject.SetActiveEx(false);
        }

        private void SetPlayerBankrupt(List<int> bankruptSeatIds)
        {
            // Bankrupt seats are handled one by one, and a seat id matching none of the four seats
            // is skipped.
            foreach (var seatId in bankruptSeatIds)
            {
                if (MonoSingleton<GDYManager_XL>.Instance.mySeatId == seatId)
                {
                    // For the own seat, popups close and auto-play is turned off before the
                    // bankrupt flag is set and the three components switch to the numeric states
                    // given. StartNewGameCoroutine and ClearDatas set isBankrupt back to false.
                    ClearWinds();
                    TuoguanStateSet(false);

                    MonoSingleton<GDYManager_XL>.Instance.isBankrupt = true;

                    myoperaCom.UpdateState(21);
                    bottomCom.UpdateState(198);
                    topCom.UpdateState(10);
                }
                else if (MonoSingleton<GDYManager_XL>.Instance.leftSeatId == seatId)
                {
                    // Other bankrupt seats only switch their operation component to the same state
                    // as the own operation component.
                    leftoperaCom.UpdateState(21);
                }
                else if (MonoSingleton<GDYManager_XL>.Instance.rightSeatId == seatId)
                {
                    rightoperaCom.UpdateState(21);
                }
                else if (MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId == seatId)
                {
                    oppositeoperaCom.UpdateState(21);
                }
            }
        }

        protected override void OnDisable()
        {
            // After the base call, the method resets manager flags, plays hall music and sends a
            // QQ group refresh unless moving table to table. It then drops card prefab references,
            // destroys the own card objects and clears the table flags and multiplier. Finally it
            // tears down QSequenceMgr and stops every coroutine on this view, including a pending
            // StartNewGameCoroutine and score animations, before clearing the pending action list.
            base.OnDisable();
            MonoSingleton<GDYManager_XL>.Instance.inTable = true;
            MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin = false;
            MonoSingleton<GDYManager_XL>.Instance.isTuoGuan = false;

            SoundMgr.Instance.PlayBGAudio("bgm_hall", false);
            //刷新QQ显示入口
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
            {
                EventCenter.Instance.SendEvent(EventID.UpdateQQGroupShow);
            }
            _cardPrefab = null;
            _cardPrefab_M = null;
            // Destroy is deferred, so iterating by index up to childCount stays stable while
            // children are removed.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                GameObject.Destroy(myCardsTran.GetChild(i).gameObject);
            }
            mycardslist.Clear();

            MonoSingleton<GDYManager_XL>.Instance.inQuene = false;
            MonoSingleton<GDYManager_XL>.Instance.inTable = false;
            MonoSingleton<GDYManager_XL>.Instance.multi = 1;
            QSequenceMgr.Instance.OnDestroy();
            StopAllCoroutines();
            MonoSingleton<GDYManager_XL>.Instance.actionList.Clear();
        }
        private void ClearWinds()
        {
            //清除预加载
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>(true);
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftBView_XL>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftCView_XL>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGameRuleView>(true);
        }
        private void ClearDatas()
        {
            // Resets the manager's per-table data: seat ids to 0, the dizhu seats to -1, the
            // calling state to INIT, selections emptied, flags restored and multi to 1, then
            // ResetInfo. After this all four seat ids are equal, so a seat-matching method given 0
            // takes its first branch.
            MonoSingleton<GDYManager_XL>.Instance.mySeatId = 0;
            MonoSingleton<GDYManager_XL>.Instance.leftSeatId = 0;
            MonoSingleton<GDYManager_XL>.Instance.rightSeatId = 0;
            MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId = 0;
            MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId = -1;
            MonoSingleton<GDYManager_XL>.Instance.anDizhuSeatId = -1;
            MonoSingleton<GDYManager_XL>.Instance.calledGrab = false;
            MonoSingleton<GDYManager_XL>.Instance.called = (int)GDYCalling_XL.INIT;
            MonoSingleton<GDYManager_XL>.Instance.dizhuCardNum = 0;
            MonoSingleton<GDYManager_XL>.Instance.selectCards.Clear();
            MonoSingleton<GDYManager_XL>.Instance.selectGetCards.Clear();
            MonoSingleton<GDYManager_XL>.Instance.canShowDesignationAni = true;
            MonoSingleton<GDYManager_XL>.Instance.isBankrupt = false;
            MonoSingleton<GDYManager_XL>.Instance.multi = 1;
            MonoSingleton<GDYManager_XL>.Instance.ResetInfo();
        }

        private void StartNewGame()
        {
            // Running this on the view means the StopAllCoroutines call in OnDisable also cancels
            // a pending start.
            StartCoroutine(StartNewGameCoroutine());
        }

        private void QuickStartError()
        {
            // Unless the tip shows the self-quit state, a failed quick start clears LobbyMgr's
            // quick-start flag and resets the tip to the empty state.
            if (tipCom.statSelf != Operation.EAE_SELFGAMEQUITED)
            {
                LobbyMgr.Instance.isQuickStart = false;
                tipCom.UpdateState(Operation.EAE_NULL);
            }
        }

        IEnumerator StartNewGameCoroutine()
        {
            MonoSingleton<GDYManager_XL>.Instance.actionList.Clear();
            // canNext works as a gate: the wait ends once canNext is true or the manager reports a
            // win. It is cleared while the reset below runs and set back to true just before
            // StartGame, so a second start waits its turn.
            while (!canNext && !MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin)
            {
                yield return null;
            }
            canNext = false;
            MonoSingleton<GDYManager_XL>.Instance.actionList.Clear();
            // Clears the recorded cards of the other three players and lets listeners refresh the
            // card size button.
            CardPlayerMgr.Instance.outCardsLastPerson.Clear();
            CardPlayerMgr.Instance.outCardsNextPerson.Clear();
            CardPlayerMgr.Instance.outCardsOppositePerson.Clear();
            EventCenter.Instance.SendEvent(EventID.UPDATE_SHOW_CARD_SIZE_BTN);
            MonoSingleton<GDYManager_XL>.Instance.isBankruptNewRound = false;
            MonoSingleton<GDYManager_XL>.Instance.isBankrupt = false;
            // Stops chip bag animations, ends sniper mode, switches off the bomb standby effect
            // and clears the reconnect flag, so the new round starts from a settled state.
            _chipBagCom.StopAll();
            SniperEnd();
            //对局结算万象引擎爆炸特效关闭
            GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false);
            //开始下一把时，都流程状态落地
            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);

            HideTargetTask();
            ClearWinds();
            bottomCom.UpdateState(Operation.EAE_NULL);
            topCom.UpdateState(Operation.EAE_NULL);
            tipCom.UpdateState(Operation.EAE_NULL);
            tipCom.ShowRoomDesc();
            //隐藏aiHead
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

            // Own card objects are only hidden here for reuse, while OnDisable destroys them. The
            // list is emptied either way.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();
            myoperaCom.UpdateState(Operation.EAE_NULL);
            leftoperaCom.UpdateState(Operation.EAE_NULL);
            oppositeoperaCom.UpdateState(Operation.EAE_NULL);
            rightoperaCom.UpdateState(Operation.EAE_NULL);
            myoperaCom.ResetOrderPic();
            leftoperaCom.ResetOrderPic();
            rightoperaCom.ResetOrderPic();
            oppositeoperaCom.ResetOrderPic();
            // Restarts the idle loop animation from its first frame on layer 0.
            eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_00_loop", 0, 0);
            CloseCardNum();
            CardPlayerMgr.Instance.cardPlayerRecorderAutoShow = true;
            MonoSingleton<GDYManager_XL>.Instance.actionList.Clear();
            // canNext is reopened and manager StartGame is called last, after every view component
            // has been reset.
            canNext = true;
            MonoSingleton<GDYManager_XL>.Instance.StartGame();
        }
        private void SetRobot(bool state)
        {
            // Keeps the auto-play state and the own head's AI icon in step.
            TuoguanStateSet(state);
            myPlayerHead.ChangeAiHeadShow(state);
        }
        private void Reconnect2Lobby_Handler()
        {
            // Does nothing while the manager has no table info; otherwise opens the lobby view.
            if (MonoSingleton<GDYManager_XL>.Instance.tableInfo == null)
            {
                return;
            }

            LobbyMgr.Instance.OpenLobbyView();
        }

    }
}
