/*
 * Updates the XL table view from state held on the XLManager singleton and other managers. It
 * covers chip and status changes per seat, the draw-card flow, the settlement popup, the
 * defending-anchor and sniper-anchor popups and effect, the target-task button, competition ranks,
 * mirror cards, and switching the table into and out of OB mode. Most methods send each change to
 * one of four widget sets, my/right/up/left Operator and PlayerHead. Some methods pick the set by
 * comparing against the mySeatId, rightSeatId, upSeatId and leftSeatId fields; others compare
 * against the literal display seats 0 to 3. Two methods are coroutines and must be started with
 * StartCoroutine: DealMoPai and ShowJiesuan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EvmeTia;
using Object = System.Object;
using DG.Tweening;

//XL牌局界面
namespace DDZ.UI
{
    public partial class UITableXL : UITableBaseView {

        /// <summary>
        /// Refreshes all four seats after a chip change. Each display seat (0 = me, 1 = right, 2 =
        /// up, 3 = left) is turned into an array index with GetArraySeatId, so deltaChips,
        /// deltaChipsMode, userChips and qualeTraDeltaChips must all be indexed by that array seat
        /// and have at least four entries.
        /// </summary>
        private void ShowChipChangeForLingji(XLChipsInfo xLChipsInfo)
        {
            // All four lists are read once from the message. Each one is indexed by array seat,
            // not by display seat.
            var modeForMyOperator = xLChipsInfo.deltaChipsMode;
            var deltaChips = xLChipsInfo.deltaChips;
            var chips = xLChipsInfo.userChips;
            var deltaChipsList = xLChipsInfo.qualeTraDeltaChips;

            // Bound once as a delegate so the twelve lookups below stay short. Each lookup passes
            // a display seat and gets back the array index.
            Func<int, int> GetArraySeatId = MonoSingleton<XLManager>.Instance.GetArraySeatId;
            //组装服务器发过来的椅子位置 得到映射后的椅子位置 给对应的玩家刷新数值
            if (xLChipsInfo.qualeTraDeltaChips != null && xLChipsInfo.qualeTraDeltaChips.Count > 0)
            {
                // With a per-seat breakdown present, each seat also gets its own entry from
                // qualeTraDeltaChips. That list must therefore hold an entry for every array index
                // the four lookups return, not just be non-empty.
                myOperator.FlyScoreLingji(deltaChips[GetArraySeatId(0)], modeForMyOperator[GetArraySeatId(0)], deltaChipsList[GetArraySeatId(0)]);
                rightOperator.FlyScoreLingji(deltaChips[GetArraySeatId(1)], modeForMyOperator[GetArraySeatId(1)], deltaChipsList[GetArraySeatId(1)]);
                upOperator.FlyScoreLingji(deltaChips[GetArraySeatId(2)], modeForMyOperator[GetArraySeatId(2)], deltaChipsList[GetArraySeatId(2)]);
                leftOperator.FlyScoreLingji(deltaChips[GetArraySeatId(3)], modeForMyOperator[GetArraySeatId(3)], deltaChipsList[GetArraySeatId(3)]);
            }
            else
            {
                // When qualeTraDeltaChips is null or empty, null is passed as the third argument
                // in place of a breakdown list.
                myOperator.FlyScoreLingji(deltaChips[GetArraySeatId(0)], modeForMyOperator[GetArraySeatId(0)], null);
                rightOperator.FlyScoreLingji(deltaChips[GetArraySeatId(1)], modeForMyOperator[GetArraySeatId(1)], null);
                upOperator.FlyScoreLingji(deltaChips[GetArraySeatId(2)], modeForMyOperator[GetArraySeatId(2)], null);
                leftOperator.FlyScoreLingji(deltaChips[GetArraySeatId(3)], modeForMyOperator[GetArraySeatId(3)], null);
            }

            // Balances are written from userChips right after the four FlyScoreLingji calls
            // return. Only the local seat passes true as the second argument.
            myPlayerHead.NewUpdatePlayerNormalGold(chips[GetArraySeatId(0)], true);
            rightPlayerHead.NewUpdatePlayerNormalGold(chips[GetArraySeatId(1)]);
            upPlayerHead.NewUpdatePlayerNormalGold(chips[GetArraySeatId(2)]);
            leftPlayerHead.NewUpdatePlayerNormalGold(chips[GetArraySeatId(3)]);
        }

        /// <summary>
        /// Handles one draw-card message, for any seat. In order, it marks drawing as started and
        /// maps the server seat to a display seat. On a first draw with a hand-count mismatch it
        /// re-shows the hands and waits one second. For the local seat it starts the timer and
        /// reconciles the hand. It waits one frame, then shows the drawn card, runs the offered
        /// actions and finally sets XLManager.myState and huInfo.
        /// </summary>
        IEnumerator DealMoPai(XLMoPaiInfo info4)
        {
            // isMoPai is only ever set to true here; this method never clears it.
            if (!MonoSingleton<XLManager>.Instance.isMoPai)
            {
                MonoSingleton<XLManager>.Instance.isMoPai = true;
            }

            // GetRealSeatId turns the server seat into display seat 0 to 3. A value outside that
            // range leaves currentCardCount at 0 and takes the non-local branches below.
            var seatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(info4.seatId);
            int currentCardCount = 0;
            switch (seatId)
            {
                case 0:
                    currentCardCount = myOperator.GetActiveCardsCount();
                    break;
                case 1:
                    currentCardCount = rightOperator.GetActiveCardsCount();
                    break;
                case 2:
                    currentCardCount = upOperator.GetActiveCardsCount();
                    break;
                case 3:
                    currentCardCount = leftOperator.GetActiveCardsCount();
                    break;
            }

            //第一次摸牌时，如果手牌数量不等于总牌数减一，说明本地手牌有残留，先重新显示手牌
            bool isFirstMoPai = info4.firstMoPai;
            // Example: with cardCount 14, the seat should show 13 cards before its first draw. At
            // 13 nothing is redone; at 10, or at 0 for an unknown seat, ShowPlayerCards runs and
            // the coroutine waits one second.
            if (isFirstMoPai && (currentCardCount != (MonoSingleton<XLManager>.Instance.cardCount - 1)))
            {
                ShowPlayerCards();
                yield return new WaitForSeconds(1f);
            }

            if (seatId == 0)
            {
                // The turn timer is skipped when willManualCuo is set. The lingji button timer
                // further down starts either way.
                if(!info4.willManualCuo)
                {
                    StartTimer(seatId, info4.timeout);
                }

                // Brings the local hand in line with handPile and zhaPile before GetOneCard runs
                // for this draw.
                myOperator.CheckAndModifyHandCards(info4.handPile, info4.zhaPile);
            }

            // This runs on any seat's first draw, not only the local seat's.
            if (isFirstMoPai)
            {
                //显示推荐按钮
                xLBottomComponent.SetRecommendButton(true);
                //第一次摸牌时自动打开推荐面板
                xLBottomComponent.AutoOpenRecommendPanel();
            }

            // Waits one frame, so the drawn card is handled at the earliest on the frame after the
            // steps above.
            yield return null;
            GetOneCard(seatId, info4);
            //deal action
            var isHasWin = DealActions(info4.actions);

            if (seatId == 0)
            {
                myOperator.StartTimerInLingjiBtn(info4.timeout);
            }

            if (seatId == 0)
            {
                // Local seat: the state is S_SEND unless both isHasWin and hasWinned are true, in
                // which case it is S_SELECT. For every other seat the else branch sets S_SELECT.
                MonoSingleton<XLManager>.Instance.myState = XLTableState.S_SEND;
                if (isHasWin && MonoSingleton<XLManager>.Instance.hasWinned)
                {
                    MonoSingleton<XLManager>.Instance.myState = XLTableState.S_SELECT;
                }
                // The table cards are stored from info4.tile only when the local seat draws.
                MonoSingleton<XLManager>.Instance.StoreAllCardsInTable(info4.tile);
                //第一次亮牌的时候显示操作提示
                if (isFirstMoPai)
                {
                    myOperator.ShowFirstOpTip();
                }
            }
            else
            {
                MonoSingleton<XLManager>.Instance.myState = XLTableState.S_SELECT;
            }

            // Overwritten on every draw, whichever seat drew, so a null huInfo replaces the
            // previous value.
            MonoSingleton<XLManager>.Instance.huInfo = info4.huInfo;
        }

        /// <summary>
        /// Waits one second, then finds the viewed user's entry in playOverInfo.players and plays
        /// one voice. It then opens the settlement window only if canShowJiesuan is set. When no
        /// player entry matches GetRealMyUserId, no voice plays.
        /// </summary>
        private IEnumerator ShowJiesuan()
        {
            yield return new WaitForSeconds(1f);
            //胜利播放胜利动画，失败播放失败动画
            bool isWin = false;
            foreach (var p in MonoSingleton<XLManager>.Instance.playOverInfo.players)
            {
                if (p.userId == GetRealMyUserId())
                {
                    // A tableChips of 0 counts as a win. Only a negative value plays the failure
                    // voice.
                    isWin = p.tableChips < 0 ? false : true;
                    SoundMgr.Instance.PlayVoice(isWin ? "victory" : "failure");
                    break;
                }
            }

            if (MonoSingleton<XLManager>.Instance.canShowJiesuan)
            {
                //如果可以显示结算窗口，则关闭所有窗口
                ClearWind();
                //隐藏互动中心icon
                HideActivityIcon();
                // The callback reads playOverInfo again when the window reports back. Any
                // popupMessage is queued as a gift for mySeatId, and then PopWindMgr showing is
                // switched on.
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanXL>((view) =>
                {
                    XLPlayOverInfo playOverInfo = MonoSingleton<XLManager>.Instance.playOverInfo;
                    //如果有结算礼包 直接添加进数据
                    if (playOverInfo.popupMessage != null)
                    {
                        MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(playOverInfo.popupMessage,
                            MonoSingleton<XLManager>.Instance.mySeatId);
                    }
                    MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
                });
            }
        }

        //关闭所有牌桌上浮动窗口
        private void ClearWind()
        {
            // Closes the seven floating table windows, each with true. Both ShowJiesuan and the
            // local give-up branch of SetPlayerRenshu call this.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIXLResurgenceGiftView>(true);
        }

        private void HideActivityIcon()
        {
            xlTopComponent.HideSharkChargeIcon();
        }

        //xl将埋点原因和类型从一个值拆分成两个值
        void GetFlowReasonAndType(string str, out string reason, out string type)
        {
            // Splits a value on full-width parentheses, using the first occurrence of each. For
            // "X（Y）", reason is "X" and type is "Y". For "A（B（C）", type is "B（C". A null str
            // throws at IndexOf.
            int leftIndex = str.IndexOf("（");
            int rightIndex = str.IndexOf("）");

            // If either mark is missing, or the closing mark comes before the opening one, reason
            // keeps the whole string and type becomes "data_is_null".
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

        /// <summary>
        /// The boxed argument is cast straight to long. By C# unboxing rules it must be a boxed
        /// long, since a boxed int throws InvalidCastException, and this holds in every mode
        /// because the cast runs before the OB check.
        /// </summary>
        public void RefreshMyChip(Object chip)
        {
            // Example: UserData chip 1000 and chip 500 show 1500. Under OB or replay, 500 is shown
            // as is. UserData.Instance.chip itself is not changed here.
            long curChips = UserData.Instance.chip + (long)chip;

            //如果是ob环境或者回放环境，用户筹码特殊处理
            if (MonoSingleton<XLManager>.Instance.isOBTable || MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                curChips = (long)chip;
            }

            myPlayerHead.NewUpdatePlayerNormalGold(
                curChips, true);
        }

        //设置玩家充值中
        private void SetPlayerChongzhizhong(int seatId, int time)
        {
            // Matches seatId against the four seat-id fields. A value that matches none of them
            // changes nothing.
            if (seatId == MonoSingleton<XLManager>.Instance.mySeatId)
            {
                //进入破产 如果本身结构体还存在 且复活礼包信息存在弹出复活购买界面
                if (MonoSingleton<XLManager>.Instance.bankruptInfo != null && MonoSingleton<XLManager>.Instance.bankruptInfo.reviveBundle != null && !MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    //节省内存防止每次进来都创建ui 在结算调用的时候关闭界面
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXLResurgenceGiftView>();
                }

                // For the local seat only the give-up label is hidden. The resurgence window above
                // opens only when bankruptInfo and its reviveBundle exist and no replay is
                // running.
                myOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<XLManager>.Instance.rightSeatId)
            {
                // Another seat in recharge shows 0 gold and a recharge countdown of length time,
                // with the paying label stopped.
                rightPlayerHead.NewUpdatePlayerNormalGold(0);
                rightOperator.chongZhiZhongText.Play(time);
                rightOperator.zhifuZhongText.Stop();
                rightOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<XLManager>.Instance.upSeatId)
            {
                upPlayerHead.NewUpdatePlayerNormalGold(0);
                upOperator.chongZhiZhongText.Play(time);
                upOperator.zhifuZhongText.Stop();
                upOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<XLManager>.Instance.leftSeatId)
            {
                leftPlayerHead.NewUpdatePlayerNormalGold(0);
                leftOperator.chongZhiZhongText.Play(time);
                leftOperator.zhifuZhongText.Stop();
                leftOperator.renshuTextGo.SetActive(false);
            }
        }

        //设置玩家重新显示数值
        private void SetPlayerNormal(int seatId, long curChip, int goldBellCount)
        {
            // Returns a seat to normal display. For other seats it stops all three status labels
            // and hides give-up. Every seat gets curChip and the gold-bell animation for
            // goldBellCount.
            if (seatId == MonoSingleton<XLManager>.Instance.mySeatId)
            {
                myOperator.renshuTextGo.SetActive(false);
                myPlayerHead.NewUpdatePlayerNormalGold(curChip, true);
                myPlayerHead.ShowJinZhongAni(goldBellCount);
            }
            else if (seatId == MonoSingleton<XLManager>.Instance.rightSeatId)
            {
                rightOperator.chongZhiZhongText.Stop();
                rightOperator.zhifuZhongText.Stop();
                rightOperator.lingjiZhongText.Stop();
                rightOperator.renshuTextGo.SetActive(false);
                rightPlayerHead.NewUpdatePlayerNormalGold(curChip);
                rightPlayerHead.ShowJinZhongAni(goldBellCount);
            }
            else if (seatId == MonoSingleton<XLManager>.Instance.upSeatId)
            {
                upOperator.chongZhiZhongText.Stop();
                upOperator.zhifuZhongText.Stop();
                upOperator.lingjiZhongText.Stop();
                upOperator.renshuTextGo.SetActive(false);
                upPlayerHead.NewUpdatePlayerNormalGold(curChip);
                upPlayerHead.ShowJinZhongAni(goldBellCount);
            }
            else if (seatId == MonoSingleton<XLManager>.Instance.leftSeatId)
            {
                leftOperator.chongZhiZhongText.Stop();
                leftOperator.zhifuZhongText.Stop();
                leftOperator.lingjiZhongText.Stop();
                leftOperator.renshuTextGo.SetActive(false);
                leftPlayerHead.NewUpdatePlayerNormalGold(curChip);
                leftPlayerHead.ShowJinZhongAni(goldBellCount);
            }
        }
        
        //设置玩家认输
        private void SetPlayerRenshu(int seatId)
        {
            // The local give-up path tracks the event and turns off tuoGuan. It shows the label,
            // sends back-state 1 and calls AdapterBao(0). It zeroes the chip outside replay and
            // then closes the settlement, ends the game and clears windows, in that order.
            if (seatId == MonoSingleton<XLManager>.Instance.mySeatId)
            {   
                // Tracking payload of four strings: two fixed key/value pairs and the current room
                // id.
                string[] data ={"card1", "give_up","card11", MonoSingleton<RoomMgr>.Instance.curRoomId.ToString()};
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchBroken", data);
                
                MonoSingleton<XLManager>.Instance.canTuoGuan = false;
                myOperator.renshuTextGo.SetActive(true);

                EventCenter.Instance.SendEvent(UIEventType.XL_UpdateBackState, 1);
                AdapterBao(0);
                if (!MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    // Under replay the stored chip balance is left as it was.
                    UserData.Instance.chip = 0;
                }
                
                CloseJieSuan();
                EndGame();
                ClearWind();
            }
            else if (seatId == MonoSingleton<XLManager>.Instance.rightSeatId)
            {
                // Other seats stop all status countdowns before showing the give-up label.
                rightOperator.chongZhiZhongText.Stop();
                rightOperator.zhifuZhongText.Stop();
                rightOperator.lingjiZhongText.Stop();
                rightOperator.renshuTextGo.SetActive(true);
            }
            else if (seatId == MonoSingleton<XLManager>.Instance.upSeatId)
            {
                upOperator.chongZhiZhongText.Stop();
                upOperator.zhifuZhongText.Stop();
                upOperator.lingjiZhongText.Stop();
                upOperator.renshuTextGo.SetActive(true);
            }
            else if (seatId == MonoSingleton<XLManager>.Instance.leftSeatId)
            {
                leftOperator.chongZhiZhongText.Stop();
                leftOperator.zhifuZhongText.Stop();
                leftOperator.lingjiZhongText.Stop();
                leftOperator.renshuTextGo.SetActive(true);
            }
        }

        //设置玩家支付中
        private void SetPlayerZhifuzhong(int seatId, int time)
        {
            // Paying state: the recharge label is stopped and the paying countdown plays for time.
            // The local seat only hides its give-up label.
            if (seatId == MonoSingleton<XLManager>.Instance.mySeatId)
            {
                myOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<XLManager>.Instance.rightSeatId)
            {
                rightOperator.chongZhiZhongText.Stop();
                rightOperator.zhifuZhongText.Play(time);
                rightOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<XLManager>.Instance.upSeatId)
            {
                upOperator.chongZhiZhongText.Stop();
                upOperator.zhifuZhongText.Play(time);
                upOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<XLManager>.Instance.leftSeatId)
            {
                leftOperator.chongZhiZhongText.Stop();
                leftOperator.zhifuZhongText.gameObject.SetActive(true);
                leftOperator.zhifuZhongText.Play(time);
                leftOperator.renshuTextGo.SetActive(false);
            }
        }

        //设置玩家理基中
        private void SetPlayerLingjizhong(int seatId, int time)
        {
            // Compares against the literal display seats 0 to 3, not against the seat-id fields
            // the neighbouring methods use, so callers must pass a display seat. For seat 0 the
            // time argument is not used.
            if (seatId == 0)
            {
                //打开理基窗口
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZUISelectCardTip>();
            }
            else if (seatId == 1)
            {
                rightOperator.lingjiZhongText.Play(time);
                rightOperator.zhifuZhongText.Stop();
                rightOperator.chongZhiZhongText.Stop();
            }
            else if (seatId == 2)
            {
                upOperator.lingjiZhongText.Play(time);
                upOperator.zhifuZhongText.Stop();
                upOperator.chongZhiZhongText.Stop();
            }
            else if (seatId == 3)
            {
                leftOperator.lingjiZhongText.Play(time);
                leftOperator.zhifuZhongText.Stop();
                leftOperator.chongZhiZhongText.Stop();
            }
        }

        /// <summary>
        /// 防守席位匹配回调
        /// </summary>
        private void DefendingAnchorMatchResultHandler()
        {
            // queueResult 0 opens the fail view and closes the radar, 1 opens the matched view and
            // 2 the matching view. Any other value opens nothing.
            var result = Singleton<DefendingAnchorMgr>.Instance._matchResult;
            if (result.queueResult == 0)
            { 
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchFailView>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchingRadarView>(true);
            }
            else if (result.queueResult == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchedView>();
            }
            else if (result.queueResult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingView>();
            }
            // The main view and the sponsor rank view are closed whatever queueResult was.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>(true);
        }

        /// <summary>
        /// 防守席位游戏结果回调
        /// </summary>
        private void DefendingAnchorGameResult()
        {
            // gameResult 0 to 4 each open one defend or challenge result view. Any other value
            // opens nothing.
            var result = Singleton<DefendingAnchorMgr>.Instance._attackResult;
            if (result.gameResult == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendSuccessView>();
            }
            else if (result.gameResult == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailView>();
            }
            else if (result.gameResult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailOutView>();
            }
            else if (result.gameResult == 3)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeSuccessView>();
            }
            else if (result.gameResult == 4)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeFailView>();
            }
        }

        /// <summary>
        /// 狙击主播匹配回调
        /// </summary>
        private void SniperAnchorMatchResult()
        {
            // The code here is the reverse of the defending handler: 1 opens matching and 2 opens
            // matched. The radar view is closed for every result, including unknown ones.
            var result = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (result.result == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>();
            }
            else if (result.result == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>();
            }
            else if (result.result == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>(true);
        }

        /// <summary>
        /// 狙击主播游戏结束结果
        /// </summary>
        private void SniperAnchorGameResult()
        {
            // result 0 opens the fail view, and 2 and 3 open the defend views. For result 1, a
            // count of 0 opens the big-success view and any other count opens the normal success
            // view.
            var result = Singleton<SniperAnchorMgr>.Instance.sniperResult;
            if (result.result == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
            }
            else if (result.result == 1)
            {
                if (result.count == 0)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();
                }
            }
            else if (result.result == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
            }
            else if (result.result == 3)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
            }
        }

        /// <summary>
        /// 狙击主播时在主播头像处播放狙击特效
        /// </summary>
        private void SniperAnchorPlaySniperEffect()
        {
            // Without a match result there is no streamer to aim at, so no effect is shown.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult == null)
            {
                return;
            }

            Transform targetPosition = null;
            // The effect targets the seat whose user id equals the matched streamerId.
            var defendId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
            // The loop does not break. If the streamer appears under more than one key, the last
            // one iterated wins. Keys outside 0 to 3 fall back to the local head.
            foreach (var kv in MonoSingleton<XLManager>.Instance.seatIdUserIdDict)
            {
                var seatId = kv.Key;
                var userId = kv.Value;
                if (defendId == userId)
                {
                    if (seatId == 0)
                    {
                        targetPosition = myPlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == 1)
                    {
                        targetPosition = rightPlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == 2)
                    {
                        targetPosition = upPlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == 3)
                    {
                        targetPosition = leftPlayerHead.sniperAnchorPos;
                    }
                    else
                    {
                        targetPosition = myPlayerHead.sniperAnchorPos;
                    }
                }
            }

            // Any earlier effect instance is destroyed first, so at most one created here stays
            // alive.
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }

            // Instantiated under the target head with worldPositionStays true. The streamer must
            // be in seatIdUserIdDict, because otherwise targetPosition stays null.
            sniperAnchorObj = Instantiate(sniperAnchorFx, targetPosition, true);
            sniperAnchorObj.SetActive(true);
            var animator = sniperAnchorObj.GetComponent<Animator>();
            animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0);
            // Up seat: a straight one-second DOMove. Other seats: a one-second path from FXBox to
            // the head through Parabola with 3 as its third argument. Both use InSine easing and
            // call animator.Play(0) on completion.
            if (targetPosition == upPlayerHead.sniperAnchorPos)
            {
                sniperAnchorObj.transform.DOMove(targetPosition.transform.position, 1f).SetEase(Ease.InSine).onComplete += () =>
                {
                    animator.Play(0);
                };
            }
            else
            {
                DOTween.To(value =>
                {
                    sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, targetPosition.position, 3,
                        value);
                }, 0, 1, 1).SetEase(Ease.InSine).onComplete += () =>
                {
                    animator.Play(0);
                };
            }
        }

        private void UpdateDecoratin()
        {
            // The value read here is discarded; only the property getter runs.
            _ = Singleton<DecorationMgr>.Instance.all_wear_change;
            myPlayerHead.UpdateMyPlayerDecoratin();
            xlTopComponent.Updateredpoint();
        }
        
        //如果无限金币任务数据中 玩家类型是充值中或者复活中 在进入弹窗判断弹窗
        private void CheckWXJBCoin(XLBankruptProcessPlayerInfo playerInfo)
        {
            //如果是自己 信息不为空且不是终态
            if (playerInfo.seatId == MonoSingleton<XLManager>.Instance.mySeatId && !CheckWXJBCoinInfoIsNull(playerInfo))
            {
                // Reached only for the local seat with usable data. It fills UIWXJBGiftMgr first,
                // then queues a "wuxianjinbi" popup with sort weight 9 and no params.
                Singleton<UIWXJBGiftMgr>.Instance.wxjbTipType = 1;
                Singleton<UIWXJBGiftMgr>.Instance.wxjbUse = playerInfo.infiniteCoinInfo.todoTask.@params.userInfiniteCoinInfo;
                Singleton<UIWXJBGiftMgr>.Instance.isRestartGame = false;
                
                PopWindData data = new PopWindData();
                data.type = "wuxianjinbi";
                data.sortWeights = 9;
                data.paramsDic =  null ;
                MonoSingleton<PopWindMgr>.Instance.AddPopWindToShowList(data);
            }
        }
        
        //判断无限金币数据是否为空
        bool CheckWXJBCoinInfoIsNull(XLBankruptProcessPlayerInfo playerInfo)
        {
            // Returns true, meaning nothing to show, when any link in the chain is null, when
            // action is not "pop_order", or when userState is 0 or 2. It returns false only when
            // every part is present and userState has some other value.
            if (playerInfo.infiniteCoinInfo == null)
            {
                return true;
            }

            if (playerInfo.infiniteCoinInfo.todoTask == null)
            {
                return true;
            }

            if (playerInfo.infiniteCoinInfo.todoTask.action != "pop_order" || playerInfo.infiniteCoinInfo.todoTask.@params == null)
            {
                return true;
            }

            if (playerInfo.infiniteCoinInfo.todoTask.@params.userInfiniteCoinInfo == null)
            {
                return true;
            }

            if(playerInfo.infiniteCoinInfo.todoTask.@params.userInfiniteCoinInfo.userState == 0 || playerInfo.infiniteCoinInfo.todoTask.@params.userInfiniteCoinInfo.userState == 2)
            {
                return true;
            }
            return false;
        }

        public void CheckShowTargetTask()
        {
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                targetTaskNode.gameObject.SetActiveEx(true);
                // A node with no child transforms is taken to mean UITargetTaskBtnView is not
                // attached yet. With any child present, the component is expected to exist already
                // and is only refreshed.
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

        public void UpdateSystemComRank()
        {
            // Skips everything when videoRankData is null. Only the left, right and up heads are
            // updated, so an entry for the local seat is ignored.
            var tableRanks = MonoSingleton<XLManager>.Instance.videoRankData;
            if (tableRanks != null)
            {
                foreach (var tableRank in tableRanks.tableRanks)
                {
                    // A rank of 0 leaves that head's current rank as it is.
                    if (tableRank.ranks != 0) //0是没值 不更新
                    {
                        if (tableRank.seatId == MonoSingleton<XLManager>.Instance.leftSeatId)
                        {
                            leftPlayerHead.UpdateSystemComRank(tableRank.ranks);
                        }
                        else if (tableRank.seatId == MonoSingleton<XLManager>.Instance.rightSeatId)
                        {
                            rightPlayerHead.UpdateSystemComRank(tableRank.ranks);
                        }
                        else if (tableRank.seatId == MonoSingleton<XLManager>.Instance.upSeatId)
                        {
                            upPlayerHead.UpdateSystemComRank(tableRank.ranks);
                        }
                    }
                }
            }
        }

        public void SendSystemComInfo()
        {
            // videoRankData must be non-null here, because its matchId is read directly.
            Singleton<SystemCompetitionMgr>.Instance.SendReqGetPreComDetails(MonoSingleton<XLManager>.Instance.videoRankData.matchId);
        }

        //发牌后如果收到镜子牌局信息 等发牌结束重新赋值发牌信息
        void RefrashCardsAfterMirror()
        {
            // Mirror cards are applied only if mirrorInfo exists at call time.
            if (MonoSingleton<XLManager>.Instance.mirrorInfo != null)
            {
                StartCoroutine(SetMirrorCards());
            }
        }
        public IEnumerator SetMirrorCards()
        {
            // Checks once per frame until the deal animation reports finished. mirrorInfo is read
            // again after the wait, so it must still be set then.
            yield return new WaitWhile(() => !MonoSingleton<XLManager>.Instance.faPaiFinish);
            // The transformed cards replace MyStartCards before the hand refresh and the
            // mirror-node display that follow.
            MonoSingleton<XLManager>.Instance.MyStartCards = MonoSingleton<XLManager>.Instance.mirrorInfo.cardsAfterTrans;
            myOperator.RefreshMirrorCards();
            SetMirrorCardNodeState(true, MonoSingleton<XLManager>.Instance.mirrorInfo.to);
        }
        
        private int GetRealMyUserId()
        {
            // OB takes precedence over replay. Outside both, the logged-in user's id is used.
            if (MonoSingleton<XLManager>.Instance.isOBTable)
            {
                //实时OB目标userId
                return Singleton<DefendingAnchorMgr>.Instance.obUserId;
            }
            else if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return MonoSingleton<ReplayManager>.Instance.replayUserId;
            }
            else
            {
                return UserData.Instance.userId;
            }
        }
	    //处理非OB状态下 正在搜索或者搜索到对手的显示
	    private void DealSupeiForNormal(bool show = false)
	    {
		    // The search prompt never shows on an OB table. The OB loading prompt below shows only
		    // on one, so the two are never both requested.
		    if (MonoSingleton<XLManager>.Instance.isOBTable)
		    {
			    prompt.SupeiTipShow(false);
		    }
		    else
		    {
			    prompt.SupeiTipShow(show);
		    }
	    }
	    //处理OB环境下搜索对手的Loading
	    private void DealSupeiLoadingForOb(bool show)
	    {
		    if (MonoSingleton<XLManager>.Instance.isOBTable)
		    {
			    promptLoading.SupeiTipShow(show);
		    }
		    else
		    {
			    promptLoading.SupeiTipShow(false);
		    }
	    }
	    
	    private void CloseSupei()
	    {
		    prompt.SupeiTipShow(false);
	    }
	    
	    //进入OB清除桌面 处理对内对外显示
	    private void EnterObClearTable()
	    {
		    DealSupeiLoadingForOb(true);
		    // Each button is hidden under quick start, reconnect or OB, and the start button also
		    // on table switch. isOBTable must already be true before this call for the buttons to
		    // hide and obMask to show.
		    startBtn.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && !MonoSingleton<XLManager>.Instance.isSwitchTable && !MonoSingleton<XLManager>.Instance.isOBTable);
		    btnChangeTablecloth.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && !MonoSingleton<XLManager>.Instance.isOBTable);
		    btnShuffleCards.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && !MonoSingleton<XLManager>.Instance.isOBTable);
            obMask.gameObject.SetActiveEx(MonoSingleton<XLManager>.Instance.isOBTable);
            UpdateObInfo();
            ShowMyHead();
	    }
	    
	    //OB桌面恢复普通桌面 处理桌面上元素显示
	    private void LeaveObResetTable()
	    {
		    DealSupeiLoadingForOb(false);
		    // Same rules without the OB term. ClearTable runs after UpdateObInfo and before
		    // ShowMyHead.
		    startBtn.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && !MonoSingleton<XLManager>.Instance.isSwitchTable);
		    btnChangeTablecloth.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect());
		    btnShuffleCards.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect());
            obMask.gameObject.SetActiveEx(false);
            UpdateObInfo();
		    ClearTable();
            ShowMyHead();
	    }
    }
}
