/*
 * A two-seat waiting-room view. initView finds the two player nodes, the countdown text and the
 * start animator, and wires the back and rule buttons. OnEnable and OnDisable add and remove the
 * EventCenter listeners, so the view reacts only while it is shown. RefreshUI fills the nodes from
 * the DDZEgmWaitTableInfo that the manager broadcasts after a wait_table_info reply, and it
 * records which node belongs to which userId. The back button closes this view and reopens the
 * lobby detail view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuMatchReady2 : UIBaseView
    {
        private Button btn_back;
        private Button btn_rule;
        
        private Transform _content;
        private List<DDZCanjuMatchReadyNode> _nodes;
        /// <summary>
        /// Maps a userId in string form to its seat node. Ordinal comparison matches the exact
        /// ToString output, and RefreshUI rebuilds the map on every call.
        /// </summary>
        private Dictionary<string, DDZCanjuMatchReadyNode> _nodeDic = new Dictionary<string, DDZCanjuMatchReadyNode>(StringComparer.Ordinal);
        private Text _timeDown;
        private Animator _startAni;   //开始对局的动画

        private int _curRoomId;   //赛事id
        private bool aniIsPlaying = false;
        private Coroutine _coroutine;

        private bool pauseCountDown = false;  //暂停比赛倒计时
        private bool timeDownFinish = false;  

        public override void initView()
        {
            base.initView();
            _content = transform.Find("content/scaleNode");
            _nodes = new List<DDZCanjuMatchReadyNode>();
            // Exactly two nodes, taken from layout/player0 and layout/player1, in seat order.
            for (int i = 0; i < 2; i++)
            {
                DDZCanjuMatchReadyNode node = _content.Find("layout/player" + i).GetComponent<DDZCanjuMatchReadyNode>();
                _nodes.Add(node);
            }

            _timeDown = _content.Find("bg_time/time").GetComponent<Text>();
            _startAni = _content.Find("BSC_in").GetComponent<Animator>();
            // The animator starts disabled, and OnEnable also hides its object, so the start
            // animation does not play on open.
            _startAni.enabled = false;
            RegisterButtonsEvent();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            _startAni.gameObject.SetActive(false);
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        private void RegisterButtonsEvent()
        {
            btn_back = UITools.GetChild("btn_back", transform).GetComponent<Button>();
            btn_back.onClick.AddListener(CloseWindow);
            
            btn_rule = UITools.GetChild("btn_rule", transform).GetComponent<Button>();
            btn_rule.onClick.AddListener(ShowCanjuRule);
        }

        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_CANJU_MATCH_ENTER_INFO_BACK, RefreshUI);
            EventCenter.Instance.Register(UIEventType.UI_CANJU_MATCH_STATUS_INFO_BACK, UpdateUserStatus);
            EventCenter.Instance.Register(UIEventType.UI_CANJU_MATCH_START, OnMatchStart);
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CANJU_MATCH_ENTER_INFO_BACK, RefreshUI);
            EventCenter.Instance.Unregister(UIEventType.UI_CANJU_MATCH_STATUS_INFO_BACK, UpdateUserStatus);
            EventCenter.Instance.Unregister(UIEventType.UI_CANJU_MATCH_START, OnMatchStart);
        }

        public virtual void RefreshUI(object obj)
        {
            DDZEgmWaitTableInfo readyInfo = (DDZEgmWaitTableInfo) obj;
            _curRoomId = readyInfo.roomId;
            // Clearing first drops entries for players who left since the last refresh.
            _nodeDic.Clear();
            for (int i = 0; i < 2; i++)
            {
                var node = _nodes[i];
                // With one seat filled, node 0 shows that player and node 1 gets a null seat but
                // is still shown.
                if (readyInfo.seats.Count <= i)  //没人的时候默认为存在
                {
                    node.SetShow(null, true, readyInfo.roomId);
                }
                else
                {
                    node.SetShow(readyInfo.seats[i], true, readyInfo.roomId);
                    string id = readyInfo.seats[i].userId.ToString();
                    // Only occupied seats are added, so lookups for empty seats find nothing.
                    _nodeDic[id] = node;
                }
            }
        }
        
        public void UpdateUserStatus(object obj)
        {
            DDZEgmStatusInfo statusInfo = (DDZEgmStatusInfo) obj;
            foreach (var kv in statusInfo.users)
            {
                DDZCanjuMatchReadyNode node;
                // The lookup uses the same string userId format as the keys stored by RefreshUI.
                _nodeDic.TryGetValue(kv.Key, out node);
            }
        }

        public void OnMatchStart(int kind)
        {
        }
        
        public virtual void OnStartAniFinish()
        {
            // Clears the playing flag, then hands over to the manager, which opens the table view
            // or runs its callback if it is already active.
            aniIsPlaying = false;
            MonoSingleton<DDZCanjuMatchMgr>.Instance.OpenMatchTableView();
        }

        protected virtual void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            // This view closes first, then the lobby detail view opens with Lobby as its return
            // target.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuMatchReady2>();
            MonoSingleton<DDZCanjuMatchMgr>.Instance.OpenMatchLobbyView(DDZCanjuMatchMgr.CanjuLobbyReturnView.Lobby);
        }

        //规则
        private void ShowCanjuRule()
        {
            // An already-open rule window is not reopened, and no click sound plays.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZCanjuRule>()) return;
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuRule>();
        }

        IEnumerator StartTimeCountDown(long closeSec)
        {
            // Counts from closeSec down to 0 inclusive, one step per second, so 5 gives six
            // updates. Hours do not wrap, so 3725 shows 01:02:05 and 360000 shows 100:00:00.
            for (long i = closeSec; i >= 0; i--)
            {
                if (pauseCountDown) break;
                var calSec = i;
                long s = calSec % 60;
                long m = (calSec / 60) % 60;
                long h = calSec / 3600;
                string scondstr = s < 10 ? "0" + s.ToString() : s.ToString();
                string ministr = m< 10 ? "0" + m.ToString() : m.ToString();
                string hourstr = h < 10 ? "0" + h.ToString() : h.ToString();
                _timeDown.text = hourstr + ":" + ministr + ":" + scondstr ;
                yield return new WaitForSeconds(1f);
            }
            
            // timeDownFinish becomes true only when the loop reaches zero without being paused.
            if (pauseCountDown)
                yield return null;
            else
                timeDownFinish = true;
        }
    }
}
