/*
 * Shows the one-purchase offer popup and reads every value from UIOnePurchaseMgr's stored reply.
 * initView looks up the close button, buy button and title text by path, wires their clicks and
 * logs a gift-show analytics event. While enabled, the view listens for the SDK pay result. Buying
 * goes through StoreMgr.BuyProduct, and a result code of 0 logs success and closes the window.
 * ShowRewards fills the reward icon, description and count lists by position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIOnePurchaseView : UIAniBaseView
    {
        private const string Btn_close_path = "ContentRoot/btn_x";
        private const string Btn_buy_path = "ContentRoot/Button";

        private const string Text_text1_path = "ContentRoot/SCLB/BG2/BG31/text1";
        private const string Text_text2_path = "ContentRoot/SCLB/BG2/BG32/text2";
        private const string Text_text3_path = "ContentRoot/SCLB/BG2/BG33/text3";
        private const string Text_text4_path = "ContentRoot/SCLB/BG2/BG34/text4";

        private const string Text_count1_path = "ContentRoot/SCLB/BG2/BG31/txt_count";
        private const string Text_count2_path = "ContentRoot/SCLB/BG2/BG32/txt_count";
        private const string Text_count3_path = "ContentRoot/SCLB/BG2/BG33/txt_count";
        private const string Text_count4_path = "ContentRoot/SCLB/BG2/BG34/txt_count";


        private const string rawImage_path_1 = "ContentRoot/SCLB/BG2/BG31/Reward01";
        private const string rawImage_path_2 = "ContentRoot/SCLB/BG2/BG32/Reward02";
        private const string rawImage_path_3 = "ContentRoot/SCLB/BG2/BG33/Reward03";
        private const string rawImage_path_4 = "ContentRoot/SCLB/BG2/BG34/Reward04";

        private Button btn_x;
        private Button btn_buy;
        private Text text1;
        private Text text2;
        private Text text3;
        private Text text4;
        private Text textCount1;
        private Text textCount2;
        private Text textCount3;
        private Text textCount4;
        private Text originalPrice;
        private Text price;
        private Text discount;
        private URLRawImage rawImage_1;
        private URLRawImage rawImage_2;
        private URLRawImage rawImage_3;
        private URLRawImage rawImage_4;

        /// <summary>
        /// ShowRewards indexes these three lists by reward position, so each needs at least as many
        /// entries as the offer has rewards.
        /// </summary>
        public List<URLRawImage> rawImageList = new List<URLRawImage>();
        public List<Text> textList = new List<Text>();
        public List<Text> textCountList = new List<Text>();

        private Text time;

        public override void initView()
        {
            base.initView();
            btn_x = transform.Find(Btn_close_path).GetComponent<Button>();
            btn_buy = transform.Find(Btn_buy_path).GetComponent<Button>();
            time = transform.Find("ContentRoot/time").GetComponent<Text>();
            btn_x.onClick.AddListener(CloseView);
            btn_buy.onClick.AddListener(buyFunc);
            // Dereferences info.productInfo with no null check, so the manager must already hold a
            // reply with an offer before this view is built.
            MonoSingleton<GAHelper>.Instance.GAGiftShow("yifengou",MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info.productInfo.id,MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info.productInfo.price);
        }

        protected override void OnEnable()
        {
            EventCenter.Instance.SendEvent(EventIDEnum.EVENT_FIREBASE_FUB, "hall_yifengou");
            base.OnEnable();
            // Set on every enable, so reopening the view shows the title of the latest stored
            // reply.
            time.text = MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info.title;
            // Registered here and unregistered in OnDisable, so pay results are handled only while
            // the view is enabled.
            EventCenter.Instance.Register(EventIDEnum.EVENT_ONEPURCHASE_SDK_PAY_RESULT, OnePurchaseSdkPayResultHandler);
        }

        protected override void OnDisable()
        {
            EventCenter.Instance.SendEvent(EventIDEnum.EVENT_FIREBASE_FUB, "hall");

            base.OnDisable();
            EventCenter.Instance.Unregister(EventIDEnum.EVENT_ONEPURCHASE_SDK_PAY_RESULT, OnePurchaseSdkPayResultHandler);
        }

        private void CloseView()
        {
            // The window closes and ONE_PURCHASE_CLOSED is sent only inside the callback passed
            // along with the close sound.
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIOnePurchaseView>();
                EventCenter.Instance.SendEvent(EventIDEnum.ONE_PURCHASE_CLOSED);
            });
        }

        private void ShowRewards()
        {
            int index = 0;
            foreach (var item in MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info.rewards)
            {
                rawImageList[index].ImgUrl = item.pic;
                var countStr = item.count.ToString();
                if (item.itemId == "user:chip")
                {
                    // Chip counts of 10000 or more are shown in units of 万 using integer division,
                    // so 125000 becomes "12万" and the label reads "x12万", while 9999 stays "9999".
                    if (item.count / 10000 > 0)
                    {
                        countStr = (item.count / 10000).ToString() + "万";
                    }
                    else
                    {
                        countStr = item.count.ToString();
                    }
                }
                textList[index].text = item.desc;
                textCountList[index].text = "x" + countStr;
                index++;
            }
        }

        private void buyFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // With no offer there is nothing to buy, though the click sound has already played.
            if (MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info == null)
            {
                return;
            }

            // Product type, id, price and name all come from the stored offer; the analytics click
            // is logged only after BuyProduct has been called.
            MonoSingleton<StoreMgr>.Instance.BuyProduct(MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info.productInfo.buy_type, MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info.productInfo.id, MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info.productInfo.price,
                MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info.productInfo.name, "1", "", SKProductType.XYNormal);
            MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("yifengou",MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info.productInfo.id,MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info.productInfo.price);
        }

        protected void OnePurchaseSdkPayResultHandler(string param)
        {
            // The param holds '#'-separated fields whose first is the result code; int.Parse
            // throws if that field is not an integer.
            int code = int.Parse(param.Split('#')[0]);
            // Only code 0 is acted on; any other code leaves the window open.
            if (code == 0)
            {
                // Unlike initView, every level is null-checked here, so a missing offer skips the
                // analytics call but still allows the close.
                if (MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo != null && MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info != null && MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info.productInfo != null)
                {
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("yifengou", MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info.productInfo.id, MonoSingleton<UIOnePurchaseMgr>.Instance.onePurchaseInfo.info.productInfo.price);
                }
                // Checked so that CloseWindow is called only while this window is active.
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIOnePurchaseView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIOnePurchaseView>();
                }
            }
        }
    }
}
