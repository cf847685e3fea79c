/*
 * Shows the shake gift offer held in SharkChargeMgr.viewInfo and drives its purchase. On enable it
 * fills the price, original price, discount and reward text, choosing diamond or yuan display by
 * buyType and privilege fields by privilegeLevel, then starts a one-second countdown coroutine. If
 * the countdown reaches zero without being paused, the buy button turns gray and buying is
 * blocked. A direct purchase pauses the countdown, and pay-failure events restart it from the
 * seconds last shown. Success, or an allowed close, sends the show-circle event and closes the
 * channel's gift window.
 */
using System.Collections;
using System.Collections.Generic;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class SharkChargeGiftViewBase : UIAniBaseView
    {
        private Button _btnBuy;
        private Button _btnClose;

        private Text price;
        private Text price_diamond;
        private Text priceOri;
        private Text discount;
        private Text reward;
        private Text timeDown;

        /// <summary>
        /// The two buy-button backgrounds; SetBtnState always shows exactly one of them, and the
        /// gray one marks an expired offer.
        /// </summary>
        private GameObject btnGray;
        private GameObject btnCommon;

        /// <summary>
        /// Exactly one of these two images is shown, chosen by viewInfo.bestFlag in OnEnable.
        /// </summary>
        private GameObject bestTextImg;
        private GameObject textImg;
        
        private GameObject vipObj;
        private Text vipStr;

        /// <summary>
        /// Handle of the most recently started countdown; ReStartTimeCountDown replaces it and
        /// OnDisable stops it.
        /// </summary>
        private Coroutine _coroutine;
        /// <summary>
        /// Set when a direct purchase starts. The countdown loop checks it at the top of each tick
        /// and exits, and ReStartTimeCountDown clears it again.
        /// </summary>
        private bool pauseCountDown;

        /// <summary>
        /// Set only when the countdown runs out unpaused. After that BuyGift returns early, and
        /// closing no longer opens the tip window.
        /// </summary>
        private bool timeDownFinish;
        /// <summary>
        /// Seconds last shown by the countdown, used as the starting point when it restarts.
        /// </summary>
        private int timeCountDown = 0;
        
        /// <summary>
        /// Resolves every widget by a fixed child path under ContentRoot, so renaming a child in
        /// the prefab breaks this lookup. The buy and close click listeners are added here.
        /// </summary>
        public override void initView()
        {
            base.initView();
            _btnBuy = transform.Find("ContentRoot/btn_buy").GetComponent<Button>();
            _btnBuy.onClick.AddListener(OnClickBuyBtn);
            
            _btnClose = transform.Find("ContentRoot/btn_x").GetComponent<Button>();
            _btnClose.onClick.AddListener(OnClickCloseBtn);

            price = transform.Find("ContentRoot/btn_buy/price").GetComponent<Text>();
            price_diamond = transform.Find("ContentRoot/btn_buy/price_diamond").GetComponent<Text>();
            priceOri = transform.Find("ContentRoot/btn_buy/price_ori").GetComponent<Text>();
            discount = transform.Find("ContentRoot/btn_buy/discount/text").GetComponent<Text>();
            reward = transform.Find("ContentRoot/reward").GetComponent<Text>();
            timeDown = transform.Find("ContentRoot/time_text").GetComponent<Text>();

            btnGray = transform.Find("ContentRoot/btn_buy/bg_gray").gameObject;
            btnCommon = transform.Find("ContentRoot/btn_buy/bg_common").gameObject;

            vipObj = transform.Find("ContentRoot/vip_text").gameObject;
            vipStr = transform.Find("ContentRoot/vip_text/str").GetComponent<Text>();

            bestTextImg = transform.Find("ContentRoot/best_text_img").gameObject;
            textImg = transform.Find("ContentRoot/text_img").gameObject;

        }

        /// <summary>
        /// Runs each time the window is shown. Both flags are reset before the countdown starts, so
        /// an earlier expiry or pause does not carry over into this showing.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            // Paired with UnregisterListener in OnDisable, so handlers are only live while the
            // window is enabled.
            RegisterListener();
            
            timeDownFinish = false;
            pauseCountDown = false;
            
            var viewInfo = MonoSingleton<SharkChargeMgr>.Instance.viewInfo;
            // An "exchange" product is priced in diamonds: the price string is parsed as a long
            // and formatted, and long.Parse throws on a non-numeric price. Any other buyType shows
            // the raw price followed by the yuan sign.
            if (viewInfo.product.buyType == "exchange")
            {
                GameObjectEx.SetActiveEx(price.gameObject, false);
                GameObjectEx.SetActiveEx(price_diamond.gameObject, true);
                price_diamond.text = GameCommon.ConvertLongNum2DisplayStrNew(long.Parse(viewInfo.product.price));
            }
            else
            {
                GameObjectEx.SetActiveEx(price.gameObject, true);
                GameObjectEx.SetActiveEx(price_diamond.gameObject, false);
                price.text = viewInfo.product.price + "元";
            }

            // A privilege level above zero switches every displayed figure to the privilege
            // fields: privilegePrice, privilegeDiscount and privilegeRewards. Otherwise price_org,
            // discount and rewards are used.
            if (viewInfo.product.privilegeLevel > 0)
            {
                vipObj.SetActive(true);
                var extraCoin = GameCommon.ConvertLongNum2DisplayStr(viewInfo.product.privilegeExtraCoin);
                vipStr.text = string.Format("其中包含<size=30><color=#FFEDCD>特权{0}</color></size>加赠的{1}金币~", viewInfo.product.privilegeLevel, extraCoin);

                if (viewInfo.product.buyType == "exchange")
                {
                    var flowStr = GameCommon.ConvertLongNum2DisplayStrNew(long.Parse(viewInfo.product.privilegePrice));
                    priceOri.text = "原价：" + flowStr;
                }
                else
                {
                    priceOri.text = "原价：" + viewInfo.product.privilegePrice + "元";
                }
                // A discount string longer than three characters, such as "8.85", gets font size
                // 28 so it fits.
                if(viewInfo.product.privilegeDiscount.Length > 3)
                {
                    discount.fontSize = 28;
                }
                discount.text = viewInfo.product.privilegeDiscount + "<size=22>折</size>";
                var gold = GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<SharkChargeMgr>.Instance.GetRewardVipCoinCount());
                reward.text = gold + "金币";
            }
            else
            {
                vipObj.SetActive(false);
                if (viewInfo.product.buyType == "exchange")
                {
                    var flowStr = GameCommon.ConvertLongNum2DisplayStrNew(long.Parse(viewInfo.product.price_org));
                    priceOri.text = "原价：" + flowStr;
                }
                else
                {
                    priceOri.text = "原价：" + viewInfo.product.price_org + "元";
                }
                discount.text = viewInfo.product.discount + "<size=22>折</size>";
                var gold = GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<SharkChargeMgr>.Instance.GetRewardCoinCount());
                reward.text = gold + "金币";
            }

            // The button always starts in the normal state; only countdown expiry grays it.
            SetBtnState(false);

            // The countdown starts from viewInfo.limitTime seconds.
            _coroutine = StartCoroutine(StartTimeCountDown(viewInfo.limitTime));

            bestTextImg.SetActive(MonoSingleton<SharkChargeMgr>.Instance.viewInfo.bestFlag);
            textImg.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.viewInfo.bestFlag);

            //GA:
            var product = MonoSingleton<SharkChargeMgr>.Instance.viewInfo.product;
            // Analytics for the gift being shown.
            MonoSingleton<GAHelper>.Instance.GAGiftShow("shake_gift", product.productId, product.price, new List<string>() {"param01",product.discount});
            //GA:摇一摇直充礼包界面打开
            MonoSingleton<GAHelper>.Instance.GAShakeChargeWindowShow("gift_window"
                , MonoSingleton<SharkChargeMgr>.Instance.GetCurSceneStrForGA(), MonoSingleton<SharkChargeMgr>.Instance.LeftSharkCount, MonoSingleton<SharkChargeMgr>.Instance.viewInfo.product.discount, MonoSingleton<SharkChargeMgr>.Instance.viewInfo.product.price);
        }
        
        /// <summary>
        /// Removes the event handlers and stops the current countdown, so no callbacks reach a
        /// hidden window.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterListener();
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
        }

        /// <summary>
        /// A pay failure and a nonzero SDK result on event 1303 both restart the countdown. Gift
        /// pay success closes the window. The tip-buy event runs the same purchase path as the buy
        /// button.
        /// </summary>
        private void RegisterListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_STORE_PAY_FAIL, ReStartTimeCountDown);
            EventCenter.Instance.Register(1303, DiscountStoreSdkPayResultHandler);
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS,BuySucess);
            EventCenter.Instance.Register(UIEventType.UI_SHARK_CHARGE_TIP_BUY,BuyGift);
        }

        private void UnregisterListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_PAY_FAIL, ReStartTimeCountDown);
            EventCenter.Instance.Unregister(1303, DiscountStoreSdkPayResultHandler);
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucess);
            EventCenter.Instance.Unregister(UIEventType.UI_SHARK_CHARGE_TIP_BUY, BuyGift);
        }
        
        private void SetBtnState(bool isGray)
        {
            btnCommon.SetActive(!isGray);
            btnGray.SetActive(isGray);
        }

        /// <summary>
        /// Counts from closeSec down to 0 inclusive, one second per step, showing hh:mm:ss. For
        /// example 3725 gives h=1, min=62%60=2, sec=5, shown as "01:02:05". Hours of 100 or more
        /// show three digits.
        /// </summary>
        IEnumerator StartTimeCountDown(int closeSec)
        {
            for (var i = closeSec; i >= 0; i--)
            {
                // A pause takes effect on the next tick, up to a second later, and leaves
                // timeCountDown at the last value shown.
                if (pauseCountDown)
                {
                    break;   
                }
                var temp = i;
                // Saved on each tick so a restart after a failed payment resumes from here instead
                // of from limitTime.
                timeCountDown = temp;
                var second = temp % 60;
                var min = temp / 60 % 60;
                var h = temp / 3600;
                var secStr = second < 10 ? "0" + second.ToString() : second.ToString();
                var minStr = min < 10 ? "0" + min.ToString() : min.ToString();
                var hStr = h < 10 ? "0" + h.ToString() : h.ToString();
                timeDown.text = "限时购买：" + hStr + ":" + minStr + ":" + secStr ;
                yield return new WaitForSeconds(1);
            }

            // A paused exit leaves timeDownFinish false and the button normal, so buying is still
            // possible after a restart.
            if (pauseCountDown)
            {
                yield return null;
            }
            else
            {
                timeDownFinish = true;
                SetBtnState(true);
            }
        }

        /// <summary>
        /// Restarts only while seconds remain. At zero the offer stays as it is.
        /// </summary>
        private void ReStartTimeCountDown()
        {
            if (timeCountDown > 0)
            {
                pauseCountDown = false;
                _coroutine = StartCoroutine(StartTimeCountDown(timeCountDown));  
            }
        }

        /// <summary>
        /// While a best offer is still counting down, closing opens UISharkChargeTip instead and
        /// returns before the analytics call. Otherwise the circle is shown again and the gift
        /// window for the current channel is closed.
        /// </summary>
        private void OnClickCloseBtn()
        {
            //点击关闭礼包按钮
            SoundMgr.Instance.PlayVoice("btn_click_negative", null);
            if (MonoSingleton<SharkChargeMgr>.Instance.viewInfo.bestFlag && !timeDownFinish)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISharkChargeTip>();
                return;
            }
            else
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_SHARK_CHARGE_SHOW_CIRCLE);
                if (AppInfoManager.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<SharkChargeGiftViewDy>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<SharkChargeGiftViewCommon>();
                }
            }
            //GA:允许关闭的情况下，点击关闭礼包按钮
            MonoSingleton<GAHelper>.Instance.GAShakeChargeBtnClick("gift_close", 
                MonoSingleton<SharkChargeMgr>.Instance.GetCurSceneStrForGA(), MonoSingleton<SharkChargeMgr>.Instance.LeftSharkCount);
        }

        private void OnClickBuyBtn()
        {
            BuyGift();
        }

        /// <summary>
        /// Public because the tip-buy event also calls it. The click is logged before the expiry
        /// check, so clicks after expiry are counted but do nothing.
        /// </summary>
        public void BuyGift()
        {
            //GA:点击购买按钮
            MonoSingleton<GAHelper>.Instance.GAShakeChargeBtnClick("gift_buy", 
                MonoSingleton<SharkChargeMgr>.Instance.GetCurSceneStrForGA(), MonoSingleton<SharkChargeMgr>.Instance.LeftSharkCount);
            
            if (timeDownFinish)
            {
                QDebug.Log("[dyd charge]:倒计时结束后，点击购买按钮。");
                return;
            }
            
            var product = MonoSingleton<SharkChargeMgr>.Instance.viewInfo.product;
            
            // The exchange path never sets pauseCountDown, so the countdown keeps running while
            // the exchange is in progress.
            if (product.buyType == "exchange")
            {
                //buyType为exchange时，需要弹出兑换界面
                //如果钻石足够，直接兑换
                if(UserData.Instance.diamond >= int.Parse(product.price))
                {
                    MonoSingleton<StoreMgr>.Instance.ExchangeProductWithAppInfo(product.productId, product.price, product.displayName, "1", product.appInfo);
                }
                else
                {
                    //钻石不足，请求支付弹窗数据，用DOPaySelecTipMsgHandle的流程弹出兑换界面
                    var productInfoStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(product.buyType, product.productId, product.displayName, product.price,
                        product.pic, product.appInfo, "1","dyd");
                    // When diamonds are short, the pay-method query is sent with the full price,
                    // the current balance and the "shop" source. The exchange UI then comes from
                    // that reply.
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(int.Parse(product.price), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", productInfoStr);
                }
                //GA: 点击购买gift按钮
                MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("shake_gift", product.productId, product.price, new List<string>() { "param01", product.discount });

            }
            else
            {
                // With confirmation on, the purchase waits for the recharge tip's confirm button.
                // A price of "6" is shown as 6 yuan for 6000 diamonds. int.Parse throws on a
                // decimal price.
                if (MonoSingleton<SharkChargeMgr>.Instance.viewInfo.showConfirmation)
                {
                    StartCoroutine(LoadUIRechargeTip($"是否用【<color=#FB4949>{MonoSingleton<SharkChargeMgr>.Instance.viewInfo.product.price}</color>元】充值【<color=#FB4949>{int.Parse(MonoSingleton<SharkChargeMgr>.Instance.viewInfo.product.price)*1000}</color>钻石】？\n充值成功后将为您自动购买该礼包"));
                    return;
                }
                QDebug.Log("[dyd charge]:点击购买按钮。");
                // Pausing stops the timer while payment is pending; a failure event later resumes
                // it through ReStartTimeCountDown.
                pauseCountDown = true;
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                LORSANEXManager.Instance.BuyDirectProduct(product.productId, product.price, product.displayName, "1",
                    AppInfoManager.HallId, product.appInfo, SKProductType.XYNormal);
                //GA:点击购买gift按钮
                MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("shake_gift", product.productId, product.price, new List<string>() { "param01", product.discount });
            }
            
        }

        /// <summary>
        /// Expects "code#text", for example "0#ok". A nonzero code restarts the countdown, while
        /// code 0 leaves it paused. A string without '#' makes str[1] throw.
        /// </summary>
        private void DiscountStoreSdkPayResultHandler(string param)
        {
            var str = param.Split('#');
            var result = int.Parse(str[0]);
            QDebug.Log("[dyd charge]DiscountStoreSdkPayResultHandler------>in! code=" + result.ToString() + " result1=" + str[1]);
            if (result != 0)
            {
                ReStartTimeCountDown();
            }
        }

        /// <summary>
        /// The product id argument is ignored; analytics read the product from viewInfo. The window
        /// closes the same way as an allowed close.
        /// </summary>
        private void BuySucess(string proId)
        {
            var product = MonoSingleton<SharkChargeMgr>.Instance.viewInfo.product;
            MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("shake_gift", product.productId, product.price, new List<string>() { "param01", product.discount });
            //GA:充值转化统计GA为瞬时
            MonoSingleton<GAHelper>.Instance.GAShakeCharge(MonoSingleton<SharkChargeMgr>.Instance.GetCurSceneStrForGA(), product.discount, product.price);
            EventCenter.Instance.SendEvent(UIEventType.UI_SHARK_CHARGE_SHOW_CIRCLE);
            if (AppInfoManager.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<SharkChargeGiftViewDy>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<SharkChargeGiftViewCommon>();
            }
        }

        /// <summary>
        /// Waits one frame, then loads the recharge tip prefab asynchronously and puts it under the
        /// object named TopLayer. Confirm repeats the direct-purchase steps of BuyGift and destroys
        /// the tip; cancel only destroys it.
        /// </summary>
        IEnumerator LoadUIRechargeTip(string content)
        {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject), (pref) =>
            {
                var topLayer = GameObject.Find("TopLayer");
                var go = GameObject.Instantiate(pref as GameObject, topLayer.transform);
                var comp = go.TryAddComponent<UIRechargeTip>();
                comp.ShowTip(content, () =>
                {
                    QDebug.Log("[dyd charge]:点击购买按钮。");
                    pauseCountDown = true;
                    SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                    var product = MonoSingleton<SharkChargeMgr>.Instance.viewInfo.product;
                    LORSANEXManager.Instance.BuyDirectProduct(product.productId, product.price, product.displayName, "1",
                        AppInfoManager.HallId, product.appInfo, SKProductType.XYNormal);
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("shake_gift", product.productId, product.price, new List<string>() { "param01", product.discount });
                    GameObject.Destroy(go);
                    go = null;
                }, () =>
                {
                    GameObject.Destroy(go);
                    go = null;
                });
            }, true);
        }
    }
}
