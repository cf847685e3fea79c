/*
 * Runs end-of-hand settlement for the two-player mode. It takes the game-win message from
 * ErDouManager, decides whether the local player won, sends a share tracking request and queues
 * the result popups in order: gold effect, special settlement, then normal settlement. For a
 * special settlement it also fills SpecialJiesuanMgr with product, sorted cards, role, multiplier
 * and reward. After an optional delay a coroutine shows only the first queued popup; each later
 * entry needs another PlayShowJiesuan call. PopWindMgr's show switch is turned off at the start
 * and turned back on only when the normal settlement entry is dequeued.
 */
using System.Collections.Generic;
using System.Numerics;
using DDZ;
using DDZ.Table;
using DDZ.UI;
using QFramework;
using UnityEngine;

namespace DDZ
{
    public class ErDouJiesuanMgr : MonoSingleton<ErDouJiesuanMgr>
    {
        public TableCallGameWin gameWinData;
        public bool isWin;
        public bool isKeepWin; //判断惊喜奖励是否是连赢
        public bool keepWinPay; //判断惊喜奖励是否付费用户

        public MianshuData erDouDdzMianshuData;
        public BaopeiData erDouDdzBaopeiData;

        /// <summary>
        /// Per-seat result rows rebuilt by SetSpecialJiesuanData; element 0 of the local seat's row
        /// is read as the reward count.
        /// </summary>
        List<List<object>> listSeat = new List<List<object>>();

        /// <summary>
        /// FIFO of pending popups; HandleGameWin always enqueues NORMAL_JIESUAN_POP, and always as
        /// the last entry.
        /// </summary>
        Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();

        /// <summary>
        /// Copies the message into gameWinData before HandleGameWin, because HandleGameWin reads
        /// the field for most of its checks rather than its parameter.
        /// </summary>
        public void ParseMsgGameWin()
        {
            gameWinData = MonoSingleton<ErDouManager>.Instance.gameWinData;
            QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();
            HandleGameWin(gameWinData);
        }

        /// <summary>
        /// 处理结算
        /// </summary>
        /// <param name="gameWin"></param>
        void HandleGameWin(TableCallGameWin gameWin)
        {
            QDebug.Log($"HandleGameWin--->in gameWinData = {gameWinData}, gameWinData.stat {gameWinData.stat}" );
            isWin = UpdateResultType();

            // Clears pending popups and turns the popup switch off; it is turned back on only when
            // PlayShowJiesuan reaches NORMAL_JIESUAN_POP.
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);
            QDebug.Log("test--->isWin=" + isWin);
            // A win requests the "newerRedEnvelope" share; a loss requests "firstLose" only when
            // the server sent a firstLoseBurialId.
            if (isWin)
            {
                SendReqHallShare3ToGetBurialShare("newerRedEnvelope");

            }
            else if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
            {
                QDebug.Log("test--->");
                SendReqHallShare3ToGetBurialShare("firstLose");
            }

            // The gold effect popup is queued only when the effect has a non-empty name.
            if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null &&
                !string.IsNullOrEmpty(gameWinData.showEffects.gold.name) &&
                gameWinData.showEffects.gold.name.Length > 0)
            {
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }
            // The null-conditional makes a missing specialSettlement compare unequal to 1, so
            // nothing is queued for it.
            if (gameWinData.specialSettlement?.isShow == 1)
            {
                SetSpecialJiesuanData();
                showList.Enqueue(JiesuanPopType.SPECIAL_JIESUAN);
            }
            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);
            Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;
            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, MonoSingleton<ErDouManager>.Instance.mySeatId);
            MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;
            float delayTime = 0;
            // Only a chuntian value above 1 delays the popups. For example, chuntian 1 gives 0
            // seconds and chuntian 2 gives 2.5 seconds.
            if (gameWinData.stat.chuntian > 1)
            {
                delayTime = 2.5f;
            }
            //结算的弹窗全部由结算控制
            MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;
            StartCoroutine(StartQueue(delayTime));
        }

        /// <summary>
        /// After the delay it shows the first queued popup, then clears ErDouManager.inGame and
        /// requests task info.
        /// </summary>
        IEnumerator<WaitForSeconds> StartQueue(float delayTime)
        {
            //延迟展示弹窗
            yield return new WaitForSeconds(delayTime);
            PlayShowJiesuan();
            MonoSingleton<ErDouManager>.Instance.inGame = false;
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
        }


        /// <summary>
        /// Shows one entry per call and does nothing when the queue is empty; an unrecognised entry
        /// is skipped by calling itself for the next one.
        /// </summary>
        public void PlayShowJiesuan()
        {
            if (showList.Count > 0)
            {
                JiesuanPopType item = showList.Dequeue();
                switch (item)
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
                    default:
                        PlayShowJiesuan();
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the settlement window and sends the popup event only while UITableErdou is active;
        /// otherwise neither happens.
        /// </summary>
        private void OpenJiesuanView()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanErDou>();
                EventCenter.Instance.SendEvent(EventEnum.GAME_JIESUAN_SHOW_POP_WIND);
            }
        }
        /// <summary>
        /// The landlord wins when dizhuwin is 1 and a farmer wins when it is 0; any other value
        /// counts as a loss for both.
        /// </summary>
        bool UpdateResultType()
        {
            bool isWin = false;
            if (MonoSingleton<ErDouManager>.Instance.mySeatId == MonoSingleton<ErDouManager>.Instance.dizhuSeatId)
            {
                if (gameWinData.dizhuwin == 1)
                {
                    isWin = true;
                }
            }
            else if (gameWinData.dizhuwin == 0)
            {
                isWin = true;
            }

            return isWin;
        }

        /// <summary>
        /// 请求获取埋点分享
        /// </summary>
        /// <param name="burialId"></param>
        public void SendReqHallShare3ToGetBurialShare(string burialId)
        {
            // Builds a hall_share3/get_burial_share package, casts its params to the request type,
            // and adds the user name as a URL parameter before sending.
            var baseSendPackage = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3",
                "get_burial_share");
            DizhuGetburialshareActionVo vo = baseSendPackage.@params as DizhuGetburialshareActionVo;
            vo.burialId = burialId;
            vo.urlParams = new Dictionary<string, string>();
            vo.urlParams.Add("userName", UserData.Instance.userName);
            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        /// <summary>
        /// Seat ids are treated as 1-based, so seat 1 reads index 0 of seatmulti and of listSeat.
        /// outCards, stat, seatmulti and the seat rows must be present.
        /// </summary>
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

            //礼包展示的牌
            List<CardInfo> sourceCards = new List<CardInfo>();
            for (int i = 0; i < gameWinData.outCards.Count; i++)
            {
                sourceCards.Add(new CardInfo(gameWinData.outCards[i]));
            }
            Singleton<SpecialJiesuanMgr>.Instance.cards = CardCommon.GetCardListSorted(sourceCards, false);
            Singleton<SpecialJiesuanMgr>.Instance.isDizhu =
                MonoSingleton<ErDouManager>.Instance.dizhuSeatId == MonoSingleton<ErDouManager>.Instance.mySeatId;
            // multiType is 1 only when chuntian is exactly 2.
            Singleton<SpecialJiesuanMgr>.Instance.multiType = gameWinData.stat.chuntian == 2 ? 1 : 0;
            if (MonoSingleton<ErDouManager>.Instance.mySeatId == MonoSingleton<ErDouManager>.Instance.dizhuSeatId)
            {
                Singleton<SpecialJiesuanMgr>.Instance.multiCount = SetDizhuMulti();
            }
            else
            {
                Singleton<SpecialJiesuanMgr>.Instance.multiCount =
                    SetNongMinMulti(MonoSingleton<ErDouManager>.Instance.gameWinData
                        .seatmulti[MonoSingleton<ErDouManager>.Instance.mySeatId - 1]);
            }

            // seat1 goes to index 0 and seat2 to index 1, so mySeatId 1 or 2 selects the local
            // row; its first element is converted to long.
            listSeat = new List<List<object>>();
            listSeat.Add(gameWinData.seat1);
            listSeat.Add(gameWinData.seat2);
            Singleton<SpecialJiesuanMgr>.Instance.rewardCount =
                System.Convert.ToInt64(listSeat[MonoSingleton<ErDouManager>.Instance.mySeatId - 1][0]);
        }


        /// <summary>
        /// Landlord multiplier is basemulti × call (1 when call ≤ 0) × 2^bomb × bcmulti × seatPower
        /// × chuntian. The product is computed in int and widened on return. Example: 1 × 3 × 4
        /// (bomb 2) × 1 × (2 × 1) × 1 = 24. seatPower stays 0 when neither seat is the landlord.
        /// </summary>
        private long SetDizhuMulti()
        {
            TableCallGameWin gameWinData = MonoSingleton<ErDouManager>.Instance.gameWinData;

            // Math.Pow returns a double, and the cast gives whole numbers such as 8 for three
            // bombs.
            int bomb = (int)System.Math.Pow(2, gameWinData.stat.bomb);
            int multiBase = MonoSingleton<ErDouManager>.Instance.tableInfo.config.basemulti;
            int callMulti = gameWinData.stat.call <= 0 ? 1 : gameWinData.stat.call;
            int seatPower = 0;
            // 乘积;
            if (MonoSingleton<ErDouManager>.Instance.mySeatId == MonoSingleton<ErDouManager>.Instance.dizhuSeatId)
            {
                seatPower = (gameWinData.seatmulti[MonoSingleton<ErDouManager>.Instance.dizhuSeatId - 1]) *
                                (gameWinData.seatmulti[MonoSingleton<ErDouManager>.Instance.leftSeatId - 1]);
            }
            else if (MonoSingleton<ErDouManager>.Instance.leftSeatId == MonoSingleton<ErDouManager>.Instance.dizhuSeatId)
            {
                seatPower = (gameWinData.seatmulti[MonoSingleton<ErDouManager>.Instance.dizhuSeatId - 1]) *
                                (gameWinData.seatmulti[MonoSingleton<ErDouManager>.Instance.mySeatId - 1]);

            }
            int maxMul = multiBase * callMulti * bomb * gameWinData.stat.bcmulti * seatPower *
                         gameWinData.stat.chuntian;
            return maxMul;
        }

        /// <summary>
        /// Farmer multiplier uses the same factors as SetDizhuMulti, replacing seatPower with the
        /// farmer's seatMulti × the landlord's seat multiplier. Example: basemulti 2, call 1, bomb
        /// 0 → 1, bcmulti 1, seatMulti 2, chuntian 1, landlord 1 gives 4.
        /// </summary>
        private long SetNongMinMulti(int seatMulti)
        {
            TableCallGameWin gameWinData = MonoSingleton<ErDouManager>.Instance.gameWinData;

            int bomb = (int)System.Math.Pow(2, gameWinData.stat.bomb);
            int multiBase = MonoSingleton<ErDouManager>.Instance.tableInfo.config.basemulti;
            int dizhuMulti = gameWinData.seatmulti[MonoSingleton<ErDouManager>.Instance.dizhuSeatId - 1];
            int callMulti = gameWinData.stat.call <= 0 ? 1 : gameWinData.stat.call;
            int maxMul = multiBase *
                         callMulti *
                         bomb *
                         gameWinData.stat.bcmulti *
                         seatMulti *
                         gameWinData.stat.chuntian * dizhuMulti;
            return maxMul;
        }
    }
}
