/*
 * Shows an end-of-match score panel with up to nodeTotalCount rows. initView caches the player row
 * slots, the animators and the wait text, and wires the back and confirm buttons. It also takes
 * the score board list from DDZCanjuMatchMgr. Each OnEnable re-fills the rows from that list. Both
 * buttons play a close sound and open the match lobby. A coroutine can count down a waiting
 * message once per second, and it sets a finished flag unless it was paused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;
using UnityEngine.UI;

namespace DDZ.UI
{
    // 结算面板
    public class DDZCanjuMatchFinish : UIBaseView
    {
        // 按钮
        private Button btn_back;
        private Button btn_confirm;

        // 内容
        private Transform                          _content;
        private List<DDZCanjuMatchFinishNode>      _nodes;
        private Animator                           _ani;
        private bool                               _aniIsPlaying;
        private Text                               _waitText;
        protected Animator                         _winAni;
        private Coroutine                          _coroutine;
        /// <summary>
        /// Each index from 0 to nodeTotalCount-1 needs a matching playerN child under layout.
        /// </summary>
        public  int                                nodeTotalCount = 4;

        /// <summary>
        /// The list reference is taken once in initView, so RefreshUI sees changes to that list
        /// object but not a replacement list.
        /// </summary>
        private List<ScoreBoardItem> scoreBoardInfo { get; set; }

        public override void initView()
        {
            base.initView();
            _content = transform.Find("content/scaleNode");
            _nodes = new List<DDZCanjuMatchFinishNode>();
            Transform layout = _content.Find("layout");
            for (int i = 0; i < nodeTotalCount; i++)
            {
                DDZCanjuMatchFinishNode node =
                    layout.Find("player" + i).GetComponent<DDZCanjuMatchFinishNode>();
                // Slots start hidden until RefreshUI fills them.
                node.gameObject.SetActive(false);
                _nodes.Add(node);
            }

            _winAni = GetComponent<Animator>();
            _ani = _content.Find("BSC_end").GetComponent<Animator>();
            _waitText = _ani.transform.Find("Text").GetComponent<Text>();
            RegisterButtonsEvent();
            scoreBoardInfo = DDZCanjuMatchMgr.Instance.rankInfoPackage.scoreBoard;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            _aniIsPlaying = false;
            // Runs on every enable, so nodes show the current entries. Slots past the list length
            // are hidden.
            RefreshUI();
            RegisterEventHandler();
        }

        public void RefreshUI()
        {
            // With 3 entries and 4 slots, slot 3 is hidden and slots 0 to 2 are filled below.
            for (int i = scoreBoardInfo.Count; i < _nodes.Count; i++)
            {
                _nodes[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < scoreBoardInfo.Count; i++)
            {
                // Entries beyond the slot count are dropped.
                if (_nodes.Count <= i)
                {
                    return;
                }

                _nodes[i].SetShow(scoreBoardInfo[i]);
                _nodes[i].gameObject.SetActive(true);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        private void RegisterButtonsEvent()
        {
            btn_back = UITools.GetChild("btn_back", this.transform).GetComponent<Button>();
            btn_back.onClick.AddListener(CloseWindow);
            // The confirm button's child is named "btn".
            btn_confirm = UITools.GetChild("btn", this.transform).GetComponent<Button>();
            btn_confirm.onClick.AddListener(OnClickConfirmBtn);
        }

        private void RegisterEventHandler()
        {
        }

        private void UnRegisterEventHandler()
        {
        }

        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");

            DDZCanjuMatchMgr.Instance.OpenMatchLobbyView(DDZCanjuMatchMgr.CanjuLobbyReturnView.Lobby);
        }

        private void OnClickConfirmBtn()
        {
            CloseWindow();
        }

        /// <summary>
        /// pauseCountDown ends the countdown at its next tick; timeDownFinish is set only when the
        /// countdown runs to zero.
        /// </summary>
        private bool pauseCountDown;
        private bool timeDownFinish;

        private IEnumerator StartTimeCountDown(int closeSec)
        {
            // Counts down to 0 inclusive, so closeSec 3 shows 3, 2, 1, 0 over about four seconds.
            for (int i = closeSec; i >= 0; i--)
            {
                if (pauseCountDown)
                {
                    break;
                }

                int secCount = i;
                _waitText.text = $"比赛结束，请等待{secCount}秒...";
                yield return new WaitForSeconds(1);
            }

            // A paused countdown ends one frame later without the finish callback.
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

        private void OnTimeDownFinish()
        {
            QDebug.Log("倒计时结束");
        }
    }
}
