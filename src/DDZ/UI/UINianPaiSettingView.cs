/*
 * Shows the cuopai switch setting with the item's count, icon and price, and lets the user pick a
 * mode or buy the item. initView finds widgets by fixed hierarchy paths, wires the buttons, and
 * copies XLManager's cuopaiSwitch into both initState and state. The Shoudong and Zidong buttons
 * change only state; ClickConfirm sends the switch just when state differs from initState. The
 * item count follows UpdateCuoPaiItem, registered in initView and unregistered in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    public class UINianPaiSettingView : UIAniBaseView
    {
        Button buttonClose, buttonBuy, buttonShoudong, buttonZidong, buttonConfirm;
        Text itemCount,priceTxt;
        URLRawImage icon;
        int state;     // 0 - 界面当前 自动  ,1 - 界面 手动， 只在界面确定时响应操作
        int initState; // 0 - 自动搓牌，1 - 手动搓牌
        /// <summary>
        /// Every path must match the prefab hierarchy: Transform.Find returns null for a missing
        /// path, and the GetComponent call on it then throws.
        /// </summary>
        public override void initView()
        {
            buttonClose = transform.Find("ContentRoot/BgParent/btn_x").GetComponent<Button>();
            buttonShoudong = transform.Find("ContentRoot/BgParent/contentBg/Button_shoudong").GetComponent<Button>();
            buttonZidong = transform.Find("ContentRoot/BgParent/contentBg/Button_zidong").GetComponent<Button>();
            buttonConfirm = transform.Find("ContentRoot/BgParent/btn_confirm").GetComponent<Button>();
            buttonBuy = transform.Find("itemJPQ/btnBuy").GetComponent<Button>();
            itemCount = transform.Find("ContentRoot/BgParent/bg1/num").GetComponent<Text>();
            priceTxt = transform.Find("itemJPQ/btnBuy/Price").GetComponent<Text>();
            icon = transform.Find("itemJPQ/Icon").GetComponent<URLRawImage>();
            buttonClose.onClick.AddListener(ClickCancel);
            buttonBuy.onClick.AddListener(ClickBuy);
            buttonShoudong.onClick.AddListener(ClickShouDong);
            buttonZidong.onClick.AddListener(ClickZiDong);
            buttonConfirm.onClick.AddListener(ClickConfirm);

            itemCount.text = MonoSingleton<XLManager>.Instance.cuopaiItemCount.ToString();
            icon.ImgUrl = MonoSingleton<XLManager>.Instance.nianpaiProductInfo.cuopaiProductInfo.pic;
            priceTxt.text = MonoSingleton<XLManager>.Instance.nianpaiProductInfo.cuopaiProductInfo.price.ToString();
            initState = XLManager.Instance.cuopaiSwitch;
            state = XLManager.Instance.cuopaiSwitch;
            // The button for the current mode is made non-interactable: switch 0 disables Zidong
            // and leaves Shoudong clickable, and switch 1 does the reverse, as the click handlers
            // also do.
            if (XLManager.Instance.cuopaiSwitch == 0)
            {
                buttonShoudong.interactable = true;
                buttonZidong.interactable = false;
            }
            else
            {
                buttonShoudong.interactable = false;
                buttonZidong.interactable = true;
            } 
            EventCenter.Instance.Register(EventEnum.UpdateCuoPaiItem, RefreshItemCount);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            
            
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.Unregister(EventEnum.UpdateCuoPaiItem, RefreshItemCount);
        }

        void RefreshItemCount()
        {
            itemCount.text = MonoSingleton<XLManager>.Instance.cuopaiItemCount.ToString();
        }

        /// <summary>
        /// Sends only a real change: with initState 0, picking Shoudong sets state 1 and sends it,
        /// while picking Shoudong then Zidong before confirming sends nothing. The window closes in
        /// both cases.
        /// </summary>
        void ClickConfirm()
        {
            if (initState != state)
            {
                MonoSingleton<XLManager>.Instance.SendNianPaiSwitch(state);
                GameCommon.ShowTips("修改成功");
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UINianPaiSettingView>();
        }

        /// <summary>
        /// Marks manual mode in state and records the choice with the current room id.
        /// </summary>
        void ClickShouDong()
        {
            buttonShoudong.interactable = false;
            buttonZidong.interactable = true;
            state = 1;

            string[] _params1 = new string[] { "card1", "table", "card2", "cuopai", "card3", "0", "card4", MonoSingleton<RoomMgr>.Instance.curRoomId.ToString() };
            GAManager.Instance.track(GAManager.EventType.game, "matchClick", _params1);
        }

        void ClickZiDong()
        {
            buttonShoudong.interactable = true;
            buttonZidong.interactable = false;
            state = 0;

            string[] _params1 = new string[] { "card1", "table", "card2", "cuopai", "card3", "1", "card4", MonoSingleton<RoomMgr>.Instance.curRoomId.ToString() };
            GAManager.Instance.track(GAManager.EventType.game, "matchClick", _params1);
        }

        /// <summary>
        /// Closing discards any unconfirmed state change, since nothing is sent.
        /// </summary>
        void ClickCancel()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UINianPaiSettingView>();
        }

        /// <summary>
        /// The price must format as an integer text, since each check parses it with int.Parse.
        /// When diamonds cover the price, the item is exchanged directly with quantity "1" and the
        /// exchange is recorded; otherwise a payment-method query is sent for the "shop" with the
        /// product details. For example, a price of 30 with 20 diamonds takes the query path.
        /// </summary>
        void ClickBuy()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            var tInfo = MonoSingleton<XLManager>.Instance.nianpaiProductInfo;

            if (UserData.Instance.diamond >= int.Parse(tInfo.cuopaiProductInfo.price.ToString()))
            {
                MonoSingleton<StoreMgr>.Instance.ExchangeProductWithAppInfo(tInfo.cuopaiProductInfo.productId,
                                                                            tInfo.cuopaiProductInfo.price.ToString(),
                                                                            tInfo.cuopaiProductInfo.displayName,
                                                                            "1",
                                                                            tInfo.cuopaiProductInfo.appInfo);
                MonoSingleton<GAHelper>.Instance.GAExchange(tInfo.cuopaiProductInfo.productId,
                                                    tInfo.cuopaiProductInfo.price.ToString(),
                                                      "1", tInfo.cuopaiProductInfo.buyType);
            }
            else
            {
                var _extraParam = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(tInfo.cuopaiProductInfo.buyType,
                                                                                tInfo.cuopaiProductInfo.productId,
                                                                                tInfo.cuopaiProductInfo.displayName,
                                                                                tInfo.cuopaiProductInfo.price.ToString(),
                                                                                tInfo.cuopaiProductInfo.pic,
                                                                                tInfo.cuopaiProductInfo.appInfo,
                                                                                "1", "");
                MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(int.Parse(tInfo.cuopaiProductInfo.price.ToString()), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", _extraParam);

            }
        }
    }
}
