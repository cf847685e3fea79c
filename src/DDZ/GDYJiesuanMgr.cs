/*
 * Runs end-of-round settlement. It takes the win message from GDYManager, asks for next-round
 * data, works out whether the local player won, queues the settlement popups and shows them after
 * an optional delay. Instance returns an existing component or creates one under a persistent
 * "Boot" object. showList is the shared queue: HandleGameWin can enqueue a gold-effect popup ahead
 * of the normal settlement popup, and each PlayShowJiesuan call shows just one entry, so the next
 * popup needs another call. ParseMsgGameWin must run after GDYManager.gameWinData has been set.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DDZ.UI;
using UnityEngine;
using DDZ.PersonalInfo;

namespace DDZ
{
    public class GDYJiesuanMgr : UIJiesuanFourMgr
    {
        private static GDYJiesuanMgr mInstance;
        /// <summary>
        /// Lazy lookup: the cached instance is returned first, then any scene instance, and
        /// otherwise a new object parented under "Boot", which is created with DontDestroyOnLoad if
        /// it does not exist.
        /// </summary>
        public static GDYJiesuanMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = FindObjectOfType(typeof(GDYJiesuanMgr)) as GDYJiesuanMgr;

                    if (mInstance == null)
                    {
                        var tmp_ = new GameObject(typeof(GDYJiesuanMgr).Name);
                        mInstance = tmp_.AddComponent<GDYJiesuanMgr>();

                        var boot = GameObject.Find("Boot");
                        if (boot == null)
                        {
                            boot = new GameObject("Boot");
                            DontDestroyOnLoad(boot);
                        }

                        if (boot != null)
                        {
                            tmp_.transform.parent = boot.transform;
                        }
                    }
                }
                return mInstance;
            }
        }

        public Table.TableCallGameWin gameWinData;

        public bool isWin;
        public bool isKeepWin;
        public bool keepWinPay;
        public MianshuData normal4DdzMianshuData;
        public BaopeiData normal4DdzBaopeiData;

        /// <summary>
        /// Pending settlement popups in display order; filled by HandleGameWin and consumed one at
        /// a time by PlayShowJiesuan.
        /// </summary>
        private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();

        public void ParseMsgGameWin()
        {
            gameWinData = MonoSingleton<GDYManager>.Instance.gameWinData;

            //发送下一局配牌信息
            QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();

            HandleGameWin(gameWinData);
        }

        void HandleGameWin(Table.TableCallGameWin gameWin)
        {
            QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData?.ToString() + ", gameWinData.stat " + gameWinData.stat?.ToString());

            // The win flag decides the share request: a win requests "newerRedEnvelope", and a
            // loss with a firstLoseBurialId requests "firstLose".
            isWin = UpdateResultType();

            // Queued pop windows are dropped and showing is switched off; the normal settlement
            // popup switches it back on.
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);

            QDebug.Log("test--->isWin=" + isWin.ToString());
            if (isWin)
            {
                SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
            }
            else if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
            {
                QDebug.Log("test--->");
                SendReqHallShare3ToGetBurialShare("firstLose");
            }

            // The gold effect popup is queued only when the effect has a non-empty name, and it
            // goes ahead of the normal settlement.
            if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && !string.IsNullOrEmpty(gameWinData.showEffects.gold.name) && gameWinData.showEffects.gold.name.Length > 0)
            {
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }

            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);

            Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;

            //视图受礼包活动影响不要写在view内!
            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, MonoSingleton<GDYManager>.Instance.mySeatId);

            float wait = 0;
            // A chuntian value above 1 delays the popups by 2.5 seconds; otherwise they start at
            // once.
            if (gameWinData.stat.chuntian > 1)
            {
                wait = 2.5f;
            }
            MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;

            StartCoroutine(StartQueue(wait));
        }

        IEnumerator StartQueue(float delayTime)
        {
            //! 播放春天动画
            yield return new WaitForSeconds(delayTime);

            PlayShowJiesuan();

            // inGame is cleared only after the first popup has been shown.
            MonoSingleton<GDYManager>.Instance.inGame = false;
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
        }

        public void PlayShowJiesuan()
        {
            // With an empty queue nothing happens. Unknown entries are skipped by recursing to the
            // next one.
            if (showList.Count > 0)
            {
                JiesuanPopType t = showList.Dequeue();
                switch (t)
                {
                    case JiesuanPopType.NORMAL_JIESUAN_POP:
                        MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
                        
                        OpenJiesuanView();
                        break;

                    case JiesuanPopType.EFFECT_GOLD_POP:
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>(null, null);
                        break;

                    default:
                        PlayShowJiesuan();
                        break;
                }
            }
        }

        void OpenJiesuanView()
        {
            // Opens the regular or the guide settlement depending on which table window is active,
            // closing the startup fund tip first; if neither is active, nothing opens.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY>())
            {
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStartupFundTipView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundTipView>(true, null);
                }

                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanGDY>(null, null);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUIJiesuanGDY>(null, null);
            }
        }

        bool UpdateResultType()
        {
            // mySeatId is refreshed only while a GDY table window is active.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY>())
            {
                MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId = MonoSingleton<GDYManager>.Instance.mySeatId;
            }
            // identity is indexed by seat id minus one; for example, seat 3 reads identity[2], and
            // a value of 1 counts as a win.
            return gameWinData.identity[MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId - 1] == 1;
        }

        public void SendReqHallShare3ToGetBurialShare(string burialId)
        {
            // Builds a hall_share3/get_burial_share request carrying the burial id and the user
            // name as a URL parameter, then sends it.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");
            (package.@params as DizhuGetburialshareActionVo).burialId = burialId;
            (package.@params as DizhuGetburialshareActionVo).urlParams = new Dictionary<string, string>();
            (package.@params as DizhuGetburialshareActionVo).urlParams.Add("userName", UserData.Instance.userName);
            QMsgService.Instance.SendMsg(package);
        }
    }
}
