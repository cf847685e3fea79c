/*
 * Handles the end-of-game result flow for the UITableSuperGuanEgg table. SetData copies seat and
 * win state from DDZSuperGuanEggManager, but only while that table window is open. ParseMsgGameWin
 * then takes the manager's win data and requests burial share data. It queues the result pop types
 * in showList and shows them one per PlayShowJiesuan call, after an optional delay. HandleGameWin
 * reads selfIsWin, so SetData must run before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QFramework;
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
    public class DDZSuperGuanEggJiesuanMgr : MonoSingleton<DDZSuperGuanEggJiesuanMgr>
    {
        public TableInfo tableInfo;
        public Dictionary<int, TableSeat> tableseatDict;
        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;
        public int oppositeSeatId;
        public bool selfIsWin;
        public TableCallGameWin gameWinData;
        private static DDZSuperGuanEggJiesuanMgr mInstance;
        public MianshuData normal4DdzMianshuData;
        public BaopeiData normal4DdzBaopeiData;
        public int winType;
        /// <summary>
        /// Copies only while the table window is active; otherwise every field keeps whatever value
        /// it held from the previous call.
        /// </summary>
        public void SetData()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                gameWinData = MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData;
                tableInfo = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo;
                tableseatDict = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict;
                mySeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId;
                leftSeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId;
                oppositeSeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId;
                rightSeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId;
                selfIsWin = MonoSingleton<DDZSuperGuanEggManager>.Instance.selfIsWin;
            }
        }

        /// <summary>
        /// True only when the table window is open and the selfIsWin copied by the last SetData was
        /// true.
        /// </summary>
        public bool IsWin()
        {
            return MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableSuperGuanEgg>() && selfIsWin == true;
        }

        /// <summary>
        /// The seat id is first mapped to a seat position by the manager, and that position is used
        /// to look up the head frame. Returns null when the table window is closed.
        /// </summary>
        public WoreItemData GetWoreItemData(int seatId)
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                return DecorationMgr.Instance.GetWoreItemData(MonoSingleton<DDZSuperGuanEggManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
            }
            return null;
        }
        /// <summary>
        /// Same lookup as GetWoreItemData, but for the pendant decoration.
        /// </summary>
        public WoreItemData GetGuajianItemData(int seatId)
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                return DecorationMgr.Instance.GetWoreItemData(MonoSingleton<DDZSuperGuanEggManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
            }
            return null;
        }
        /// <summary>
        /// Lazy lookup: it reuses a component already in the scene. Otherwise it creates a
        /// GameObject named after this type and parents it under "Boot". If no "Boot" exists, one
        /// is created and kept across scene loads.
        /// </summary>
        public static DDZSuperGuanEggJiesuanMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = FindObjectOfType(typeof(DDZSuperGuanEggJiesuanMgr)) as DDZSuperGuanEggJiesuanMgr;
                    if (mInstance == null)
                    {
                        var singleton = new GameObject(typeof(DDZSuperGuanEggJiesuanMgr).Name);
                        mInstance = singleton.AddComponent<DDZSuperGuanEggJiesuanMgr>();
                        var bootstrap = GameObject.Find("Boot");
                        if (bootstrap == null)
                        {
                            bootstrap = new GameObject("Boot");
                            DontDestroyOnLoad(bootstrap);
                        }

                        if (bootstrap != null)
                        {
                            singleton.transform.parent = bootstrap.transform;
                        }
                    }
                }

                return mInstance;
            }
        }
        /// <summary>
        /// The order matters: gameWinData must be set before HandleGameWin, which reads the field
        /// as well as its parameter.
        /// </summary>
        public void ParseMsgGameWin()
        {
            this.gameWinData =  MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData;

            QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();

            HandleGameWin(this.gameWinData);
        }
        private void HandleGameWin(TableCallGameWin gameWin)
        {
            QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData + ", gameWinData.stat " + gameWinData.stat);
            // Pending pop windows are cleared and showing is switched off, so nothing else pops
            // over the result. PlayShowJiesuan switches it back on when the normal result pop is
            // shown.
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);
            // A winner always requests the "newerRedEnvelope" share. A loser requests "firstLose"
            // only when the server sent a non-empty firstLoseBurialId.
            if (selfIsWin)
            {
                SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
            }
            else if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
            {
                SendReqHallShare3ToGetBurialShare("firstLose");
            }
            // Queued after the share requests, so StartQueue finds at least this entry to show.
            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);
            PochanMgr.Instance.partitionChip = gameWin.partitionChip;

            // 添加礼包到队列
            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);

            float waitTime = 0;
            // Example: chuntian 2 waits 2.5 seconds before the result shows; chuntian 0 or 1 shows
            // it on the next coroutine step.
            if (gameWinData.stat.chuntian > 1)
            {
                waitTime = 2.5f;
            }

            //设置不是新手
            MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;

            StartCoroutine(StartQueue(waitTime));

            
        }
        /// <summary>
        /// Shows the first queued pop after the delay, then marks the table as no longer in game
        /// and requests daily task info.
        /// </summary>
        IEnumerator StartQueue(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            PlayShowJiesuan();
            
            MonoSingleton<DDZSuperGuanEggManager>.Instance.inGame = false;

            //请求每日任务
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
        }
        // 依次展示队列中的弹窗，展示结算界面
        public void PlayShowJiesuan()
        {
            // Each call shows at most one window. Unknown types are dropped and the method
            // recurses to the next entry, and an empty queue does nothing.
            if (showList.Count > 0)
            {
                JiesuanPopType type = showList.Dequeue();
                switch (type)
                {
                    case JiesuanPopType.NORMAL_JIESUAN_POP:
                        // Showing is switched back on just before the result view opens, undoing
                        // the switch-off in HandleGameWin.
                        MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
                        OpenJiesuanView();
                        break;
                    case JiesuanPopType.EFFECT_GOLD_POP:
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>();
                        break;
                    default:
                        PlayShowJiesuan();
                        break;
                }
            }
        }
        /// <summary>
        /// Filled by HandleGameWin and drained one entry per PlayShowJiesuan call.
        /// </summary>
        private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();
        private void OpenJiesuanView()
        {
            // When the table window is closed, the normal pop is dequeued but no view opens.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanSuperGuanEgg>();
            }
        }

        public bool isKeepWin = false;
        public bool keepWinPay = false;
        // 是否胜利
        private bool UpdateResultType()
        {
            bool win = false;
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId;
            }

            // identity is indexed by seat id minus one. Roles 1 and 2 win when dizhuwin is 1. Any
            // other role wins when dizhuwin is 0, including the default 0 used when identity is
            // missing or too short. Example: seat 3 with identity [2,0,1,0] gives role 1, so
            // dizhuwin 1 is a win.
            int roleRoleType = 0;
            if (gameWinData.identity != null && gameWinData.identity.Count > 0 && MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId - 1 < gameWinData.identity.Count)
            {
                roleRoleType = gameWinData.identity[MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId - 1];
            }

            if (roleRoleType == 1 || roleRoleType == 2)
            {
                if (gameWinData.dizhuwin == 1)
                {
                    win = true;
                }
            }
            else
            {
                if (gameWinData.dizhuwin == 0)
                {
                    win = true;
                }
            }
            return win;
        }

        // 请求分享，获取掩埋分享数据
        public void SendReqHallShare3ToGetBurialShare(string burialId)
        {
            // The package targets the hall_share3 "get_burial_share" action, and its params object
            // is cast to the matching request type so the burial id can be filled in.
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>(
                                             "hall_share3",
                                             "get_burial_share");

            DizhuGetburialshareActionVo dataInfo = sendPackage.@params as DizhuGetburialshareActionVo;
            dataInfo.burialId = burialId;

            // 设置 参数 urlparams start
            dataInfo.urlParams = new Dictionary<string, string>();
            // The current user name travels as a URL parameter alongside the burial id.
            dataInfo.urlParams.Add("userName", UserData.Instance.userName);
            // 设置 参数 urlparams end


            QMsgService.Instance.SendMsg(sendPackage);
        }
        //获取用户排名
        public int GetUserRankBySeatId(TableCallGameWin gameWin, int seatId)
        {
            // seatRanksIndex lists zero-based seat indexes in rank order. The position where this
            // seat is found becomes a one-based rank. Example: seat 2 gives index 1; with
            // [3,1,0,2] it is found at i = 1, so the rank is 2. A seat that is not found gets rank
            // 4.
            int index = seatId - 1;
            int result = 3;
            int length = gameWin.seatRanksIndex.Count;
            for (int i = 0; i < length; i++)
            {
                if (gameWin.seatRanksIndex[i] == index)
                {
                    result = i;
                    break;
                }
            }
            return result + 1;
        }
    }
}
