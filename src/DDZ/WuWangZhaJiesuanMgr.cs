/*
 * Handles end-of-round settlement for the WuWangZha table. ParseMsgGameWin copies the win message
 * from WuWangZhaManager, decides whether the local player won, sends share requests, and queues
 * the popups in a fixed order: gold effect, special settlement, normal settlement. StartQueue
 * waits (2.5 s when chuntian > 1), then shows only the first popup; each later one appears only
 * when PlayShowJiesuan is called again. Before the special settlement is queued, its data,
 * including the player's total multiplier, is pushed into SpecialJiesuanMgr. Pop windows stay
 * switched off from the start of settlement until the normal settlement is dequeued.
 */
namespace DDZ
{
    using System.Collections;
    using System.Collections.Generic;
    using DDZ.UI;
    using UnityEngine;

    public class WuWangZhaJiesuanMgr : MonoSingleton<WuWangZhaJiesuanMgr>
    {
        /// <summary>
        /// Rebuilt on each special settlement from seat1..seat3, so index = seat id − 1.
        /// </summary>
        private List<List<object>> listSeat = new List<List<object>>();

        public DDZ.Table.TableCallGameWin gameWinData;
        /// <summary>
        /// FIFO of pending popups; entries not yet shown remain queued across rounds because
        /// nothing here clears it.
        /// </summary>
        private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();
        public bool isWin = false;
        public bool isKeepWin = false;
        public bool keepWinPay = false;
        /// <summary>
        /// 根据胜利方和当前用户信息 显示胜利方（是/否）
        /// </summary>
        public void ParseMsgGameWin()
        {
            // Copied first because HandleGameWin, UpdateResultType and SetSpecialJiesuanData read
            // this field rather than their argument.
            gameWinData = MonoSingleton<WuWangZhaManager>.Instance.gameWinData;
            QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();  // 快速开始
            HandleGameWin(gameWinData);
        }

        private void HandleGameWin(DDZ.Table.TableCallGameWin gameWin)
        {
            QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData?.ToString() + ", gameWinData.stat " + gameWinData.stat?.ToString());
            
            isWin = UpdateResultType();
            // Other pop windows are cleared and blocked until PlayShowJiesuan reaches
            // NORMAL_JIESUAN_POP.
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);
            QDebug.Log("test--->isWin=" + isWin.ToString());
            // Winners always request the "newerRedEnvelope" share; losers request "firstLose" only
            // when the server supplied firstLoseBurialId.
            if (isWin)
            {
                SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
            }
            else
            {
                if(!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
                {
                    QDebug.Log("test--->");
                    SendReqHallShare3ToGetBurialShare("firstLose");
                }
            }
            if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && !string.IsNullOrEmpty(gameWinData.showEffects.gold.name) && gameWinData.showEffects.gold.name.Length > 0)
            {
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }

            // Only isShow == 1 triggers the special settlement.
            if (gameWinData.specialSettlement != null && gameWinData.specialSettlement.isShow == 1)
            {
                SetSpecialJiesuanData();
                showList.Enqueue(JiesuanPopType.SPECIAL_JIESUAN);
            }

            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);

            Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;
            // 关联结算后显示礼包弹窗
            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin,MonoSingleton<WuWangZhaManager>.Instance.mySeatId);

            float delayTime = 0f;
            // For example, chuntian 2 delays the popups by 2.5 s; chuntian 1 or 0 starts them
            // after a zero-second wait.
            if (gameWinData.stat.chuntian > 1)
            {
                delayTime = 2.5f;
            }
            // 属于打牌后 则设为非首次登录后返回，老玩家
            MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;
            StartCoroutine(StartQueue(delayTime));
        }

        IEnumerator StartQueue(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            PlayShowJiesuan();
            // 新年新竞技判断显示排名浮层
            Singleton<NewYearCompetitionMgr>.Instance.CheckShowResult();
            Singleton<AnchorCompetitionMgr>.Instance.CheckShowResult();
            // inGame is cleared only after the first popup has been opened, not when the win
            // message arrives.
            MonoSingleton<WuWangZhaManager>.Instance.inGame = false;
            // 牌局结束获取任务信息
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
        }

        /// <summary>
        /// Shows one queued popup per call; an empty queue does nothing. Unknown entries are
        /// skipped by recursing to the next one.
        /// </summary>
        public void PlayShowJiesuan()
        {
            if (showList.Count > 0)
            {
                switch (showList.Dequeue())
                {
                    case JiesuanPopType.EFFECT_GOLD_POP:
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>(null, null);
                        break;
                    case JiesuanPopType.SPECIAL_JIESUAN:
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISpecialJiesuanView>(null, null);
                        break;
                    case JiesuanPopType.NORMAL_JIESUAN_POP:
                        MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
                        OpenJiesuanView();
                        break;
                    default:
                        PlayShowJiesuan();
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the normal or the guide settlement window depending on which table window is
        /// active; if neither is active, nothing opens and no event is sent. With defending-anchor
        /// views open, the settlement is moved to first sibling and the layer order is refreshed so
        /// it sits beneath them.
        /// </summary>
        void OpenJiesuanView()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>())
            {
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDefendingAnchorMainView>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDefendingAnchorResultView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanWuWangZha>(o =>
                    {
                        o.transform.SetAsFirstSibling();
                        MonoSingleton<DDZUIMgr>.Instance.ForceUpdateLayerOrder("NormalLayer");
                    }, null);
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanWuWangZha>(null, null);
                }

                // 发送结算界面打开的事件
                EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableWuWangZha>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUIJiesuanWuWangZha>(null, null);
                
                // 发送结算界面打开的事件
                EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            }
        }

        /// <summary>
        /// As landlord the player wins only when dizhuwin == 1; otherwise the player wins only when
        /// dizhuwin == 0. Any other value counts as a loss for both sides.
        /// </summary>
        bool UpdateResultType()
        {
            bool _isWin = false;
            if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
            {
                if (this.gameWinData.dizhuwin == 1)
                {
                    _isWin = true;
                }
            }
            else
            {
                if (this.gameWinData.dizhuwin == 0)
                {
                    _isWin = true;
                }
            }
            return _isWin;
        }
        public void SendReqHallShare3ToGetBurialShare(string burialId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");

           // If the package carries a different params type, this as-cast yields null and the next
           // line throws.
           var vo = package.@params as DizhuGetburialshareActionVo;
            vo.burialId = burialId;
            vo.urlParams = new Dictionary<string, string>();
            vo.urlParams.Add("userName", UserData.Instance.userName);
            QMsgService.Instance.SendMsg(package);
        }
        /// <summary>
        /// 读取数据 显示 炸弹倍数/叫庄倍数/春天倍数
        /// </summary>
        private void SetSpecialJiesuanData()
        {
            if (this.gameWinData.specialSettlement != null)
            {
                Singleton<SpecialJiesuanMgr>.Instance.diamondCount = this.gameWinData.specialSettlement.diamondCount;
                Singleton<SpecialJiesuanMgr>.Instance.roomId = this.gameWinData.specialSettlement.roomId;
                Singleton<SpecialJiesuanMgr>.Instance.product = new ProductInfo();
                Singleton<SpecialJiesuanMgr>.Instance.product.id = this.gameWinData.specialSettlement.id;
                Singleton<SpecialJiesuanMgr>.Instance.product.name = this.gameWinData.specialSettlement.name;
                Singleton<SpecialJiesuanMgr>.Instance.product.price = this.gameWinData.specialSettlement.price;
                Singleton<SpecialJiesuanMgr>.Instance.product.buy_type = this.gameWinData.specialSettlement.buy_type;
            }
            // The last played cards are wrapped and sorted for display.
            List<CardInfo> lastCards = new List<CardInfo>();
            for (int i = 0; i < this.gameWinData.outCards.Count; i++)
            {
                lastCards.Add(new CardInfo(this.gameWinData.outCards[i]));
            }
            Singleton<SpecialJiesuanMgr>.Instance.cards = CardCommon.GetCardListSorted(lastCards);
            Singleton<SpecialJiesuanMgr>.Instance.isDizhu = MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId;
            // multiType is 1 only when chuntian is exactly 2.
            Singleton<SpecialJiesuanMgr>.Instance.multiType = this.gameWinData.stat.chuntian == 2 ? 1 : 0;

            if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
            {
                Singleton<SpecialJiesuanMgr>.Instance.multiCount = this.SetDizhuMulti();
            }
            else
            {
                // Seat ids are 1-based, so seat 2 reads seatmulti[1].
                Singleton<SpecialJiesuanMgr>.Instance.multiCount = this.SetNongMinMulti(MonoSingleton<WuWangZhaManager>.Instance.gameWinData.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1]);
            }

            //这里的值为当前本局游戏中变化的值
            this.listSeat = new List<List<object>>();
            this.listSeat.Add(this.gameWinData.seat1);
            this.listSeat.Add(this.gameWinData.seat2);
            this.listSeat.Add(this.gameWinData.seat3);

            // The first entry of the player's own seat list is taken as the reward count.
            Singleton<SpecialJiesuanMgr>.Instance.rewardCount = System.Convert.ToInt64(this.listSeat[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1][0]);
        }

        /// <summary>
        /// Landlord multiplier is base × call × 2^bomb × bcmulti × (landlord seat multi × sum of
        /// both farmers' seat multis) × chuntian. Example: base 1, call 3, bomb 2 → 4, bcmulti 1,
        /// seat multis 2, 1 and 2 → 6, chuntian 1, giving 72. It is computed in int, so overflow
        /// wraps before widening to long. The only caller runs when the player is landlord, which
        /// always takes the first branch.
        /// </summary>
        private long SetDizhuMulti()
        {
            var stat = MonoSingleton<WuWangZhaManager>.Instance.gameWinData;
            int bombMulti = (int)System.Math.Pow(2, stat.stat.bomb);
            int baseMulti = MonoSingleton<WuWangZhaManager>.Instance.tableInfo.config.basemulti;
            // A call value of 0 or less counts as ×1.
            int callMulti = stat.stat.call <= 0 ? 1 : stat.stat.call;
            int mulVal = 0;
            if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
            {
                mulVal = stat.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId - 1] * (stat.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1] + stat.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1]);
            }
            else if (MonoSingleton<WuWangZhaManager>.Instance.leftSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
            {
                mulVal = stat.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId - 1] * (stat.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1] + stat.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1]);
            }
            else if (MonoSingleton<WuWangZhaManager>.Instance.rightSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
            {
                mulVal = stat.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId - 1] * (stat.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1] + stat.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1]);
            }
            int multi = baseMulti * callMulti * bombMulti * stat.stat.bcmulti * mulVal * stat.stat.chuntian;
            return multi;
        }

        /// <summary>
        /// Farmer multiplier is base × call × 2^bomb × bcmulti × own seat multi × chuntian ×
        /// landlord seat multi. Example: 1 × 2 × 2 × 1 × 2 × 1 × 2 = 16. A chuntian of 0 makes the
        /// result 0.
        /// </summary>
        private long SetNongMinMulti(int seatMulti)
        {
            var stat = MonoSingleton<WuWangZhaManager>.Instance.gameWinData;
            int bombMulti = (int)System.Math.Pow(2, stat.stat.bomb);
            int baseMulti = MonoSingleton<WuWangZhaManager>.Instance.tableInfo.config.basemulti;
            int mulVal = stat.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId - 1];
            int callMulti = stat.stat.call <= 0 ? 1 : stat.stat.call;
            int multi = baseMulti * callMulti * bombMulti * stat.stat.bcmulti * seatMulti * stat.stat.chuntian * mulVal;
            return multi;
        }
    }
}
