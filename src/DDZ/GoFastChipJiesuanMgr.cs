/*
 * Runs the end-of-hand settlement flow for the GoFastChip table. ParseMsgGameWin takes the
 * game-win data from GoFastChipManager, decides win or loss from the player's seat, sends a share
 * request for the matching burial id, and fills a queue of settlement popups. A coroutine then
 * shows the first popup, marks the player out of game and requests the task list. Later entries
 * wait for further PlayShowJiesuan calls. The general popup manager is switched off at the start
 * and back on only when the normal settlement view opens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DDZ.UI;
using DDZ.Table;
namespace DDZ
{
    public class GoFastChipJiesuanMgr : UIJiesuanFourMgr
    {
        public TableCallGameWin gameWinData;

        private static GoFastChipJiesuanMgr mInstance;
        /// <summary>
        /// Pending settlement popups in show order, consumed one per PlayShowJiesuan call;
        /// HandleGameWin adds to it without clearing it.
        /// </summary>
        private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();

        public bool isWin;
        public bool isKeepWin;
        public bool keepWinPay;

        public MianshuData normal4DdzMianshuData;
        public BaopeiData normal4DdzBaopeiData;

        //----------unity----------
        public static GoFastChipJiesuanMgr Instance
        {
            get
            {
                // Looks for an existing component in the scene first; only when there is none is a
                // new object made and parented under Boot, which is created and kept across scene
                // loads if missing.
                if (mInstance == null)
                {
                    mInstance = FindObjectOfType(typeof(GoFastChipJiesuanMgr)) as GoFastChipJiesuanMgr;
                    if (mInstance == null)
                    {
                        GameObject mObject = new GameObject(typeof(GoFastChipJiesuanMgr).Name);
                        mInstance = mObject.AddComponent<GoFastChipJiesuanMgr>();
                        GameObject boot = GameObject.Find("Boot");
                        if (boot == null)
                        {
                            boot = new GameObject("Boot");
                            DontDestroyOnLoad(boot);
                        }
                        if (boot != null)
                        {
                            mObject.transform.parent = boot.transform;
                        }
                    }
                }
                return mInstance;
            }
        }

        //-----------------------
        public void ParseMsgGameWin()
        {
            gameWinData = GoFastChipManager.Instance.gameWinData;
            HandleGameWin(gameWinData);
        }

        private void HandleGameWin(TableCallGameWin gameWin)
        {
            QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData + ", gameWinData.stat " + gameWinData.stat);
            isWin = UpdateResultType();

            // Clears and pauses other pop windows so they cannot show during settlement;
            // PlayShowJiesuan turns the switch back on when the normal settlement view opens.
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);
            QDebug.Log("test--->isWin=" + isWin);

            if (isWin)
            {
                SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
            }
            else
            {
                // A loss sends the share request only when the server supplied a first-loss burial
                // id; a null or empty id sends nothing.
                if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
                {
                    QDebug.Log("test--->");
                    SendReqHallShare3ToGetBurialShare("firstLose");
                }
            }

            #region //どちらの場合でも表示する内容

            // The gold effect is queued ahead of the normal settlement so it shows first, and only
            // when the effect carries a non-empty name.
            if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && !string.IsNullOrEmpty(gameWinData.showEffects.gold.name)
            && gameWinData.showEffects.gold.name.Length > 0)
            {
                //金币动效底下可以带弹窗
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }

            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);
            Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;

            //----------礼包加入弹窗显示队列---始----------
            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, GoFastChipManager.Instance.mySeatId);
            #endregion

            float delayTime = 0.0f;

            DDZ.UI.LobbyMgr.Instance.IsNewUser = false;

            StartCoroutine(StartQueue(delayTime));
        }

        IEnumerator StartQueue(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            PlayShowJiesuan();
            GoFastChipManager.Instance.inGame = false;
            //发送获取任务列表消息
            UITaskMgr.Instance.SendGetTaskInfoMsg();
        }

        public void PlayShowJiesuan()
        {
            // Each call shows at most one entry; an empty queue does nothing, and any type other
            // than the two handled ones is skipped by recursing to the next entry.
            if (showList.Count > 0)
            {
                var data = showList.Dequeue();
                switch (data)
                {
                    case JiesuanPopType.NORMAL_JIESUAN_POP:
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

        #region 结算代码
        private void OpenJiesuanView()
        {
            // The settlement view opens only while the GoFastChip table window is active;
            // otherwise the dequeued entry is used up without showing anything.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGoFastChip>())
            {
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStartupFundTipView>())
                {
                    //结算把开局资金领取界面关了，避免监听阻挡
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundTipView>();
                }

                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanGoFastChip>();
            }
        }
        #endregion

        private bool UpdateResultType()
        {
            // result starts at 2 and becomes 1 only when the identity value at the player's seat
            // is 1, so any other value returns false.
            int result = 2;
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGoFastChip>())
            {
                // Seat ids are 1-based, so the lookup below subtracts one: seat 3 reads
                // identity[2].
                UIJiesuanFourMgr.Instance.mySeatId = GoFastChipManager.Instance.mySeatId;
            }
            if (gameWinData.identity[UIJiesuanFourMgr.Instance.mySeatId - 1] == 1)
            {
                result = 1;
            }
            return result == 1;
        }

        public void SendReqHallShare3ToGetBurialShare(string burialId)
        {
            // Builds a hall_share3/get_burial_share request carrying the burial id, plus the user
            // name as a URL parameter.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");

            DizhuGetburialshareActionVo vo = package.@params as DizhuGetburialshareActionVo;
            vo.burialId = burialId;
            vo.urlParams = new Dictionary<string, string>();
            vo.urlParams.Add("userName", UserData.Instance.userName);

            QMsgService.Instance.SendMsg(package);
        }
    }
}
