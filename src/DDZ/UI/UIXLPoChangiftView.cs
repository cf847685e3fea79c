/*
 * Shows a fixed bankruptcy gift offer with a pop-in animation and a 30-second on-screen countdown.
 * initView caches the price, reward and countdown labels and both buttons under ContentRoot. Each
 * OnEnable rebinds the buttons, replays the scale animation, logs the show, and restarts the
 * countdown. The receive button starts a direct purchase and logs the click. The close button
 * closes this window and raises XL_ONCLICKLOSE.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    public class UIXLPoChanGiftView : UIBaseView
    {
        private Text newPrice;
        private Text rewardCount;
        private Transform pochanWindow;
        private UIButtonScale btnReceive;
        private UIButtonScale btnClose;
        private Text countDown;
        private bool prodDelivery;

        /// <summary>
        /// Every path is relative to ContentRoot, so a renamed or missing child gives a null
        /// reference when its GetComponent is called.
        /// </summary>
        public override void initView()
        {
            pochanWindow = transform.Find("ContentRoot");
            newPrice = pochanWindow.Find("btn_receive/price").GetComponent<Text>();
            rewardCount = pochanWindow.Find("container/reward_count").GetComponent<Text>();
            btnReceive = pochanWindow.Find("btn_receive").GetComponent<UIButtonScale>();
            btnClose = pochanWindow.Find("btn_lose").GetComponent<UIButtonScale>();
            countDown = pochanWindow.Find("btn_receive/back/time").GetComponent<Text>();
        }
        /// <summary>
        /// Each enable rebinds the view before restarting the timer, so every reopen shows the
        /// offer afresh and the countdown starts again at 30.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateUIPoChanView();
            StartTimer();
        }

        public void UpdateUIPoChanView()
        {
            // The amount, price, product id and display name are local constants, not read from a
            // manager, so every open shows and sells the same offer.
            long pochanCoinNum = 1000000;
            string price = "6";
            string productId = "TYWX9999D0006042";
            string displayName = "6元破产礼包";
            rewardCount.text = GameCommon.ConvertLongNum2DisplayStrStore(pochanCoinNum);
            newPrice.text = price + "元";

            // Listeners are cleared before adding because this runs on every enable; without it
            // each reopen would stack another purchase handler onto the button.
            btnReceive.onClick.RemoveAllListeners();
            btnReceive.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QDebug.Log("btnReceive.onclick---->pochangift!");
                EvmeTia.LORSANEXManager.Instance.BuyDirectProduct(productId, price, displayName, "1", EvmeTia.AppInfoManager.HallId, "", SKProductType.XYNormal);//破产礼包支付      
                GAHelper.Instance.GAGiftChargeClick("bankruptcy", productId, price);

            });

            btnClose.onClick.RemoveAllListeners();
            btnClose.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                DDZUIMgr.Instance.CloseWindow<UIXLPoChanGiftView>();
                EventCenter.Instance.SendEvent(UIEventType.XL_ONCLICKLOSE);
            });

            // The window starts at zero scale, overshoots to 1.05 over 0.24 s with OutBack easing,
            // then settles to 1 over 0.2 s.
            pochanWindow.localScale = new Vector3(0f, 0f, 0f);
            pochanWindow.DOScale(Vector3.one * 1.05f, 0.24f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                pochanWindow.transform.DOScale(Vector3.one, 0.2f);
            });

            GAHelper.Instance.GAGiftShow("bankruptcy", productId, price);

        }
        public void StartTimer()
        {
            // Stopping coroutines first keeps a reopen from running two countdown chains that
            // would overwrite the label at once.
            StopAllCoroutines();
            StartCoroutine(StartTimerCo(30));
        }
        private IEnumerator StartTimerCo(int time)
        {
            // Each tick starts a fresh coroutine with time - 1 rather than looping. From 30 the
            // label reads "30s" down to "0s". One second later the call with -1 stops the chain
            // and leaves "0s" on screen.
            if (time < 0)
            {
                StopAllCoroutines();
                yield break;
            }
            countDown.text = $"{time}s";
            yield return new WaitForSeconds(1);
            StartCoroutine(StartTimerCo(time - 1));
        }
    }
}
