/*
 * Drives a discount store window whose refund panel lists up to three buyable items. initView
 * finds the child objects, activates tab2 or tab3 according to showTab, and wires the refund
 * button in the tab3 branch. OnEnable hides that button when the manager has no refund list. After
 * the opening animation, AniFinsh fills the item cells and selects the page. A buy goes through
 * StoreMgr, and either a successful SDK pay result or a delivery message asks DiscountStoreMgr for
 * the item info again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QFramework;

namespace DDZ.UI
{
    public class UIDiscountStoreView : UIAniBaseView
    {
        /// <summary>
        /// Any value other than "tab2" falls through to the tab3 branch, which is the branch that
        /// looks up the refund button and its selected marker.
        /// </summary>
        string showTab = "tab3";

        // mask
        GameObject mask;

        GameObject storeWindow;

        Button btnClose;

        // tab
        Transform tab;

        // 退款界面
        Button btnRefund;
        GameObject btnSelectedRefund;
        GameObject panelRefimd;

        public override void initView()
        {
            storeWindow = transform.Find("ContentRoot/storeWindow").gameObject;
            mask = transform.Find("BgRoot/mask").gameObject;
            // The mask's listener is empty, so clicking the mask neither closes the window nor
            // does anything else.
            mask.GetComponent<Button>().onClick.AddListener(() => { });

            btnClose = storeWindow.transform.Find("Background/UIWindowBigBg/bg/btn_close").GetComponent<Button>();
            btnClose.onClick.AddListener(() =>
            {
                // The close happens in the sound callback, so the window closes after the close
                // effect has played.
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () => { MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDiscountStoreView>(); });
            });

            

            // The refund panel sits under storeWindow rather than under a tab, so it is found
            // whichever tab is active; InitPage, BtnCallBack and UpdateRefundInfo all toggle or
            // fill it.
            panelRefimd = storeWindow.transform.Find("Panel_refund").gameObject;
            var tab2 = storeWindow.transform.Find("tab2");
            var tab3 = storeWindow.transform.Find("tab3");

            if (showTab == "tab2")
            {
                tab2.gameObject.SetActive(true);
                tab3.gameObject.SetActive(false);
                tab = tab2;
            }
            else
            {
                tab2.gameObject.SetActive(false);
                tab3.gameObject.SetActive(true);
                tab = tab3;

                // Only this branch assigns btnRefund and btnSelectedRefund, which is why InitPage
                // tests btnSelectedRefund before using it.
                btnRefund = tab.Find("btn_refund").GetComponent<Button>();
                btnSelectedRefund = tab.Find("btn_refund/selected").gameObject;
                btnRefund.onClick.AddListener(BtnRefundOnClick);

            }

            // Sends a pay-show tracking event with the label "tableoffgb" each time the view is
            // initialized.
            MonoSingleton<GAHelper>.Instance.TrackPayShow("tableoffgb");
        }

        // 界面的OnEnable
        protected override void OnEnable()
        {
            base.OnEnable();

            //隐藏退款按钮
            if (Singleton<DiscountStoreMgr>.Instance.GetTeHuiInfo().refundCardInfoList == null)
                btnRefund.gameObject.SetActive(false);
        }

        // 动画完成后执行事件
        protected override void AniFinsh()
        {
            // This runs after the opening animation, so the refund cells are filled from the
            // manager's current data before the page is chosen.
            TeHuiInfoResult tehuiInfo = Singleton<DiscountStoreMgr>.Instance.GetTeHuiInfo();
            UpdateRefundInfo(tehuiInfo.refundCardInfoList);

            var pageIndex = Singleton<DiscountStoreMgr>.Instance.GetStoreCurPageIndex();
            InitPage(pageIndex);
        }

        private void InitPage(int pageIndex)
        {

            if (btnSelectedRefund)
            {
                // Page index 4 is the value that shows the refund marker and panel. For example,
                // if GetStoreCurPageIndex returns 4, both are shown; any other index hides both.
                btnSelectedRefund.SetActive(pageIndex == 4);
            }

            panelRefimd.SetActive(pageIndex == 4);

        }


        // 更新退款界面信息
        public void UpdateRefundInfo(List<RefundInfo> showBaseCardInfoList)
        {
            // A null list returns without touching the cells, so they keep whatever state they
            // already had.
            if (showBaseCardInfoList != null)
            {
                // There are exactly three cells, item_refund_0 to item_refund_2. With a two-entry
                // list, item_refund_2 is hidden, and entries past the third are ignored.
                for (int i = 0; i < 3; i++)
                {
                    var itemCellName = "item_refund_" + i;
                    var itemCell = panelRefimd.transform.Find(itemCellName).gameObject;
                    // 道具信息
                    if (i >= showBaseCardInfoList.Count)
                    {
                        itemCell.SetActive(false);
                    }
                    else
                    {
                        RefundInfo refundInfo = showBaseCardInfoList[i];
                        // A null entry hides its cell instead of being passed on to ShowItemInfo.
                        if (refundInfo == null)
                        {
                            itemCell.SetActive(false);
                        }
                        else
                        {
                            var productInfo = refundInfo.productInfo;
                            itemCell.SetActive(true);
                            ShowItemInfo(itemCell, refundInfo.pic, productInfo, refundInfo.tip);

                        }
                    }
                }
            }
        }


        void ShowItemInfo(GameObject itemCell, string picpath, ProductInfo productInfo, string tips = null)
        {
            GameObject free_reward = itemCell.transform.Find("img_free_reward").gameObject;
            free_reward.GetComponent<URLRawImage>().ImgUrl = picpath;
            free_reward.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
            itemCell.transform.Find("txt_item_desc").GetComponent<Text>().text = productInfo.desc;
            GameObject btn_buy_big = itemCell.transform.Find("btn_buy_big").gameObject;
            itemCell.transform.Find("btn_buy_big/rmb_price").GetComponent<Text>().text = productInfo.price;
            // Old listeners are removed first because every refresh after a purchase calls this
            // again; without the removal the handlers would stack and one click would start
            // several buys.
            btn_buy_big.GetComponent<Button>().onClick.RemoveAllListeners();
            btn_buy_big.GetComponent<Button>().onClick.AddListener(()=>{
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // The lambda captures the productInfo passed in this call, so the button buys the
                // product from the latest refresh.
                MonoSingleton<StoreMgr>.Instance.BuyProduct(productInfo.buy_type, productInfo.id, productInfo.price, productInfo.name, "1",
                    "", SKProductType.XYNormal);
            });
            var itemTips = itemCell.transform.Find("ImgTips");
            // A null tips string hides the badge; any other value shows it with that text.
            if (tips != null)
            {
                itemTips.gameObject.SetActive(true);
                itemTips.Find("Text").GetComponent<Text>().text = tips;
            }
            else
            {
                itemTips.gameObject.SetActive(false);
            }
        }

        protected override void RegisteWrongTipButtonOnClicked()
        {
            // Closes the window before running the base handling.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDiscountStoreView>();
            base.RegisteWrongTipButtonOnClicked();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        // 添加事件监听
        public override void OnAddListener()
        {
            // Both delivery message names share one handler. Each registration here is matched by
            // an unregister in OnRemoveListener, so no handler outlives the view.
            EventCenter.Instance.Register(1303, DiscountStoreSdkPayResultHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);

        }

        // 移除事件监听
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(1303, DiscountStoreSdkPayResultHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);

        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        // 销毁界面
        protected void CloseDiscountStoreView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDiscountStoreView>();
        }

        // 显示窗口
        protected void ShowDiscountStoreWindow()
        {
            storeWindow.SetActive(true);
            mask.SetActive(true);
        }

        private void BtnRefundOnClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            BtnCallBack("refund");
        }

        private void BtnCallBack(string key)
        {
            // Only the key "refund" shows the marker and the panel; any other key hides both.
            btnSelectedRefund.SetActive(key == "refund");
            panelRefimd.SetActive(key == "refund");
        }

        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            // 购买完成后，重新刷新一遍
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
        }

        // SDK支付回调
        protected void DiscountStoreSdkPayResultHandler(string param)
        {
            // param must hold at least two '#'-separated fields, with an integer in the first. For
            // example, "0#x" gives code 0 and a refresh, while a nonzero code is only logged.
            var strParamList = param.Split('#');
            int iReturnCode = Int32.Parse(strParamList[0]);
            QDebug.Log("DiscountStoreSdkPayResultHandler------>in! code=" + iReturnCode + " result1=" + strParamList[1]);

            // 重新请求一下购买列表信息
            if (iReturnCode == 0)
            {
                // 购买完成后，重新刷新一遍
                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
            }
        }
    }
}
