/*
 * Shows two quick-start gift offers side by side, one for each of the first two entries of
 * PochanMgr's quickStartBundle list, and starts a purchase for whichever buy button is tapped.
 * initView binds the nodes and wires the buttons, and OnEnable redraws from the current bundle
 * list each time the window is shown. When the list is null or empty, the view closes itself
 * through UIQuickStartGiftMgr with window id 1 instead of drawing or buying. Payment results come
 * back as events: UI_GIFT_PAY_SUCCESS reports analytics and closes the window, and event 1303 only
 * logs a non-zero result. OnRemoveListener also clears the tomorrowGiftTip values, so the drop
 * banner reappears only if they are set again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ;

namespace DDZ.UI
{
    /// <summary>
    /// 快速启动礼包2
    /// </summary>
    public class UIQuickStartGiftTwoView : UIAniBaseView
    {
        private UISoundButton btn_close;
        private Button btn_buy0;
        private Button btn_buy1;
        /// <summary>
        /// Drop banner that UpdateUIView fills and activates only when tomorrowGiftTip_MaxChip is
        /// non-zero.
        /// </summary>
        private GameObject DDZ_zhaocaishu_libao_diaopai;
        private RectTransform quickStartGift;
        public override void initView()
        {
            // These paths must exist in the prefab: Find returns null for a missing node, and the
            // chained GetComponent or gameObject access then throws.
            btn_close = transform.Find("ContentRoot/quickStartGift/btn_close").GetComponent<UISoundButton>();
            btn_buy0 = transform.Find("ContentRoot/quickStartGift/item0/btn_buy").GetComponent<Button>();
            btn_buy1 = transform.Find("ContentRoot/quickStartGift/item1/btn_buy").GetComponent<Button>();
            DDZ_zhaocaishu_libao_diaopai = transform.Find("ContentRoot/DDZ_zhaocaishu_libao_diaopai").gameObject;
            quickStartGift = transform.Find("ContentRoot/quickStartGift").GetComponent<RectTransform>();
            // Clearing listeners first means a second initView call does not stack duplicate close
            // handlers.
            btn_close.RemoveAllListeners();
            btn_close.AddListener(() => 
            {
                // Window id 1 is used everywhere in this view, while UIQuickStartGiftView uses 0,
                // so the manager can tell the two windows apart.
                MonoSingleton<UIQuickStartGiftMgr>.Instance.CloseWindow(1);
            });

            // The string argument is handed back to the callback as x, so each button carries its
            // list index. For example, btn_buy1 passes "1", which OnClickBuy turns into
            // quickStartBundle[1].
            GameCommon.RegisterButtonClickEvent(btn_buy0, (x) => {
                OnClickBuy(x);
            }, "0");
            GameCommon.RegisterButtonClickEvent(btn_buy1, (x) => {
                OnClickBuy(x);
            }, "1");
            // Resets the gift panel to its anchor origin when the view is set up.
            quickStartGift.anchoredPosition = Vector2.zero;
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            // Runs after base.OnEnable, so prices and amounts are reread from PochanMgr every time
            // the window is shown.
            UpdateUIView();
        }

        public override void OnAddListener()
        {
            // Each Register here is paired with an Unregister of the same handler in
            // OnRemoveListener.
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucess);
            EventCenter.Instance.Register(1303, HandBuyResult);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucess);
            EventCenter.Instance.Unregister(1303, HandBuyResult);
            // Zeroing both values keeps the next UpdateUIView from showing the drop banner with
            // stale amounts.
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip = 0;
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }
        private void OnClickBuy(string index)
        {
            // The index guard below closes the window instead of indexing past the list. For
            // example, with Count 1 a tap on "1" gives idx 1 >= 1, so the window closes.
            int idx = int.Parse(index);
            if (Singleton<PochanMgr>.Instance.quickStartBundle == null || Singleton<PochanMgr>.Instance.quickStartBundle.Count <= 0 ||
                idx >= Singleton<PochanMgr>.Instance.quickStartBundle.Count)
            {
                MonoSingleton<UIQuickStartGiftMgr>.Instance.CloseWindow(1);
                return;
            }
            QuickStartGift info = Singleton<PochanMgr>.Instance.quickStartBundle[idx].product;
            // For exchange items the price string is read as an integer diamond amount. Example:
            // price "300" with 250 diamonds takes the else branch, which builds an exchange
            // product string and asks the store for a payment method, passing 300 and 250.
            if (info.buy_type == "exchange")
            {
                if (UserData.Instance.diamond >= int.Parse(info.price))
                {
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(info.buy_type, info.id, info.price, info.name, "1");
                }
                else
                {
                    //钻石不足 弹出弹框支付
                    string productInfoStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(info.buy_type,info.id, info.name, info.price, info.pic, "", "1");
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(int.Parse(info.price), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", productInfoStr);
                }
                //打点上报
                MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("quickstartGift",  info.id, info.price);
            }
            else
            {
                // Non-exchange items go straight to BuyProduct with the same arguments, and the
                // click is reported on both paths.
                MonoSingleton<StoreMgr>.Instance.BuyProduct(info.buy_type, info.id, info.price, info.name, "1");
                MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("quickstartGift", info.id, info.price);
            }
        }

        /// <summary>
        /// Each list entry i is drawn into the node item{i}, so the prefab needs one item node per
        /// entry. Analytics for showing the gift are sent for every entry on each redraw.
        /// </summary>
        public void UpdateUIView()
        {
            if (Singleton<PochanMgr>.Instance.quickStartBundle == null || Singleton<PochanMgr>.Instance.quickStartBundle.Count <= 0)
            {
                MonoSingleton<UIQuickStartGiftMgr>.Instance.CloseWindow(1);
                return;
            }

            List<QuickStartBundle> quickStartList = Singleton<PochanMgr>.Instance.quickStartBundle;
            for (int i = 0; i < quickStartList.Count; i++)
            {
                QuickStartGift info = quickStartList[i].product;
                //左下方
                Text txt_price = transform.Find(string.Format("ContentRoot/quickStartGift/item{0}/btn_buy/price",i)).GetComponent<Text>();
                Text txt_price_diamond = transform.Find(string.Format("ContentRoot/quickStartGift/item{0}/btn_buy/price_diamond", i)).GetComponent<Text>();

                //左上方 加成部分
                Text txt_total_coin = transform.Find(string.Format("ContentRoot/quickStartGift/item{0}/txt_total_coin", i)).GetComponent<Text>();
                Text txt_more_desc = transform.Find(string.Format("ContentRoot/quickStartGift/item{0}/txt_ori_coin", i)).GetComponent<Text>();

                txt_total_coin.text = info.privilegeTotalChip;
                // Only the first item's count is shown, formatted by ConvertLongNum2DisplayStrNew,
                // while the total chip text is used as given.
                string content = GameCommon.ConvertLongNum2DisplayStrNew(info.items[0].count);
                txt_more_desc.text = content;
                // Exactly one of the two price labels stays visible: exchange items show the
                // formatted diamond price, and other items show the price followed by "元".
                if (info.buy_type == "exchange")
                {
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

                MonoSingleton<GAHelper>.Instance.GAGiftShow("quickstartGift", info.id, info.price);
            }

            //tomorrowGiftTip_MaxChip 优先度高 tomorrowGiftTip_MaxDiamond
            if (Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                // MaxChip decides whether the banner appears at all, so a non-zero MaxDiamond
                // alone shows nothing.
                long maxChip = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip;
                long maxDiamond = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond;
                //直接显示掉落筹码和兑换券数量
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(maxChip);
                // With no diamond amount the diamond node is hidden and the coin is centred at x
                // 0. Otherwise the coin moves to x -46 so both amounts fit.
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
                
                // The banner is turned on here and never turned off by this class.
                GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai, true);
            }
        }

        private void BuySucess(string proId)
        {
            GameCommon.ColorDebug("购买成功", null);
            if (Singleton<PochanMgr>.Instance.quickStartBundle == null || Singleton<PochanMgr>.Instance.quickStartBundle.Count <= 0)
            {
                MonoSingleton<UIQuickStartGiftMgr>.Instance.CloseWindow(1);
                return;
            }
            // Charge success is reported with the id and price of entry 0, then window 1 closes.
            QuickStartGift info = Singleton<PochanMgr>.Instance.quickStartBundle[0].product;
            if (info.buy_type == "exchange")
            {
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("quickstartGift", info.id, info.price);
            }
            else
            {
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("quickstartGift", info.id, info.price);
            }

            MonoSingleton<UIQuickStartGiftMgr>.Instance.CloseWindow(1);
        }
        
        private void HandBuyResult(string param)
        {
            // The first '#'-separated field is read as the result code. For example, "1#x" gives 1
            // and is logged as failed or cancelled, while 0 does nothing here.
            int result = int.Parse(param.Split('#')[0]);
            if (result != 0)
            {
                //选择钻石直接兑换失败
                GameCommon.ColorDebug("支付失败或者取消", null);
            }
        }
    }

}
