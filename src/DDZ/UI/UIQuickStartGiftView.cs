/*
 * Shows the single quick-start gift offer taken from the first entry of PochanMgr's
 * quickStartBundle list, and starts its purchase when the buy button is tapped. initView binds the
 * nodes and wires the buttons, and OnEnable redraws from current data each time the window is
 * shown. When the list is null or empty, every entry point closes the window through
 * UIQuickStartGiftMgr with window id 0. A privilege badge, a price in diamonds or in "元", the chip
 * amounts and an optional drop banner are drawn from the offer. The payment-success event reports
 * analytics and closes the window, and OnRemoveListener clears the tomorrowGiftTip values the
 * banner depends on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
namespace DDZ.UI
{
    /// <summary>
    /// 快速启动礼包
    /// </summary>
    public class UIQuickStartGiftView : UIAniBaseView
    {
        private UISoundButton btn_close;
        private Button btn_buy;
        private Text txt_price;
        private Text txt_price_diamond;
        private Text txt_total_coin;
        private Text txt_more_desc;
        /// <summary>
        /// Privilege badge, shown only when privilegeLevel is at least 0 and privilegeMulti is
        /// above 1.
        /// </summary>
        private Transform vip_bg;
        private Text txt_vip_level;
        private Text txt_vip_mult;
        private Image quickStartGift_img_bg;
        /// <summary>
        /// Drop banner, activated only by UpdateUIView when tomorrowGiftTip_MaxChip is non-zero.
        /// </summary>
        private GameObject DDZ_zhaocaishu_libao_diaopai;
        public override void initView()
        {
            btn_close = transform.Find("ContentRoot/quickStartGift/btn_close").GetComponent<UISoundButton>();
            btn_buy = transform.Find("ContentRoot/quickStartGift/btn_buy").GetComponent<Button>();
            
            txt_price = transform.Find("ContentRoot/quickStartGift/btn_buy/price").GetComponent<Text>();
            txt_price_diamond = transform.Find("ContentRoot/quickStartGift/btn_buy/price_diamond").GetComponent<Text>();
            
            txt_total_coin = transform.Find("ContentRoot/quickStartGift/img_coin/txt_total_coin").GetComponent<Text>();
            txt_more_desc = transform.Find("ContentRoot/quickStartGift/img_coin/txt_more_desc").GetComponent<Text>();
            vip_bg = transform.Find("ContentRoot/quickStartGift/vip_bg");
            txt_vip_level = transform.Find("ContentRoot/quickStartGift/vip_bg/vip_level").GetComponent<Text>();
            txt_vip_mult = transform.Find("ContentRoot/quickStartGift/vip_bg/vip_mult").GetComponent<Text>();

            DDZ_zhaocaishu_libao_diaopai = transform.Find("ContentRoot/DDZ_zhaocaishu_libao_diaopai").gameObject;

            // Background image, switched on once in initView.
            quickStartGift_img_bg = transform.Find("ContentRoot/quickStartGift/img_bg").GetComponent<Image>();
            // Clearing listeners first keeps repeated initView calls from stacking duplicate close
            // handlers.
            btn_close.RemoveAllListeners();
            btn_close.AddListener(() => 
            {
                // Window id 0 identifies this view to UIQuickStartGiftMgr, while the two-item view
                // uses 1.
                MonoSingleton<UIQuickStartGiftMgr>.Instance.CloseWindow(0);
            });

            // Unlike the two-item view, the handler takes no argument, because there is only one
            // offer to buy.
            GameCommon.RegisterButtonClickEvent(btn_buy, OnClickBuy);
            GameObjectEx.SetActiveEx(quickStartGift_img_bg.gameObject, true);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Runs after base.OnEnable, so each showing reflects the bundle data as it is now.
            UpdateUIView();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }

        public override void OnAddListener()
        {
            // Each handler registered here is removed again in OnRemoveListener.
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucess);
            EventCenter.Instance.Register(1303, HandBuyResult);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucess);
            EventCenter.Instance.Unregister(1303, HandBuyResult);
            // Resetting both values stops a later UpdateUIView from showing the drop banner with
            // old amounts.
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip = 0;
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }
        private void OnClickBuy()
        {
            // Guards the index below: with no bundle data the window closes instead of throwing.
            if (Singleton<PochanMgr>.Instance.quickStartBundle == null || Singleton<PochanMgr>.Instance.quickStartBundle.Count <= 0)
            {
                MonoSingleton<UIQuickStartGiftMgr>.Instance.CloseWindow(0);
                return;
            }
            // Only entry 0 is ever bought from this view.
            QuickStartGift info = Singleton<PochanMgr>.Instance.quickStartBundle[0].product;
            if (info.buy_type == "exchange")
            {
                // The exchange price string is parsed as a diamond count. Example: price "500"
                // with 600 diamonds buys directly. With 400 diamonds, the exchange product string
                // is built and a pay-method query is sent with 500 and 400.
                if (UserData.Instance.diamond >= int.Parse(info.price))
                {
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(info.buy_type, info.id, info.price, info.name, "1");
                }
                else
                {
                    //钻石不足 弹出弹框支付
                    string productInfoStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(info.buy_type, info.id, info.name, info.price, info.pic, "", "1");
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(int.Parse(info.price), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", productInfoStr);
                }
            }
            else
            {
                // Non-exchange offers are bought directly, and the click is reported after either
                // path.
                MonoSingleton<StoreMgr>.Instance.BuyProduct(info.buy_type, info.id, info.price, info.name, "1");
            }
            //打点上报
            MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("quickstartGift", info.id, info.price);
        }

        /// <summary>
        /// Reads entry 0 of the bundle list, then fills the badge, price, chip texts and banner,
        /// and sends the show analytics.
        /// </summary>
        public void UpdateUIView()
        {
            if (Singleton<PochanMgr>.Instance.quickStartBundle == null || Singleton<PochanMgr>.Instance.quickStartBundle.Count <= 0)
            {
                MonoSingleton<UIQuickStartGiftMgr>.Instance.CloseWindow(0);
                return;
            }
            QuickStartBundle quickStartInfo = Singleton<PochanMgr>.Instance.quickStartBundle[0];
            QuickStartGift info = quickStartInfo.product;
            //左上方 特权部分 额外倍率 显示，并且设置倍率
            if (info.privilegeLevel >= 0 && info.privilegeMulti > 1)
            {
                // The level text uses privilegeLevel, while the multiplier text uses the bundle's
                // rate rather than privilegeMulti. For example, level 2 with rate 3 reads "特权2"
                // and "x3倍". Level 0 still shows the badge, but a privilegeMulti of 1 hides it.
                GameObjectEx.SetActiveEx(vip_bg.gameObject, true);
                txt_vip_level.text = string.Format("特权{0}", info.privilegeLevel);
                txt_vip_mult.text = string.Format("x{0}倍", quickStartInfo.rate);
            }
            else 
            {
                GameObjectEx.SetActiveEx(vip_bg.gameObject, false);
            }
            
            //左下方
            if (info.buy_type == "exchange")
            {
                // Only one price label is visible at a time: the diamond price for exchange
                // offers, or the price followed by "元" otherwise.
                GameObjectEx.SetActiveEx(txt_price.gameObject, false);
                GameObjectEx.SetActiveEx(txt_price_diamond.gameObject, true);
                txt_price_diamond.text = GameCommon.ConvertLongNum2DisplayStrNew(long.Parse(info.price));
            }
            else
            {
                GameObjectEx.SetActiveEx(txt_price.gameObject, true);
                GameObjectEx.SetActiveEx(txt_price_diamond.gameObject, false);
                txt_price.text = info.price + "元";
            }

            //左上方 加成部分
            txt_total_coin.text = info.privilegeTotalChip;
            // Shows the first item's count formatted for display. The items list must have at
            // least one entry.
            string content2 = GameCommon.ConvertLongNum2DisplayStrNew(info.items[0].count);
            txt_more_desc.text = content2;

            // Show analytics fire every time the view is enabled with data.
            MonoSingleton<GAHelper>.Instance.GAGiftShow("quickstartGift", info.id, info.price);


            //tomorrowGiftTip_MaxChip 优先度高 tomorrowGiftTip_MaxDiamond
            if (Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                // The banner needs a non-zero MaxChip. MaxDiamond only decides whether the diamond
                // part is included.
                long maxChip = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip;
                long maxDiamond = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond;
                //直接显示掉落筹码和兑换券数量
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(maxChip);
                // If MaxDiamond is 0, the diamond node is hidden and the coin is centred at x 0.
                // Otherwise the diamond amount is shown and the coin moves left to x -46.
                if (maxDiamond == 0)
                {
                    GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject, false);

                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -16.4f);
                }
                else
                {
                    GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject, true);

                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(maxDiamond);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46f, -16.4f);
                }

                // Activated here only; this class never hides the banner again.
                GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai, true);
            }

        }

        private void BuySucess(string proId)
        {
            GameCommon.ColorDebug("购买成功", null);
            if (Singleton<PochanMgr>.Instance.quickStartBundle == null || Singleton<PochanMgr>.Instance.quickStartBundle.Count <= 0)
            {
                MonoSingleton<UIQuickStartGiftMgr>.Instance.CloseWindow(0);
                return;
            }
            // Success is reported with entry 0's id and price, the only entry this view sells, and
            // then window 0 closes.
            QuickStartGift info = Singleton<PochanMgr>.Instance.quickStartBundle[0].product;
            if (info.buy_type == "exchange")
            {
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("quickstartGift", info.id ,info.price);
            }
            else
            {
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("quickstartGift", info.id, info.price);
            }
            MonoSingleton<UIQuickStartGiftMgr>.Instance.CloseWindow(0);
        }
        
        private void HandBuyResult(string param)
        {
            // The result code is the text before the first '#'. A non-zero code is logged as
            // failed or cancelled, and 0 is left to the success event.
            int result = int.Parse(param.Split('#')[0]);
            if (result != 0)
            {
                //选择钻石直接兑换失败
                GameCommon.ColorDebug("支付失败或者取消", null);
            }
        }
    }
}
