/*
 * Runs the end-of-hand settlement flow. ParseMsgGameWin takes the win message stored on
 * DLJingdianManager, requests quick-start pre-data, then HandleGameWin sends any share request,
 * queues settlement popups and starts a coroutine. After an optional delay the coroutine shows the
 * first queued popup, checks competition results, marks the game as over and asks for task info.
 * PlayShowJiesuan shows one popup per call, so each further queued popup needs another call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using DDZ.UI;
using ZXing.Aztec;
using DDZ.Table;

namespace DDZ
{
    public class DLJDJiesuanMgr : MonoSingleton<DLJDJiesuanMgr>
    {
        /// <summary>
        /// Copied from DLJingdianManager in ParseMsgGameWin and read by HandleGameWin.
        /// </summary>
        public TableCallGameWin gameWinData;
        public bool isWin = false; //是否赢牌
        public bool isKeepWin = false;
        public bool keepWinPay = false;
        List<List<object>> listSeat = new List<List<object>>();
        /// <summary>
        /// Popup types are shown first-in, first-out, one per PlayShowJiesuan call.
        /// </summary>
        private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();

        public void ParseMsgGameWin()
        {
            gameWinData = DLJingdianManager.Instance.gameWinData;

            QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();
            HandleGameWin(gameWinData);
        }

        void HandleGameWin(TableCallGameWin gameWin)
        {
            QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData + ", gameWinData.stat " + gameWinData.stat);
            // Other popups are cleared and switched off during settlement; they are switched back
            // on when the normal settlement popup is dequeued.
            PopWindMgr.Instance.ClearPopWindShowList();
            PopWindMgr.Instance.ChangeShowSwitch(false);
            QDebug.Log("test--->isWin=" + isWin);
            // A win takes precedence; the first-loss share is requested only on a loss with a
            // non-empty firstLoseBurialId.
            if (isWin)
            {
                SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
            }
            else if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId))//首次输牌
            {
                QDebug.Log("test--->");
                SendReqHallShare3ToGetBurialShare("firstLose");
            }

            // Queued before the normal settlement, so the gold effect popup comes first.
            if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && !string.IsNullOrEmpty(gameWinData.showEffects.gold.name) && gameWinData.showEffects.gold.name.Length > 0) //弹框确认包含金银豆跑马灯
            {
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }

            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);
            PochanMgr.Instance.partitionChip = gameWin.partitionChip;
            GameFinishGiftMgr.Instance.AddGift2Pop(gameWin, DLJingdianManager.Instance.mySeatId);

            float showCardsTime = 0f;
            // A chuntian value above 1 delays the popups by 2.5 seconds; otherwise there is no
            // delay.
            if (gameWinData.stat.chuntian > 1)
            {
                showCardsTime = 2.5f;
            }

            LobbyMgr.Instance.IsNewUser = false;

            StartCoroutine(StartQueue(showCardsTime));
        }

        IEnumerator StartQueue(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            PlayShowJiesuan();

            NewYearCompetitionMgr.Instance.CheckShowResult();
            AnchorCompetitionMgr.Instance.CheckShowResult();
            DLJingdianManager.Instance.inGame = false;

            UITaskMgr.Instance.SendGetTaskInfoMsg();
        }

        public void PlayShowJiesuan()
        {
            // An empty queue does nothing. Unknown types are skipped by recursing to the next
            // entry.
            if (showList.Count > 0)
            {
                JiesuanPopType type = showList.Dequeue();
                switch (type)
                {
                    case JiesuanPopType.EFFECT_GOLD_POP:
                        DDZUIMgr.Instance.OpenWindow<UIJiesuanEffectGoldView>(null, null);
                        break;
                    case JiesuanPopType.SPECIAL_JIESUAN:
                        DDZUIMgr.Instance.OpenWindow<UISpecialJiesuanView>();
                        break;
                    case JiesuanPopType.NORMAL_JIESUAN_POP:
                        PopWindMgr.Instance.ChangeShowSwitch(true);
                        OpenJiesuanView();
                        break;
                    default:
                        PlayShowJiesuan();
                        break;
                }
            }
        }

        /// <summary>
        /// Opens a result window only when the double-landlord table or its guide table is active,
        /// and does nothing otherwise. When an anchor-defense view is open, the result is moved to
        /// first sibling and the layer order is refreshed so it sits below those views.
        /// </summary>
        private void OpenJiesuanView()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
            {
                if (DDZUIMgr.Instance.GetWindowActive<UIDefendingAnchorMainView>() || DDZUIMgr.Instance.GetWindowActive<UIDefendingAnchorResultView>())
                {
                    DDZUIMgr.Instance.OpenWindow<UIJiesuanDLJD>(o =>
                    {
                        o.transform.SetAsFirstSibling();
                        DDZUIMgr.Instance.ForceUpdateLayerOrder("NormalLayer");
                    }, null);
                }
                else
                {
                    DDZUIMgr.Instance.OpenWindow<UIJiesuanDLJD>(null, null);
                }

                EventCenter.Instance.SendEvent(EventCenterEnum.HomepageGuideJiesuanFinished);
            }
            else if (DDZUIMgr.Instance.GetWindowActive<GuideUITableJD_DL>())
            {
                DDZUIMgr.Instance.OpenWindow<GuideUIJiesuanDLJD>(null, null);
                EventCenter.Instance.SendEvent(EventCenterEnum.HomepageGuideJiesuanFinished);
            }
        }

        /// <summary>
        /// Builds a hall_share3/get_burial_share request carrying the burial id and the user name
        /// as a URL parameter, then sends it.
        /// </summary>
        public void SendReqHallShare3ToGetBurialShare(string burialId)
        {
            BaseNetSendPackage msg = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");
            DizhuGetburialshareActionVo param = msg.@params as DizhuGetburialshareActionVo;
            param.burialId = burialId;
            param.urlParams = new Dictionary<string, string>();
            param.urlParams.Add("userName", UserData.Instance.userName);
            QMsgService.Instance.SendMsg(msg);
        }
    }
}
