/*
 * Sequences the end-of-round result screens for this game mode. ParseMsgGameWin pulls the round
 * result from GDYManager_XL, works out whether the local seat won, fires share requests, and
 * queues an optional gold-effect popup ahead of the normal result popup. A coroutine waits 2.5
 * seconds when stat.chuntian is above 1, or not at all otherwise, and then PlayShowJiesuan shows
 * the first queued popup; each later call shows the next one. The global popup manager is cleared
 * and switched off at the start, and is switched back on only when the normal result popup opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DDZ;
using DDZ.UI;
using DDZ.PersonalInfo;
using DDZ.Table;

namespace DDZ
{
    public class GDYJiesuanMgr_XL : UIJiesuanFourMgr
    {
        private static GDYJiesuanMgr_XL mInstance = null;
        /// <summary>
        /// Popups still to show, in order; PlayShowJiesuan removes one entry per call.
        /// </summary>
        private Queue<JiesuanPopType> showList= new Queue<JiesuanPopType>();

        public TableCallGameWin gameWinData = null;
        public bool isWin = false;
        public bool isKeepWin = false;
        public bool keepWinPay = false;
        public MianshuData normal4DdzMianshuData = null;
        public BaopeiData normal4DdzBaopeiData = null;

        public static GDYJiesuanMgr_XL Instance
        {
            get
            {
                // Lazy lookup: reuses a component already in the scene, or else creates one under
                // a root named Boot. When Boot is absent, it is created and marked
                // DontDestroyOnLoad, so it and the manager persist across scene loads.
                if (mInstance == null)
                {
                    mInstance = GameObject.FindObjectOfType(typeof(GDYJiesuanMgr_XL)) as GDYJiesuanMgr_XL;
                    if (mInstance == null)
                    {
                        var obj = new GameObject(typeof(GDYJiesuanMgr_XL).Name);
                        mInstance = obj.AddComponent<GDYJiesuanMgr_XL>();

                        GameObject go = GameObject.Find("Boot");
                        if (go == null)
                        {
                            go = new GameObject("Boot");
                            //标记为不删除
                            GameObject.DontDestroyOnLoad(go);
                        }
                        if (go != null)
                        {
                            obj.transform.parent = go.transform;
                        }
                    }
                }
                return mInstance;
            }
        }
        public void ParseMsgGameWin()
        {
            this.gameWinData = MonoSingleton<GDYManager_XL>.Instance.gameWinData;
            // The quick-start pre-request is sent before the result is processed.
            QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();
            this.HandleGameWin(gameWinData);
        }

        private void HandleGameWin(TableCallGameWin gameWin)
        {

            QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData + ", gameWinData.stat " + gameWinData.stat);

            isWin = this.UpdateResultType();
            //=====================结算页面数据请求 与 界面刷新有时序配合=======================
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);


            QDebug.Log("test--->isWin=" + isWin);
            if (isWin)
            {
                // A win requests the newerRedEnvelope share; a loss requests firstLose only when
                // the server sent a firstLoseBurialId.
                this.SendReqHallShare3ToGetBurialShare("newerRedEnvelope");

            }
            else if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
            {
                QDebug.Log("test--->");
                this.SendReqHallShare3ToGetBurialShare("firstLose");
            }

            //结算界面需要加入效果界面
            if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && !string.IsNullOrEmpty(gameWinData.showEffects.gold.name) && gameWinData.showEffects.gold.name.Length > 0)
            {
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }

            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);

            Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;

            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, MonoSingleton<GDYManager_XL>.Instance.mySeatId);

            float delayTime = 0f;
            // A chuntian value above 1 delays the sequence by 2.5 seconds.
            if (gameWinData.stat.chuntian > 1)
            {
                delayTime = 2.5f;
            }
            MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;
            StartCoroutine(StartQueue(delayTime));
        }

        IEnumerator StartQueue(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            this.PlayShowJiesuan();
            MonoSingleton<GDYManager_XL>.Instance.inGame = false;
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
        }

        public void PlayShowJiesuan()
        {
            if (showList.Count > 0)
            {
                JiesuanPopType type = showList.Dequeue();
                switch (type)
                {
                    case JiesuanPopType.NORMAL_JIESUAN_POP:
                        MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
                        this.OpenJiesuanView();
                        break;
                    case JiesuanPopType.EFFECT_GOLD_POP:
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>(null, null);
                        break;
                    default:
                        // Unhandled types are skipped by moving on to the next entry.
                        PlayShowJiesuan();
                        break;
                }
            }
        }

        private void OpenJiesuanView()
        {
            // The regular table opens the regular result view, closing a startup fund tip first;
            // the guide table opens the guide result view; when neither is open, nothing is shown.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>())
            {
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStartupFundTipView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundTipView>();
                }
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanGDY_XL>(null, null);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY_XL>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUIJiesuanGDY_XL>(null, null);
            }
        }

        private bool UpdateResultType()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY_XL>())
            {
                // identity is indexed by seat id minus one, so seat 1 reads identity[0]. The seat
                // is refreshed from GDYManager_XL only while a table window is open; otherwise the
                // stored value is used. A value of 1 makes isWin true.
                MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId = MonoSingleton<GDYManager_XL>.Instance.mySeatId;
            }
            return this.gameWinData.identity[MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId - 1] == 1;
        }

        public void SendReqHallShare3ToGetBurialShare(string burialId)
        {
            // Builds a hall_share3/get_burial_share request that carries the burial id, with the
            // local user name as a URL parameter.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");
            var reqVO = package.@params as DizhuGetburialshareActionVo;
            reqVO.burialId = burialId;

            reqVO.urlParams = new Dictionary<string, string>();
            reqVO.urlParams.Add("userName", UserData.Instance.userName);

            QMsgService.Instance.SendMsg(package);
        }
    }
}
