/*
 * Shows a timed purchase offer window built from GameFinishGiftMgr's _mianshuData. initView caches
 * child widgets by path. OnEnable pulls the data, and UpdateUIMianshuView fills the texts, wires
 * the buy button, plays a pop-in scale and starts a per-second countdown coroutine. The countdown
 * and the purchase flow share pauseCountDown and timeCountDown: starting a payment sets the pause
 * flag so the loop stops without closing, and a failed payment or a return to foreground resumes
 * it from the stored seconds. Each close path (close button, timer expiry, successful payment)
 * first calls MianshuMgr.SendReqMianshuInfo and then DDZUIMgr.CloseWindow.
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
    public class UIMianshuView : UIBaseView
    {
        private GameObject mask;
        private GameObject mianshuWindow;
        private Button btnClose;
        private Button btnReceive;
        private Text totalCount;
        private Text timeDown;
        private Text nowPrice;
        /// <summary>
        /// Set by the prod_delivery messages and reset on every UpdateUIMianshuView;
        /// MianshuSdkPayResultHandler writes it to the log.
        /// </summary>
        private bool prodDelivery = false;
        /// <summary>
        /// Offer data read from GameFinishGiftMgr in OnEnable; the texts, the price and the product
        /// id used by the buy and analytics calls all come from it.
        /// </summary>
        private MianshuData data;
        /// <summary>
        /// Handle of the running StartTimeCountDown, kept so ReStartTimeCountDown can stop it
        /// before starting another.
        /// </summary>
        private Coroutine timeCountDownC;
        /// <summary>
        /// Seconds last shown on the timer; StartTimeCountDown writes it each tick, ClearView
        /// zeroes it, and ReStartTimeCountDown resumes only while it is above zero.
        /// </summary>
        private int timeCountDown;
        /// <summary>
        /// When true, the countdown loop exits at its next tick without closing the window; set
        /// when a payment starts, cleared whenever a countdown is started or resumed.
        /// </summary>
        private bool pauseCountDown = false;
        private Image _timeProgressImage;
        private Text _wanhuiText;
        private Text _duosongText;
        private Text _titleText;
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
        /// Recharge confirmation prompt while it is open, kept so timer expiry can destroy it
        /// together with the window; null otherwise.
        /// </summary>
        private GameObject go;

        /// <summary>
        /// Caches widgets by fixed hierarchy paths under ContentRoot. Transform.Find returns null
        /// for a missing path, so the following GetComponent or gameObject access would throw. The
        /// close handler is added here once, unlike the buy handler, which is rewired on every
        /// refresh.
        /// </summary>
        public override void initView()
        {
            mianshuWindow = transform.Find("ContentRoot").gameObject;
            
            mask = transform.Find("BgRoot/mask").gameObject;
            btnClose = mianshuWindow.transform.Find("btn_close").GetComponent<Button>();
            // Closing by button also asks MianshuMgr for fresh offer info before the window
            // closes, the same as the timeout and payment-success paths.
            btnClose.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                Singleton<MianshuMgr>.Instance.SendReqMianshuInfo();
                DDZUIMgr.Instance.CloseWindow<UIMianshuView>();
            });
            btnReceive = mianshuWindow.transform.Find("rightShow/btn_receive").GetComponent<Button>();
            totalCount = mianshuWindow.transform.Find("bg_shadow/bg/totalCount").GetComponent<Text>();
            timeDown = mianshuWindow.transform.Find("rightShow/timeDown").GetComponent<Text>();
            nowPrice = mianshuWindow.transform.Find("rightShow/btn_receive/nowPrice").GetComponent<Text>();
            _timeProgressImage = mianshuWindow.transform.Find("rightShow/time_progress/progress").GetComponent<Image>();
            _duosongText = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/duosong/count").GetComponent<Text>();
            _wanhuiText = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/fanbei/count").GetComponent<Text>();
            _titleText = mianshuWindow.transform.Find("rightShow/layout/zaiying/Image (1)/Image (2)/Text").GetComponent<Text>();
            _bgRect = mianshuWindow.transform.Find("bg_shadow/bg") as RectTransform;
            _bgShadowRect = mianshuWindow.transform.Find("bg_shadow") as RectTransform;
            _addObj = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/add").gameObject;
            _duosongObj = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/duosong").gameObject;
            _leftShowRect = mianshuWindow.transform.Find("bg_shadow/bg/leftShow") as RectTransform;
            _baochang = mianshuWindow.transform.Find("rightShow/baochang").GetComponent<Image>();
        }

        /// <summary>
        /// Data is re-read on each enable, so a reopened window shows whatever GameFinishGiftMgr
        /// holds at that moment.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            data = GameFinishGiftMgr.Instance._mianshuData;
            UpdateUIMianshuView();
        }
        
        protected override void OnDisable()
        {
            // Zeroing timeCountDown here makes any later ReStartTimeCountDown call do nothing for
            // the disabled window.
            ClearView();
            base.OnDisable();
        }

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventIdDefine.SdkPayResult, MianshuSdkPayResultHandler);
            EventCenter.Instance.Register(EventIdDefine.AppEnterForeground, ReStartTimeCountDown);
            // Both delivery message names go to the same handler.
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventIdDefine.SdkPayResult, MianshuSdkPayResultHandler);
            EventCenter.Instance.Unregister(EventIdDefine.AppEnterForeground, ReStartTimeCountDown);
            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }

        public void ClearView()
        {
            timeCountDown = 0;
            // Kill leaves the field non-null, so it is cleared here to let DoTimeDownAni build a
            // new sequence.
            _timeDownSeq?.Kill();
            _timeDownSeq = null;
        }
        
        /// <summary>
        /// Forces layout rebuilds one frame apart, starting with the innermost leftShow, then
        /// bg_shadow, then bg. This lets size changes from the new texts and the add/duosong
        /// toggles set in UpdateUIMianshuView reach the enclosing rects.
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
             // The 共 prefix is removed again further down when there is no gift coin.
             totalCount.text = "共" + GameCommon.ConvertLongNum2DisplayStrStore(data.mianshuTotalCoin);
             pauseCountDown = false;
             timeCountDownC = StartCoroutine(StartTimeCountDown(data.mianshuCloseSeconds));
             // mianshuProductPrice must be an integer string, because int.Parse throws otherwise;
             // for "6" the button reads 6元购买.
             nowPrice.text = string.Format("{0}元购买", (int.Parse(data.mianshuProductPrice)));
             // A non-zero _winChip takes precedence over the offer's own mianshuReturnCoin.
             var returnCoin = GameFinishGiftMgr.Instance._winChip == 0 ? data.mianshuReturnCoin : GameFinishGiftMgr.Instance._winChip;
             // The absolute value is shown, so a returnCoin of -50000 appears as formatted 50000
             // in both the title and the amount text.
             _titleText.text = string.Format("本场巨亏{0}， 触发限时挽回", GameCommon.ConvertLongNum2DisplayStrStore((long)Mathf.Abs(returnCoin)));
             _wanhuiText.text = GameCommon.ConvertLongNum2DisplayStrStore((long)Mathf.Abs(returnCoin));
             _duosongText.text = GameCommon.ConvertLongNum2DisplayStrStore(data.mianshuGiftCoin);

             // Listeners are cleared because this method runs on every enable; without this, each
             // reopening would add another handler and a single click would start several
             // purchases.
             btnReceive.onClick.RemoveAllListeners();
             btnReceive.onClick.AddListener(() =>
             {
                 // A confirmation prompt is shown when either the offer data or MianshuMgr's
                 // current info asks for it; otherwise the purchase starts at once.
                 if (data.showConfirmation ||
                     Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.showConfirmation)
                 {
                     // The prompt quotes the price in yuan and that price times 1000 in diamonds,
                     // e.g. "6" gives 6000.
                     StartCoroutine(LoadUIRechargeTip(string.Format(
                         "是否用【<color=#FB4949>{0}</color>元】充值【<color=#FB4949>{1}</color>钻石】？\n充值成功后将为您自动购买该礼包", data.mianshuProductPrice,
                         (int.Parse(data.mianshuProductPrice) * 1000))));
                 }
                 else
                 {
                     // Pausing stops the countdown at its next tick so the window does not close
                     // mid-payment; MianshuSdkPayResultHandler later closes it on success or
                     // resumes the timer on failure.
                     pauseCountDown = true;
                     SoundMgr.Instance.PlayVoice("btn_click_positive");
                     LORSANEXManager.Instance.BuyDirectProduct(data.mianshuProductId, data.mianshuProductPrice, data.mianshuProductName, "1", AppInfoManager.HallId, "", SKProductType.XYNormal);
                     GAHelper.Instance.GAGiftChargeClick("foldback", data.mianshuProductId, data.mianshuProductPrice);
                 }
             });
             
             GAHelper.Instance.GAGiftShow("foldback", data.mianshuProductId, data.mianshuProductPrice);
             //弹出动画
             mianshuWindow.transform.localScale = new Vector3(0, 0, 0);
             // Starting from scale zero, the window grows to 1.05 in 0.24 s with an out-cubic
             // ease, then settles back to 1 in 0.2 s.
             mianshuWindow.transform.DOScale(Vector3.one * 1.05f, 0.24f).SetEase(Ease.OutCubic).OnComplete(() =>
             {
                 mianshuWindow.transform.DOScale(Vector3.one, 0.2f);
             });
             // With no gift coin, the total loses its 共 prefix and the add and duosong parts are
             // hidden. Otherwise both are shown again, because a previous opening of the same
             // window may have hidden them.
             if (data.mianshuGiftCoin == 0)
             {
                 totalCount.text = totalCount.text.Replace("共", "");
                 _addObj.SetActive(false);
                 _duosongObj.SetActive(false);
             }
             else
             {
                 _addObj.SetActive(true);
                 _duosongObj.SetActive(true);
             }

             // _baochang is visible only when mianshuIsBaochang equals 1; any other value hides
             // it.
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
        /// Counts down from closeSec, showing i followed by "s" and restarting the progress bar
        /// each second. With closeSec 3 it shows 3s, 2s and 1s, then closes about three seconds
        /// after starting. A closeSec of zero or less skips the loop and closes at once. If
        /// pauseCountDown gets set, the loop exits at the start of its next tick, up to a second
        /// later, leaving timeCountDown at the last shown value.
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
                // recharge prompt is destroyed, since the prompt sits under TopLayer rather than
                // inside this window.
                Singleton<MianshuMgr>.Instance.SendReqMianshuInfo();
                DDZUIMgr.Instance.CloseWindow<UIMianshuView>();
                if (go)
                {
                    Destroy(go);
                    go = null;
                }
            }
        }
        
        /// <summary>
        /// Builds the sequence once: a callback resets the fill to 1, then the fill tweens to 0
        /// over one second. Auto-kill is off so the finished sequence survives for replay, and it
        /// is paused at creation so only the Restart below plays it. Each countdown tick restarts
        /// it, draining the bar once per second.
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
        /// Called on foreground and on failed payment. It stops any running loop and starts a new
        /// coroutine from the stored seconds.
        /// </summary>
        private void ReStartTimeCountDown()
        {
            if (timeCountDown > 0)
            {
                if (timeCountDownC != null)
                {
                    StopCoroutine(timeCountDownC);
                }
                pauseCountDown = false;
                timeCountDownC = StartCoroutine(StartTimeCountDown(timeCountDown));
            }
        }

        /// <summary>
        /// Records that a delivery message arrived; UpdateUIMianshuView resets the flag on each
        /// refresh.
        /// </summary>
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            prodDelivery = true;
            QDebug.Log("ProdDeliveryMsgRspHandler------>in! prodDelivery=" + prodDelivery.ToString());
        }

        /// <summary>
        /// param is '#'-separated: an integer result code first, then at least one more field,
        /// which is logged. Fewer fields or a non-integer code make this throw. Code 0 counts as
        /// success and leads to analytics, an offer refresh and closing the window; any other code
        /// resumes the paused countdown.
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
                DDZUIMgr.Instance.CloseWindow<UIMianshuView>();
            }
            else
            {
                ReStartTimeCountDown();
            }
        }

        /// <summary>
        /// Waits a frame, loads the prompt prefab asynchronously and instantiates it under the
        /// scene object named TopLayer, keeping it in go. Confirming pauses the countdown and
        /// starts the same direct purchase as the unconfirmed path. Cancelling only destroys the
        /// prompt, so the countdown keeps running while the prompt is open.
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
