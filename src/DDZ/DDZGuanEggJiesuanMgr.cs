/*
 * Runs the end-of-round result flow for the UITableGuanEgg table. It copies seat and result state
 * from the DDZGuanEggManager singleton, sends burial-share requests, queues result popups and
 * opens them after a delay. ParseMsgGameWin is the entry point: it reads gameWinData, then
 * HandleGameWin fills showList and starts StartQueue, which calls PlayShowJiesuan once. Each call
 * opens only one queued popup. selfIsWin is refreshed only by SetData, so HandleGameWin uses
 * whatever value the last SetData call stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DDZ;
using DDZ.Table;
using DDZ.UI;

namespace DDZ
{
    public class DDZGuanEggJiesuanMgr : MonoSingleton<DDZGuanEggJiesuanMgr>{
        public TableInfo tableInfo;
        public Dictionary<int, TableSeat> tableseatDict;
        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;
        public int oppositeSeatId;
        public bool selfIsWin = false;
        public TableCallGameWin gameWinData;

        private static DDZGuanEggJiesuanMgr mInstance = null;
        public bool isKeepWin;

        public bool keepWinPay;
        public int winType;
        /// <summary>
        /// Copies state only while the UITableGuanEgg window is active; otherwise every field keeps
        /// its earlier value. tableseatDict ends up pointing to the manager's own dictionary
        /// object, so changes to either are seen by both.
        /// </summary>
        public void SetData()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
            {

                gameWinData = MonoSingleton<DDZGuanEggManager>.Instance.gameWinData;
                tableInfo = MonoSingleton<DDZGuanEggManager>.Instance.tableInfo;
                tableseatDict = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict;

                mySeatId = MonoSingleton<DDZGuanEggManager>.Instance.mySeatId;
                leftSeatId = MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId;
                oppositeSeatId = MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId;
                rightSeatId = MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId;
                selfIsWin = MonoSingleton<DDZGuanEggManager>.Instance.selfIsWin;
            }
        }
        /// <summary>
        /// Returns false whenever the table window is inactive, even if the stored selfIsWin is
        /// true.
        /// </summary>
        public bool IsWin()
        {
            bool returnvalue = false;
            if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
            {
                returnvalue = selfIsWin;
            }
            return returnvalue;
        }
        /// <summary>
        /// Converts the seat id to a seat position through the manager before the DecorationMgr
        /// lookup. Returns null when the table window is inactive.
        /// </summary>
        public WoreItemData GetWoreItemData(int seatId)
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
            {
                return Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<DDZGuanEggManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
            }
            return null;
        }
        /// <summary>
        /// Same lookup as GetWoreItemData, but for the Pendant decoration type.
        /// </summary>
        public WoreItemData GetGuajianItemData(int seatId)
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
            {
                return Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<DDZGuanEggManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
            }
            return null;
        }
        /// <summary>
        /// Hides the inherited Instance when accessed through this class. It first looks for an
        /// existing component in the scene. Failing that, it creates a new object parented under
        /// "Boot", creating "Boot" with DontDestroyOnLoad if it is absent.
        /// </summary>
        public static DDZGuanEggJiesuanMgr Instance {
            get {
                if (mInstance == null) {
                    mInstance = FindObjectOfType (typeof(DDZGuanEggJiesuanMgr)) as DDZGuanEggJiesuanMgr;
                    if (mInstance == null) {
                        GameObject instance = new GameObject (typeof(DDZGuanEggJiesuanMgr).Name);
                        mInstance = instance.AddComponent<DDZGuanEggJiesuanMgr>();
                        GameObject bootMono = GameObject.Find ("Boot");
                        if(bootMono == null)
                        {
                            bootMono = new GameObject ("Boot");
                            DontDestroyOnLoad (bootMono);
                        }
                        if (bootMono != null) {
                            instance.transform.parent = bootMono.transform;
                        }

                    }
                }
                return mInstance;
            }
        }

        public void ParseMsgGameWin()
        {
            gameWinData = MonoSingleton<DDZGuanEggManager>.Instance.gameWinData;
            QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();

            HandleGameWin(gameWinData);

        }

        /// <summary>
        /// FIFO queue that lives for the whole lifetime of the object. Entries that are never
        /// dequeued remain in it and are shown ahead of the next round's entries.
        /// </summary>
        private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();
        private void HandleGameWin(TableCallGameWin gameWin)
        {
            QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData?.ToString() + ", gameWinData.stat " + gameWinData.stat?.ToString());
            // Clears the pending popup list and turns popup display off. Display is switched back
            // on only when the normal result popup is dequeued.
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);
            // A win requests the "newerRedEnvelope" share. A loss requests "firstLose" only when
            // the message carries a non-empty firstLoseBurialId. Any other case sends no request.
            if (selfIsWin)
            {

                SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
            }
            else if(!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
            {
                QDebug.Log("test--->");
                SendReqHallShare3ToGetBurialShare("firstLose");
            }

            // The gold effect popup is enqueued before the normal one, so it opens first. For
            // example, the queue becomes [EFFECT_GOLD_POP, NORMAL_JIESUAN_POP]; the first
            // PlayShowJiesuan call opens the gold view, and the normal popup needs a second call.
            if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && gameWinData.showEffects.gold.name!= "" && gameWinData.showEffects.gold.name.Length > 0)
            {
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }
            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);
            Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;

            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, MonoSingleton<DDZGuanEggManager>.Instance.mySeatId);

            float delayTIme = 0;
            // The delay is 2.5 seconds when stat.chuntian is greater than 1, and zero otherwise.
            if(gameWinData.stat.chuntian > 1)
            {
                delayTIme = 2.5f;
            }
            MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;
                this.StartCoroutine(StartQueue(delayTIme));
        }
        IEnumerator StartQueue(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            PlayShowJiesuan();
            // The game is marked as no longer in progress only after the first popup has been
            // opened.
            MonoSingleton<DDZGuanEggManager>.Instance.inGame = false;
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
        }
        
        public void PlayShowJiesuan()
        {
            if (showList.Count > 0)
            {
                // Dequeues exactly one entry per call, so showing the remaining entries depends on
                // later calls.
                JiesuanPopType type = showList.Dequeue();
                switch (type)
                {
                    case JiesuanPopType.NORMAL_JIESUAN_POP:
                        MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
                        OpenJiesuanView();
                        break;
                    case JiesuanPopType.EFFECT_GOLD_POP:
                        DDZUIMgr.Instance.OpenWindow<UIJiesuanEffectGoldView>();
                        break;
                    // Types that are not handled are skipped by recursing to the next entry. The
                    // recursion ends when the queue is empty.
                    default:
                        PlayShowJiesuan();
                        break;
                }
            }
        }
        private void OpenJiesuanView()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
            {
                DDZUIMgr.Instance.OpenWindow<UIJiesuanGuanEgg>();
            }
        }
        /// <summary>
        /// Reads the identity at index mySeatId - 1; for example, seat 3 reads identity[2].
        /// Identities 1 and 2 win when dizhuwin is 1. Every other identity wins when dizhuwin is 0,
        /// including the default 0 used when the list is missing or too short.
        /// </summary>
        private bool UpdateResultType()
        {
            bool isWin = false;
            if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
            {
                // Outside the table window, the seat id already held by UIJiesuanFourMgr is used
                // unchanged.
                MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId = MonoSingleton<DDZGuanEggManager>.Instance.mySeatId;
            }

            int identity = 0;
            if (gameWinData.identity != null && gameWinData.identity.Count > 0 && MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId - 1 < gameWinData.identity.Count)
            {
                identity = gameWinData.identity[MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId - 1];
            }

            if (identity == 1 || identity == 2)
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
        public MianshuData normal4DdzMianshuData;
        public BaopeiData normal4DdzBaopeiData;
        /// <summary>
        /// Builds a hall_share3 get_burial_share package and sends it carrying the burial id and
        /// the current user name as a URL parameter.
        /// </summary>
        public void SendReqHallShare3ToGetBurialShare(string burialId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");
            DizhuGetburialshareActionVo vo = package.@params as DizhuGetburialshareActionVo;
            vo.burialId = burialId;
            vo.urlParams = new Dictionary<string, string>();
            vo.urlParams.Add("userName", UserData.Instance.userName);
            QMsgService.Instance.SendMsg(package);
        }
        /// <summary>
        /// seatRanksIndex holds zero-based seat indices in rank order. For example, with seatId 2
        /// the index is 1, and [3,1,0] gives i = 1, so the method returns 2. A seat that is not
        /// listed keeps rk = 3 and returns 4.
        /// </summary>
        public int GetUserRankBySeatId(TableCallGameWin gameWin, int seatId)
        {
            int index = seatId-1;
            int rk = 3;

            int count = gameWin.seatRanksIndex.Count;
            for (int i = 0; i < count; i++)
            {
                if (gameWin.seatRanksIndex[i] == index)
                {
                    rk = i;
                    break;
                }
            }
            return rk + 1;
        }
    }
}
