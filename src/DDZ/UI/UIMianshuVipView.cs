/*
 * Shows the VIP variant of the timed offer window. It reads GameFinishGiftMgr's _mianshuData on
 * enable and fills the VIP total and extra coin amounts, a privilege level title, and a price in
 * either diamonds or yuan. The buy button goes through OnClickBuyBtn, which chooses between a
 * diamond exchange, a confirmed recharge and a direct purchase, based on mianshuBuyType and the
 * confirmation flags. A per-second countdown coroutine closes the window on expiry unless a
 * payment has set pauseCountDown; a payment failure or a return to foreground resumes it from
 * timeCountDown. An SDK pay result with code 0 and the ExchangeImmediately event both refresh
 * MianshuMgr's info and close the window.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using EvmeTia;

namespace DDZ.UI
{

    public class UIMianshuVipView:UIBaseView
    {
        private GameObject mask;
        private GameObject mianshuWindow;

        private Button btnClose;
        private Button btnReceive;
        private Text totalCount;
        private Text timeDown;
        private Text nowPrice;
        /// <summary>
        /// Diamond price label, shown instead of nowPrice when mianshuBuyType is "exchange".
        /// </summary>
        private Text priceDiamond;
        /// <summary>
        /// Set by the prod_delivery messages, reset on every refresh, and written to the log by
        /// MianshuSdkPayResultHandler.
        /// </summary>
        private bool prodDelivery = false;
        private MianshuData data;
        /// <summary>
        /// Recharge confirmation prompt while it is open, destroyed on confirm, cancel or countdown
        /// expiry; null otherwise.
        /// </summary>
        private GameObject go;
        private Coroutine timeCountDownC; 
        /// <summary>
        /// Seconds last shown by the countdown; zeroed by ClearView, and ReStartTimeCountDown
        /// resumes only while it is above zero.
        /// </summary>
        private int timeCountDown;
        /// <summary>
        /// Makes the countdown loop exit at its next tick without closing the window; set when a
        /// direct purchase starts, cleared whenever a countdown starts.
        /// </summary>
        private bool pauseCountDown = false;
        private Image _timeProgressImage;
        private Text _wanhuiText;
        private Text _duosongText;
        /// <summary>
        /// Title of the duosong part, filled with the VIP level.
        /// </summary>
        private Text _duosongTitle;
        /// <summary>
        /// Reusable one-second fill tween for the progress bar, built lazily by DoTimeDownAni.
        /// </summary>
        private Sequence _timeDownSeq;
        private RectTransform _bgRect;
        private RectTransform _bgShadowRect;
        private RectTransform _leftShowRect;
        private GameObject _addObj;
        private GameObject _duosongObj;
        
        private Image _baochang;
        
        /// <summary>
        /// Caches widgets by fixed paths under ContentRoot; Transform.Find returns null for a
        /// missing path, so the following GetComponent or gameObject call would throw.
        /// </summary>
        public override void initView()
        {
            mianshuWindow = transform.Find("ContentRoot").gameObject;
            
            mask = transform.Find("BgRoot/mask").gameObject;
            btnClose = mianshuWindow.transform.Find("btn_close").GetComponent<Button>();
            // The close button refreshes MianshuMgr's info before closing, like the expiry and
            // success paths.
            btnClose.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                Singleton<MianshuMgr>.Instance.SendReqMianshuInfo();
                DDZUIMgr.Instance.CloseWindow<UIMianshuVipView>();
            });
            btnReceive = mianshuWindow.transform.Find("rightShow/btn_receive").GetComponent<Button>();
            totalCount = mianshuWindow.transform.Find("bg_shadow/bg/totalCount").GetComponent<Text>();
            timeDown = mianshuWindow.transform.Find("rightShow/timeDown").GetComponent<Text>();
            nowPrice = mianshuWindow.transform.Find("rightShow/btn_receive/nowPrice").GetComponent<Text>();
            priceDiamond = mianshuWindow.transform.Find("rightShow/btn_receive/price_diamond").GetComponent<Text>();
            _timeProgressImage = mianshuWindow.transform.Find("rightShow/time_progress/progress").GetComponent<Image>();
            _duosongText = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/duosong/count").GetComponent<Text>();
            _wanhuiText = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/fanbei/count").GetComponent<Text>();
            _bgRect = mianshuWindow.transform.Find("bg_shadow/bg") as RectTransform;
            _bgShadowRect = mianshuWindow.transform.Find("bg_shadow") as RectTransform;
            _addObj = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/add").gameObject;
            _duosongObj = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/duosong").gameObject;
            _leftShowRect = mianshuWindow.transform.Find("bg_shadow/bg/leftShow") as RectTransform;
            _duosongTitle = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/duosong/txt").GetComponent<Text>();
            _baochang = mianshuWindow.transform.Find("rightShow/baochang").GetComponent<Image>();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            // Re-read on each enable, so a reopened window reflects the current data.
            data = GameFinishGiftMgr.Instance._mianshuData;
            
            UpdateUIMianshuView();
        }

        protected override void OnDisable()
        {
            // Zeroing timeCountDown makes later ReStartTimeCountDown calls do nothing.
            ClearView();
            base.OnDisable();
        }

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventIdDefine.SdkPayResult, MianshuSdkPayResultHandler);
            EventCenter.Instance.Register(EventIdDefine.AppEnterForeground, ReStartTimeCountDown);
            // Besides the SDK pay result, the ExchangeImmediately event also closes the window,
            // through BuySuccess.
            EventCenter.Instance.Register(EventIdDefine.ExchangeImmediately, BuySuccess);
            // Both delivery message names go to the same handler.
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventIdDefine.SdkPayResult, MianshuSdkPayResultHandler);
            EventCenter.Instance.Unregister(EventIdDefine.AppEnterForeground, ReStartTimeCountDown);
            EventCenter.Instance.Unregister(EventIdDefine.ExchangeImmediately, BuySuccess);
            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }

        public void ClearView()
        {
            timeCountDown = 0;
            _timeDownSeq?.Kill();
        }
        
        /// <summary>
        /// Forces layout rebuilds one frame apart, from the innermost leftShow outward to bg_shadow
        /// and bg, so the new texts and the add/duosong toggles resize the enclosing rects.
        /// </summary>
        IEnumerator RebuildRect(RectTransform shadowRect, RectTransform bgRect, RectTransform leftRect)
        {
            yield return 0;
            LayoutRebuilder.ForceRebuildLayoutImmediate(leftRect);
            yield return 0;
            LayoutRebuilder.ForceRebuildLayoutImmediate(shadowRect);
            yield return 0;
            LayoutRebuilder.ForceRebuildLayoutImmediate(bgRect);
        }

        public void UpdateUIMianshuView()
        {
             prodDelivery = false;
             // Uses mianshuVipTotalCoinNum; the 共 prefix is dropped below when there is no extra
             // coin.
             totalCount.text = "共" + GameCommon.ConvertLongNum2DisplayStrStore(data.mianshuVipTotalCoinNum);
             pauseCountDown = false;
             timeCountDownC = StartCoroutine(StartTimeCountDown(data.mianshuCloseSeconds));
             
             // For "exchange", the price is a diamond count parsed as a long and formatted by
             // ConvertLongNum2DisplayStrNew. For any other type, the raw price string is shown
             // followed by 元购买, without parsing.
             if (data.mianshuBuyType == "exchange") {
                 nowPrice.gameObject.SetActiveEx(false);
                 priceDiamond.gameObject.SetActiveEx(true);
                 priceDiamond.text = GameCommon.ConvertLongNum2DisplayStrNew(long.Parse(data.mianshuProductPrice)); 
             } else {
                 nowPrice.gameObject.SetActiveEx(true);
                 priceDiamond.gameObject.SetActiveEx(false);
                 nowPrice.text = data.mianshuProductPrice + "元购买";
             }
             // A non-zero _winChip wins over mianshuReturnCoin, and the absolute value is shown,
             // so -50000 displays as formatted 50000.
             var returnCoin = GameFinishGiftMgr.Instance._winChip == 0 ? data.mianshuReturnCoin : GameFinishGiftMgr.Instance._winChip;
             _wanhuiText.text = GameCommon.ConvertLongNum2DisplayStrStore((long)Mathf.Abs(returnCoin));
             // A mianshuVipLevel of 3 gives the title 特权3.
             _duosongTitle.text = string.Format("特权{0}", data.mianshuVipLevel);
             _duosongText.text = GameCommon.ConvertLongNum2DisplayStrStore(data.mianshuVipExtraCoinNum);

             // Cleared first because this runs on every enable; otherwise handlers would pile up
             // and one click would buy several times.
             btnReceive.onClick.RemoveAllListeners();
             btnReceive.onClick.AddListener(() =>
             {
                 OnClickBuyBtn();
             });
             GAHelper.Instance.GAGiftShow("foldback", data.mianshuProductId, data.mianshuProductPrice);

             //弹出动画
             mianshuWindow.transform.localScale = new Vector3(0, 0, 0);
             // From scale zero, the window grows to 1.05 in 0.24 s with an out-cubic ease, then
             // settles back to 1 in 0.2 s.
             mianshuWindow.transform.DOScale(Vector3.one * 1.05f, 0.24f).SetEase(Ease.OutCubic).OnComplete(() =>
             {
                 mianshuWindow.transform.DOScale(Vector3.one, 0.2f);
             });
             // When mianshuVipExtraCoinNum is 0, the 共 prefix is dropped and the add and duosong
             // parts are hidden; any non-zero value shows them again.
             if (data.mianshuVipExtraCoinNum == 0)
             {
                 totalCount.text = totalCount.text.Replace("共", "");
             }
             _addObj.SetActive(data.mianshuVipExtraCoinNum != 0);
             _duosongObj.SetActive(data.mianshuVipExtraCoinNum != 0);

             // _baochang is visible only when mianshuIsBaochang equals 1.
             if (data.mianshuIsBaochang == 1)
             {
                 _baochang.gameObject.SetActive(true);
             }
             else{
                 _baochang.gameObject.SetActive(false);
             }
             
             StartCoroutine(RebuildRect(_bgShadowRect, _bgRect, _leftShowRect));
        }

        /// <summary>
        /// Exchange offers skip the confirmation prompt and do not pause the countdown. With a
        /// diamond balance at least equal to the parsed price, the product is bought through
        /// StoreMgr. Otherwise a product info string is built, and StoreMgr is asked for a payment
        /// method given the price, the balance and isFullPay. Other buy types show the recharge
        /// prompt when either confirmation flag is set, or else start a direct purchase and pause
        /// the countdown.
        /// </summary>
        private void OnClickBuyBtn()
        {
            if (data.mianshuBuyType == "exchange") {
                // mianshuProductPrice must be an integer string here, because int.Parse throws
                // otherwise; a balance of 500 against a price of "600" takes the payment-method
                // branch.
                if (UserData.Instance.diamond >= int.Parse(data.mianshuProductPrice)) {
                    StoreMgr.Instance.BuyProduct(data.mianshuBuyType, data.mianshuProductId, data.mianshuProductPrice, data.mianshuProductName, "1", "", SKProductType.XYNormal);
                
                } else {
                    var cnt = StoreMgr.Instance.GetExchangeProductInfoStr(data.mianshuBuyType, data.mianshuProductId, data.mianshuProductName, data.mianshuProductPrice, "", "", "1", "");
                    StoreMgr.Instance.SendReqStoreQueryPayMethod(int.Parse(data.mianshuProductPrice), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", cnt);
                }
                GAHelper.Instance.GAGiftChargeClick("foldback", data.mianshuProductId, data.mianshuProductPrice);
            }
            else if (data.showConfirmation ||
                Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.showConfirmation)
            {
                // The prompt quotes the price and that price times 1000 in diamonds, e.g. "6"
                // gives 6000.
                StartCoroutine(LoadUIRechargeTip(string.Format(
                    "是否用【<color=#FB4949>{0}</color>元】充值【<color=#FB4949>{1}</color>钻石】？\n充值成功后将为您自动购买该礼包", data.mianshuProductPrice,
                    (int.Parse(data.mianshuProductPrice) * 1000))));
            }
            else
            {
                // Pausing keeps the timer from closing the window during payment;
                // MianshuSdkPayResultHandler closes it on success or resumes the timer on failure.
                pauseCountDown = true;
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                LORSANEXManager.Instance.BuyDirectProduct(data.mianshuProductId, data.mianshuProductPrice, data.mianshuProductName, "1", AppInfoManager.HallId, "", SKProductType.XYNormal);
                GAHelper.Instance.GAGiftChargeClick("foldback", data.mianshuProductId, data.mianshuProductPrice);
            }
        }

        /// <summary>
        /// Counts down from closeSec, showing i followed by "s" and restarting the progress bar
        /// each second. With closeSec 3 it shows 3s, 2s and 1s and closes about three seconds
        /// later. Zero or less closes at once. A set pauseCountDown ends the loop at the next tick,
        /// keeping the last shown value in timeCountDown.
        /// </summary>
        private IEnumerator StartTimeCountDown(int closeSec)
        {
            for (var i = closeSec; i > 0; i--)
            {
                if (pauseCountDown)
                {
                    break;
                }
                timeCountDown = i;
                timeDown.text = timeCountDown + "s";
                DoTimeDownAni(_timeProgressImage);
                yield return new WaitForSeconds(1);
            }
        
            if (pauseCountDown)
            {
                yield return null;
            }
            else
            {
                // On expiry the offer info is requested, the window is closed, and any open
                // recharge prompt under TopLayer is destroyed as well.
                Singleton<MianshuMgr>.Instance.SendReqMianshuInfo();
                DDZUIMgr.Instance.CloseWindow<UIMianshuVipView>();
                if (go)
                {
                    Destroy(go);
                    go = null;
                }
            }
        }
        
        /// <summary>
        /// Builds the sequence once: a callback resets the fill to 1, then the fill tweens to 0
        /// over one second. Auto-kill is off so it can be replayed, and it is paused at creation so
        /// only Restart plays it. Each countdown tick restarts it.
        /// </summary>
        private void DoTimeDownAni(Image img)
        {
            if (_timeDownSeq == null)
            {
                _timeDownSeq = DOTween.Sequence();
                _timeDownSeq.AppendCallback((() =>
                {
                    img.fillAmount = 1;
                }));
                
                _timeDownSeq.Append(img.DOFillAmount(0, 1));
                
                _timeDownSeq.SetAutoKill(false);
                _timeDownSeq.Pause();
            }

            _timeDownSeq.Restart();
        }
        
        /// <summary>
        /// Starts a countdown from the stored seconds after a return to foreground or a failed
        /// payment; paused at 7, it shows 7s again and runs seven more ticks. Nothing happens once
        /// ClearView has zeroed timeCountDown.
        /// </summary>
        private void ReStartTimeCountDown()
        {
            if (timeCountDown > 0)
            {
                pauseCountDown = false;
                timeCountDownC = StartCoroutine(StartTimeCountDown(timeCountDown));
            }
        }

        /// <summary>
        /// Records that a delivery message arrived; the flag is reset on each refresh.
        /// </summary>
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            prodDelivery = true;
            QDebug.Log("ProdDeliveryMsgRspHandler------>in! prodDelivery=" + prodDelivery.ToString());
        }

        /// <summary>
        /// param is '#'-separated: an integer result code first, then at least one more field,
        /// which is logged. Fewer fields or a non-integer code make this throw. Code 0 leads to
        /// success analytics, an offer refresh and closing the window; any other code resumes the
        /// countdown.
        /// </summary>
        protected void MianshuSdkPayResultHandler(string param)
        {
            string[] arg = param.Split('#');
            int code = int.Parse(arg[0]);
            QDebug.Log("MianshuSdkPayResultHandler------>in! prodDelivery=" + prodDelivery.ToString());
            QDebug.Log("MianshuSdkPayResultHandler------>in! code=" + code.ToString() + " result1=" + arg[1]);
            if (code == 0)
            {
                GAHelper.Instance.GAGiftChargeSuccess("foldback", data.mianshuProductId, data.mianshuProductPrice);
                Singleton<MianshuMgr>.Instance.SendReqMianshuInfo();
                DDZUIMgr.Instance.CloseWindow<UIMianshuVipView>();
            }
            else
            {
                ReStartTimeCountDown();
            }
        }
        
        /// <summary>
        /// Refreshes the offer info and closes the window whenever ExchangeImmediately fires while
        /// the listeners are registered.
        /// </summary>
        public void BuySuccess(string proId)
        {
            Singleton<MianshuMgr>.Instance.SendReqMianshuInfo();
            DDZUIMgr.Instance.CloseWindow<UIMianshuVipView>();
        }

        /// <summary>
        /// Waits a frame, loads the prompt prefab asynchronously, instantiates it under the scene
        /// object named TopLayer and keeps it in go. Confirming pauses the countdown and starts the
        /// same direct purchase as the unconfirmed path. Cancelling only destroys the prompt, so
        /// the countdown keeps running while it is open.
        /// </summary>
        private IEnumerator LoadUIRechargeTip(string content)
        {
            yield return null;
            yield return ResourceMgr.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab"
                , typeof(GameObject)
                , pref =>
                {
                    var topLayer = GameObject.Find("TopLayer");
                    go = Instantiate(pref as GameObject, topLayer.transform);
                    var tip = go.TryAddComponent<UIRechargeTip>();
                    tip.ShowTip(content, () =>
                    {
                        pauseCountDown = true;
                        SoundMgr.Instance.PlayVoice("btn_click_positive");
                        LORSANEXManager.Instance.BuyDirectProduct(data.mianshuProductId, data.mianshuProductPrice, data.mianshuProductName, "1", AppInfoManager.HallId, "", SKProductType.XYNormal);
                        GAHelper.Instance.GAGiftChargeClick("foldback", data.mianshuProductId, data.mianshuProductPrice);
                        Destroy(go);
                        go = null;
                    }, () =>
                    {
                        Destroy(go);
                        go = null;
                    });
                });
        }
    }
}
