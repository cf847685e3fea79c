/*
 * Waiting room for an arena match, with three player seats, a countdown to the start time and a
 * back button that withdraws the sign-up. InitView takes DDZArenaOBMgr.arenaOBReadyInfo, starts
 * the countdown and fills the seats. Later seat updates arrive as MsgID_OB_MATCHSTART_S2C events,
 * handled by RefreshUI while the view is enabled. The countdown runs as one coroutine, which
 * StartDisplay replaces on each call, including when the app returns from pause.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZArenaOBReady : UIBaseView
    {
        private Button btn_back;
        private Button btn_rule;
        private Transform _content;
        
        private List<DDZArenaOBReadyNode> _nodes;

        private Text _timeDesc;
        private Text _timeDown;
        private Image _titleImage;
        private Animator _startAni;
        public DDZArenaOBReadyInfo readyInfo;

        Coroutine _coroutine;
        bool timeDownFinish = false; //倒计时是否已经结束

        public override void initView()
        {
            base.initView();
          
            _content = transform.Find("content/scaleNode");
            _nodes = new List<DDZArenaOBReadyNode>();

            // Seats are the fixed children player1 to player3, so at most three entries of a
            // sign-in list are shown.
            for (int i = 1; i < 4; i++)
            {
                var node = _content.Find("layout/player" + i).GetComponent<DDZArenaOBReadyNode>();
                node.gameObject.SetActive(true);
                _nodes.Add(node);
            }

            _timeDesc = _content.Find("bg_time/timeDes").GetComponent<Text>();
            _timeDown = _content.Find("bg_time/time").GetComponent<Text>();
            _titleImage = _content.Find("PanelTop/title_img").GetComponent<Image>();
            _startAni = _content.Find("BSC_in").GetComponent<Animator>();
            // The start animator is kept off; nothing in this view turns it on.
            _startAni.enabled = false;
            RegisterButtonsEvent();
            InitView();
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

        private void RegisterButtonsEvent()
        {
            btn_back = UITools.GetChild("btn_back", transform).GetComponent<Button>();
            btn_back.onClick.AddListener(delegate
            {
                // Uses the roomId of the readyInfo field set by InitView; RefreshUI does not
                // change this field.
                MonoSingleton<DDZArenaOBMgr>.Instance.SendUnSignInMsg(readyInfo.roomId);
            });
            btn_rule = UITools.GetChild("btn_rule", transform).GetComponent<Button>();
        }
        
        void RegisterEventHandler()
        {
            EventCenter.Instance.Register(DDZMsgID.MsgID_OB_MATCHSTART_S2C, RefreshUI);
        }

        void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(DDZMsgID.MsgID_OB_MATCHSTART_S2C, RefreshUI);
        }

        public void InitView()
        {
            readyInfo = MonoSingleton<DDZArenaOBMgr>.Instance.arenaOBReadyInfo;
            _timeDesc.text = "准备开赛：";
            StartDisplay();
            RefreshUI(readyInfo);
        }
        
        /// <summary>
        /// Fills seats from an event payload, which must be a DDZArenaOBReadyInfo; null is ignored.
        /// The local readyInfo shadows the field, so the field keeps its InitView value.
        /// </summary>
        public void RefreshUI(object obj)
        {
            if (obj == null)
            {
                return;
            }
            var readyInfo = (DDZArenaOBReadyInfo) obj;
            var playerNum = readyInfo.signInList.Count;

            for (int i = 0; i < playerNum; i++)
            {
                // List entries past the last seat are skipped.
                if (_nodes.Count > i)
                {
                    var node = _nodes[i];
                    
                    node.SetShow(readyInfo.signInList[i], readyInfo.roomId);
                    node.gameObject.SetActive(true);
                }
            }
            
            // Seats beyond the list length show the empty placeholder. With 1 player, seats 2 and
            // 3 are hidden; with 3 or more, this loop does nothing.
            for (int i = playerNum; i < _nodes.Count; i++)
            {
                _nodes[i].SetHide();
            }
        }

        private void StartDisplay()
        {
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
            
            var now = GameCommon.NowTimer() / 1000;
            // Remaining seconds, from the start timestamp minus the timer divided by 1000. A start
            // time already passed gives a negative value, and the countdown finishes at once.
            var closeSec = readyInfo.startTs - now;
            _coroutine = StartCoroutine(StartTimeCountDown(closeSec));
        }

        IEnumerator StartTimeCountDown(long closeSec)
        {
            for (long i = closeSec; i >= 0; i--)
            {
                var hour = i % 60;
                var min = i / 60 % 60;
                // Same formatting as the pre-ready popup: 3725 seconds shows as 01:02:05.
                var sec = i / 3600;

                string shour = hour < 10 ? "0" + hour : hour.ToString();
                string smin = min < 10 ? "0" + min : min.ToString();
                string ssec = sec < 10 ? "0" + sec : sec.ToString();
                _timeDown.text = ssec + ":" + smin + ":" + shour;
                yield return new WaitForSeconds(1);
            }

            OnTimeDownFinish();
        }

        private void OnTimeDownFinish()
        {
            QDebug.Log("倒计时结束");
        }

        protected virtual void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaOBReady>();
            MonoSingleton<DDZCanjuMatchMgr>.Instance.OpenMatchLobbyView(DDZCanjuMatchMgr.CanjuLobbyReturnView.Lobby);
        }
        
        public void OnApplicationPause(bool isPause)
        {
            if (isPause)
            {
                QDebug.Log("切到后台了！！ Application enter background!!!");
            }
            else
            {
                // On resume, the remaining time is recomputed from the clock and a new countdown
                // replaces the old one, so the display reflects the time spent in the background.
                StartDisplay();
            }
        }
    }
}
