/*
 * Runs the end-of-round result flow for the Big Bang table. ParseMsgGameWin takes the win message
 * from DDZBigBangManager, decides whether the local player won, requests share rewards and queues
 * popups. Popups wait in showList and are shown one per PlayShowJiesuan call after an optional
 * delay, with the normal result view queued last. Popup display is switched off at the start and
 * switched back on only when the normal result popup is played.
 */
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;
using System.Collections;
using DDZ.Table;
using QFramework;

namespace DDZ
{
    /// <summary>
    /// 斗地主-大爆炸场次 新结算界面(参考四川血战新结算界面)
    /// </summary>
    public class DDZBigBangJiesuanMgr : UIJiesuanFourMgr
    {
        private static DDZBigBangJiesuanMgr mInstance;
        public static DDZBigBangJiesuanMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    // The instance is found in the scene first. Failing that, a new object is
                    // created under Boot, and when Boot has to be created it is marked
                    // DontDestroyOnLoad, which carries the new child across scene loads too.
                    mInstance = FindObjectOfType(typeof(DDZBigBangJiesuanMgr)) as DDZBigBangJiesuanMgr;
                    if (mInstance == null)
                    {
                        GameObject obj = new GameObject(typeof(DDZBigBangJiesuanMgr).Name);
                        mInstance = obj.AddComponent<DDZBigBangJiesuanMgr>();
                        GameObject nodeObj = GameObject.Find("Boot");
                        if (nodeObj == null)
                        {
                            nodeObj = new GameObject("Boot");
                            DontDestroyOnLoad(nodeObj);
                        }
                        if (nodeObj != null)
                        {
                            obj.transform.parent = nodeObj.transform;
                        }
                    }
                }
                return mInstance;
            }
        }
        #region  结算数据
        public TableCallGameWin gameWinData;            //斗地主-大爆炸场次准备游戏数据
        #endregion


        public bool isWin;                            //是否胜利
        public bool isKeepWin;                        //是否连胜
        public bool keepWinPay;                       //连胜支付
        public MianshuData normal4DdzMianshuData;
        public BaopeiData normal4DdzBaopeiData;
        /// <summary>
        /// HandleGameWin fills this queue, and each PlayShowJiesuan call takes one entry, first in,
        /// first out.
        /// </summary>
        private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();          //循环播放列表

        /// <summary>
        /// 斗地主-大爆炸场次 处理结算胜利数据 
        /// </summary>
        public void ParseMsgGameWin()
        {

            // HandleGameWin reads both this field and its argument, so the field must be assigned
            // first.
            gameWinData = MonoSingleton<DDZBigBangManager>.Instance.gameWinData;    //服务器的结算信息
            // 发送 “可抢金”协议
            QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();
            HandleGameWin(gameWinData);
        }

        /// <summary>
        /// 处理胜利数据
        /// </summary>
        /// <param name="gameWin">胜利数据</param>
        private void HandleGameWin(TableCallGameWin gameWin)
        {

            QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData + ", gameWinData.stat " + gameWinData.stat);

            isWin = UpdateResultType();
            // Pending popups are dropped and further popups are blocked until the normal result
            // popup switches display back on.
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);
            //玩家自己打完之后是胜利的话
            QDebug.Log("test--->isWin=" + isWin);
            // A win requests the newerRedEnvelope share. A loss requests firstLose only when the
            // server sent a non-empty firstLoseBurialId.
            if (isWin)
            {
                SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
            }
            else if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
            {
                QDebug.Log("test--->");
                SendReqHallShare3ToGetBurialShare("firstLose");
            }

            // The gold effect is queued only when its name is non-empty, and it goes before the
            // normal result so it shows first.
            if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null &&
                !string.IsNullOrEmpty(gameWinData.showEffects.gold.name) && gameWinData.showEffects.gold.name.Length > 0)
            {
                // 经典场斗地主加金币特效
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }
            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);

            Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;
            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, MonoSingleton<DDZBigBangManager>.Instance.mySeatId);
            float delayTime = 0;
            // A chuntian value above 1 delays the popups by 2.5 seconds, so 2 waits while 1 or 0
            // starts at once.
            if (gameWinData.stat.chuntian > 1)
            {
                delayTime = 2.5f;
            }

            MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;
            StartCoroutine(StartQueue(delayTime));
        }



        /// <summary>
        /// 按顺序播放弹窗
        /// </summary>
        private IEnumerator StartQueue(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            // Only the first queued popup is shown here, and inGame is cleared right after it
            // opens.
            PlayShowJiesuan();
            MonoSingleton<DDZBigBangManager>.Instance.inGame = false;
            //做了新手任务
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

        }
        /// <summary>
        /// 斗地主-大爆炸场次播放单个结算界面
        /// </summary>
        public void PlayShowJiesuan()
        {
            // Each call dequeues one popup and does nothing on an empty queue. Unknown types are
            // skipped by recursing to the next entry.
            if (showList.Count > 0)
            {
                var type = showList.Dequeue();
                switch (type)
                {
                    case JiesuanPopType.NORMAL_JIESUAN_POP:
                        MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
                        OpenJiesuanView();
                        break;
                    case JiesuanPopType.EFFECT_GOLD_POP:
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>(null);
                        break;
                    default:
                        PlayShowJiesuan();
                        break;
                }
            }
        }
        /// <summary>
        /// 斗地主-大爆炸场次 打开新结算界面
        /// </summary>
        private void OpenJiesuanView()
        {
            // The result view opens only while the Big Bang table window is active.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanBigbang>(null);
            }
        }
        /// <summary>
        /// 判断自己输赢
        /// </summary>
        private bool UpdateResultType()
        {
            bool result = false;

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
            {
                MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId = MonoSingleton<DDZBigBangManager>.Instance.mySeatId;
            }

            // Seat ids are 1-based here. With mySeatId 3 and identity [0,2,1,0], identity[2] is 1,
            // so the player wins only if dizhuwin is 1. A missing or short list leaves myIdentity
            // at 0, which falls on the dizhuwin 0 side.
            int myIdentity = 0;
            if (gameWinData.identity != null && gameWinData.identity.Count > 0 &&
                MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId - 1 < gameWinData.identity.Count)
            {
                myIdentity = gameWinData.identity[MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId - 1];
            }
            if (myIdentity == 1 || myIdentity == 2)//地主或者上家或者下家
            {
                if (gameWinData.dizhuwin == 1)
                {
                    result = true;
                }
            }
            else //除了地主以外的玩家
            {
                if (gameWinData.dizhuwin == 0)
                {
                    result = true;
                }
            }
            return result;
        }
        public void SendReqHallShare3ToGetBurialShare(string burialId)
        {
            // Builds a hall_share3 get_burial_share request that carries the burial id and the
            // user name as a URL parameter, then sends it.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");
            DizhuGetburialshareActionVo vo = package.@params as DizhuGetburialshareActionVo;
            vo.burialId = burialId;
            vo.urlParams = new Dictionary<string, string>();
            vo.urlParams.Add("userName", UserData.Instance.userName);
            QMsgService.Instance.SendMsg(package);
        }
    }
}
