/*
 * Pre-start popup for an arena match, showing its name, the ready count out of the total, and a
 * countdown to the start time. UpdateUI reads DDZArenaOBMgr.arenaOBReadyInfo. It runs from
 * initView and again on each MsgID_OB_JOIN_S2C event while the view is enabled, restarting the
 * countdown each time. Closing sends an unsign-in for the room on screen.
 */
using System.Collections;
using DDZ.UI;
using QFramework;
using Spine;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZArenaOBPreReady : UIBaseView
    {
        private GameObject mask;
        private Button BtnClose;

        private Text text_Name;
        private Text text_Time;
        private Text text_Person;
        public DDZArenaOBReadyInfo arenaOBReadyInfo;

        private Coroutine _coroutine;

        public override void initView()
        {
            text_Name = this.transform.Find("ContentRoot/MainWindow/text_Name").GetComponent<Text>();
            text_Time = this.transform.Find("ContentRoot/MainWindow/text_Time").GetComponent<Text>();
            text_Person = this.transform.Find("ContentRoot/MainWindow/text_Person").GetComponent<Text>();

            BtnClose = this.transform.Find("ContentRoot/MainWindow/btn_close").GetComponent<Button>();
            BtnClose.onClick.AddListener(OnClickClose);

            UpdateUI();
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

        void RegisterEventHandler()
        {
            EventCenter.Instance.Register(DDZMsgID.MsgID_OB_JOIN_S2C, UpdateUI);
        }

        void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(DDZMsgID.MsgID_OB_JOIN_S2C, UpdateUI);
        }

        private void OnClickClose()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            // Only sends the request; the popup itself is not closed here.
            MonoSingleton<DDZArenaOBMgr>.Instance.SendUnSignInMsg(arenaOBReadyInfo.roomId);
        }

        public void UpdateUI()
        {
            arenaOBReadyInfo = MonoSingleton<DDZArenaOBMgr>.Instance.arenaOBReadyInfo;
            text_Name.text = arenaOBReadyInfo.name;
            var now = GameCommon.NowTimer() / 1000;
            // Remaining seconds: the timer is divided by 1000 before subtracting. For example,
            // startTs 1060 with NowTimer 1000000 leaves 60.
            var closeSec = arenaOBReadyInfo.startTs - now;

            // Any running countdown is stopped first, so only one coroutine writes to text_Time.
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
            _coroutine = StartCoroutine(StartTimeCountDown(closeSec));

            text_Person.text = string.Format("已准备人数：<color=#FFF598>{0}</color>/{1}", arenaOBReadyInfo.readyCount, arenaOBReadyInfo.totalCount);
        }

        private IEnumerator StartTimeCountDown(long closeSec)
        {
            // Counts down to 0 inclusive, one step per WaitForSeconds(1). A negative closeSec
            // skips the loop and finishes at once.
            for (long i = closeSec; i >= 0; i--)
            {
                var hour = i % 60;
                var min = i / 60 % 60;
                var sec = i / 3600;

                string shour = hour < 10 ? "0" + hour : hour.ToString();
                string smin = min < 10 ? "0" + min : min.ToString();
                string ssec = sec < 10 ? "0" + sec : sec.ToString();
                // Shown as hours:minutes:seconds. For 3725 seconds, sec is 1, min is 2 and hour is
                // 5, giving 01:02:05.
                text_Time.text = ssec + ":" + smin + ":" + shour;
                yield return new WaitForSeconds(1);
            }

            OnTimeDownFinish();
        }

        private void OnTimeDownFinish()
        {
            QDebug.Log("倒计时结束");
        }
    }
}
