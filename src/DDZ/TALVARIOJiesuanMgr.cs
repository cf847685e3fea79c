/*
 * Runs the end-of-round flow for the four-player table. ParseMsgGameWin takes the win message
 * stored on TALVARIOManager, sends the quick-start pre-request, and hands off to HandleGameWin.
 * HandleGameWin decides win or loss, requests a share, queues popups, syncs the next-round
 * bankruptcy chip value and gifts, then starts StartQueue after an optional delay. PlayShowJiesuan
 * opens one queued popup per call. The gold-effect popup is queued before the normal result, so
 * reaching the result view then takes a second call.
 */
using DDZ.Table;
using DDZ.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Lazy singleton: it reuses an instance found in the scene, or else creates one under a "Boot"
    /// object. A new "Boot" is marked DontDestroyOnLoad; an existing one is reused as is.
    /// </summary>
    public class TALVARIOJiesuanMgr : UIJiesuanFourMgr
    {
        private static TALVARIOJiesuanMgr mInstance;
        public TableCallGameWin gameWinData;

        /// <summary>
        /// Popups appear in the order they are enqueued.
        /// </summary>
        private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();
        public static TALVARIOJiesuanMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = FindObjectOfType(typeof(TALVARIOJiesuanMgr)) as TALVARIOJiesuanMgr;
                    if (mInstance == null)
                    {
                        GameObject obj = new GameObject(typeof(TALVARIOJiesuanMgr).Name);
                        mInstance = obj.AddComponent<TALVARIOJiesuanMgr>();
                        GameObject boot = GameObject.Find("Boot");
                        if (boot == null)
                        {
                            boot = new GameObject("Boot");
                            DontDestroyOnLoad(boot);
                        }
                        if (boot != null)
                        {
                            obj.transform.parent = boot.transform;
                        }
                    }
                }
                return mInstance;
            }
        }

        public void ParseMsgGameWin()
        {
            gameWinData = MonoSingleton<TALVARIOManager>.Instance.gameWinData;
            QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();
            HandleGameWin(gameWinData);
        }

        public bool isWin;
        public bool isKeepWin;
        public bool keepWinPay;//只作用于本局是否连赢破产局
        public MianshuData normal4DdzMianshuData;
        public BaopeiData normal4DdzBaopeiData;

        private void HandleGameWin(TableCallGameWin gameWin)
        {
            QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData?.ToString() + ", gameWinData.stat " + gameWinData.stat?.ToString());
            // Decides win or loss from this player's identity flag.
            isWin = UpdateResultType();
            // Other pop windows are cleared and switched off so they cannot interrupt the result
            // sequence; they are switched back on when the normal result opens.
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);
            QDebug.Log("test--->isWin=" + isWin.ToString());
            if (isWin)
            {
                // A win requests the "newerRedEnvelope" share. A loss requests "firstLose" only
                // when the server sent a firstLoseBurialId.
                SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
            }
            else if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
            {
                QDebug.Log("test--->");
                SendReqHallShare3ToGetBurialShare("firstLose");
            }
            // The gold-effect popup is queued only when a gold effect name is present and
            // non-empty.
            if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && !string.IsNullOrEmpty(gameWinData.showEffects.gold.name) && gameWinData.showEffects.gold.name.Length > 0)
            {
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }

            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);
            Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;//同步后端下局破产结果
            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, MonoSingleton<TALVARIOManager>.Instance.mySeatId);
            float delayTime = 0f;
            // When chuntian is above 1, popups wait 2.5 seconds; otherwise the coroutine still
            // yields once before showing.
            if (gameWinData.stat.chuntian > 1)
            {
                delayTime = 2.5f;
            }
            MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;
            StartCoroutine(StartQueue(delayTime));
        }

        private IEnumerator StartQueue(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            PlayShowJiesuan();
            // inGame is cleared only after the first popup has opened.
            MonoSingleton<TALVARIOManager>.Instance.inGame = false;
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
        }

        public void PlayShowJiesuan()
        {
            // An empty queue does nothing. Both known types return after opening a window; the
            // recursive call only skips past any other type.
            if (showList.Count > 0)
            {
                var popType = showList.Dequeue();
                if (popType == JiesuanPopType.NORMAL_JIESUAN_POP)
                {
                    MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
                    OpenJiesuanView();
                    return;
                }
                else if (popType == JiesuanPopType.EFFECT_GOLD_POP)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>(null, null);
                    return;
                }
                PlayShowJiesuan();
            }
        }

        /// <summary>
        /// Chooses the normal or the guide result window by which table window is active. If
        /// neither is active, nothing opens, although the entry was already dequeued.
        /// </summary>
        private void OpenJiesuanView()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTALVARIO>())
            {
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStartupFundTipView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundTipView>(true, null);
                }
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanTALVARIO>(null, null);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableTALVARIO>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUIJiesuanTALVARIO>(null, null);
            }

        }

        #region 结算处理
        /// <summary>
        /// mySeatId is refreshed only while a table window is active. Seat ids are 1-based against
        /// identity, so seat 3 reads identity[2], and a value of 1 means a win.
        /// </summary>
        private bool UpdateResultType()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTALVARIO>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableTALVARIO>())
            {
                MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId = MonoSingleton<TALVARIOManager>.Instance.mySeatId;
            }
            return gameWinData.identity[MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId - 1] == 1;
        }

        #endregion

        #region 网络

        /// <summary>
        /// Builds a hall_share3/get_burial_share request carrying the burial id and the user name
        /// as a URL parameter, then sends it. No response is handled here.
        /// </summary>
        public void SendReqHallShare3ToGetBurialShare(string burialId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");
            var data = package.@params as DizhuGetburialshareActionVo;
            data.burialId = burialId;
            data.urlParams = new Dictionary<string, string>();
            data.urlParams.Add("userName",UserData.Instance.userName);
            QMsgService.Instance.SendMsg(package);
        }
        #endregion
    }


}
