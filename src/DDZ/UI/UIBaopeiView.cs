/*
 * Shows a loss-recovery popup using the `_baopeiData` and `_winChip` values held by
 * GameFinishGiftMgr. It displays the lost-coin total, the absolute chip loss and the extra amount
 * between them. It runs a one-second countdown with a shrinking progress bar and closes the window
 * when the countdown ends, unless the receive button has paused it. When event 1307 reports
 * success for the identifier "baopei", it sends a "get_baopei_reward" request on the "dizhu"
 * channel carrying the lost-coin amount. initView must have resolved the child references before
 * OnEnable runs the update.
 */
using Newtonsoft.Json;
using QFramework;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class UIBaopeiView : UIBaseView
    {
        GameObject mask;
        GameObject baopeiWindow;
        Button btnClose;
        Button btnReceive;
        Text count;
        Text timeDown;
        /// <summary>
        /// Refreshed from GameFinishGiftMgr on every enable; the displayed amounts, the countdown
        /// length and the reward request all read from it.
        /// </summary>
        private BaopeiData data;

        private Coroutine timeCountDownC = null;

        /// <summary>
        /// Cleared on each update and set by a receive click; once true, the countdown loop exits
        /// at its next tick and the window is no longer closed automatically.
        /// </summary>
        private bool pauseCountDown;


        private Image _timeProgressImage;

        private Text _wanhuiText;

        private Text _duosongText;

        private Text _titleText;

        /// <summary>
        /// Built on first use and kept alive with auto-kill off, so each countdown tick restarts
        /// the same fill tween instead of allocating a new one.
        /// </summary>
        private Sequence _timeDownSeq=null;

        private RectTransform _bgRect;

        private RectTransform _bgShadowRect;

        private RectTransform _leftShowRect;

        private GameObject _addObj;

        private GameObject _duosongObj;

        /// <summary>
        /// Children are found by fixed hierarchy paths, so moving or renaming those prefab nodes
        /// makes these lookups fail. The two tracking calls are sent each time this runs.
        /// </summary>
        public override void initView()
        {
            baopeiWindow = transform.Find("ContentRoot").gameObject;
            mask = transform.Find("BgRoot/mask").gameObject;

            btnClose = baopeiWindow.transform.Find("btn_close").GetComponent<Button>();
            btnClose.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBaopeiView>(true);
            });
            btnReceive = baopeiWindow.transform.Find("rightShow/btn_receive").GetComponent<Button>();
            count = baopeiWindow.transform.Find("bg_shadow/bg/totalCount").GetComponent<Text>();
            timeDown = baopeiWindow.transform.Find("rightShow/timeDown").GetComponent<Text>();
            _timeProgressImage = baopeiWindow.transform.Find("rightShow/time_progress/progress").GetComponent<Image>();
            _duosongText = baopeiWindow.transform.Find("bg_shadow/bg/leftShow/duosong/count").GetComponent<Text>();
            _wanhuiText = baopeiWindow.transform.Find("bg_shadow/bg/leftShow/fanbei/count").GetComponent<Text>();
            _titleText=baopeiWindow.transform.Find("rightShow/layout/zaiying/Image (1)/Image (2)/Text").GetComponent<Text>();
            MonoSingleton<GAHelper>.Instance.TrackAdboxShow("helploss", 1);
            MonoSingleton<GAHelper>.Instance.TrackPayShow("helploss");
            _bgRect = baopeiWindow.transform.Find("bg_shadow/bg")as RectTransform;
            _bgShadowRect=baopeiWindow.transform.Find("bg_shadow")as RectTransform;
            _addObj = baopeiWindow.transform.Find("bg_shadow/bg/leftShow/add").gameObject;
            _duosongObj = baopeiWindow.transform.Find("bg_shadow/bg/leftShow/duosong").gameObject;
            _leftShowRect= baopeiWindow.transform.Find("bg_shadow/bg/leftShow")as RectTransform;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Data is read before the update because every text, the countdown length and later
            // the reward amount come from it, so reopening picks up the latest values.
            data = MonoSingleton<GameFinishGiftMgr>.Instance._baopeiData;
            UpdateUIBaopeiView();
        }

        protected override void OnDisable()
        {
            ClearView();
            base.OnDisable();
        }

        public override void OnAddListener()
        {
            // The payload for event 1307 is a '#'-separated string that
            // BaopeiViewSdkRewardVideoResultHandler parses.
            EventCenter.Instance.Register(1307, new EventCenter.EventStringHandler(BaopeiViewSdkRewardVideoResultHandler));
        }

        public override void OnRemoveListener()
        {
            // A fresh delegate still unregisters the earlier one, because delegates to the same
            // method on the same instance compare equal.
            EventCenter.Instance.Unregister(1307, new EventCenter.EventStringHandler(BaopeiViewSdkRewardVideoResultHandler));
        }


        public void ClearView()
        {
        }

        public void UpdateUIBaopeiView()
        {
            count.text = "共" + GameCommon.ConvertLongNum2DisplayStrStore(data.baopeiLostCoin);
            pauseCountDown = false;
            // The countdown starts before the texts are set, but its first tick writes the timer
            // text on this frame.
            timeCountDownC = StartCoroutine(StartTimeCountDown(data.baopeiCloseSeconds));
            _titleText.text = $"本场巨亏{GameCommon.ConvertLongNum2DisplayStrStore((long)Mathf.Abs(MonoSingleton<GameFinishGiftMgr>.Instance._winChip))}， 触发限时挽回";
            _wanhuiText.text = GameCommon.ConvertLongNum2DisplayStrStore((long)Mathf.Abs(MonoSingleton<GameFinishGiftMgr>.Instance._winChip));
            // Shows the lost total minus the absolute chip loss. For example, baopeiLostCoin 5000
            // and _winChip -3000 give 3000 in the recovery text and 2000 here.
            _duosongText.text = GameCommon.ConvertLongNum2DisplayStrStore(data.baopeiLostCoin - (long)Mathf.Abs(MonoSingleton<GameFinishGiftMgr>.Instance._winChip));

            // Clearing the listeners first keeps repeated enables from stacking click handlers.
            btnReceive.onClick.RemoveAllListeners();
            btnReceive.onClick.AddListener(() =>
            {
                // Besides pausing the countdown, this handler only plays a sound, logs and sends
                // tracking; the reward itself is requested from the event handler.
                this.pauseCountDown = true;
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QDebug.Log("btnReceive.onclick---->baopei!");
                MonoSingleton<GAHelper>.Instance.TrackAdboxClick(1, GAHelper.AdSource.Adbox, GAHelper.AdType.IncentiveVideo);
                MonoSingleton<EvmeTia.GAManager>.Instance.track("BaopeiToReceived");
            });

            // Pops the window in from zero scale to 1.05 over 0.24s, then settles it to 1 over
            // 0.2s.
            baopeiWindow.transform.localScale = new Vector3(0, 0, 0);
            baopeiWindow.transform.DOScale(Vector3.one * 1.05f, 0.24f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                baopeiWindow.transform.DOScale(Vector3.one, 0.2f);
            });

            // If the lost total equals the chip loss (e.g. 3000 and -3000), the "共" prefix is
            // removed and the add and extra-amount parts are hidden; otherwise both are shown.
            if (data.baopeiLostCoin - Mathf.Abs(MonoSingleton<GameFinishGiftMgr>.Instance._winChip) == 0f)
            {
                count.text = count.text.Replace("共", "");
                _addObj.SetActive(false);
                _duosongObj.SetActive(false);
            }
            else
            {
                _addObj.SetActive(true);
                _duosongObj.SetActive(true);
            }
             // Started after the visibility toggles so the layout rebuild sees the final set of
             // active children.
             StartCoroutine(RebuildRect(_bgShadowRect,_bgRect,_leftShowRect));
        }

        /// <summary>
        /// Waits one frame before each forced rebuild so changes from the previous frame have been
        /// applied. It rebuilds leftShow first, then the shadow, then the background.
        /// </summary>
        IEnumerator RebuildRect(RectTransform shadowRect,RectTransform bgRect,RectTransform leftRect)
        {
            yield return 0;
            LayoutRebuilder.ForceRebuildLayoutImmediate(leftRect);
            yield return 0;
            LayoutRebuilder.ForceRebuildLayoutImmediate(shadowRect);
            yield return 0;
            LayoutRebuilder.ForceRebuildLayoutImmediate(bgRect);
        }

        IEnumerator StartTimeCountDown(int closeSec)
        {
            // With closeSec 3, it shows "3s", "2s" and "1s" one second apart, then closes about
            // three seconds in; with closeSec 0 or less, the loop is skipped and the window closes
            // at once unless paused.
            for (int time = closeSec; time > 0; time--)
            {
                if (pauseCountDown)
                {
                    break;
                }
                this.timeDown.text = time.ToString() + "s";
                DoTimeDownAni(_timeProgressImage);
                yield return new WaitForSeconds(1f);
            }
            // When paused, the coroutine just ends and leaves the window open.
            if (!pauseCountDown)
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBaopeiView>(true);
            else
                yield return null;
        }
        
        private void DoTimeDownAni(Image img)
        {
            // The first call creates a paused sequence that resets the fill to 1 and then drains
            // it to 0 over one second, matching the one-second wait in the countdown.
            if (_timeDownSeq == null)
            {
                _timeDownSeq = DOTween.Sequence();
                _timeDownSeq.AppendCallback(() =>
                {
                    img.fillAmount = 1;
                }).Append(img.DOFillAmount(0, 1));
                _timeDownSeq.SetAutoKill(false);
                _timeDownSeq.Pause();
            }

            // Restart rewinds the sequence each tick, so the bar refills at every new second.
            _timeDownSeq.Restart(true);
        }
        
        protected void BaopeiViewSdkRewardVideoResultHandler(string param)
        {
            // The parameter must be "code#identifier" with an integer code: ss[1] is read even for
            // failures, and int.Parse throws on a non-numeric code.
            string[] ss = param.Split('#');
            int code = int.Parse(ss[0]);
            QDebug.Log("BaopeiViewSdkRewardVideoResultHandler------>in! code=" + code.ToString() + " result1=" + ss[1]);
            if (code == (int)SdkResultCode.Success)
            {
                var identifier = ss[1];
                // On success, only the "baopei" identifier triggers the reward request; other
                // identifiers are ignored.
                switch (identifier)
                {
                    case "baopei":
                        SendGetBaopeiReward();
                        MonoSingleton<EvmeTia.GAManager>.Instance.track("BaopeiWatchVideoOverForToReceived");
                        break;
                }
            }
        }

        public void SendGetBaopeiReward()
        {
            var sendPackage =
                QMessageTools.GetBaseSendPackage<DizhuGetbaopeirewardActionVo>("dizhu",
                    "get_baopei_reward");
            (sendPackage.@params as DizhuGetbaopeirewardActionVo).chip = data.baopeiLostCoin;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        

    }
}
