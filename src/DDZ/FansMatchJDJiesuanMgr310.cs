/*
 * Runs the end-of-hand settlement for the fans-match table. ParseMsgGameWin copies the win message
 * from FansMatchJDManager310, asks for quick-start conditions, then HandleGameWin works out win or
 * loss, sends share requests and fills a FIFO queue of popups. After a delay StartQueue shows the
 * first popup, and each later call to PlayShowJiesuan shows the next one. The queue is filled in
 * this order: gold effect, special settlement, main panel. Generic popups from PopWindMgr are
 * switched off for the whole sequence and switched back on only when the main panel is reached.
 * For the special settlement screen, the hand's multiplier and chip change are also written into
 * SpecialJiesuanMgr.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using QFramework;
using UnityEngine;

namespace DDZ
{
    public class FansMatchJDJiesuanMgr310 : MonoSingleton<FansMatchJDJiesuanMgr310>
    {
        //结算消息
        public TableCallGameWin gameWinData;
        public bool isWin;
        public bool isKeepWin;
        public bool keepWinPay;
        /// <summary>
        /// Pending settlement popups; nothing here clears it, so entries stay until PlayShowJiesuan
        /// dequeues them.
        /// </summary>
        Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();

        public void ParseMsgGameWin()
        {
            gameWinData = MonoSingleton<FansMatchJDManager310>.Instance.gameWinData;
            //发送主动更新补足条件
            QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();
            HandleGameWin(gameWinData);
        }

        private void HandleGameWin(TableCallGameWin gameWin)
        {
            var stateSts = gameWinData?.ToString();
            var stateSts2 = gameWinData.stat?.ToString();
            QDebug.Log($"HandleGameWin--->in gameWinData = {stateSts}, gameWinData.stat {stateSts2}");

            // isWin must be set before the share requests below, which depend on it.
            isWin = UpdateResultType();
            // Pending generic popups are dropped and further ones are blocked, so nothing shows
            // over the settlement sequence.
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);
            QDebug.Log($"test--->isWin={isWin}");
            if (isWin)
            {
                SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
            }
            else
            {
                // A loss sends the firstLose share only when the server supplied a
                // firstLoseBurialId.
                if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
                {
                    QDebug.Log("test--->");
                    SendReqHallShare3ToGetBurialShare("firstLose");
                }
            }

            //弹出效果
            if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null &&
                !string.IsNullOrEmpty(gameWinData.showEffects.gold.name) && gameWinData.showEffects.gold.name.Length > 0)
            {
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }

            //弹出特殊结算消息
            if (gameWinData.specialSettlement?.isShow == 1)
            {
                SetSpecialJiesuanData();
                showList.Enqueue(JiesuanPopType.SPECIAL_JIESUAN);
            }

            // The main panel is always queued, and always last.
            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP); //弹出结算主面板
            Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;
            //检查领取礼包
            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, MonoSingleton<FansMatchJDManager310>.Instance.mySeatId);
            float delayTime = 0;
            //春天动画表现时间
            if (gameWinData.stat.chuntian > 1)
            {
                delayTime = 2.5f;
            }

            //后面会因为弹新手引导重置，但是这里先设置为false从底层数据设置，保证引导的正常
            MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;
            delayTime += 0.5f;

            StartCoroutine(StartQueue(delayTime));
        }

        /// <summary>
        /// Waits for the delay before showing the first popup, then runs the competition result
        /// checks, marks the table as out of game and requests task info.
        /// </summary>
        private IEnumerator StartQueue(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            PlayShowJiesuan();
            Singleton<NewYearCompetitionMgr>.Instance.CheckShowResult();
            Singleton<AnchorCompetitionMgr>.Instance.CheckShowResult();
            MonoSingleton<FansMatchJDManager310>.Instance.inGame = false;
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg(); //获取任务
        }


        /// <summary>
        /// 播放结算界面
        /// </summary>
        public void PlayShowJiesuan()
        {
            // Each call shows one popup; an empty queue does nothing.
            if (showList.Count > 0)
            {
                JiesuanPopType popType = showList.Dequeue();
                switch (popType)
                {
                    case (JiesuanPopType.EFFECT_GOLD_POP):
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>();
                        break;
                    case (JiesuanPopType.SPECIAL_JIESUAN):
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISpecialJiesuanView>();
                        break;
                    case (JiesuanPopType.NORMAL_JIESUAN_POP):
                        MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
                        OpenJiesuanView();
                        break;
                    default:
                        // An enum value with no case here is skipped by moving straight on to the
                        // next entry.
                        PlayShowJiesuan();
                        break;
                }
            }
        }

        private void OpenJiesuanView()
        {
            // The main panel opens only when FansMatchManager310 has neither a waiting nor an end
            // result and the fans-match table window is active; otherwise it is skipped and
            // GameFinishTableCtrlBack is not sent.
            if (MonoSingleton<FansMatchManager310>.Instance.waitingResult == null &&
                MonoSingleton<FansMatchManager310>.Instance.endResult == null &&
                MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanJD_FansMatch310>();
                EventCenter.Instance.SendEvent(EventEnum.GameFinishTableCtrlBack);
            }
        }
        
        //判断用户胜利状态
        private bool UpdateResultType()
        {
            // The landlord wins only when dizhuwin is 1 and a farmer only when it is 0; any other
            // value counts as a loss for every seat.
            bool rs = false;
            if (MonoSingleton<FansMatchJDManager310>.Instance.mySeatId ==
                MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
            {
                if (gameWinData.dizhuwin == 1)
                {
                    rs = true;
                }
            }
            else
            {
                if (gameWinData.dizhuwin == 0)
                {
                    rs = true;
                }
            }

            return rs;
        }

        public void SendReqHallShare3ToGetBurialShare(string burialId)
        {
            // The request is built for hall_share3/get_burial_share, and its params object is cast
            // to the burial-share type to fill in the burial id and user name.
            BaseNetSendPackage tableInfoReq = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share"); //协议完全公用一个
            DizhuGetburialshareActionVo getBurialshareActionVo = tableInfoReq.@params as DizhuGetburialshareActionVo;
            getBurialshareActionVo.burialId = burialId;
            getBurialshareActionVo.urlParams = new Dictionary<string, string>();
            getBurialshareActionVo.urlParams.Add("userName",UserData.Instance.userName);
            QMsgService.Instance.SendMsg(tableInfoReq);
        }

        /// <summary>
        /// 设置特殊结算数据
        /// </summary>
        private void SetSpecialJiesuanData()
        {
            // The product info is filled in only when specialSettlement is present, but the cards,
            // multiplier and reward below are always written.
            if (gameWinData.specialSettlement != null)
            {
                Singleton<SpecialJiesuanMgr>.Instance.diamondCount = gameWinData.specialSettlement.diamondCount;
                Singleton<SpecialJiesuanMgr>.Instance.roomId = gameWinData.specialSettlement.roomId;
                Singleton<SpecialJiesuanMgr>.Instance.product = new ProductInfo();
                Singleton<SpecialJiesuanMgr>.Instance.product.id = gameWinData.specialSettlement.id;
                Singleton<SpecialJiesuanMgr>.Instance.product.name = gameWinData.specialSettlement.name;
                Singleton<SpecialJiesuanMgr>.Instance.product.price = gameWinData.specialSettlement.price;
                Singleton<SpecialJiesuanMgr>.Instance.product.buy_type = gameWinData.specialSettlement.buy_type;
            }

            // The played cards are converted and sorted before being handed to the special
            // settlement screen.
            List<CardInfo> deskCardList = new List<CardInfo>();
            for (int i = 0; i < gameWinData.outCards.Count; i++)
            {
                deskCardList.Add(new CardInfo(gameWinData.outCards[i]));
            }

            Singleton<SpecialJiesuanMgr>.Instance.cards = CardCommon.GetCardListSorted(deskCardList, false);
            //倍率判断
            Singleton<SpecialJiesuanMgr>.Instance.isDizhu =
                MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId ==
                MonoSingleton<FansMatchJDManager310>.Instance.mySeatId;
            // The spring marker is used only when chuntian is exactly 2; any other value gives the
            // gray marker.
            Singleton<SpecialJiesuanMgr>.Instance.multiType =
                (gameWinData.stat.chuntian == 2) ? (int) ToggleEffectType.chuntian : (int) ToggleEffectType.Gray;
            if (MonoSingleton<FansMatchJDManager310>.Instance.mySeatId ==
                MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
            {
                //地主
                Singleton<SpecialJiesuanMgr>.Instance.multiCount = SetDizhuMulti();
            }
            else
            {
                //农民
                Singleton<SpecialJiesuanMgr>.Instance.multiCount =
                    SetNongMinMulti(MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.seatmulti[
                        MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1]);
            }

            // Seat rows are rebuilt on each call in seat order 1, 2, 3, and the local player's
            // chip change is read from its own row.
            listSeat = new List<List<object>>();
            listSeat.Add(gameWinData.seat1);
            listSeat.Add(gameWinData.seat2);
            listSeat.Add(gameWinData.seat3);
            Singleton<SpecialJiesuanMgr>.Instance.rewardCount = System.Convert.ToInt64(
                listSeat[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1][
                    (int) ResultIndex.CHIP_CHANGE]);
        }

        /// <summary>
        /// Only called when the local player is the landlord, so the first branch is the one that
        /// applies here.
        /// </summary>
        private long SetDizhuMulti()
        {
            TableCallGameWin tableCallGameWin = MonoSingleton<FansMatchJDManager310>.Instance.gameWinData;
            int basicBomb = (int) System.Math.Pow(2, tableCallGameWin.stat.bomb);
            int baseMulti = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.config.basemulti;
            // A call value of 0 or below counts as 1.
            int baseCall = tableCallGameWin.stat.call <= 0 ? 1 : tableCallGameWin.stat.call;
            int comboCount = 0;
            if (MonoSingleton<FansMatchJDManager310>.Instance.mySeatId ==
                MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
            {
                comboCount = tableCallGameWin.seatmulti[
                                 MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId - 1] *
                             (tableCallGameWin.seatmulti[
                                  MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId - 1] +
                              tableCallGameWin.seatmulti[
                                  MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId - 1]);
            }
            else if (MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId ==
                     MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
            {
                comboCount = tableCallGameWin.seatmulti[
                                 MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId - 1] *
                             (tableCallGameWin.seatmulti[
                                  MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1] +
                              tableCallGameWin.seatmulti[
                                  MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId - 1]);
            }
            else if (MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId ==
                     MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
            {
                comboCount = tableCallGameWin.seatmulti[
                                 MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId - 1] *
                             (tableCallGameWin.seatmulti[
                                  MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId - 1] +
                              tableCallGameWin.seatmulti[
                                  MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1]);
            }

            // Landlord multiplier = basemulti × call × 2^bomb × bcmulti × landlord seatmulti ×
            // (sum of both farmers' seatmulti) × chuntian; e.g. 1 × 3 × 4 (two bombs) × 1 × 1 × (1
            // + 2) × 1 = 36.
            return baseMulti * baseCall * basicBomb * tableCallGameWin.stat.bcmulti * comboCount *
                   tableCallGameWin.stat.chuntian;
        }

        /// <summary>
        /// Farmer multiplier: the farmer's own seatmulti times the landlord's seatmulti, times the
        /// shared factors.
        /// </summary>
        private long SetNongMinMulti(int seatMulti)
        {
            TableCallGameWin tableCallGameWin = MonoSingleton<FansMatchJDManager310>.Instance.gameWinData;
            int basicBomb = (int) System.Math.Pow(2, tableCallGameWin.stat.bomb);
            int baseMulti = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.config.basemulti;
            int combo = tableCallGameWin.seatmulti[
                MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId - 1];
            int baseCall = tableCallGameWin.stat.call <= 0 ? 1 : tableCallGameWin.stat.call;
            // Example: basemulti 1, call 2, one bomb (×2), bcmulti 1, own seatmulti 2, chuntian 1,
            // landlord seatmulti 1 gives 1 × 2 × 2 × 1 × 2 × 1 × 1 = 8.
            return baseMulti * baseCall * basicBomb * tableCallGameWin.stat.bcmulti * seatMulti *
                   tableCallGameWin.stat.chuntian * combo;
        }
        
        /// <summary>
        /// Holds the three seat result rows; SetSpecialJiesuanData replaces it on each call.
        /// </summary>
        List<List<object>> listSeat = new List<List<object>>();
    }
}
