/*
 * Shows one carnival challenge task as a reusable scroller row: a claim, go-to or already-claimed
 * state, progress text, title and reward icons. The owning scroller calls RefreshUI with a row
 * index, and every read goes through that index into CarnivalMgr's challenge task list, so the row
 * always mirrors the manager's current data. While enabled, the row listens for the global refresh
 * event and redraws when the challenge data changes. Claim and go-to clicks share one debounce
 * timestamp before sending a claim request or starting a quick-start game.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UICarnivalChallengeItem : DDZ.EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
    {
        int _selfIndex;

        Button _claimBtn;
        Button _jumpBtn;
        GameObject _alreadyObj;
        Text _progressText;
        Transform _rewardTrans;
        bool _isInit;
        Text _title;

        /// <summary>
        /// Shared by both buttons, so a click on either one blocks the other for the same debounce
        /// window.
        /// </summary>
        private long lastClickTimeStamp;

        /// <summary>
        /// Caches child references by fixed child names; any rename in the prefab makes Find return
        /// null and the GetComponent calls throw.
        /// </summary>
        void Init()
        {
            lastClickTimeStamp = 0;
            _claimBtn = transform.Find("claim_btn").GetComponent<Button>();
            _jumpBtn = transform.Find("unclaim_btn").GetComponent<Button>();
            _alreadyObj = transform.Find("already_claim").gameObject;
            _progressText = transform.Find("progress_text").GetComponent<Text>();
            _rewardTrans = transform.Find("rewards");
            _title = transform.Find("title").GetComponent<Text>();
        }

        void OnEnable()
        {
            // Registration follows the enabled state, so a row that is scrolled out and disabled
            // stops reacting to refreshes.
            EventCenter.Instance.Register(EventEnum.EventRefresh, Refresh);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(EventEnum.EventRefresh, Refresh);
        }

        public void RefreshUI(int index)
        {
            // Lookups run lazily on the first bind rather than in Awake, so the row is set up only
            // once the scroller first uses it.
            if (!_isInit)
            {
                _isInit = true;
                Init();
            }
            _selfIndex = index;
            RefreshBtn();
            RefreshReward();
        }

        /// <summary>
        /// Exactly one of the three state widgets is shown: 0 shows the go-to button, 1 the claim
        /// button, 2 the claimed mark; any other value hides all three.
        /// </summary>
        private void RefreshBtn()
        {
            var taskInfo = MonoSingleton<CarnivalMgr>.Instance.ChallengeInfo.challengeTaskInfos[_selfIndex];
            _claimBtn.gameObject.SetActive(taskInfo.rewardState == 1);
            _jumpBtn.gameObject.SetActive(taskInfo.rewardState == 0);
            _alreadyObj.SetActive(taskInfo.rewardState == 2);
            _progressText.text = string.Format("{0}/{1}", taskInfo.progress, taskInfo.totalCount);
            // Rows are recycled, so old listeners are cleared first; otherwise one click would
            // fire once per past bind.
            _claimBtn.onClick.RemoveAllListeners();
            // The lambda captures the task from this bind, so a click acts on the data as it was
            // at the last refresh.
            _claimBtn.onClick.AddListener(() =>
            {
                OnClickClaimBtn(taskInfo.taskId);
            });
            _jumpBtn.onClick.RemoveAllListeners();
            _jumpBtn.onClick.AddListener(() =>
            {
                OnClickJumpBtn(taskInfo.jumpTo);
            });

            _title.text = taskInfo.desc;

        }

        private void RefreshReward()
        {
            var taskInfo = MonoSingleton<CarnivalMgr>.Instance.ChallengeInfo.challengeTaskInfos[_selfIndex];
            MonoSingleton<CarnivalMgr>.Instance.CreateRewardItem(taskInfo.rewards, _rewardTrans);
        }

        private void OnClickClaimBtn(string taskId)
        {
            // Ignores the click while fewer than 2000 NowTimer units have passed since the last
            // accepted click, e.g. a gap of 1999 is dropped and 2000 goes through.
            if ((GameCommon.NowTimer() - lastClickTimeStamp) / 1000 < 2)
            {
                return;
            }

            lastClickTimeStamp = GameCommon.NowTimer();
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<CarnivalMgr>.Instance.SendChallengeClaimReq("challengeTask",taskId);
            MonoSingleton<GAHelper>.Instance.GACarnivalChanllengeClick(taskId);
        }

        private void OnClickJumpBtn(CarnivalChallengeTodoTask jumpTo)
        {
            if ((GameCommon.NowTimer() - lastClickTimeStamp) / 1000 < 2)
            {
                return;
            }

            lastClickTimeStamp = GameCommon.NowTimer();
            string playModeId = jumpTo.@params.playMode;
            // A "diamond" tab opens the store instead of a game, and returns before the click
            // sound.
            if (jumpTo.@params.tab == "diamond") {
                StoreMgr.Instance.ShowStoreView("diamond", StoreReturnView.QingMing);
                return;
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            DDZ.UI.Sessions session;
            // TryGetValue leaves session null when the play mode is unknown, so the click then
            // does nothing.
            HallInfo.Instance.sessionsDictionary.TryGetValue(playModeId, out session);
            if (session != null)
            {
                // Prefers the room chosen by the quick-start logic; the first room of the session
                // is used only when that returns null.
                var room = QuickStartLogicCtrl.Instance.SelectSuitableRoomFormSessions(session);
                if (room != null)
                {
                    MonoSingleton<DDZ.UI.LobbyMgr>.Instance.isQuickStart = true;
                    TableMsgSender.Instance.SendMsg_QuickStart(room.id, room.mixId,playModeId,false,0);
                    return;
                }
                //默认取第一个房间
                room = session.rooms[0];
                MonoSingleton<DDZ.UI.LobbyMgr>.Instance.isQuickStart = true;
                TableMsgSender.Instance.SendMsg_QuickStart(room.id,room.mixId, playModeId, false, 0);
            }
        }


        private void Refresh(string type)
        {
            // Reacts only to the "challenge_gift" type, and only after Init, because before that
            // the cached widgets are still null.
            if (type == "challenge_gift" && _isInit)
            {
                RefreshBtn();
                RefreshReward();
            }

        }



    }
}
