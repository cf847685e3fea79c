/*
 * Arena revival prompt. Its data comes from DDZArenaMgr.arenaRevivalInfo, which the revive reply
 * stores before opening this window. It shows the current and post-revival rank, the post-revival
 * score and the cost, and counts down once per second on the revive button. Reviving sends an
 * accept and leaves the window open until a successful revive_result closes it from the manager.
 * Closing sends a decline and shuts the window at once.
 */
using System.Collections;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.UI.Button;

namespace DDZ.UI
{
    public class DDZArenaRevivre : UIAniBaseView
    {
        private Button btn_close;
        private Button btn_Revivre;

        private Text text_NextRank;
        private Text text_CurRank;
        private Text text_Fen;
        private Text text_Cost;
        private Text text_Time;
        private Transform pic;

        /// <summary>
        /// Taken from the manager in InitView. CloseWindow and Revivre use its roomId.
        /// </summary>
        public DDZArenaRevivalInfo arenaRevivalInfo;

        // 复活剩余时间等
        private Coroutine _coroutine;

        public override void initView()
        {
            // Lookups come before RegisterButtonsEvent and InitView because both use the found
            // widgets.
            base.initView();
            text_NextRank = transform.Find("ContentRoot/bg/text_NextRank").GetComponent<Text>();
            text_CurRank = transform.Find("ContentRoot/bg/text_CurRank").GetComponent<Text>();
            text_Fen = transform.Find("ContentRoot/bg/text_Fen").GetComponent<Text>();
            text_Cost = transform.Find("ContentRoot/btn_Revivre/CostNode/text_Cost").GetComponent<Text>();
            text_Time = transform.Find("ContentRoot/btn_Revivre/text_Time").GetComponent<Text>();
            pic = transform.Find("ContentRoot/btn_Revivre/CostNode/pic");
            btn_close = transform.Find("ContentRoot/btn_close").GetComponent<Button>();
            btn_Revivre = transform.Find("ContentRoot/btn_Revivre").GetComponent<Button>();
            RegisterButtonsEvent();
            InitView();
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        protected override void ViewAni()
        {
            // Scales up to 1.03 over 0.05 s and back to 1 over another 0.05 s, then calls
            // AniFinsh, about 0.1 s in total.
            qwt.DOScale(Vector3.one * 1.03f, 0.05f).SetEase(Ease.InSine).OnComplete(() => {
                qwt.DOScale(Vector3.one, 0.05f).OnComplete(AniFinsh);
            });

            if (bgrootImage != null)
            {
                bgrootImage.color = new Color(0, 0, 0, 0);
                // The backdrop fades from fully clear to 0.95 alpha black over 0.2 s, running
                // alongside the scale tween.
                bgrootImage.DOColor(new Color(0, 0, 0, 0.95f), 0.2f);
            }

            MonoSingleton<GameMgr>.Instance.SmoothStartFun(0.1f);  //游戏开始计时
        }



        #region 界面打开的生命周期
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
        #endregion

        #region 界面内事件注册与反注册
        private void RegisterEventHandler()
        {
        }

        private void UnRegisterEventHandler()
        {
        }
        #endregion

        private void RegisterButtonsEvent()
        {
            btn_close.onClick.AddListener(CloseWindow);
            btn_Revivre.onClick.AddListener(Revivre);
        }


        public void InitView()
        {
            arenaRevivalInfo = MonoSingleton<DDZArenaMgr>.Instance.arenaRevivalInfo;
            text_NextRank.text = $"第{arenaRevivalInfo.afterRank}名";
            text_CurRank.text= $"第{arenaRevivalInfo.rank}名";
            text_Fen.text = $"{arenaRevivalInfo.afterScore}分";
            // The fee count is passed through GameCommon's long-number formatter for display.
            text_Cost.text = GameCommon.ConvertLongNum2DisplayStrNew(arenaRevivalInfo.fee.count);

            // 如果在执行标签，则先初始化
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
            var leftTime = GameCommon.NowTimer() / 1000;
            var closeSec = arenaRevivalInfo.timeLeft;
            // A negative timeLeft is clamped to 0, and with 0 the countdown still shows one tick.
            closeSec = closeSec > 0 ? closeSec : 0;
            _coroutine = StartCoroutine(StartTimeCountDown(closeSec));

        }

        /// 开始倒计时
        private IEnumerator StartTimeCountDown(long closeSec)
        {
            // The count includes 0. A closeSec of 5 shows 5, 4, 3, 2, 1, 0, six ticks about one
            // second apart in scaled time, before OnTimeDownFinish runs.
            for (var i = closeSec; i >= 0; i--)
            {
                text_Time.text = $"复活({i})s";
                yield return new WaitForSeconds(1);
            }

            // 最后时间到了的操作
            OnTimeDownFinish();
        }

        /// <summary>
        /// 时间倒计时结束
        /// </summary>
        private void OnTimeDownFinish()
        {
            // Only logs. The window stays open and no decline is sent when time runs out.
            QDebug.Log("倒计时结束");
        }

        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            // Sends the decline (0) and closes locally without waiting for the server's reply.
            MonoSingleton<DDZArenaMgr>.Instance.SendRevivalMsg(arenaRevivalInfo.roomId, 0);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaRevivre>();
        }

        private void Revivre()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Sends the accept (1) only. The window stays open, and a repeated click sends another
            // request.
            MonoSingleton<DDZArenaMgr>.Instance.SendRevivalMsg(arenaRevivalInfo.roomId, 1);
        }
    }
}
