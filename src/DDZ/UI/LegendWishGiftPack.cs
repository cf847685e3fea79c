/*
 * Displays up to three paid gift packs from LegendWishMgr.legendWishGiftPackResult in fixed slots,
 * with a countdown of the offer's remaining time. Opening sends a gift-pack request and renders
 * the cached result, and UI_LEGENDWISH_UPDATE_GIFT_PACK reruns RefreshUI. RefreshUI fills or hides
 * each slot, wires its buy button and restarts the single countdown coroutine. A successful
 * payment for a listed product re-requests the gift packs and the general LegendWish info.
 * OnDestroy drops both event handlers and stops the coroutine.
 */
using Coffee.UIEffects;
using System;
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class LegendWishGiftPack : UIAniBaseView
    {
        private List<MButton> ButtonList = new List<MButton>();
        public RectTransform m_item1_RectTransform;
        public RectTransform m_item2_RectTransform;
        public RectTransform m_item3_RectTransform;
        public Text m_openTimeTxt_Text;
        /// <summary>
        /// The three slot transforms in display order; InitView fills this list, and product i goes
        /// into slot i.
        /// </summary>
        List<RectTransform> productList;
        /// <summary>
        /// Handle of the running countdown, kept so RefreshUI and OnDestroy can stop it; at most
        /// one is started at a time.
        /// </summary>
        Coroutine _tCoroutine;
        /// <summary>
        /// One-second wait created once in InitView and yielded on every tick, so ticking creates
        /// no new wait objects.
        /// </summary>
        WaitForSeconds _forSeconds;
        /// <summary>
        /// Prefix put before the formatted remaining time in m_openTimeTxt_Text.
        /// </summary>
        string bottomTxt = "剩余时间：";
        private enum MButtonEventID
        {
            btn_close = 1,
            btn_rule = 2,
        }

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_item1_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_item2_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_item3_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_openTimeTxt_Text = runtimeComponents.CurrentObject() as Text;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Counts down because RemoveButtonListener removes each entry from ButtonList during
            // the loop.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_LEGENDWISH_UPDATE_GIFT_PACK, RefreshUI);
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, BuySuccess);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_LEGENDWISH_UPDATE_GIFT_PACK, RefreshUI);
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySuccess);
        }
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
            if (_tCoroutine != null)
            {
                StopCoroutine(_tCoroutine);
                _tCoroutine = null;
            }
        }
        public override void OnAddListener()
        {

        }
        public override void OnRemoveListener()
        {

        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    GameCommon.ColorDebug("fenrovia say btn_close");
                    CloseView();
                    break;
                // Opens UICommonRule only when a rule config entry keyed legendWishGiftPack
                // exists; a missing title or content key leaves that field at its default.
                case (int)MButtonEventID.btn_rule:
                    {
                        GameCommon.ColorDebug("fenrovia say btn_rule");
                        BaseConfigItem config;
                        if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out config, "legendWishGiftPack"))
                        {
                            CommonRuleViewData commonRuleViewData = new CommonRuleViewData();
                            if (config.TryGetString(out string str, "title"))
                            {
                                commonRuleViewData.title = str;
                            }
                            if (config.TryGetString(out str, "content"))
                            {
                                commonRuleViewData.content = str;
                            }
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, commonRuleViewData);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// The wait object and slot list are built before RefreshUI, which needs both. Clearing
        /// first keeps the list at exactly three entries if InitView runs again.
        /// </summary>
        public void InitView()
        {
            _forSeconds = new WaitForSeconds(1);
            // 发送请求
            MonoSingleton<LegendWishMgr>.Instance.SendReqLegendWishGiftPack();
            if (null == productList)
            {
                productList = new List<RectTransform>();
            }
            productList.Clear();
            productList.Add(m_item1_RectTransform);
            productList.Add(m_item2_RectTransform);
            productList.Add(m_item3_RectTransform);
            RefreshUI();
        }
        public void SetView()
        {

        }

        void RefreshUI()
        {
            LegendWishGiftPackResult legendWishGiftPackResult = MonoSingleton<LegendWishMgr>.Instance.legendWishGiftPackResult;
            if (legendWishGiftPackResult == null)
            {
                return;
            }
            // 显示信息
            List<LegendWishGiftPackProduct> curShopList = legendWishGiftPackResult.products;
            if (curShopList == null)
            {
                return;
            }
            // Slots follow product order: with two products, slots 1 and 2 are filled and slot 3
            // is hidden; products past the third have no slot and are not shown.
            for (int i = 0; i < productList.Count; i++)
            {
                RectTransform item = productList[i];
                if (i < curShopList.Count)
                {
                    item.gameObject.SetActiveEx(true);
                    RefreshItem(item, curShopList[i]);
                }
                else
                {
                    item.gameObject.SetActiveEx(false);
                }
            }
            // Any countdown from an earlier refresh is stopped before a new one starts, so
            // repeated update events do not leave several coroutines writing the same text.
            if (_tCoroutine != null)
            {
                StopCoroutine(_tCoroutine);
                _tCoroutine = null;
            }
            _tCoroutine = StartCoroutine(CountDownFunction());
        }
        /// <summary>
        /// Binds the slot's widgets from its UIRuntimeComponents in list order (two name/icon/count
        /// groups, buy button, limit, price, gift image) and fills them from data.
        /// </summary>
        void RefreshItem(RectTransform item, LegendWishGiftPackProduct data)
        {
            UIRuntimeComponents itemRuntime = item.GetComponent<UIRuntimeComponents>();
            itemRuntime.Reset();
            Text txt_name1 = itemRuntime.CurrentObject() as Text;
            Image icon_prop1 = itemRuntime.CurrentObject() as Image;
            Text txt_num1 = itemRuntime.CurrentObject() as Text;
            Text txt_name2 = itemRuntime.CurrentObject() as Text;
            Image icon_prop2 = itemRuntime.CurrentObject() as Image;
            Text txt_num2 = itemRuntime.CurrentObject() as Text;
            UISoundButton btn_buy = itemRuntime.CurrentObject() as UISoundButton;
            Text txt_limit = itemRuntime.CurrentObject() as Text;
            Text txt_price = itemRuntime.CurrentObject() as Text;
            Image img_gift = itemRuntime.CurrentObject() as Image;
            List<LegendWishRewardInfo> itemsList = data.items;
            // data.items must hold at least two entries, or the indexing throws. The second reward
            // (index 1) fills the first name/icon/count group, and the first reward fills the
            // second group.
            var data2 = itemsList[1];
            var data1 = itemsList[0];
            if (data2 != null)
            {
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string name, data2.itemId, "noUnitName"))
                {
                    txt_name1.text = name + "：";
                }
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string path, data2.itemId, "imagePath"))
                {
                    GameCommon.LoadImage(icon_prop1, path);
                }
                txt_num1.text = $"x{data2.count}";
            }
            if (data1 != null)
            {
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string name, data1.itemId, "noUnitName"))
                {
                    txt_name2.text = name + "：";
                }
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string path, data1.itemId, "imagePath"))
                {
                    GameCommon.LoadImage(icon_prop2, path);
                }
                txt_num2.text = $"x{data1.count}";
            }
            txt_price.text = $"{data.price}元";
            txt_limit.text = $"限购：{data.remain}/{data.buyLimit}";
            // A sold-out pack (remain 0 or less) shows its gift image in gray; the limit text then
            // reads e.g. 0/1.
            if (data.remain <= 0)
            {
                img_gift.SetGray(true);
            }
            else
            {
                img_gift.SetGray(false);
            }
            // Listeners are reset on every refresh so that the click handler works with the
            // current data object.
            btn_buy.RemoveAllListeners();
            btn_buy.AddListener(() =>
            {
                string[] param = new string[4]
                {
                    "card1",
                    "giftPack",
                    "card2",
                    data.productId
                };
                // The analytics event is sent on every click, even for a sold-out pack. The
                // purchase starts only if data.remain is above zero at click time; otherwise a tip
                // is shown.
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "legendWish", param);
                if(data.remain > 0)
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(data.buyType, data.productId, $"{data.price}", data.name, "1", "", SKProductType.XYNormal);
                else  
                    GameCommon.ShowTips("已超过购买次数");
            }, playSfx: true);
        }

        /// <summary>
        /// Handles UI_GIFT_PAY_SUCCESS. Product ids not in the current list trigger no requests
        /// here; on a match, both requests are sent once and the scan stops.
        /// </summary>
        private void BuySuccess(string proId)
        {
            LegendWishGiftPackResult legendWishGiftPackResult = MonoSingleton<LegendWishMgr>.Instance.legendWishGiftPackResult;
            if (legendWishGiftPackResult == null)
            {
                return;
            }
            // 显示信息
            List<LegendWishGiftPackProduct> curShopList = legendWishGiftPackResult.products;
            if (curShopList == null)
            {
                return;
            }
            for (int i = 0; i < curShopList.Count; i++)
            {
                LegendWishGiftPackProduct itemData = curShopList[i];
                if (itemData.productId == proId)
                {
                    MonoSingleton<LegendWishMgr>.Instance.SendReqLegendWishGiftPack();
                    MonoSingleton<LegendWishMgr>.Instance.SendReqLegendWishInfo();
                    break;
                }
            }
        }

        void CloseView()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishGiftPack>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<LegendWishGiftPack>();
            }
        }
        /// <summary>
        /// Counts down from the result's countdown value, one tick per second, down to and
        /// including zero: a countdown of 3 shows 3, 2, 1 and 0, then the coroutine ends with the 0
        /// text. The result is read once at the start, so newer data takes effect only when
        /// RefreshUI restarts the coroutine.
        /// </summary>
        IEnumerator CountDownFunction()
        {
            LegendWishGiftPackResult legendWishGiftPackResult = MonoSingleton<LegendWishMgr>.Instance.legendWishGiftPackResult;
            if (legendWishGiftPackResult == null)
            {
                m_openTimeTxt_Text.text = "";
                yield break;
            }
            int seconds = legendWishGiftPackResult.countdown;
            while (seconds >= 0)
            {
                m_openTimeTxt_Text.text = bottomTxt + GameCommon.GetTimeFormatDayHourMin(seconds);
                seconds--;
                yield return _forSeconds;
            }
        }

    }
}
