/*
 * Handles the end of a match round and the settlement popups that follow. The "m_wait" and
 * "m_over" handlers store their results and set gameEnd. When gameEnd is true, DealWithDatas
 * closes the revive, gift, settlement and store windows and opens the arena reward window.
 * Separately, ParseMsgGameWin() takes the game-win data from MatchTableManager and decides win or
 * loss from the player's seat in riseStatus. It then requests a share entry and enqueues popup
 * types in showList. StartQueue waits out a delay and calls PlayShowJiesuan, which dequeues and
 * opens one popup per call.
 */
using QFramework;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DDZ.Table;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class MatchJiesuanManager : MonoSingleton<MatchJiesuanManager>
    {
        /// <summary>
        /// Last result of an "m_wait" message. MatchWaitHandler overwrites it each time one
        /// arrives.
        /// </summary>
        public MatchWaitRes matchWaitRes;
        public MatchOverRes matchOverRes;

        /// <summary>
        /// Set by ParseMsgGameWin(). GetRusultStatus reads MatchTableManager's gameWinData directly
        /// rather than this field.
        /// </summary>
        public TableCallGameWin gameWinData;
        public bool isWin;

        /// <summary>
        /// True after any "m_over", or after an "m_wait" whose rise is false. DealWithDatas acts
        /// only when this is true.
        /// </summary>
        public bool gameEnd;
        /// <summary>
        /// Plain "rank/count" text, for example rank 3 of 120 gives "3/120".
        /// MatchMgr.MatchRankHandler also writes it.
        /// </summary>
        public string myRankInfo;
        public bool isInvitational;
        /// <summary>
        /// HandleGameWin fills this in a fixed order: gold effect, special settlement, then the
        /// normal settlement. PlayShowJiesuan removes one entry per call. Nothing here clears it,
        /// so any entry not yet dequeued stays ahead of the next round's entries.
        /// </summary>
        Queue<JiesuanPopType>showList=new Queue<JiesuanPopType>();
        /// <summary>
        /// 处理游戏结束消息
        /// </summary>
        public void ParseMsgGameWin()
        {
            gameWinData = MonoSingleton<MatchTableManager>.Instance.gameWinData;
            isInvitational = gameWinData.isInvitational;
            HandleGameWin(gameWinData);
        }


        protected override void Init()
        {
            RegisterMsgHandler();
        }

        private void RegisterMsgHandler()
        {
            // Both handlers end in DealWithDatas, so either message can trigger the reward window.
            QMsgService.Instance.RegisterMsg("m_wait", MatchWaitHandler);
            QMsgService.Instance.RegisterMsg("m_over", MatchOverHandler);
        }

        protected void MatchWaitHandler(TMsgBody netpackage)
        {
            matchWaitRes = (netpackage.registerObj as MatchWaitPackage).result;
            gameEnd = !matchWaitRes.rise;
            MonoSingleton<MatchMgr>.Instance.currTickets = matchWaitRes.feeList;
            
            // The existing update timer is removed first so only one periodic update runs. It is
            // then restarted with arguments 3 and -1, replacing the one MatchMgr starts with 1.
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_ARENA_REGULAR_UPDATE);
            EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_ARENA_REGULAR_UPDATE, () =>
            {
                MonoSingleton<MatchMgr>.Instance.GetDesSuccessToGetUpdateInfo();
            }, 3, -1);

            DealWithDatas();
        }

        protected void MatchOverHandler(TMsgBody netpackage)
        {
            matchOverRes = (netpackage.registerObj as MatchOverPackage).result;
            // A missing sessionMatch only skips copying matchSwitch; the rest of the handler still
            // runs.
            if (MonoSingleton<RoomMgr>.Instance.sessionMatch != null)
            {
                MonoSingleton<RoomMgr>.Instance.sessionMatch.matchSwitch = matchOverRes.matchSwitch;
            }
            gameEnd = true;
            MonoSingleton<MatchMgr>.Instance.currTickets = matchOverRes.feeList;
            // myRankInfo keeps the plain form, while myRank wraps the rank in a color tag for the
            // table view.
            myRankInfo = $"{matchOverRes.rank}/{matchOverRes.mucount}";
            MonoSingleton<MatchTableManager>.Instance.myChip = matchOverRes.score;
            MonoSingleton<MatchTableManager>.Instance.myRank = $"<color=#FFE63C>{matchOverRes.rank}</color>/{matchOverRes.mucount}";
            EventCenter.Instance.SendEvent(UIEventType.UI_MATCH_RANK_REFRESH);
            
            DealWithDatas();
        }

        public void ParseMsgGameWin(TableCallGameWin gameWin)
        {
            isWin = UpdateResultType(gameWin);
        }

        void DealWithDatas()
        {
            if (gameEnd)
            {
                MonoSingleton<MatchTableManager>.Instance.inGame = false;
                GameEndJiesuanShowView();
            }
        }
        void GameEndJiesuanShowView()
        {
            // Every revive, gift, settlement and store window is closed before the reward window
            // opens, so none of them stays on screen alongside it.
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.DDZArenaRevivre>();
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<UIResurgenceGiftView>();
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<UIResurgenceGiftBView>();
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<UIResurgenceGiftCView>();
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UIJiesuanArena>();
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UIJiesuanArenaOB>();
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UIStoreViewInGame>();
            MonoSingleton<DDZ.UI.UINoticeTip>.Instance.HideTip();

            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.OpenWindow<DDZ.UI.DDZArenaReward>();
            // Runs only when an "m_over" result carrying a reviveBundle exists. If the match ended
            // through "m_wait" with no over result yet, the null-conditional skips this block.
            if (matchOverRes?.reviveBundle!=null)
            {
                int rid = MonoSingleton<RoomMgr>.Instance.curRoomId;
                EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, $"arena_result_{rid}");
                MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData = MonoSingleton<MatchTableManager>.Instance.gameWinData;
                MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData.reviveBundle = matchOverRes.reviveBundle;
                MonoSingleton<GameFinishGiftMgr>.Instance.CheckPoChanGift_Match(matchOverRes.reviveBundle, 5);
                GameCommon.ShowTips("金币不足");
            }
        }

        /// <summary>
        /// Opens a settlement window only while the reward window is inactive and the table is not
        /// marked ready for the next game. An invitational match gets the OB variant.
        /// </summary>
        void JiesuanShowView()
        {
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.DDZArenaRevivre>();
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UIStoreViewInGame>();
            if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.DDZArenaReward>() == false && !MonoSingleton<MatchTableManager>.Instance.isGameReady)
            {
                if (isInvitational)
                    MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.OpenWindow<DDZ.UI.UIJiesuanArenaOB>();
                else
                    MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.OpenWindow<DDZ.UI.UIJiesuanArena>();
            }
        }

        /// <summary>
        /// Win or loss comes from riseStatus at the player's own seat, not from the passed
        /// argument. Any nonzero status counts as a win.
        /// </summary>
        bool UpdateResultType(TableCallGameWin gameWin)
        {
            return GetRusultStatus(MonoSingleton<MatchTableManager>.Instance.mySeatId) != 0;
        }

        /// <summary>
        /// Seats are 1-based, so seat 1 reads index 0. A null riseStatus returns 0, which
        /// UpdateResultType treats as a loss.
        /// </summary>
        public int GetRusultStatus(int seatId)
        {
            if (MonoSingleton<MatchTableManager>.Instance.gameWinData.riseStatus!=null)
            {
                return MonoSingleton<MatchTableManager>.Instance.gameWinData.riseStatus[seatId - 1];
            }
            return 0;
        }

        public void SendReqHallShare3ToGetBurialShare(string burialId)
        {
            // The burialId goes into a "hall_share3"/"get_burial_share" request, with the user
            // name attached as a URL parameter.
            BaseNetSendPackage pag = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3",
                "get_burial_share");
            var m = pag.@params as DizhuGetburialshareActionVo;
            m.burialId = burialId;
            m.urlParams = new Dictionary<string, string>();
            m.urlParams.Add("userName", UserData.Instance.userName);
            
            QMsgService.Instance.SendMsg(pag);
        }

        /// <summary>
        /// 在结算完成后判断情况
        /// </summary>
        void HandleGameWin(TableCallGameWin gameWin)
        {
            //在弹出结算界面的时候进行判定
            QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData?.ToString() + ", gameWinData.stat " + gameWinData.stat?.ToString());
            // Pending popups are cleared and PopWindMgr display is switched off. Only the normal
            // settlement case in PlayShowJiesuan switches it back on.
            isWin = UpdateResultType(gameWin);
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);

            QDebug.Log("test--->isWin="+isWin);
            // A win always requests the "newerRedEnvelope" share. A loss requests "firstLose" only
            // when firstLoseBurialId is non-empty; the request sends that literal, not the id
            // value.
            if (isWin)
            {
                SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
            }
            else
            {
                if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
                {
                    QDebug.Log("test--->");
                    SendReqHallShare3ToGetBurialShare("firstLose");
                }

            }
            
            // 判断比赛获胜翻倍
            if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && !string.IsNullOrEmpty(gameWinData.showEffects.gold.name) && gameWinData.showEffects.gold.name.Length > 0)
            {
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }
            
            //判断是否为特殊结算展示界面
            if (gameWinData.specialSettlement?.isShow == 1)
            {
                showList.Enqueue(JiesuanPopType.SPECIAL_JIESUAN);
            }
            // The normal settlement is enqueued on every call and always last, so it follows any
            // effect or special popup.
            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);
            
            Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;

            float delay_time = 0.0f;
            // A chuntian value above 1 waits 2.5 seconds before the first popup. For example, 2
            // waits, while 0 or 1 starts at once.
            if (gameWinData.stat.chuntian > 1)
            {
                delay_time = 2.5f;
            }

            MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;

            // StartCoroutine needs this MonoBehaviour to be active, or the queue never starts.
            StartCoroutine(StartQueue(delay_time));
        }
        
        private IEnumerator StartQueue(float delayTime) {
            // Only the first queued popup opens here. The daily task progress is requested right
            // after, without waiting for the popups.
            yield return new WaitForSeconds(delayTime);		//这里的延迟时间为状态结算的动画时间
            PlayShowJiesuan();

            //重新获取一次日常任务进度
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
        }

        public void PlayShowJiesuan()
        {
            // An empty queue does nothing.
            if(showList.Count>0){
                switch (showList.Dequeue())
                {
                        case  JiesuanPopType.EFFECT_GOLD_POP :
                            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.OpenWindow<DDZ.UI.UIJiesuanEffectGoldView>();
                            break;
                        
                        case  JiesuanPopType.SPECIAL_JIESUAN :
                            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.OpenWindow<DDZ.UI.UISpecialJiesuanView>();
                            break;
                        
                        case  JiesuanPopType.NORMAL_JIESUAN_POP :
                            MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
                            OpenJiesuanView();
                            break;

                        // Any other value is skipped by recursing to the next queued entry.
                        default:
                            PlayShowJiesuan();
                            break;
                }
            }
        }

        void OpenJiesuanView()
        {
            // The settlement opens only while UITableMatchJD is active. Otherwise nothing opens,
            // although the popup switch has already been turned back on.
            if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableMatchJD>())
            {
                JiesuanShowView();
                EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            }
        }
    }
}
