/*
 * Shows a timed bundle offer popup, lets the player buy it, and closes itself when the countdown
 * runs out or a purchase succeeds. OnEnable takes the bundle from GoFastContrlMgr's game-end
 * result and passes it to UpdateUIMianshuView. That method fills the texts, picks the price layout
 * for "exchange" offers, starts the per-second countdown coroutine, plays a pop-in scale and
 * rebuilds the layout. Buying goes through StoreMgr, and the registered event and message handlers
 * react to payment results. timeCountDown and pauseCountDown link the countdown coroutine to
 * ReStartTimeCountDown, so an interrupted countdown can resume where it stopped.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 免输功能界面
    /// </summary>
    public class UIMianshuGoFastView : UIBaseView
    {
        private GameObject mask;
        private GameObject mianshuWindow;
        private Button btnClose;
        private Button btnReceive;
        private Text totalCount;
        private Text timeDown;
        private Text nowPrice;
        private Text priceDiamond;
        /// <summary>
        /// Set to true by the delivery message handler and reset on every UpdateUIMianshuView call;
        /// in this class it is read only for logging.
        /// </summary>
        private bool prodDelivery = false; // 支付会回调两次

        /// <summary>
        /// Bundle captured in OnEnable; every display and buy path below reads it.
        /// </summary>
        private GoFastProductInfo data;
        /// <summary>
        /// Recharge tip instance created by LoadUIRechargeTip and destroyed by either tip button or
        /// when the countdown finishes.
        /// </summary>
        private GameObject go;

        private Coroutine timeCountDownC;
        /// <summary>
        /// Last second value shown. ReStartTimeCountDown resumes from it, and 0 (set by ClearView)
        /// means there is nothing to resume.
        /// </summary>
        private int timeCountDown = 0;
        /// <summary>
        /// When true, the countdown loop breaks at its next tick and the window stays open.
        /// </summary>
        private bool pauseCountDown;

        private Image _timeProgressImage;
        private Text _teQuanText;
        private Text _beiShuText;
        private Text _duosongTitle;
        
        /// <summary>
        /// Built once by DoTimeDownAni and replayed each second rather than recreated.
        /// </summary>
        private Sequence _timeDownSeq;
        private RectTransform _bgRect;
        private RectTransform _bgShadowRect;
        private RectTransform _leftShowRect;
        private GameObject _addObj;
        private GameObject _duosongObj;
        private Image _baochang;

        private GameObject _tips;
        private GameObject _freeComp;
        private GameObject _reduceComp;
        private Text _freePriceText;
        private Text _reducePriceText;
        private Text _reducePriceText2;
        private Text _tipaText;

        public Text m_txtDiamond_Text;
        
        public override void initView()
        {
            // Each lookup depends on the prefab hierarchy; a renamed child makes Find return null
            // and the chained call throws.
            mianshuWindow = transform.Find("ContentRoot").gameObject;
            mask = transform.Find("BgRoot/mask").gameObject;

            btnClose = mianshuWindow.transform.Find("btn_close").GetComponent<Button>();
            // Re-queries the mianshu status before closing so other code sees the current state
            // after the offer is dismissed.
            btnClose.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative"); // 特定音效
                Singleton<MianshuMgr>.Instance.SendReqMianshuInfo(); // 查询是否免输
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMianshuGoFastView>();
            });
            btnReceive = mianshuWindow.transform.Find("rightShow/btn_receive").GetComponent<Button>();
            totalCount = mianshuWindow.transform.Find("bg_shadow/bg/totalCount").GetComponent<Text>();
            timeDown = mianshuWindow.transform.Find("rightShow/timeDown").GetComponent<Text>();
            nowPrice = mianshuWindow.transform.Find("rightShow/btn_receive/nowPrice").GetComponent<Text>();
            priceDiamond = mianshuWindow.transform.Find("rightShow/btn_receive/price_diamond").GetComponent<Text>();
            _timeProgressImage = mianshuWindow.transform.Find("rightShow/time_progress/progress").GetComponent<Image>();
            _beiShuText = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/fanbei/count").GetComponent<Text>();
            _teQuanText = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/fanbei/txt").GetComponent<Text>();
            _bgRect = mianshuWindow.transform.Find("bg_shadow/bg") as RectTransform;
            _bgShadowRect = mianshuWindow.transform.Find("bg_shadow") as RectTransform;
            _addObj = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/add").gameObject;
            _duosongObj = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/duosong").gameObject;
            _leftShowRect = mianshuWindow.transform.Find("bg_shadow/bg/leftShow") as RectTransform;
            _duosongTitle = mianshuWindow.transform.Find("bg_shadow/bg/leftShow/duosong/txt").GetComponent<Text>();
            _baochang = mianshuWindow.transform.Find("rightShow/baochang").GetComponent<Image>();
            
            _tips = mianshuWindow.transform.Find("rightShow/Image").gameObject;
            _freeComp = mianshuWindow.transform.Find("rightShow/btn_receive/free").gameObject;
            _freePriceText = mianshuWindow.transform.Find("rightShow/btn_receive/free/price_diamondFree").GetComponent<Text>();
            _reduceComp = mianshuWindow.transform.Find("rightShow/btn_receive/reduce").gameObject;
            _reducePriceText = mianshuWindow.transform.Find("rightShow/btn_receive/reduce/price_diamondReduce").GetComponent<Text>();
            _reducePriceText2 = mianshuWindow.transform.Find("rightShow/btn_receive/reduce/price_diamondFree").GetComponent<Text>();
            _tipaText = mianshuWindow.transform.Find("rightShow/Image/TextTimes").GetComponent<Text>();
            
            m_txtDiamond_Text = mianshuWindow.transform.Find("btn_diamond/_txtDiamond").GetComponent<Text>();
        }
        
        protected override void OnEnable()
        {
            base.OnEnable();
            // Must be set before UpdateUIMianshuView, which dereferences data throughout.
            data = Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.bundleInfo;
            UpdateUIMianshuView();
        }

        protected override void OnDisable()
        {
            // Zeroing timeCountDown here means a PAY_WIN_CLOSE event after the window is hidden
            // does not restart the countdown.
            ClearView();
            base.OnDisable();
        }

        public override void OnAddListener()
        {
            // Each registration has a matching Unregister with the same handler in
            // OnRemoveListener; keep the two lists in step.
            EventCenter.Instance.Register(1303, MianshuSdkPayResultHandler);
            EventCenter.Instance.Register(UIEventType.PAY_WIN_CLOSE, ReStartTimeCountDown);
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, BuySuccess);
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(1303, MianshuSdkPayResultHandler);
            EventCenter.Instance.Unregister(UIEventType.PAY_WIN_CLOSE, ReStartTimeCountDown);
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySuccess);
            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
        }

        public void ClearView()
        {
            timeCountDown = 0;
            _timeDownSeq?.Kill();
            _timeDownSeq = null;
        }

        /// <summary>
        /// Waits one frame before each forced rebuild, working from leftShow outward to bg_shadow
        /// and then bg, so sizes from the inner content are in place before the outer rects are
        /// measured.
        /// </summary>
        private IEnumerator RebuildRect(RectTransform shadowRect, RectTransform bgRect, RectTransform leftRect)
        {
            yield return 0;
            LayoutRebuilder.ForceRebuildLayoutImmediate(leftRect);
            yield return 0;
            LayoutRebuilder.ForceRebuildLayoutImmediate(shadowRect);
            yield return 0;
            LayoutRebuilder.ForceRebuildLayoutImmediate(bgRect);
        }
        
        /// <summary>
        /// 更新免输商品信息
        /// </summary>
        public void UpdateUIMianshuView()
        {
            UpdateUserDataInfo();
            prodDelivery = false;
            totalCount.text = "共" + GameCommon.ConvertLongNum2DisplayStrStore(data.chipCount);

            pauseCountDown = false;
            // Counts down from the bundle's mianshuCountDown seconds; the handle is kept in
            // timeCountDownC.
            timeCountDownC = StartCoroutine(StartTimeCountDown(data.mianshuCountDown));
            // Only "exchange" offers set the price widgets, which show in three exclusive states.
            // Free offers show _freeComp. A non-free discounted offer shows _reduceComp with
            // buyCount next to originalDiamond. Any other offer shows priceDiamond with buyCount.
            // For example, isFree=0 and isDiscount=1 shows _reduceComp and hides priceDiamond.
            if (data.buyType == "exchange")
            {
                GameObjectEx.SetActiveEx(_freeComp, data.isFree == 1);
                _freePriceText.text = GameCommon.ConvertLongNum2DisplayStr(data.originalDiamond);
                GameObjectEx.SetActiveEx(priceDiamond.gameObject, data.isFree != 1 && data.isDiscount != 1);
                priceDiamond.text = GameCommon.ConvertLongNum2DisplayStr(data.buyCount);
                GameObjectEx.SetActiveEx(_reduceComp, data.isFree != 1 && data.isDiscount == 1);
                _reducePriceText.text = GameCommon.ConvertLongNum2DisplayStr(data.buyCount);
                _reducePriceText2.text = GameCommon.ConvertLongNum2DisplayStr(data.originalDiamond);
                // The discount tip depends only on isDiscount, so it also shows on a free offer
                // that is flagged as discounted.
                GameObjectEx.SetActiveEx(_tips, data.isDiscount == 1);
                // Remaining uses are total minus used; for example, 3 total and 1 used shows 2.
                _tipaText.text = $"现在购买转运、免输礼包减免10000钻石，剩余{data.discountCountTotal - data.discountCountUsed}次！";
            }
            
            _teQuanText.text = data.privilegeLevel.ToString();
            _beiShuText.text = data.privilegeMulti.ToString();

            // Clearing first keeps repeated refreshes from stacking several buy handlers on the
            // button.
            btnReceive.onClick.RemoveAllListeners();
            btnReceive.onClick.AddListener(OnClickBuyBtn);

            // The pop-in grows from zero to 1.05 over 0.24s with OutCubic, then settles back to 1
            // over 0.2s.
            mianshuWindow.transform.localScale = new Vector3(0f, 0f, 0f);
            mianshuWindow.transform.DOScale(Vector3.one * 1.05f, 0.24f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                mianshuWindow.transform.DOScale(Vector3.one, 0.2f);
            });
            StartCoroutine(RebuildRect(_bgShadowRect, _bgRect, _leftShowRect));
        }

        private void OnClickBuyBtn()
        {
            // Only "exchange" offers react to the click; other buy types do nothing here.
            if (data.buyType == "exchange")
            {
                var diamond = UserData.Instance.diamond;
                long buyCount = data.buyCount;
                // buyCount is turned into an int through its string, so a value outside the int
                // range makes int.Parse throw. A free offer skips the balance check. For example,
                // 12000 diamonds against a buyCount of 10000 goes straight to the exchange.
                if (diamond >= int.Parse(buyCount.ToString()) || data.isFree == 1)
                {
                    // A free offer exchanges a count of 1; a paid one passes buyCount as the item
                    // count.
                    long itemCount = (data.isFree == 1) ? 1 : data.buyCount;
                    MonoSingleton<StoreMgr>.Instance.ExchangeProductWithAppInfo(data.productId, data.buyCount.ToString(),
                        data.productName, itemCount.ToString(), data.appInfo);
                }
                else
                {
                    // With too few diamonds, builds the product description and asks the store for
                    // a payment method, passing the required amount and the current balance and
                    // full-pay flag.
                    string json = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(
                        data.buyType, data.productId, data.productName, data.buyCount.ToString(), "", data.appInfo, data.buyCount.ToString(), "");
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(int.Parse(data.buyCount.ToString()), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", json);
                }
            }
        }

        /// <summary>
        /// For closeSec=3 the loop shows 3s, 2s and 1s, each followed by a one-second wait, and
        /// then closes the window. A closeSec of 0 or less skips the loop and closes at once. The
        /// pause check runs before timeCountDown is updated, so after a break it still holds the
        /// last value shown, and resuming shows that second again.
        /// </summary>
        private IEnumerator StartTimeCountDown(int closeSec)
        {
            //============================
            //时间更新
            //============================
            for (int i = closeSec; i > 0; --i)
            {
                if (pauseCountDown)
                    break;
                timeCountDown = i;
                timeDown.text = timeCountDown + "s";
                //动画显示时间流逝
                DoTimeDownAni(_timeProgressImage);
                yield return new WaitForSeconds(1);
            }

            // A paused countdown just ends, leaving the window open for ReStartTimeCountDown.
            if (pauseCountDown)
            {
                yield return null;
            }
            else
            {
                Singleton<MianshuMgr>.Instance.SendReqMianshuInfo(); // 查询是否免输
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMianshuGoFastView>();
                // Removes the recharge tip if it is still open when the offer closes.
                if (go)
                {
                    Destroy(go);
                    go = null;
                }
            }
        }

        /// <summary>
        /// The sequence sets the fill to 1 and then tweens it to 0 over one second. AutoKill is off
        /// so Restart can replay the same sequence every tick.
        /// </summary>
        private void DoTimeDownAni(Image img)
        {
            if (_timeDownSeq == null)
            {
                _timeDownSeq = DOTween.Sequence();
                _timeDownSeq.AppendCallback(() => { img.fillAmount = 1; });
                _timeDownSeq.Append(DOTweenModuleUI.DOFillAmount(img, 0, 1));
                _timeDownSeq.SetAutoKill(false);
                _timeDownSeq.Pause();
            }

            _timeDownSeq.Restart();
        }

        private void ReStartTimeCountDown()
        {
            // Resumes only while seconds remain; after ClearView or a finished countdown this does
            // nothing.
            if (timeCountDown > 0)
            {
                pauseCountDown = false;
                timeCountDownC = StartCoroutine(StartTimeCountDown(timeCountDown));
            }
        }

        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            prodDelivery = true;
            QDebug.Log("ProdDeliveryMsgRspHandler------>in! prodDelivery=" + prodDelivery);
        }

        protected void MianshuSdkPayResultHandler(string param)
        {
            // Expects "code#text", such as "0#ok"; fewer than two fields makes the paraList[1]
            // access throw. Code 0 is treated as success, and any other code resumes the
            // countdown.
            string[] paraList = param.Split('#');
            int res = int.Parse(paraList[0]);
            QDebug.Log("MianshuSdkPayResultHandler------>in! prodDelivery=" + prodDelivery);
            QDebug.Log("MianshuSdkPayResultHandler------>in! code=" + res + " result1=" + paraList[1]);
            if (res == 0)
            {
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("foldback", data.productId, data.buyCount.ToString());
                Singleton<MianshuMgr>.Instance.SendReqMianshuInfo();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMianshuGoFastView>();
            }
            else
            {
                ReStartTimeCountDown();
            }
        }
        
        /// <summary>
        /// proId is not checked; any gift pay success event re-queries the status and closes this
        /// window.
        /// </summary>
        public void BuySuccess(string proId)
        {
            Singleton<MianshuMgr>.Instance.SendReqMianshuInfo();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMianshuGoFastView>();
        }
        
        /// <summary>
        /// Waits a frame, loads the tip prefab asynchronously and instantiates it under the object
        /// named TopLayer, storing it in go.
        /// </summary>
        private IEnumerator LoadUIRechargeTip(string content)
        {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject), (pref) =>
            {
                var canvasGo = GameObject.Find("TopLayer");
                go = Instantiate(pref as GameObject, canvasGo.transform);
                go.TryAddComponent<UIRechargeTip>().ShowTip(content,
                    () =>
                    {
                        // Pausing first stops the countdown from closing the window during
                        // payment; a failed SDK result or PAY_WIN_CLOSE resumes it.
                        pauseCountDown = true;
                        SoundMgr.Instance.PlayVoice("btn_click_positive"); // 点击充值button播放提示音
                        MonoSingleton<LORSANEXManager>.Instance.BuyDirectProduct(data.productId, data.buyCount.ToString(), data.productName, "1", AppInfoManager.HallId, "", SKProductType.XYNormal);
                        //数数
                        MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("foldback", data.productId, data.buyCount.ToString());
                        Destroy(go);
                        go = null;
                    },
                    () =>
                    {
                        Destroy(go);
                        go = null;
                    });
            }, true);
        }
        
        /// <summary>
        /// 刷新钻石显示
        /// </summary>
        private void UpdateUserDataInfo()
        {
            // Called on each refresh and on event 1100 so the balance display tracks UserData.
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
    }
}
