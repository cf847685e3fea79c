/*
 * Shows a post-match ranking panel with a countdown to the next game. initView wires the close,
 * help and continue buttons, and adds a player component to each of four rows, filling each from
 * the manager's score board. It then starts a countdown toward the server state timeout. The close
 * button, the continue button and the end of the countdown all close this window.
 */
using System.Collections;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuMatchFinishOrder : UIBaseView
    {
        private Coroutine _coroutine;

        private Button _closeBtn;
        private Button _helpBtn;
        private Button _continueBtn;
        private Text   _time;

        private DDZEgmTableStateInfo stateInfo { get; set; }

        private System.Collections.Generic.List<ScoreBoardItem> scoreBoardInfo { get; set; }

        public override void initView()
        {
            base.initView();
            Transform container = transform.Find("ContentRoot");
            _closeBtn = container.Find("close_btn").GetComponent<Button>();
            _helpBtn = container.Find("help_btn").GetComponent<Button>();
            _continueBtn = container.Find("continue_btn").GetComponent<Button>();
            _time = container.Find("Time").GetComponent<Text>();
            _time.gameObject.SetActive(false);

            RegisterButton();

            stateInfo = DDZCanjuMatchMgr.Instance.rankInfoPackage.stateInfo;
            scoreBoardInfo = DDZCanjuMatchMgr.Instance.rankInfoPackage.scoreBoard;
            // Exactly four rows are filled, so scoreBoardInfo needs at least four entries or the
            // indexing throws.
            for (int i = 0; i < 4; i++)
            {
                DDZCanjuMatchFinishOrderPlayer player = container.Find(string.Format("main/players/player{0}", i))
                    .gameObject.AddComponent<DDZCanjuMatchFinishOrderPlayer>();
                ShowPlayer(player, i);
            }

            // Stops an earlier countdown so two coroutines never write the same text.
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }

            // Dividing by 1000 brings the current time into the unit of stateTimeoutTs before the
            // subtraction.
            var firstTime = GameCommon.NowTimer() / 1000;
            // The minus 1 ends the display a second early; timeout 100 at time 90 gives 9, and a
            // past timeout is clamped to 0.
            var overTime = stateInfo.stateTimeoutTs - firstTime - 1;
            overTime = overTime > 0 ? overTime : 0;
            _coroutine = StartCoroutine(StartTimeCountDown(overTime));
        }

        private void RegisterButton()
        {
            _closeBtn.onClick.AddListener(() => { DDZUIMgr.Instance.CloseWindow<DDZCanjuMatchFinishOrder>(); });
            _helpBtn.onClick.AddListener(OnClickHelpBtn);
            _continueBtn.onClick.AddListener(OnClickContinueBtn);
        }

        private void OnClickHelpBtn()
        {
        }

        private void OnClickContinueBtn()
        {
            DDZUIMgr.Instance.CloseWindow<DDZCanjuMatchFinishOrder>();
        }

        private void ShowPlayer(DDZCanjuMatchFinishOrderPlayer player, int index)
        {
            player.Show(scoreBoardInfo[index]);
        }

        private IEnumerator StartTimeCountDown(long closeSec)
        {
            _time.gameObject.SetActive(true);
            // Inclusive of 0, so closeSec n shows n+1 values before the window closes.
            for (long i = closeSec; i >= 0; i--)
            {
                _time.text = string.Format("开始下局比赛，请等待：{0}s", i);
                yield return new WaitForSeconds(1);
            }

            OnTimeDownFinish();
        }

        private void OnTimeDownFinish()
        {
            QDebug.Log("倒计时结束");

            DDZUIMgr.Instance.CloseWindow<DDZCanjuMatchFinishOrder>();
        }
    }
}
