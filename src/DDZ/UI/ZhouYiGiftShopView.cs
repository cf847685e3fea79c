/*
 * Pop-up shop window that shows three gift panels with a shared countdown, plus the data types for
 * the activity list and several activity replies. When opened, the window wires up its panels and
 * asks ZhouyiGiftShopInfoManager for data. When that manager raises ZhouYiGiftUIUpdateViewInfo,
 * UpdateViewInfo refreshes prices, decides from startTimeStamp and now whether buying is open, and
 * restarts a one-second countdown coroutine. When the countdown runs out, the window closes if
 * buying was open. Otherwise it asks for data again, and the resulting update starts a new cycle.
 * Act and Welfare turn an object-typed hasReward into a bool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ZhouYiGiftShopView: UIAniBaseView
    {
        /// <summary>
        /// Filled in the same order as the Init indices 0, 1, 2, so SetSelectItem can use a panel's
        /// index as its position here. The capacity of 4 is only a pre-size.
        /// </summary>
        List<ZhouYiGiftPanel> panelList = new List<ZhouYiGiftPanel>(4);
        private Button closeBtn;

        private Button ruleBtn;
        private Button btn_x;
        private Transform ContentRoot;
        /// <summary>
        /// Finds child objects by fixed paths, so renaming a child breaks this with a
        /// NullReferenceException. The data request comes last, after every field that
        /// UpdateViewInfo reads has been assigned.
        /// </summary>
        public override void initView()
        {
            // Pairs with the "hall" report sent in OnDisable, marking entry to and exit from this
            // window.
            EventCenter.Instance.SendEvent(EventType.ClickBtnReportEvent,"hall_zixuanlibao");
            ContentRoot = transform.Find("ContentRoot");
            closeBtn = ContentRoot.Find("close").GetComponent<Button>();
            btn_x = ContentRoot.Find("bg_img/btn_x").GetComponent<Button>();
            ruleBtn = ContentRoot.Find("bg_img/guide_img").GetComponent<Button>();
            timeObj = ContentRoot.Find("bg_img/countDown_img").gameObject;
            leftTimeTxt = timeObj.transform.Find("Text").GetComponent<Text>();

            // The select panel receives this view so it can reach back into it.
            selectPanel = transform.Find("SelectPanel").gameObject.TryAddComponent<ZhouYiGiftSelectPanel>();
            selectPanel.Init(this);

            haohuaPanel = ContentRoot.Find("bg_img/haohua").gameObject.TryAddComponent<ZhouYiGiftPanel>();
            zunguiPanel = ContentRoot.Find("bg_img/zungui").gameObject.TryAddComponent<ZhouYiGiftPanel>();
            zhizunPanel = ContentRoot.Find("bg_img/zhizun").gameObject.TryAddComponent<ZhouYiGiftPanel>();
            // These indices must match the order of panelList, because SetSelectItem uses them as
            // list positions.
            haohuaPanel.Init(0, this);
            zunguiPanel.Init(1, this);
            zhizunPanel.Init(2, this);
            
            panelList.Add(haohuaPanel);
            panelList.Add(zunguiPanel);
            panelList.Add(zhizunPanel);

            ruleBtn.onClick.AddListener(OpenRule);
            btn_x.onClick.AddListener(CloseView);
            MonoSingleton<ZhouyiGiftShopInfoManager>.Instance.SendMsg();
        }
        void Update()
        {
        }
         
        /// <summary>
        /// Counts down from closeSec to 0 inclusive, so it writes closeSec+1 labels about one
        /// second apart. Example: 3725 gives sec 5, min 62%60=2 and hour 1, shown as "01:02:05".
        /// Hours do not wrap, so 90000 shows "25:00:00". A negative closeSec skips the loop and
        /// goes straight to the final branch.
        /// </summary>
        IEnumerator StartTimeCountDown(int closeSec)
        {
            for (int i = closeSec; i >= 0; i--)
            {
                int all = i;
                int sec = all % 60;
                int min = all / 60 % 60;
                int hour = all / 3600;
                string secStr = sec < 10 ? "0" + sec : sec.ToString();
                string minStr = min < 10 ? "0" + min : min.ToString();
                string hourStr = hour < 10 ? "0" + hour : hour.ToString();
                
                // isBuyTime picks the label: time left until the end while buying is open, time
                // left until the start otherwise.
                if(isBuyTime)
                    leftTimeTxt.text = "距结束：" + "<color=#FF6E47>" + hourStr + ":" + minStr + ":" + secStr + "</color>";
                else
                    leftTimeTxt.text ="距开始：" + "<color=#FF6E47>" + hourStr + ":" + minStr + ":" + secStr + "</color>";
                
                // WaitForSeconds uses scaled time, so changing Time.timeScale changes how fast the
                // timer runs.
                yield return new WaitForSeconds(1f);
            }

            // End of the buying period: show the tip and close the window.
            if (isBuyTime)
            {
                GameCommon.ShowTips("活动已结束");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ZhouYiGiftShopView>();
            }
            else
            {
                // Start time reached: ask for fresh data. The update event that follows recomputes
                // isBuyTime and starts the next countdown.
                MonoSingleton<ZhouyiGiftShopInfoManager>
                    .Instance.SendMsg();
            }
        }
        /// <summary>
        /// Buttons are grayed out whenever buying has not opened yet.
        /// </summary>
        private void SetBtnState()
        {
            haohuaPanel.SetBtnGray(!isBuyTime);
            zunguiPanel.SetBtnGray(!isBuyTime);
            zhizunPanel.SetBtnGray(!isBuyTime);
        }
        /// <summary>
        /// Stops the countdown so a hidden window does not later close itself or send another
        /// request.
        /// </summary>
        protected override void OnDisable()
        {
            EventCenter.Instance.SendEvent(EventType.ClickBtnReportEvent,"hall");
            base.OnDisable();
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
        }
        /// <summary>
        /// Registrations here are undone one for one in OnRemoveListener. Without that, a closed
        /// window would keep receiving events.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventType.ZhouYiGiftUIUpdateViewInfo, UpdateViewInfo);
            EventCenter.Instance.Register(EventType.SdkPayResult, ZhouyiGiftSdkPayResultHandler);
            MonoSingleton<EvmeTia.GAManager>.Instance.track("zixuanlibao");
        }
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventType.ZhouYiGiftUIUpdateViewInfo, UpdateViewInfo);
            EventCenter.Instance.Unregister(EventType.SdkPayResult, ZhouyiGiftSdkPayResultHandler);
        }
        /// <summary>
        /// With no gifts, the window closes once the close sound finishes, shows a tip and asks the
        /// lobby to refresh its activity icons. Otherwise the remaining time is computed. Example:
        /// startTimeStamp 1000 and now 900 give isBuyTime false and closeSec 100. With now 1200 and
        /// endTimeStamp 5000, it gives true and 3800.
        /// </summary>
        public void UpdateViewInfo()
        {
            if (MonoSingleton<ZhouyiGiftShopInfoManager>.Instance.zhouyiGiftInfo.gifts.Count == 0)
            {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ZhouYiGiftShopView>();
                });
                GameCommon.ShowTips("活动已关闭");
                MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo();
                
                return;
            }
            timeDownFinish = false;
            // Prices are refreshed before isBuyTime changes. SetBtnState, which depends on
            // isBuyTime, runs after it.
            haohuaPanel.SetPriceAndLimit();
            zunguiPanel.SetPriceAndLimit();
            zhizunPanel.SetPriceAndLimit();
            isBuyTime = MonoSingleton<ZhouyiGiftShopInfoManager>.Instance
                            .zhouyiGiftInfo.startTimeStamp <=
                        MonoSingleton<ZhouyiGiftShopInfoManager>.Instance
                            .zhouyiGiftInfo.now;
            int closeSec =0 ;
            if (isBuyTime)
            {
                closeSec = MonoSingleton<ZhouyiGiftShopInfoManager>.Instance
                    .zhouyiGiftInfo.endTimeStamp
                           - MonoSingleton<ZhouyiGiftShopInfoManager>.Instance.zhouyiGiftInfo.now;
            }
            else
            {
                closeSec = MonoSingleton<ZhouyiGiftShopInfoManager>.Instance
                    .zhouyiGiftInfo.startTimeStamp
                           - MonoSingleton<ZhouyiGiftShopInfoManager>.Instance.zhouyiGiftInfo.now;
            }
            
            // Stops any earlier countdown so only one coroutine writes leftTimeTxt and makes the
            // end-of-time decision.
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
            _coroutine = StartCoroutine(StartTimeCountDown(closeSec));
            SetBtnState();
            ShowRecommendedTips();
        }

        /// <summary>
        /// The window closes, and the banner ad is hidden, only after the close sound's callback
        /// runs.
        /// </summary>
        void CloseView()
        {
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ZhouYiGiftShopView>();
                EventCenter.Instance.SendEvent(EventType.HideBannerAd);
            });
        }

        void OpenRule()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZhouYiGiftRuleView>();
        }

        /// <summary>
        /// Forwards the panel and item indices unchanged to the select panel.
        /// </summary>
        public void ShowSelectPanel(int panelIdx, int itemIdx)
        {
            selectPanel.Show(panelIdx, itemIdx);
        }

        /// <summary>
        /// flag is a position in panelList. A value outside 0 to 2 makes the List indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetSelectItem(int flag, int itemIdx, int selectIdx)
        {
            panelList[flag].SetItem(itemIdx, selectIdx);

        }

        /// <summary>
        /// Reads the text before the first '#' as an integer. int.Parse throws a FormatException if
        /// that text is not numeric.
        /// </summary>
        protected void ZhouyiGiftSdkPayResultHandler(string param)
        {
            int code = int.Parse(param.Split('#')[0]);
        }

        private ZhouYiGiftPanel haohuaPanel;
        private ZhouYiGiftPanel zunguiPanel;
        private ZhouYiGiftPanel zhizunPanel;
        private ZhouYiGiftSelectPanel selectPanel;

        private Text leftTimeTxt;
        private GameObject timeObj;

        private Coroutine _coroutine;
        
        /// <summary>
        /// Set only by UpdateViewInfo. It drives the countdown label, the end-of-time branch and
        /// the button graying.
        /// </summary>
        private bool isBuyTime = false;
        private bool timeDownFinish = false;
        private bool _isSendGa = false;

        /// <summary>
        /// Parses each gift's price string into an int and passes the list, with ContentRoot as the
        /// parent, to GiftRecommendMgr. A price such as "6.5" would make int.Parse throw. Empty
        /// gifts take the same close path as UpdateViewInfo.
        /// </summary>
        public void ShowRecommendedTips()
        {
            if (MonoSingleton<ZhouyiGiftShopInfoManager>.Instance.zhouyiGiftInfo.gifts.Count == 0)
            {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ZhouYiGiftShopView>();
                });
                GameCommon.ShowTips("活动已关闭");
                MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo();
                return;
            }
            if(MonoSingleton<ZhouyiGiftShopInfoManager>.Instance.zhouyiGiftInfo.gifts!=null)
            {
                var  giftIds = new List<int>();
                for (int i = 0; i < MonoSingleton<ZhouyiGiftShopInfoManager>.Instance.zhouyiGiftInfo.gifts.Count; i++)
                {
                    giftIds.Add(int.Parse(MonoSingleton<ZhouyiGiftShopInfoManager>.Instance.zhouyiGiftInfo.gifts[i].price));
                }
                Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(ContentRoot,giftIds,GiftType.MondayAutoGift);

            }
        }
    }

    public class Act
    {
        public string actId { get; set; }
        public string originActId { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string url { get; set; }
        public string typeId { get; set; }
        public object hasReward { get; set; }
        /// <summary>
        /// Nullable, so an absent or null value stays null instead of becoming 0.
        /// </summary>
        public int? fakeWxAct { get; set; }
        
        /// <summary>
        /// null gives false. An int gives true only when it is 0, so 0 means true and 1 means
        /// false. A bool passes through as is. Any other type, such as a string, gives false.
        /// </summary>
        public bool hasRewardBool
        {
            get { 
                        if (hasReward == null) {
                            return false; // 或者其他默认值
                        }
                        if (hasReward is int intValue) {
                            return intValue == 0;
                        }
                        return hasReward is bool boolValue && boolValue;
            }
        }
    }
    
    /// <summary>
    /// Unlike Act and Welfare, hasReward is a plain bool, so a non-bool value here fails to bind.
    /// </summary>
    public class Proclaim
    {
        public string actId { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string typeId { get; set; }
        public bool hasReward { get; set; }
    }
    public class Welfare
    {
        public string actId { get; set; }
        public string burialId { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string typeId { get; set; }
        public object hasReward { get; set; }
        
        /// <summary>
        /// Same conversion as Act.hasRewardBool: null is false, int 0 is true, a bool passes
        /// through, and anything else is false.
        /// </summary>
        public bool hasRewardBool
        {
            get
            {
                if (hasReward == null)
                {
                    return false; // 或者其他默认值
                }
                if (hasReward is int intValue)
                {
                    return intValue == 0;
                }
                return hasReward is bool boolValue && boolValue;
            }
        }
    }
    /// <summary>
    /// The activity list is split into three groups, each read separately.
    /// </summary>
    public class ListNew
    {
        public List<Act> act { get; set; }
        public List<Proclaim> proclaim { get; set; }
        public List<Welfare> welfare { get; set; }
    }

    public class ActWxResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }
        public ListNew activityList { get; set; }
    }
    /// <summary>
    /// Public fields rather than properties. Newtonsoft binds public fields as well.
    /// </summary>
    public class ProclaimItem
    {
        public string proclaimDesc;
        public string proclaimPic;
        public string proclaimContent;
    }

    public class ProclaimResult
    {
        public string actId;
        public string errmsg;
        public ProclaimItem result;
        public int errcode;
    }

    /// <summary>
    /// Bare outcome with no payload.
    /// </summary>
    public class ActWxActivityOutResult
    {
        public string actId;
        public int errcode;
        public object errmsg;
    }
    public class ActWxActivityInfoOutResult
    {
        public string actId;
        public int errcode;
        public object errmsg;
        public RmbProductPackageResult result;
    }

    /// <summary>
    /// Single product package: a store product, texts, image URLs and a canBuy flag.
    /// </summary>
    public class RmbProductPackageResult
    {
        public StoreProductItem product;
        public string tips;
        public string packageDesc;
        public string headerUrl;
        public string productsUrl;
        public string btnUrl;
        public bool canBuy;
    }
}
