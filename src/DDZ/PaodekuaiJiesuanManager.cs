/*
 * Builds and plays the end-of-round pop-up sequence for a paodekuai game from
 * PaodekuaiManager.pdkGameWin. DealPdkJiesuanPops reads the result and pauses the general pop-up
 * manager. It queues an optional gold-burst effect, an optional special settlement and then the
 * normal settlement in showList, and starts playback. PlayShowJiesuan shows one queued window per
 * call, so each later entry appears only when it is called again. Before the special window is
 * queued, its data is copied into SpecialJiesuanMgr, using IsPdkQuanguan for the multiplier type
 * and the player's seat for base score and reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 跑的快结算弹窗管理器
    /// </summary>
    public class PaodekuaiJiesuanManager : MonoSingleton<PaodekuaiJiesuanManager>
    {
        /// <summary>
        /// Cached from PaodekuaiManager.pdkGameWin. DealPdkJiesuanPops, IsPdkQuanguan and
        /// BaopeiSeatId each reload it, and SetSpecialJiesuanData relies on DealPdkJiesuanPops
        /// having loaded it first.
        /// </summary>
        TableCallGameWin gameWinData;

        public MianshuData pdkMianshuData;
        public BaopeiData pdkBaopeiData;

        /// <summary>
        /// Per-seat result lists in seat order 1 to 3, rebuilt on each SetSpecialJiesuanData call
        /// so that index mySeatId - 1 picks the player's own list.
        /// </summary>
        List<List<object>> listSeat = new List<List<object>>();

        public void DealPdkJiesuanPops()
        {
            gameWinData = MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin;

            // The general pop-up queue is emptied and paused so other pop-ups cannot appear
            // between settlement windows; it is switched back on only when the normal settlement
            // entry is played.
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);

            //播放水池爆金币
            if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && gameWinData.showEffects.gold.name != null && gameWinData.showEffects.gold.name.Length > 0)
            {
                // Queued only when every link down to a non-empty name exists; queue order fixes
                // display order: gold effect, special settlement, normal settlement.
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }

            if (gameWinData.specialSettlement != null)
            {
                if (gameWinData.specialSettlement.isShow == 1)
                {
                    // Filled before queuing so SpecialJiesuanMgr already holds the product, cards,
                    // multiplier and reward when PlayShowJiesuan can open the special view.
                    SetSpecialJiesuanData();
                    showList.Enqueue(JiesuanPopType.SPECIAL_JIESUAN);
                }
            }

            //播放常规结算弹窗
            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);

            Singleton<PochanMgr>.Instance.partitionChip = gameWinData.partitionChip;
            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWinData, MonoSingleton<PaodekuaiManager>.Instance.mySeatId);
            MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;

            //开始播放弹窗
            PlayShowJiesuan();

            // PlayShowJiesuan returns right after opening the first window, so these run while
            // that window is still showing.
            MonoSingleton<PaodekuaiManager>.Instance.inGame = false;
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
        }

        // 按队列顺序播放弹窗
        public void PlayShowJiesuan()
        {
            // An empty queue does nothing; each call consumes a single entry and opens at most one
            // window.
            if (showList.Count > 0)
            {
                JiesuanPopType popType = showList.Dequeue();
                switch (popType)
                {
                    case JiesuanPopType.EFFECT_GOLD_POP:
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>();
                        break;
                    case JiesuanPopType.SPECIAL_JIESUAN:
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISpecialJiesuanView>();
                        break;
                    case JiesuanPopType.NORMAL_JIESUAN_POP:
                        MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
                        //打开结算页
                        OpenJiesuanView();
                        break;
                    // Any unrecognized entry is skipped by recursing straight to the next one.
                    default:
                        PlayShowJiesuan();
                        break;
                }
            }
        }

        /// <summary>
        /// 常规结算弹窗
        /// </summary>
        void OpenJiesuanView()
        {
            //弹窗
            if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRun>())
            {
                // When the table window is not active, nothing is opened and the normal settlement
                // entry is used up with no window shown.
                if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStartupFundTipView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundTipView>();
                }

                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanPDK>();

                EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            }
        }

        /// <summary>
        /// 判断是否全关
        /// </summary>
        /// <returns></returns>
        public bool IsPdkQuanguan()
        {
            bool val = false;
            gameWinData = MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin;
            // Requires seatInfo to hold at least three seats; returns true as soon as any of them
            // has pdkChuntian equal to 1.
            for (int i = 0;i<3; i ++)
            {
                if(gameWinData.seatInfo[i].pdkChuntian == 1)
                {
                    val = true;
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// 获取触发包赔的座位号
        /// </summary>
        /// <returns></returns>
        public int BaopeiSeatId()
        {
            int seatId = -1;
            gameWinData = MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin;
            for (int i = 0; i < 3; i++)
            {
                if (gameWinData.seatInfo[i].pdkPunish == 1)
                {
                    // Returns a 1-based seat id: a flag at index 1 gives 2. It returns -1 when no
                    // seat has pdkPunish set.
                    seatId = i + 1;
                    break;
                }
            }
            return seatId;
        }

        void SetSpecialJiesuanData()
        {
            //设置想要购买的产品数据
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

            //设置手牌
            List<CardInfo> heandCards = new List<CardInfo>();
            // Each raw value in outCards is wrapped in a CardInfo and the list is then sorted
            // through CardCommon before being stored.
            for (int i = 0; i < gameWinData.outCards.Count; i++)
            {
                heandCards.Add(new CardInfo(gameWinData.outCards[i]));
            }
            Singleton<SpecialJiesuanMgr>.Instance.cards = CardCommon.GetCardListSorted(heandCards, false);
            Singleton<SpecialJiesuanMgr>.Instance.isDizhu = false;

            //设置倍数
            Singleton<SpecialJiesuanMgr>.Instance.multiType = IsPdkQuanguan() ? 2 : 0;
            // The multiplier type is 2 when any seat is flagged by IsPdkQuanguan and 0 otherwise;
            // that call also reloads gameWinData. mySeatId is 1-based, so seat 2 reads
            // baseScore[1].
            Singleton<SpecialJiesuanMgr>.Instance.multiCount = gameWinData.baseScore[MonoSingleton<PaodekuaiManager>.Instance.mySeatId - 1];

            //设置奖励数
            listSeat = new List<List<object>>();
            listSeat.Add(gameWinData.seat1);
            listSeat.Add(gameWinData.seat2);
            listSeat.Add(gameWinData.seat3);

            // The reward is the first element of the player's own seat list converted to long;
            // with mySeatId 3 this is seat3[0].
            Singleton<SpecialJiesuanMgr>.Instance.rewardCount = Convert.ToInt64(listSeat[MonoSingleton<PaodekuaiManager>.Instance.mySeatId - 1][0]);
        }

        /// <summary>
        /// First in, first out: DealPdkJiesuanPops fills it and PlayShowJiesuan drains one entry
        /// per call.
        /// </summary>
        Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();//弹窗待展示，先进先出
    }
}
