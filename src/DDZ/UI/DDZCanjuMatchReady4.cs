/*
 * Shows a four-seat waiting room before a match starts. On init it finds its child widgets, binds
 * the back and rule buttons, starts a countdown to the manager's display time and fills the seat
 * nodes from the manager's cached wait-table info. While enabled it listens for table updates, a
 * start-delay event that retargets the countdown, and "room" messages whose leave_wait_table
 * action closes the view and reopens the match lobby. A single coroutine handle drives the
 * countdown, and each restart stops the old one first.
 */
using QFramework;
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{

    /// <summary>
    /// EGM准备界面
    /// </summary>
    public class DDZCanjuMatchReady4 :UIBaseView
    {
        private Button btn_back;
        private Button btn_rule;
        private Transform _content;
        /// <summary>
        /// Seat widgets player0 to player3 in layout order; seat index i of the table info always
        /// maps to _nodes[i].
        /// </summary>
        private List<DDZCanjuMatchReadyNode> _nodes;
        /// <summary>
        /// Maps a seat's userId, as decimal text, to its node; cleared and rebuilt on every
        /// RefreshUI.
        /// </summary>
        private Dictionary<string, DDZCanjuMatchReadyNode> _nodeDic = new Dictionary<string, DDZCanjuMatchReadyNode>(System.StringComparer.Ordinal);
        private Text _timeDesc;
        private Text _timeDown;
        private Image _titleImage;
        private Animator _startAni;
        /// <summary>
        /// Set by DelayStart so that returning from the background does not replace the delayed
        /// countdown with the original display-time countdown.
        /// </summary>
        private bool isDelyStart;

        /// <summary>
        /// Kept so StartDisplay and DelayStart can stop the running countdown before starting
        /// another, so that two coroutines never write _timeDown at once.
        /// </summary>
        private Coroutine _coroutine;
        /// <summary>
        /// When true the countdown loop exits early and OnTimeDownFinish is not called.
        /// </summary>
        private bool pauseCountDown;
        private bool timeDownFinish;


        public override void initView()
        {
            base.initView();
            // Analytics parameters go in a flat array of key/value pairs: each paramNN is followed
            // by its value.
            string[] command = new string[]{"param01", "click_expend", "param02", "egm_hall", "param03", "success"};
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "CL_EGM", command);
            _content = transform.Find("content/scaleNode");
            _nodes = new List<DDZCanjuMatchReadyNode>();
            // Exactly four nodes named player0 to player3 must exist under layout; a missing one
            // makes Find return null and GetComponent throw.
            for (int i = 0; i < 4; i++)
            {
                var nodeObj = _content.Find("layout/player" + i).GetComponent<DDZCanjuMatchReadyNode>();
                nodeObj.gameObject.SetActive(true);
                _nodes.Add(nodeObj);
            }
            _timeDesc = _content.Find("bg_time/timeDes").GetComponent<Text>();
            _timeDown = _content.Find("bg_time/time").GetComponent<Text>();
            _titleImage = _content.Find("PanelTop/title_img").GetComponent<Image>();
            _startAni = _content.Find("BSC_in").GetComponent<Animator>();
            // Disabled so the start animation does not play when the view opens.
            _startAni.enabled = false;
            RegisterButtonsEvent();
            isDelyStart = false;
            StartDisplay();
            this.RefreshUI(MonoSingleton<DDZCanjuMatchMgr>.Instance.waitTableInfo);
            // If the lobby detail window is open, its mask is hidden.
            var lobbyView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<DDZCanjuMatchLobbyDetail>();
            if (lobbyView != null)
            {
                lobbyView.SetMaskShow(false);
            }
        }

        private void StartDisplay()
        {
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
            // NowTimer is divided by 1000, so it is taken as milliseconds and displayTime as
            // seconds; e.g. now 500123 ms and displayTime 590 give 90 seconds.
            long curTime = GameCommon.NowTimer() / 1000;
            long time = MonoSingleton<DDZCanjuMatchMgr>.Instance.enterWaitInfo.displayTime - curTime;
            // There is no positive check here: a negative time skips the loop and OnTimeDownFinish
            // runs at once, while 0 shows 00:00:00 for one second first.
            _coroutine = StartCoroutine(StartTimeCountDown(time));
            _timeDesc.text = "距离开赛：";
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        public void OnApplicationPause(bool isPause)
        {
            if (isPause)
            {
                QDebug.Log("切到后台了！！ Application enter background!!!");
            }
            else
            {
                // On resume the countdown is recomputed from the clock so the shown time catches
                // up after the pause. This is skipped after DelayStart, whose end time would
                // otherwise be lost.
                if (!isDelyStart)
                {
                    StartDisplay();
                }
            }
        }

        /// <summary>
        /// 按钮注册事件
        /// </summary>
        private void RegisterButtonsEvent()
        {
            btn_back = UITools.GetChild("btn_back", transform).GetComponent<Button>();
            // Only sends the leave request for the current room; the view closes later, when
            // HandleMsg receives the leave_wait_table reply.
            btn_back.onClick.AddListener(delegate()
            {
                MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgForLeaveWaitTable(MonoSingleton<DDZCanjuMatchMgr>.Instance.enterWaitInfo.roomId);
                string[] command = new string[]{"param01", "click_esc", "param02", "egm_hall", "param03", "exit"};
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "CL_EGM", command);
                return;
            });
            btn_rule = UITools.GetChild("btn_rule", transform).GetComponent<Button>();
            btn_rule.onClick.AddListener(this.ShowCanjuRule);
        }

        // 广播事件注册
        private void RegisterEventHandler()
        {
            // Registered in OnEnable and removed in OnDisable with the same method groups, so the
            // handlers are live only while the view is enabled.
            EventCenter.Instance.Register(UIEventType.UI_CANJU_MATCH_ENTER_INFO_BACK, this.RefreshUI);
            EventCenter.Instance.Register(UIEventType.UI_CANJU_MATCH_START_DELAY, DelayStart);
            QMsgService.Instance.RegisterMsg("room", HandleMsg);
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CANJU_MATCH_ENTER_INFO_BACK, this.RefreshUI);
            EventCenter.Instance.Unregister(UIEventType.UI_CANJU_MATCH_START_DELAY, DelayStart);
            QMsgService.Instance.UnregisterMsg("room", HandleMsg);
        }

        private void HandleMsg(TMsgBody netpackage)
        {
            string actionName = netpackage.ActionName;
            // Other room actions are ignored.
            if (actionName != null && actionName == "leave_wait_table")
            {
                CloseWindow();
            }
        }

        //子类实现
        public virtual void RefreshUI(object obj)
        {
            // A null payload leaves the seats as they were.
            if (obj == null)
            {
                return;
            }
            // Throws InvalidCastException if the event carries any other type.
            DDZEgmWaitTableInfo mInfo = (DDZEgmWaitTableInfo)obj;
            _nodeDic.Clear();
            int userCount = mInfo.seats.Count;
            // Seats beyond the four nodes are skipped, and nodes past seats.Count keep their
            // previous content. Empty seats (userId 0) all share the key "0", so the last one
            // wins.
            for (int i = 0; i < userCount; i++)
            {
                if (_nodes.Count > i)
                {
                    var item = _nodes[i];
                    // Always passes false for the two-player flag.
                    item.SetShow(mInfo.seats[i], false, mInfo.roomId);
                    string userId = mInfo.seats[i].userId.ToString();
                    _nodeDic[userId] = item;
                    item.gameObject.SetActive(true);
                }
            }
        }

        //子类实现
        public virtual void OnStartAniFinish(int kindId)
        {
        }

        protected virtual void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close", null);
            // Closes this exact type, then reopens the match lobby with Lobby as the return view.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuMatchReady4>(true, null);
            MonoSingleton<DDZCanjuMatchMgr>.Instance.OpenMatchLobbyView(DDZCanjuMatchMgr.CanjuLobbyReturnView.Lobby);
        }

        private void ShowCanjuRule()
        {
            // If the rule window is already open, the click does nothing: no sound and no second
            // window.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZCanjuRule>())
                return;

            SoundMgr.Instance.PlayVoice("effect_btn_click", null);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuRule>(null, null);
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        /// <param name="endTime"></param>
        private void DelayStart(int endTime)
        {
            // Set before anything else, so that a later resume does not restart the original
            // countdown.
            isDelyStart = true;
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
            long curTime = GameCommon.NowTimer() / 1000;
            long time = endTime - curTime;
            // If endTime has already passed, the old countdown is still stopped but no new one
            // starts, so the last shown time stays under the new label.
            if (time > 0)
            {
                _coroutine = StartCoroutine(StartTimeCountDown(time));
            }

            _timeDesc.text = "准备开赛：";
        }

        // 倒计时定义
        IEnumerator StartTimeCountDown(long closeSec)
        {
            // Counts from closeSec down to 0 inclusive, one step per second, so closeSec+1 values
            // are shown.
            for (long t = closeSec; t >= 0; t--)
            {
                if (pauseCountDown)
                    break;

                long tm = t;
                // E.g. t = 3725 gives ss = 5, m = 2 and h = 1, shown as 01:02:05. Hours do not
                // wrap, so 360000 seconds shows as 100:00:00.
                long ss = tm % 60;
                long m = (tm / 60) % 60;
                long h = (tm / 3600);

                string szSS = ss < 10 ? "0" + ss : ss.ToString();
                string szMM = m < 10 ? "0" + m : m.ToString();
                string szHH = h < 10 ? "0" + h : h.ToString();
                _timeDown.text = szHH + ":" + szMM + ":" + szSS;
                // WaitForSeconds uses scaled time, so Time.timeScale changes the pace of the
                // countdown.
                yield return new WaitForSeconds(1f);
            }

            // A paused countdown ends without marking it finished.
            if (pauseCountDown)
            {
                yield return null;
            }
            else
            {
                timeDownFinish = true;
                OnTimeDownFinish();
            }
        }

        // 倒计时结束回调
        void OnTimeDownFinish()
        {
            QDebug.Log("倒计时结束");
        }
    }
}
