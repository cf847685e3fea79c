/*
 * Window for the blessing bag details. It reads everything it displays from the DDZBlessingBagMgr
 * singleton and sends user actions back through it. While enabled it listens for the
 * extract-success event, so each extract reply redraws the texts; OnDisable removes that listener,
 * keeping the registrations paired. The buttons send an extract request, close the window, or
 * start a direct purchase of the manager's ChargeInfo, and each first logs an analytics click with
 * the current buy and extract counts. Large coin amounts are shown in 亿 and 万 units.
 */
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZBlessingBagView : UIAniBaseView
    {
        private Text _discount;
        private Text _reward;
        private Text _priceOri;
        private Text _price;
        private Text _limit;
        private Text _leftCount;

        private Button _btnAgain;
        private Button _btnBuy;
        private Button _btnClose;
        
        // 初始化
        public override void initView()
        {
            // All child lookups are relative to ContentRoot; a missing path would make
            // GetComponent fail here.
            base.initView();

            var Container = transform.Find("ContentRoot");
            _discount = Container.Find("bg/discount").GetComponent<Text>();
            _reward = Container.Find("bg/coin").GetComponent<Text>();
            _priceOri = Container.Find("bg/price_ori").GetComponent<Text>();
            _price = Container.Find("bg/price").GetComponent<Text>();
            _limit = Container.Find("bg/limit").GetComponent<Text>();
            _leftCount = Container.Find("count").GetComponent<Text>();

            _btnAgain = Container.Find("btn_again").GetComponent<Button>();
            // Listeners are added once in initView, so reopening the window does not stack
            // duplicate handlers.
            _btnAgain.onClick.AddListener(() => OnClickAgain());
            _btnClose = Container.Find("btn_x").GetComponent<Button>();
            _btnClose.onClick.AddListener(() => OnClickClose());
            _btnBuy = Container.Find("btn_buy").GetComponent<Button>();
            _btnBuy.onClick.AddListener(() => OnClickBuy());
        }
        
        // OnEnable事件
        protected override void OnEnable()
        {
            base.OnEnable();
            // GA
            MonoSingleton<GAHelper>.Instance.GABlessingBagWindowShow(MonoSingleton<DDZBlessingBagMgr>.Instance.LeftBuyCount,MonoSingleton<DDZBlessingBagMgr>.Instance.LeftExtractCount);
            var ChargeInfo = MonoSingleton<DDZBlessingBagMgr>.Instance.ChargeInfo;
            // The gift-show analytics event is only sent when product data has arrived.
            if(ChargeInfo != null)
                MonoSingleton<GAHelper>.Instance.GAGiftShow("blessing_bag", ChargeInfo.productId, ChargeInfo.price, new List<string> { "param01", ChargeInfo.discount});
            // Registers before the first UpdateShow, so an extract reply arriving after enable
            // also redraws the window.
            RegisterListener();
            UpdateShow();
        }
        // OnDisable事件
        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterListener();
        }

        /// <summary>
        /// 刷新显示
        /// </summary>
        private void UpdateShow()
        {
            // Despite the local names, chargeInfo holds the manager's viewInfo and contentInfo
            // holds its ChargeInfo.
            var chargeInfo = MonoSingleton<DDZBlessingBagMgr>.Instance.viewInfo;
            var contentInfo = MonoSingleton<DDZBlessingBagMgr>.Instance.ChargeInfo;
            // Without product data every text keeps its previous value.
            if (contentInfo == null)
            {
                return;
            }

            _discount.text = contentInfo.discount + "折";

            var coinCount = MonoSingleton<DDZBlessingBagMgr>.Instance.GetRewardCoinCount();
            _reward.text = ConvertToStr(coinCount).ToString();

            _priceOri.text = "原价：" + contentInfo.price_org;
            _price.text = "现价：" + contentInfo.price;

            // The daily limit comes from max_buy_count, while the remaining count shows
            // extract_count rather than LeftBuyCount.
            _limit.text = $"每日限购{chargeInfo.max_buy_count}次";
            _leftCount.text = $"剩余次数：{chargeInfo.extract_count}";
        }

        /// <summary>
        /// 注册监听
        /// </summary>
        private void RegisterListener()
        {
            // The event is raised by the manager's extract-reply branch after it has updated its
            // state, so UpdateShow reads fresh values.
            EventCenter.Instance.Register(DDZUIEventEnum.DDZUI_BLESSING_BAG_REQ_EXTRACT_SUCCESS, UpdateShow);
        }

        /// <summary>
        /// 反注册监听
        /// </summary>
        private void UnregisterListener()
        {
            EventCenter.Instance.Unregister(DDZUIEventEnum.DDZUI_BLESSING_BAG_REQ_EXTRACT_SUCCESS, UpdateShow);
        }

        // 点击事件，再次领取
        private void OnClickAgain()
        {
            // GA
            MonoSingleton<GAHelper>.Instance.GABlessingBagBtnClick("extract",MonoSingleton<DDZBlessingBagMgr>.Instance.LeftBuyCount.ToString(),MonoSingleton<DDZBlessingBagMgr>.Instance.LeftExtractCount.ToString());
            
            // The reply comes back through the manager, which raises the event that redraws this
            // window or shows a tip.
            MonoSingleton<DDZBlessingBagMgr>.Instance.SendMsgForExtract();
        }

        // 点击事件，关闭按钮
        private void OnClickClose()
        {
            // GA
            MonoSingleton<GAHelper>.Instance.GABlessingBagBtnClick("close",MonoSingleton<DDZBlessingBagMgr>.Instance.LeftBuyCount.ToString(),MonoSingleton<DDZBlessingBagMgr>.Instance.LeftExtractCount.ToString());
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZBlessingBagView>(true);
        }

        // 点击事件，立刻兑换按钮
        private void OnClickBuy()
        {
            // GA
            MonoSingleton<GAHelper>.Instance.GABlessingBagBtnClick("buy",MonoSingleton<DDZBlessingBagMgr>.Instance.LeftBuyCount.ToString(),MonoSingleton<DDZBlessingBagMgr>.Instance.LeftExtractCount.ToString());

            SoundMgr.Instance.PlayVoice("btn_click_positive");

            QDebug.Log("[blessing bag]:点击购买按钮。");
            // With no buys left and a tip available, the tip is shown and no purchase starts. With
            // no buys left and no tip, the purchase still proceeds.
            if (MonoSingleton<DDZBlessingBagMgr>.Instance.LeftBuyCount <= 0 &&
                !String.IsNullOrEmpty(MonoSingleton<DDZBlessingBagMgr>.Instance.EmptyTip))
            {
                GameCommon.ShowTips(MonoSingleton<DDZBlessingBagMgr>.Instance.EmptyTip);
                return;
            }

            DDZBlessingBagProduct product = MonoSingleton<DDZBlessingBagMgr>.Instance.ChargeInfo;
            if (product != null)
            {
                // Buys the manager's current product directly, passing "1" and the hall id as in
                // the code; the purchase click is logged after the request is made.
                MonoSingleton<LORSANEXManager>.Instance.BuyDirectProduct(product.productId, product.price,
                    product.displayName, "1", AppInfoManager.HallId, product.appInfo);
                // GA
                MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("blessing_bag", product.productId,
                    product.price, new List<string> { "param01", product.discount });
            }
        }

        /// <summary>
        /// 处理金币数量偏大的情况
        /// </summary>
        string ConvertToStr(long count)
        {
            // Splits a count into 亿 (10^8) and 万 (10^4) parts and drops any zero part. For
            // example, 123456789 gives yi 1, remainder 23456789, then wan 2345 and left 6789,
            // producing "1亿2345万6789".
            var cStr = "";
            long yi = 0;
            long wan = 0;
            long left = 0;

            // Only values of at least 10^8 produce a 亿 part; the remainder passes on to the 万
            // step.
            if (count > 99999999)
            {
                yi = count / 100000000;
                count = count % 100000000;
            }

            // Applied to what is left after the 亿 step, so wan is always below 10000.
            if (count > 9999)
            {
                wan = count / 10000;
                count = count % 10000;
            }

            if (count > 0)
                left = count;

            if (yi > 0)
            {
                cStr += yi.ToString()+"亿";
            }

            if (wan > 0)
            {
                cStr += wan.ToString()+"万";
            }

            if (left > 0)
            {
                cStr += left.ToString();
            }
            
            return cStr;
        }
    }
}
