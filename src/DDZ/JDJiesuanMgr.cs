/*
 * Handles the end of a hand in this game mode. ParseMsgGameWin copies the win data from
 * JingdianManager and hands it to HandleGameWin. HandleGameWin decides whether the local seat won,
 * sends burial-share requests, passes values to other managers, and fills the showList queue with
 * settlement pop-ups. A coroutine then waits, 2.5 s when stat.chuntian is above 1, and calls
 * PlayShowJiesuan. Each call to PlayShowJiesuan opens only the window for the head of the queue,
 * so later entries wait for another call. The special-settlement branch fills SpecialJiesuanMgr
 * with cards, seat and multiplier values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;

namespace DDZ {
    public class JDJiesuanMgr : MonoSingleton<JDJiesuanMgr> {
        public DDZ.Table.TableCallGameWin gameWinData;
        public bool isWin;
        public bool isKeepWin = false;
        public bool keepWinPay; //连赢红包是否已领取
        public void ParseMsgGameWin() {
            // The field must be set before HandleGameWin runs, because UpdateResultType and the
            // other steps read the field, not the parameter.
            gameWinData = JingdianManager.Instance.gameWinData;
            QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();
            HandleGameWin(gameWinData);
        }

        private void HandleGameWin(DDZ.Table.TableCallGameWin gameWin) {
            QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData?.ToString() + ", gameWinData.stat " + gameWinData.stat?.ToString());

            // The result is stored in the public isWin field, so other code can read it after the
            // hand.
            isWin = UpdateResultType();
            // The pop-up list is cleared and showing is turned off here. Showing is turned back on
            // only when NORMAL_JIESUAN_POP is dequeued in PlayShowJiesuan.
            PopWindMgr.Instance.ClearPopWindShowList();
            //点完开始游戏之后，等结算才可以显示礼包
            PopWindMgr.Instance.ChangeShowSwitch(false);
            QDebug.Log("test--->isWin=" + isWin);
            if (isWin) {
                SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
            } else {
                // On a loss, the "firstLose" share is requested only when the server sent a
                // non-empty firstLoseBurialId.
                if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId)) {
                    QDebug.Log("test--->");
                    SendReqHallShare3ToGetBurialShare("firstLose");
                }
            }

            // Each link of the showEffects.gold.name chain is null-checked, so a missing effect
            // block just skips the gold pop-up.
            if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && !string.IsNullOrEmpty(gameWinData.showEffects.gold.name)) {
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }

            // If specialSettlement is null, the lifted comparison null == 1 is false and the
            // special pop-up is skipped. The order of enqueueing sets the display order: gold
            // effect, then special, then normal.
            if (gameWinData.specialSettlement?.isShow == 1) {
                SetSpecialJiesuanData();
                showList.Enqueue(JiesuanPopType.SPECIAL_JIESUAN);
            }

            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);

            Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;
            //添加结算界面的礼包
            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, JingdianManager.Instance.mySeatId);

            //如果是春天，延时2.5s出现结算弹窗，播动画一气呵成
            float waitDelayTime = 0;
            if (gameWinData.stat.chuntian > 1) {
                waitDelayTime = 2.5f;
            }
            LobbyMgr.Instance.IsNewUser = false;
            StartCoroutine(StartQueue(waitDelayTime));
        }
        /// <summary>
        /// Runs once per hand. The first pop-up is shown only after the delay, and inGame is
        /// cleared only then.
        /// </summary>
        IEnumerator StartQueue(float delayTime) {
            yield return new WaitForSeconds(delayTime);
            PlayShowJiesuan();
            Singleton<NewYearCompetitionMgr>.Instance.CheckShowResult();
            Singleton<AnchorCompetitionMgr>.Instance.CheckShowResult();
            //进行结算后，取消inGame
            JingdianManager.Instance.inGame = false;
            //请求任务信息
            UITaskMgr.Instance.SendGetTaskInfoMsg();
        }
        /// <summary>
        /// Takes one entry per call and does nothing when the queue is empty. Any type without its
        /// own case is dropped, and the method recurses to the next entry.
        /// </summary>
        public void PlayShowJiesuan() {
            if (showList.Count > 0) {
                JiesuanPopType type = showList.Dequeue();

                switch (type) {
                    case JiesuanPopType.EFFECT_GOLD_POP:
                        DDZUIMgr.Instance.OpenWindow<UIJiesuanEffectGoldView>();
                        break;
                    case JiesuanPopType.SPECIAL_JIESUAN:
                        DDZUIMgr.Instance.OpenWindow<UISpecialJiesuanView>();
                        break;
                    case JiesuanPopType.NORMAL_JIESUAN_POP:
                        PopWindMgr.Instance.ChangeShowSwitch(true);
                        OpenJiesuanView();
                        break;
                    default:
                        PlayShowJiesuan();
                        break;
                }
            }
        }
        /// <summary>
        /// Nothing opens, and no event is sent, unless the UITableJD window is active.
        /// </summary>
        void OpenJiesuanView() {
            if (DDZUIMgr.Instance.GetWindowActive<UITableJD>()) {
                if (DDZUIMgr.Instance.GetWindowActive<UIDefendingAnchorMainView>() || DDZUIMgr.Instance.GetWindowActive<UIDefendingAnchorResultView>()) {
                    DDZUIMgr.Instance.OpenWindow<UIJiesuanJD>(o => {
                        // While either anchor view is open, the settlement window is moved to
                        // first sibling so it draws beneath them, and the NormalLayer order is
                        // recomputed.
                        o.transform.SetAsFirstSibling();
                        DDZUIMgr.Instance.ForceUpdateLayerOrder("NormalLayer");
                    });
                } else {
                    DDZUIMgr.Instance.OpenWindow<UIJiesuanJD>();
                }
                EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            }
        }
        /// <summary>
        /// The local seat wins if it holds the dizhu seat and dizhuwin is 1, or holds another seat
        /// and dizhuwin is 0. Any other dizhuwin value counts as a loss for every seat.
        /// </summary>
        private bool UpdateResultType() {
            bool isWin = false;
            if (JingdianManager.Instance.mySeatId == JingdianManager.Instance.dizhuSeatId) {
                if (gameWinData.dizhuwin == 1) {
                    isWin = true;
                }
            } else {
                if (gameWinData.dizhuwin == 0) {
                    isWin = true;
                }
            }
            return isWin;
        }

        /// <summary>
        /// Builds a hall_share3/get_burial_share message whose URL parameters carry only the
        /// current userName.
        /// </summary>
        public void SendReqHallShare3ToGetBurialShare(string burialId) {
            var sendPackage = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");
            var sendBody = sendPackage.@params as DizhuGetburialshareActionVo;
            sendBody.burialId = burialId;
            sendBody.urlParams = new Dictionary<string, string>();
            sendBody.urlParams.Add("userName", UserData.Instance.userName);
            QMsgService.Instance.SendMsg(sendPackage);
        }

        void SetSpecialJiesuanData() {
            if (gameWinData.specialSettlement != null) {
                Singleton<SpecialJiesuanMgr>.Instance.diamondCount = gameWinData.specialSettlement.diamondCount;
                Singleton<SpecialJiesuanMgr>.Instance.roomId = gameWinData.specialSettlement.roomId;
                Singleton<SpecialJiesuanMgr>.Instance.product = new ProductInfo();
                Singleton<SpecialJiesuanMgr>.Instance.product.id = gameWinData.specialSettlement.id;
                Singleton<SpecialJiesuanMgr>.Instance.product.name = gameWinData.specialSettlement.name;
                Singleton<SpecialJiesuanMgr>.Instance.product.price = gameWinData.specialSettlement.price;
                Singleton<SpecialJiesuanMgr>.Instance.product.buy_type = gameWinData.specialSettlement.buy_type;
            }
            // outCards are wrapped in CardInfo and passed through GetCardListSorted before being
            // stored for the special view.
            List<CardInfo> cardList = new List<CardInfo>();

            for (int i = 0; i < gameWinData.outCards.Count; i++) {
                cardList.Add(new CardInfo(gameWinData.outCards[i]));
            }
            Singleton<SpecialJiesuanMgr>.Instance.cards = CardCommon.GetCardListSorted(cardList, false);
            Singleton<SpecialJiesuanMgr>.Instance.isDizhu = JingdianManager.Instance.dizhuSeatId == JingdianManager.Instance.mySeatId;
            Singleton<SpecialJiesuanMgr>.Instance.multiType = gameWinData.stat.chuntian == 2 ? 1 : 0; //1 春天 0 反春天

            // The dizhu path computes its own seat factor. The other seat passes its own seatmulti
            // entry, taken by 1-based seat id.
            if (JingdianManager.Instance.mySeatId == JingdianManager.Instance.dizhuSeatId) {
                Singleton<SpecialJiesuanMgr>.Instance.multiCount = SetDizhuMulti();
            } else {
                Singleton<SpecialJiesuanMgr>.Instance.multiCount = SetNongMinMulti(JingdianManager.Instance.gameWinData.seatmulti[JingdianManager.Instance.mySeatId - 1]);
            }
            // The list is rebuilt from seat1, seat2 and seat3 in that order, so index mySeatId - 1
            // matches 1-based seat ids. The first element of the seat's list becomes rewardCount.
            listSeat = new List<List<object>>();
            listSeat.Add(gameWinData.seat1);
            listSeat.Add(gameWinData.seat2);
            listSeat.Add(gameWinData.seat3);
            Singleton<SpecialJiesuanMgr>.Instance.rewardCount = Convert.ToInt64(listSeat[JingdianManager.Instance.mySeatId - 1][0]);
        }

        /// <summary>
        /// Multiplies the base score, call, 2^bomb, bcmulti, the seat factor and chuntian. The seat
        /// factor is the dizhu's seatmulti times the sum of the two other seats' seatmulti. For
        /// example, base 1, call 0 (treated as 1), bomb 2 giving 4, bcmulti 1, and seatmulti 2 for
        /// the dizhu with 1 and 1 for the others give a seat factor of 2*(1+1)=4. With chuntian 2
        /// the result is 1*1*4*1*4*2 = 32.
        /// </summary>
        long SetDizhuMulti() {
            var gwd = JingdianManager.Instance.gameWinData;
            int bombMulti = (int)Math.Pow(2, gwd.stat.bomb); //炸弹数量
            int baseMulti = JingdianManager.Instance.tableInfo.config.basemulti; //底分
            int robMulti = gwd.stat.call > 0 ? gwd.stat.call : 1; // 抢地主倍数
            int seatMulti = 0;
            // When called from SetSpecialJiesuanData, the local seat is the dizhu, so the first
            // branch is the one taken there.
            if (JingdianManager.Instance.mySeatId == JingdianManager.Instance.dizhuSeatId) {
                seatMulti = gwd.seatmulti[JingdianManager.Instance.dizhuSeatId - 1] * (gwd.seatmulti[JingdianManager.Instance.leftSeatId - 1] + gwd.seatmulti[JingdianManager.Instance.rightSeatId - 1]);
            } else if (JingdianManager.Instance.leftSeatId == JingdianManager.Instance.dizhuSeatId) {
                seatMulti = gwd.seatmulti[JingdianManager.Instance.dizhuSeatId - 1] * (gwd.seatmulti[JingdianManager.Instance.mySeatId - 1] + gwd.seatmulti[JingdianManager.Instance.rightSeatId - 1]);
            } else if (JingdianManager.Instance.rightSeatId == JingdianManager.Instance.dizhuSeatId) {
                seatMulti = gwd.seatmulti[JingdianManager.Instance.dizhuSeatId - 1] * (gwd.seatmulti[JingdianManager.Instance.leftSeatId - 1] + gwd.seatmulti[JingdianManager.Instance.mySeatId - 1]);
            }
            var multi = baseMulti * robMulti * bombMulti * gwd.stat.bcmulti * seatMulti * gwd.stat.chuntian;
            return multi;
        }

        /// <summary>
        /// Same product, but the seat factor is this seat's seatmulti times the dizhu's seatmulti.
        /// For example, base 1, call 3, bomb 1 giving 2, bcmulti 1, own seatmulti 1, chuntian 2 and
        /// dizhu seatmulti 2 give 1*3*2*1*1*2*2 = 24.
        /// </summary>
        long SetNongMinMulti(int seatMulti) {
            var gwd = JingdianManager.Instance.gameWinData;
            int bombMulti = (int)Math.Pow(2, gwd.stat.bomb); //炸弹数量
            int baseMulti = JingdianManager.Instance.tableInfo.config.basemulti; //底分
            int dizhuMulti = gwd.seatmulti[JingdianManager.Instance.dizhuSeatId - 1]; //地主倍数
            int robMulti = gwd.stat.call > 0 ? gwd.stat.call : 1;// 抢地主倍数
            var multi = baseMulti * robMulti * bombMulti * gwd.stat.bcmulti * seatMulti * gwd.stat.chuntian * dizhuMulti;
            return multi;
        }

        private List<List<object>> listSeat = new List<List<object>>();
        /// <summary>
        /// Holds pop-ups waiting to be shown. HandleGameWin adds to it without clearing it, so
        /// entries left from an earlier hand stay in front of new ones.
        /// </summary>
        Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();
    }
}
