/*
 * Runs the end-of-round settlement. ParseMsgGameWin takes the win message from TiandilaiziManager,
 * sends the quick-start pre-request, and decides whether the local player won. It then pauses the
 * pop-window manager and queues settlement popups in a fixed order: gold effect, special
 * settlement, then normal settlement. After an optional spring delay, a coroutine shows the head
 * of the queue. Each PlayShowJiesuan call shows only one entry, so each later popup needs another
 * call. For the special settlement, card, multiplier and reward data are pushed into
 * SpecialJiesuanMgr, and the multipliers are computed from the per-seat multipliers in the
 * message.
 */
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class TDLZJiesuanMgr : MonoSingleton<TDLZJiesuanMgr>
    {
        /// <summary>
        /// Per-seat result lists rebuilt from seat1 to seat3 in SetSpecialJiesuanData, indexed by
        /// seat id minus one.
        /// </summary>
        private List<List<object>> listSeat = new List<List<object>>();
        /// <summary>
        /// Pending settlement popups. HandleGameWin enqueues them, and each PlayShowJiesuan call
        /// dequeues one.
        /// </summary>
        private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();

        public TableCallGameWin gameWinData;
        public bool isWin;
        public bool isKeepWin;
        public bool keepWinPay;
        public MianshuData tdlzMainshuData;
        public BaopeiData tdlzBaopeiData;

        public void ParseMsgGameWin()
        {
            gameWinData = MonoSingleton<TiandilaiziManager>.Instance.gameWinData;
            QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();
            HandleGameWin(gameWinData);
        }

        void HandleGameWin(TableCallGameWin gameWin)
        {
            QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData + ", gameWinData.stat " + gameWinData.stat);
            // UpdateResultType reads the gameWinData field, which holds the same message passed in
            // as gameWin.
            isWin = UpdateResultType();
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            // Popups stay switched off until the normal settlement entry is reached, where
            // PlayShowJiesuan switches them back on.
            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);
            QDebug.Log("test--->isWin=" + isWin);
            if (isWin)
            {
                //胜利，判断新手红包
                JDJiesuanMgr.Instance.SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
            }
            else
            {
                if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
                {
                    // 首输红包
                    QDebug.Log("test--->");
                    JDJiesuanMgr.Instance.SendReqHallShare3ToGetBurialShare("firstLose");
                }
            }
            // The gold effect popup is queued only when the effect has a non-empty name.
            if (gameWinData.showEffects != null
                && gameWinData.showEffects.gold != null
                && !string.IsNullOrEmpty(gameWinData.showEffects.gold.name)
                && gameWinData.showEffects.gold.name.Length > 0)
            {
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }
            // With the null-conditional operator, a missing specialSettlement compares as not
            // equal to 1, so the special popup is skipped.
            if (gameWinData.specialSettlement?.isShow == 1)
            {
                SetSpecialJiesuanData();
                showList.Enqueue(JiesuanPopType.SPECIAL_JIESUAN);
            }
            // The normal settlement is always queued, and always last.
            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);

            PochanMgr.Instance.partitionChip = gameWin.partitionChip;
            
            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, MonoSingleton<TiandilaiziManager>.Instance.mySeatId);
            // 第一次结算消息到了 把标志位置false 所以查找图片要在这之前查找过 
            DDZ.UI.LobbyMgr.Instance.IsNewUser = false;
            float delayTime = 0;
            // A chuntian value above 1 delays the queue by 2.5 seconds; otherwise the delay is 0.
            if (gameWinData.stat.chuntian > 1)//春天添加准备下一局时间
            {
                delayTime = 2.5f;
            }
            //parsegamewin之前如果调了这个会导致下一局时间过长
            StartCoroutine(StartQueue(delayTime));
        }

        /// <summary>
        /// After the delay, shows the first popup, marks the game as no longer in progress and
        /// requests task info.
        /// </summary>
        System.Collections.IEnumerator StartQueue(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            PlayShowJiesuan();
            MonoSingleton<TiandilaiziManager>.Instance.inGame = false;
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
        }

        /// <summary>
        /// Does nothing on an empty queue. An unknown entry falls to default, which recurses to try
        /// the next entry.
        /// </summary>
        public void PlayShowJiesuan()
        {
            if (showList.Count > 0)
            {
                var one = showList.Dequeue();
                switch (one)
                {
                    case JiesuanPopType.EFFECT_GOLD_POP: 
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>();
                        break;
                    case JiesuanPopType.SPECIAL_JIESUAN:
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISpecialJiesuanView>();
                        break;
                    case JiesuanPopType.NORMAL_JIESUAN_POP:
                        MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
                        OpenJiesuanView();
                        break;
                    default: PlayShowJiesuan();
                        break;
                }
            }
        }

        void OpenJiesuanView()
        {
            // The result window opens only while the table window is active. Otherwise the normal
            // entry is consumed without showing anything, and the open event is not sent.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanTDLZ>();
                EventCenter.Instance.SendEvent(GEC.Jiesuan.EVENT_OPEN_JIESUAN);
            }
        }

        /// <summary>
        /// The local player wins as landlord when dizhuwin is 1, and as a farmer when it is 0. Any
        /// other value, for example 2, counts as a loss for every seat.
        /// </summary>
        private bool UpdateResultType()
        {
            bool isWin = false;
            if (MonoSingleton<TiandilaiziManager>.Instance.mySeatId == MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId)
            {
                if (gameWinData.dizhuwin == 1)
                {
                    isWin = true;
                }
            }
            else
            {
                if (gameWinData.dizhuwin == 0)
                {
                    isWin = true;
                }
            }
            return isWin;
        }

        private void SetSpecialJiesuanData()
        {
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
            // 卡牌
            List<CardInfo> tmpCards = new List<CardInfo>();
            // Replaces wild cards in place in gameWinData.outCards by adding fixed offsets, 69 to
            // tianlz and 54 to dilz. Any later reader of the message therefore sees the
            // substituted values. The cards are then sorted for display.
            for (int i = 0; i < gameWinData.outCards.Count; i++)
            {

                if (GameCommon.IsTianWildCard(gameWinData.outCards[i]))
                {
                    gameWinData.outCards[i] = MonoSingleton<TiandilaiziManager>.Instance.tianlz + 69;
                }
                else if (GameCommon.IsNormalWildCard(gameWinData.outCards[i]))
                {
                    gameWinData.outCards[i] = MonoSingleton<TiandilaiziManager>.Instance.dilz + 54;
                }
                tmpCards.Add(new CardInfo(gameWinData.outCards[i]));
            }
            Singleton<SpecialJiesuanMgr>.Instance.cards = CardCommon.GetCardListSorted(tmpCards, true);

            Singleton<SpecialJiesuanMgr>.Instance.isDizhu = MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId;
            // multiType is 1 only when chuntian equals 2, and 0 otherwise.
            Singleton<SpecialJiesuanMgr>.Instance.multiType = gameWinData.stat.chuntian == 2 ? 1: 0;
            if (MonoSingleton<TiandilaiziManager>.Instance.mySeatId == MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId)
            {
                Singleton<SpecialJiesuanMgr>.Instance.multiCount = SetDizhuMulti();
            }
            else
            {
                // seatmulti is indexed by seat id minus one, so seat ids are expected to start at
                // 1.
                Singleton<SpecialJiesuanMgr>.Instance.multiCount = SetNongMinMulti(MonoSingleton<TiandilaiziManager>.Instance.gameWinData.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.mySeatId - 1]);
            }
            Singleton<SpecialJiesuanMgr>.Instance.tianWildNum = MonoSingleton<TiandilaiziManager>.Instance.tianlz;
            Singleton<SpecialJiesuanMgr>.Instance.diWildNum = MonoSingleton<TiandilaiziManager>.Instance.dilz;
            listSeat = new List<List<object>>();
            listSeat.Add(gameWinData.seat1);
            listSeat.Add(gameWinData.seat2);
            listSeat.Add(gameWinData.seat3);
            // The reward is the first element of the local seat's list, converted with
            // Convert.ToInt64, which throws if the element cannot be converted.
            Singleton<SpecialJiesuanMgr>.Instance.rewardCount = System.Convert.ToInt64(listSeat[MonoSingleton<TiandilaiziManager>.Instance.mySeatId - 1][0]);
        }

        /// <summary>
        /// Computes the product basemulti × call × bombMulti × bcmulti × teammateMulti × chuntian,
        /// where teammateMulti is the landlord's seat multiplier times the sum of the other two
        /// seats' multipliers. Example: base 1, call 3, bomb 2, bcmulti 1, landlord 2, farmers 1
        /// and 2, chuntian 1 gives teammateMulti 2 × 3 = 6 and a result of 1 × 3 × 2 × 1 × 6 × 1 =
        /// 36. If no branch matches, teammateMulti stays 0 and the result is 0.
        /// </summary>
        private long SetDizhuMulti()
        {
            TableCallGameWin gameWinData = MonoSingleton<TiandilaiziManager>.Instance.gameWinData;
            long bomb = gameWinData.stat.bombMulti;
            int basemulti = MonoSingleton<TiandilaiziManager>.Instance.tableInfo.config.basemulti;
            // A call value of zero or below is treated as 1 so it does not zero the product.
            int call = gameWinData.stat.call <= 0 ? 1 : gameWinData.stat.call;
            //每个队友倍数加起来求地主倍数
            int teammateMulti = 0;
            if (MonoSingleton<TiandilaiziManager>.Instance.mySeatId == MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId)
            {
                teammateMulti = gameWinData.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId - 1] * (gameWinData.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId - 1] + gameWinData.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId - 1]);
            }
            else if (MonoSingleton<TiandilaiziManager>.Instance.leftSeatId == MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId)
            {
                teammateMulti = gameWinData.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId - 1] * (gameWinData.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.mySeatId - 1] + gameWinData.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId - 1]);
            }
            else if (MonoSingleton<TiandilaiziManager>.Instance.rightSeatId == MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId)
            {
                teammateMulti = gameWinData.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId - 1] * (gameWinData.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId - 1] + gameWinData.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.mySeatId - 1]);
            }
            // chuntian is used directly as a factor, so a value of 0 makes the whole result 0.
            return basemulti * call * bomb * gameWinData.stat.bcmulti * teammateMulti* gameWinData.stat.chuntian;
        }

        /// <summary>
        /// Computes basemulti × call × bombMulti × bcmulti × this farmer's seat multiplier ×
        /// chuntian × the landlord's seat multiplier. Example: base 1, call 3, bomb 2, bcmulti 1,
        /// seatMulti 2, chuntian 1, landlord 2 gives 24.
        /// </summary>
        private long SetNongMinMulti(int seatMulti)
        {
            TableCallGameWin gameWinData = MonoSingleton<TiandilaiziManager>.Instance.gameWinData;
            long bomb = gameWinData.stat.bombMulti;
            int basemulti = MonoSingleton<TiandilaiziManager>.Instance.tableInfo.config.basemulti;
            int mul = gameWinData.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId - 1];
            int call = gameWinData.stat.call <= 0 ? 1 : gameWinData.stat.call;
            return basemulti * call * bomb * gameWinData.stat.bcmulti * seatMulti * gameWinData.stat.chuntian * mul;
        }

    }

}
