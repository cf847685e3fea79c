/*
 * Shows a three-column gift purchase window: each column is filled from one entry of the gift
 * manager's reward list, with its coin amount, use count, price, discount badge and reward slots.
 * initView looks up every widget once and logs the pop-up. OnEnable then fills the columns, wires
 * the buttons, subscribes to the pay-success event and starts a countdown that closes the window
 * when it ends. A buy click records the column in _curClick and the turnplate count in the gift
 * manager. On pay success BuySucess reads both, logs the purchase and closes the related windows.
 * OnDisable undoes the event subscription and resets the manager's per-open state.
 */
using DDZ.Table;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Column 0 of the reward list is the left view, 1 the center and 2 the right. The list must
    /// hold at least three entries, or the Set*View calls index past its end.
    /// </summary>
    public class UIWXJBGiftView : UIBaseView
    {
        /// <summary>
        /// Paths are relative to this view's transform. Any prefab change to these node names makes
        /// transform.Find return null, and initView then fails on GetComponent.
        /// </summary>
        private const string btn_mask_path = "BgRoot/mask";
        private const string btn_x_path = "ContentRoot/root/btn_x";
        private const string btn_rule_path = "ContentRoot/root/logo_zi/btn_rule";

        /// <summary>
        /// Each column root holds btn_buy, wxjb_qipao and rewarditemList children, which initView
        /// looks up by name under the matching root.
        /// </summary>
        private const string leftview_path = "ContentRoot/root/leftview";
        private const string rightview_path = "ContentRoot/root/rightview";
        private const string centerView_path = "ContentRoot/root/centerView";

        private Button btn_mask, btn_x, btn_rule;

        //左
        private Transform leftview;
        private Text left_txt_coin;
        private Text left_txt_times;
        private Button left_btn_buy;
        /// <summary>
        /// Reward slots for each column, in prefab child order. A column can show no more
        /// non-detail-1 rewards than it has slots.
        /// </summary>
        private List<Transform> left_rewarditemList = new List<Transform>();
        private GameObject left_TipsObj;
        private GameObject left_discount;
        private Text left_discountTxt;


        //中
        private Transform centerView;
        private Text center_txt_coin;
        private Text center_txt_times;
        private Button center_btn_buy;
        private List<Transform> center_rewarditemList = new List<Transform>();
        private GameObject center_TipsObj;
        private GameObject center_discount;
        private Text center_discountTxt;


        //右
        private Transform rightview;
        private Text right_txt_coin;
        private Text right_txt_times;
        private Button right_btn_buy;
        private List<Transform> right_rewarditemList = new List<Transform>();
        private GameObject right_TipsObj;
        private GameObject right_discount;
        private Text right_discountTxt;

        private Text timeTxt;
        /// <summary>
        /// Handle of the running TimeCountDown coroutine. It is stored here but not stopped by any
        /// code in this class.
        /// </summary>
        private Coroutine coroutime;

        /// <summary>
        /// Tip bubbles of the columns whose reward entry has a non-empty desc, in left, center,
        /// right order. Update rotates through them so that one shows at a time.
        /// </summary>
        private List<GameObject> tipsObjArr = new List<GameObject>();
        /// <summary>
        /// Which buy button was clicked last: 0 left, 1 center, 2 right, -1 none yet. BuySucess
        /// reads it to pick the GA label and the reward entry.
        /// </summary>
        private int _curClick = -1;
        /// <summary>
        /// Set once per initView and passed to every GA pop-up call, so all events of one opening
        /// share the same source.
        /// </summary>
        private string _gaFromWhere; // GA: 页面来源（hall / table）

        /// <summary>
        /// 子类实现该方法
        /// </summary>
        public override void initView()
        {
            // The tip list is rebuilt by the Set*View calls in OnEnable, so it is emptied here
            // before any column adds to it.
            base.initView();
            tipsObjArr.Clear();
            btn_mask = transform.Find(btn_mask_path).GetComponent<Button>();
            btn_x = transform.Find(btn_x_path).GetComponent<Button>();
            btn_rule = transform.Find(btn_rule_path).GetComponent<Button>();

            //左
            leftview = transform.Find(leftview_path);
            // The coin and use-count texts sit under the numbered nodes 01, 02 and 03 beside the
            // column views, not inside leftview. Buy button, bubble and discount live under the
            // column root.
            left_txt_coin = transform.Find("ContentRoot/root/01/txt_coin").GetComponent<Text>();
            left_txt_times = transform.Find("ContentRoot/root/01/Image/TextTimes").GetComponent<Text>();
            left_btn_buy = leftview.Find("btn_buy").GetComponent<Button>();
            left_TipsObj = leftview.Find("wxjb_qipao").gameObject;
            left_discount = leftview.Find("btn_buy/discount").gameObject;
            left_discountTxt = left_discount.transform.Find("text").GetComponent<Text>();
            // Slots are appended to a field list that is never cleared. Running initView a second
            // time on the same instance would double the list, with the extra entries pointing at
            // the same transforms.
            for (int i = 0; i < leftview.Find("rewarditemList").childCount; i++)
            {
                left_rewarditemList.Add(leftview.Find("rewarditemList").GetChild(i));
            }

            //中
            centerView = transform.Find(centerView_path);
            center_txt_coin = transform.Find("ContentRoot/root/02/txt_coin").GetComponent<Text>();
            center_txt_times = transform.Find("ContentRoot/root/02/Image/TextTimes").GetComponent<Text>();
            center_btn_buy = centerView.Find("btn_buy").GetComponent<Button>();
            center_TipsObj = centerView.Find("wxjb_qipao").gameObject;
            center_discount = centerView.Find("btn_buy/discount").gameObject;
            center_discountTxt = center_discount.transform.Find("text").GetComponent<Text>();
            for (int i = 0; i < centerView.Find("rewarditemList").childCount; i++)
            {
                center_rewarditemList.Add(centerView.Find("rewarditemList").GetChild(i));
            }

            //右
            rightview = transform.Find(rightview_path);
            right_txt_coin = transform.Find("ContentRoot/root/03/txt_coin").GetComponent<Text>();
            right_txt_times = transform.Find("ContentRoot/root/03/Image/TextTimes").GetComponent<Text>();
            right_btn_buy = rightview.Find("btn_buy").GetComponent<Button>();
            right_TipsObj = rightview.Find("wxjb_qipao").gameObject;
            right_discount = rightview.Find("btn_buy/discount").gameObject;
            right_discountTxt = right_discount.transform.Find("text").GetComponent<Text>();


            // Countdown text shared by OnEnable and TimeCountDown.
            timeTxt = transform.Find("ContentRoot/root/wxjb_timecountdown/timeTxt").GetComponent<Text>();

            for (int i = 0; i < rightview.Find("rewarditemList").childCount; i++)
            {
                right_rewarditemList.Add(rightview.Find("rewarditemList").GetChild(i));
            }

            //新图片，去除红点
            if (MonoSingleton<RedPointMgr>.Instance.wxjbRedpoint == 1)
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("infiniteCoin");
            }

            // GA is logged here only when the manager's gift type is 1. OnDisable later resets
            // that type to -1.
            if (Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftType == 1)
            {
                MonoSingleton<GAHelper>.Instance.TrackClickIntegrationSuccess(GAHelper.GAEventName.infinitecointry);
            }

            // GA: 打点弹窗展示（hall/table 来源）
            _gaFromWhere = MonoSingleton<TableManager>.Instance.IsInCoinTabel() ? "table" : "hall";
            // The source is "table" when TableManager reports the player is in a coin table,
            // otherwise "hall".
            MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("show", _gaFromWhere);
        }
        /// <summary>
        /// 子类实现界面被显示（展开）
        /// </summary>
        protected override void OnEnable()
        {

            // The scene name is switched while the window is open and set back to "hall" in
            // OnDisable.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall_wuyouchangwan");


            base.OnEnable();
            // Listeners and the event subscription are added on every enable. Each is paired with
            // a RemoveAllListeners or an UnregisterEvent, so repeated show/hide cycles do not
            // stack handlers.
            BtnAddlistener();
            RegisterEvent();

            // The three columns add their tip bubbles in this order, so tipsObjArr[0] is the first
            // column with a desc.
            SetLeftView();
            SetCenterView();
            SetRightView();

            // Remaining seconds are the red point manager's end time minus the current universal
            // time in seconds. For example, an end of 1000 and a now of 400 gives 600.
            int seconds = MonoSingleton<RedPointMgr>.Instance.wxjbEndTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString());

            // When seconds is 0 or less, the coroutine skips its loop and calls Over at once, so
            // the window closes right after it opens.
            coroutime = StartCoroutine(TimeCountDown(seconds));
            if (seconds > 0)
            {
                // The same text TimeCountDown writes on its first step. The else branch covers an
                // expired offer.
                timeTxt.text = GameUtils.GetLastTimeStrFor2Unit(seconds, false);
            }
            else
            {
                timeTxt.text = "00:00:00";
            }
            // Only the first bubble is made visible here. Update hides it and shows the next one
            // after 3.5 seconds.
            if (tipsObjArr.Count > 0)
            {
                tipsObjArr[0].SetActiveEx(true);
            }
        }
        /// <summary>
        /// 子类实现界面被隐藏（折叠）
        /// </summary>
        protected override void OnDisable()
        {
            // Restores the scene name changed in OnEnable.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");

            base.OnDisable();
            UnregisterEvent();
            // The push-window-closed event fires only when the gift type is 0. The type is then
            // set to -1, so a later close without a fresh type sends nothing.
            if (Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftType == 0)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            }
            // Resetting turn_count keeps a value captured from a buy click in this opening from
            // reaching a later BuySucess.
            Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftType = -1;
            Singleton<UIWXJBGiftMgr>.Instance.turn_count = 0;
        }

        private void RegisterEvent()
        {
            // BuySucess runs on every UI_GIFT_PAY_SUCCESS while the view is enabled, whichever
            // product was paid for.
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucess);
        }

        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucess);
        }


        private void BtnAddlistener()
        {

            // Mask and X close the same way. Each logs a GA close with its own label, then may
            // open the bankrupt or startup-fund flow.
            btn_mask.onClick.RemoveAllListeners();
            btn_mask.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("click", _gaFromWhere, "close", "mask");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBGiftView>();
                // Runs after CloseWindow, so any window it opens comes up once this view is
                // closing.
                OpenBankruptWindow();
            });
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("click", _gaFromWhere, "close", "btn");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBGiftView>();

                OpenBankruptWindow();
            });

            btn_rule.onClick.RemoveAllListeners();
            btn_rule.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("click", _gaFromWhere, "rule");
                // The rule window opens on top. This view stays open, and BuySucess closes the
                // rule window as well.
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWXJBRuleView>();
            });
        }


        /// <summary>
        /// Decides which follow-up to show after the gift window is closed without buying, based on
        /// the last game-finish data.
        /// </summary>
        private void OpenBankruptWindow()
        {
            // Without stored game-finish data there is nothing to show.
            var data = MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData;
            if (data == null) return;
            //反复重置值
            if (data.@params != null
                 && data.@params.todoTask != null
                 && data.@params.todoTask.@params != null
                 && data.@params.todoTask.@params.userInfiniteCoinInfo != null)
            {
                // A user state of 3 or 4 in the nested infinite-coin info skips every follow-up
                // window. Any missing level of that chain falls through to the bankrupt checks.
                if (data.@params.todoTask.@params.userInfiniteCoinInfo.userState == 3 || data.@params.todoTask.@params.userInfiniteCoinInfo.userState == 4)
                {
                    return;
                }
            }

            // No bankrupt state means no follow-up.
            var bankruptChipState = data.bankruptChipState;
            if (bankruptChipState == null) return;
            //是否有底金弹窗
            var haveStartupFund = bankruptChipState.haveStartupFund;
            //是否有破产推送弹窗 
            var bankruptWindow = bankruptChipState.bankruptWindow;


            // 重置状态
            if (haveStartupFund)
            {
                              
                //点击无尽币弹窗的时候可以显示底金弹窗
                MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();
            }
            else if (bankruptWindow)
            {
                // The startup-fund request takes priority, so the bankrupt tip opens only when no
                // startup fund is available.
                GameCommon.ColorDebug("devlog say 打开破产推送界面");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStartupFundTipView>();
            }

            if (haveStartupFund || bankruptWindow)
            {
                // Clearing the state after either window is used keeps the next close of this view
                // from showing it again.
                data.bankruptChipState = null;
            }

        }

        /// <summary>
        /// Fills the left column from rewardList[0] and wires its slots and buy button. The center
        /// and right methods follow the same steps on entries 1 and 2.
        /// </summary>
        private void SetLeftView()
        {
            RewardList rewardItem = Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[0];//左
            // Holds the count of the last reward with detail -2. The buy closure captures it and
            // copies it into the gift manager when clicked.
            int turn_count = 0;
            // countNum shortens large coin amounts, for example 150000 becomes "15万".
            left_txt_coin.text = "x" + countNum(rewardItem.contantCoin);
            left_txt_times.text = string.Format("{0}次", rewardItem.useCount);
            // Only entries with a non-empty desc get a bubble in the rotation. The others keep
            // their bubble in the prefab state.
            if (rewardItem.desc != null && rewardItem.desc.Length > 0)
            {
                left_TipsObj.transform.Find("desc").GetComponent<Text>().text = rewardItem.desc;
                tipsObjArr.Add(left_TipsObj);
            }
            Text txt_price = left_btn_buy.transform.Find("txt_price").GetComponent<Text>();
            Text txt_diamond = left_btn_buy.transform.Find("price_diamond").GetComponent<Text>();
            // "exchange" items show a diamond price built with long.Parse. Other types show a
            // money price text. Either way the price must be an integer string, or the later
            // parses throw.
            if (rewardItem.buyType == "exchange")
            {
                txt_price.gameObject.SetActiveEx(false);
                txt_diamond.gameObject.SetActiveEx(true);
                txt_diamond.text = GameCommon.ConvertLongNum2DisplayStrNew(long.Parse(rewardItem.price));
            }
            else
            {
                txt_price.gameObject.SetActiveEx(true);
                txt_diamond.gameObject.SetActiveEx(false);
                txt_price.text = string.Format("{0}元买它", rewardItem.price);
            }
            // Clears the buy button before the slot loop, and the new listener is added after it,
            // so only one buy handler exists per enable.
            left_btn_buy.onClick.RemoveAllListeners();
            int index = 0;
            // Rewards with detail 1 are skipped and take no slot. index counts only shown rewards,
            // so slot 0 gets the first reward whose detail is not 1.
            foreach (BuyReward item in rewardItem.buyReward)
            {
                if (item.detail != 1)
                {
                    // The pic_yuan image is preferred, and pic is used when pic_yuan is null or
                    // empty.
                    left_rewarditemList[index].Find("img_item").GetComponent<URLRawImage>().ImgUrl = string.IsNullOrEmpty(item.pic_yuan) ? item.pic : item.pic_yuan;
                    // In the left column the tag shows for the "luckyturnplate" item id. The
                    // center and right columns show it for detail -2 instead.
                    left_rewarditemList[index].Find("img_tag").gameObject.SetActive(item.itemId == "luckyturnplate");
                    left_rewarditemList[index].Find("txt_desc").GetComponent<Text>().text = item.desc;

                    Button btn = left_rewarditemList[index].GetComponent<Button>();
                    // Clicking a slot opens the reward info popup at the slot's position, using
                    // the same image choice as the slot.
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        var imageUrl = string.IsNullOrEmpty(item.pic_yuan) ? item.pic : item.pic_yuan;
                        MonoSingleton<RewardInfoMgr>.Instance.ShowRewardInfo(item.itemId, imageUrl, item.desc, item.tip, item.count, btn.transform.position);
                    });

                    GameCommon.LoadItemQualityBgByItemId(left_rewarditemList[index].Find("wxjb_itemBg1").GetComponent<Image>(), item.itemId, item.count);

                    // detail -2 shows "+N次" and records N for the turnplate tip. detail 4 shows
                    // the item's unit text. Any other value uses the shared count formatter.
                    if (item.detail == -2)
                    {
                        turn_count = item.count;
                         // Unlike the center and right columns, the left column prints the raw
                         // count here without countNum.
                         left_rewarditemList[index].Find("txt_count").GetComponent<Text>().text = string.Format("+{0}次", item.count);
                     
                    }
                    else if (item.detail == 4)//多倍卡
                    {
                        left_rewarditemList[index].Find("txt_count").GetComponent<Text>().text = item.unit;
                    }

                    else
                    {
                        GameCommon.SetItemCountByItemId(left_rewarditemList[index].Find("txt_count").GetComponent<Text>(), item.itemId, item.count);
                    }
                    index++;
                }
            }
            // The click path depends on buyType and on the showConfirmation flag, which is read at
            // click time rather than when the view is filled.
            left_btn_buy.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Written before buying so that BuySucess can show the extra-turn tip. A later
                // click on another column overwrites it.
                Singleton<UIWXJBGiftMgr>.Instance.turn_count = turn_count;
                _curClick = 0;
                if (rewardItem.buyType == "exchange")
                {
                    // With enough diamonds, the purchase goes straight to the store. With too few,
                    // a pay-method query is sent carrying the price, the current balance and the
                    // full-pay flag.
                    if (UserData.Instance.diamond >= int.Parse(rewardItem.price))
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(rewardItem.buyType, rewardItem.productId, rewardItem.price, rewardItem.giftName, "1", "", SKProductType.XYNormal);
                    }
                    else
                    {
                        var exchange_info = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(rewardItem.buyType, rewardItem.productId, rewardItem.giftName, rewardItem.price, "", "", "1", "");
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(int.Parse(rewardItem.price), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", exchange_info);
                    }
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("operate_activity", rewardItem.productId, rewardItem.price, null);
                    MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("click", _gaFromWhere, "buy_left", rewardItem.productId, rewardItem.price);
                }
                else
                {
                    // For non-exchange items the confirmation path defers the purchase and its GA
                    // logs to the recharge tip's confirm button.
                    if (Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.showConfirmation)
                    {
                        // The prompt shows the price and the price times 1000. For a price of "6"
                        // it reads 6 and 6000.
                        StartCoroutine(LoadUIRechargeTip(
                            string.Format("是否用【<color=#FB4949>{0}</color>元】充值【<color=#FB4949>{1}</color>钻石】？\n充值成功后将为您自动购买该礼包",
                            rewardItem.price,
                            int.Parse(rewardItem.price) * 1000),
                            rewardItem));
                    }
                    else
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", rewardItem.productId, rewardItem.price, rewardItem.giftName, "1", "", SKProductType.XYNormal);
                        MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("operate_activity", rewardItem.productId, rewardItem.price, null);
                        MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("click", _gaFromWhere, "buy_left", rewardItem.productId, rewardItem.price);
                    }
                }
            });
            // The badge text is the discount divided by 10, so a discount of 80 shows "8折". A
            // discount of 0 or less hides the badge.
            if (rewardItem.discount > 0)
            {
                left_discount.SetActive(true);
                left_discountTxt.text = string.Format("{0}<size=22>折</size>", rewardItem.discount / 10);
            }
            else
            {
                left_discount.SetActive(false);
            }
            // A gift-show GA event is logged for each column on every enable.
            MonoSingleton<GAHelper>.Instance.GAGiftShow("operate_activity", rewardItem.productId, rewardItem.price, null);
        }
        private void SetCenterView()
        {
            // Same as SetLeftView for rewardList[1]. The differences are the tag rule (detail -2),
            // countNum on the turnplate count, and the "buy_center" GA label.
            RewardList rewardItem = Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[1];
            int turn_count = 0;
            center_txt_coin.text = "x" + countNum(rewardItem.contantCoin);
            center_txt_times.text = string.Format("{0}次", rewardItem.useCount);
            if (rewardItem.desc != null && rewardItem.desc.Length > 0)
            {
                center_TipsObj.transform.Find("desc").GetComponent<Text>().text = rewardItem.desc;
                tipsObjArr.Add(center_TipsObj);
            }

            Text txt_price = center_btn_buy.transform.Find("txt_price").GetComponent<Text>();
            Text txt_diamond = center_btn_buy.transform.Find("price_diamond").GetComponent<Text>();
            if (rewardItem.buyType == "exchange")
            {
                txt_price.gameObject.SetActiveEx(false);
                txt_diamond.gameObject.SetActiveEx(true);
                txt_diamond.text = GameCommon.ConvertLongNum2DisplayStrNew(long.Parse(rewardItem.price));
            }
            else
            {
                txt_price.gameObject.SetActiveEx(true);
                txt_diamond.gameObject.SetActiveEx(false);
                txt_price.text = string.Format("{0}元买它", rewardItem.price);
            }

            center_btn_buy.onClick.RemoveAllListeners();
            int index = 0;
            foreach (BuyReward item in rewardItem.buyReward)
            {
                if (item.detail != 1)
                {
                    center_rewarditemList[index].Find("img_item").GetComponent<URLRawImage>().ImgUrl = string.IsNullOrEmpty(item.pic_yuan) ? item.pic : item.pic_yuan;
                    // The tag marks the turnplate reward by detail -2 instead of by item id.
                    center_rewarditemList[index].Find("img_tag").gameObject.SetActive(item.detail == -2);
                    center_rewarditemList[index].Find("txt_desc").GetComponent<Text>().text = item.desc;

                    Button btn = center_rewarditemList[index].GetComponent<Button>();
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        var imageUrl = string.IsNullOrEmpty(item.pic_yuan) ? item.pic : item.pic_yuan;
                        MonoSingleton<RewardInfoMgr>.Instance.ShowRewardInfo(item.itemId, imageUrl, item.desc, item.tip, item.count, btn.transform.position);
                    });

                    GameCommon.LoadItemQualityBgByItemId(center_rewarditemList[index].Find("wxjb_itemBg1").GetComponent<Image>(), item.itemId, item.count);

                    if (item.detail == -2)
                    {
                        turn_count = item.count;
                        // The count goes through countNum, so 20000 extra turns would read "+2万次".
                        center_rewarditemList[index].Find("txt_count").GetComponent<Text>().text = string.Format("+{0}次", countNum(item.count));
                 
                    }
                    else if (item.detail == 4)//多倍卡
                    {
                        center_rewarditemList[index].Find("txt_count").GetComponent<Text>().text = item.unit;
                    }
                    else
                    {
                        GameCommon.SetItemCountByItemId(center_rewarditemList[index].Find("txt_count").GetComponent<Text>(), item.itemId, item.count);
                    }
                    index++;
                }
            }
            center_btn_buy.onClick.AddListener(() =>
            {
                Singleton<UIWXJBGiftMgr>.Instance.turn_count = turn_count;
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Marks the center column for BuySucess.
                _curClick = 1;
                if (rewardItem.buyType == "exchange")
                {
                    if (UserData.Instance.diamond >= int.Parse(rewardItem.price))
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(rewardItem.buyType, rewardItem.productId, rewardItem.price, rewardItem.giftName, "1", "", SKProductType.XYNormal);
                    }
                    else
                    {
                        var exchange_info = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(rewardItem.buyType, rewardItem.productId, rewardItem.giftName, rewardItem.price, "", "", "1", "");
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(int.Parse(rewardItem.price), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", exchange_info);
                    }
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("operate_activity", rewardItem.productId, rewardItem.price, null);
                    MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("click", _gaFromWhere, "buy_center", rewardItem.productId, rewardItem.price);
                }
                else
                {
                    if (Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.showConfirmation)
                    {
                        StartCoroutine(LoadUIRechargeTip(
                            string.Format("是否用【<color=#FB4949>{0}</color>元】充值【<color=#FB4949>{1}</color>钻石】？\n充值成功后将为您自动购买该礼包",
                            rewardItem.price,
                            int.Parse(rewardItem.price) * 1000),
                            rewardItem));
                    }
                    else
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", rewardItem.productId, rewardItem.price, rewardItem.giftName, "1", "", SKProductType.XYNormal);
                        MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("operate_activity", rewardItem.productId, rewardItem.price, null);
                        MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("click", _gaFromWhere, "buy_center", rewardItem.productId, rewardItem.price);
                    }
                }
            });
            if (rewardItem.discount > 0)
            {
                center_discount.SetActive(true);
                center_discountTxt.text = string.Format("{0}<size=22>折</size>", rewardItem.discount / 10);
            }
            else
            {
                center_discount.SetActive(false);
            }
            MonoSingleton<GAHelper>.Instance.GAGiftShow("operate_activity", rewardItem.productId, rewardItem.price, null);
        }
        private void SetRightView()
        {
            // Same as SetCenterView for rewardList[2], logged with the "buy_right" label.
            RewardList rewardItem = Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[2];
            int turn_count = 0;
            right_txt_coin.text = "x" + countNum(rewardItem.contantCoin);
            right_txt_times.text = string.Format("{0}次", rewardItem.useCount);

            if (rewardItem.desc != null && rewardItem.desc.Length > 0)
            {
                right_TipsObj.transform.Find("desc").GetComponent<Text>().text = rewardItem.desc;
                tipsObjArr.Add(right_TipsObj);
            }

            Text txt_price = right_btn_buy.transform.Find("txt_price").GetComponent<Text>();
            Text txt_diamond = right_btn_buy.transform.Find("price_diamond").GetComponent<Text>();
            if (rewardItem.buyType == "exchange")
            {
                txt_price.gameObject.SetActiveEx(false);
                txt_diamond.gameObject.SetActiveEx(true);
                txt_diamond.text = GameCommon.ConvertLongNum2DisplayStrNew(long.Parse(rewardItem.price));
            }
            else
            {
                txt_price.gameObject.SetActiveEx(true);
                txt_diamond.gameObject.SetActiveEx(false);
                txt_price.text = string.Format("{0}元买它", rewardItem.price);
            }

            right_btn_buy.onClick.RemoveAllListeners();
            int index = 0;
            foreach (BuyReward item in rewardItem.buyReward)
            {
                if (item.detail != 1)
                {
                    right_rewarditemList[index].Find("img_item").GetComponent<URLRawImage>().ImgUrl = string.IsNullOrEmpty(item.pic_yuan) ? item.pic : item.pic_yuan;
                    right_rewarditemList[index].Find("img_tag").gameObject.SetActive(item.detail == -2);
                    right_rewarditemList[index].Find("txt_desc").GetComponent<Text>().text = item.desc;

                    Button btn = right_rewarditemList[index].GetComponent<Button>();
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        var imageUrl = string.IsNullOrEmpty(item.pic_yuan) ? item.pic : item.pic_yuan;
                        MonoSingleton<RewardInfoMgr>.Instance.ShowRewardInfo(item.itemId, imageUrl, item.desc, item.tip, item.count, btn.transform.position);
                    });

                    GameCommon.LoadItemQualityBgByItemId(right_rewarditemList[index].Find("wxjb_itemBg1").GetComponent<Image>(), item.itemId, item.count);

                    if (item.detail == -2)
                    {
                        turn_count = item.count;
                        right_rewarditemList[index].Find("txt_count").GetComponent<Text>().text = string.Format("+{0}次", countNum(item.count));
                    }
                    else if (item.detail == 4)//多倍卡
                    {
                        right_rewarditemList[index].Find("txt_count").GetComponent<Text>().text = item.unit;
                    }
                    else
                    {
                        GameCommon.SetItemCountByItemId(right_rewarditemList[index].Find("txt_count").GetComponent<Text>(), item.itemId, item.count);
                    }
                    index++;
                }
            }
            right_btn_buy.onClick.AddListener(() =>
            {
                Singleton<UIWXJBGiftMgr>.Instance.turn_count = turn_count;
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Marks the right column for BuySucess.
                _curClick = 2;
                if (rewardItem.buyType == "exchange")
                {
                    if (UserData.Instance.diamond >= int.Parse(rewardItem.price))
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(rewardItem.buyType, rewardItem.productId, rewardItem.price, rewardItem.giftName, "1", "", SKProductType.XYNormal);
                    }
                    else
                    {
                        var exchange_info = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(rewardItem.buyType, rewardItem.productId, rewardItem.giftName, rewardItem.price, "", "", "1", "");
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(int.Parse(rewardItem.price), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", exchange_info);
                    }
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("operate_activity", rewardItem.productId, rewardItem.price, null);
                    MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("click", _gaFromWhere, "buy_right", rewardItem.productId, rewardItem.price);
                }
                else
                {
                    if (Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.showConfirmation)
                    {
                        StartCoroutine(LoadUIRechargeTip(
                            string.Format("是否用【<color=#FB4949>{0}</color>元】充值【<color=#FB4949>{1}</color>钻石】？\n充值成功后将为您自动购买该礼包",
                            rewardItem.price,
                            int.Parse(rewardItem.price) * 1000),
                            rewardItem));
                    }
                    else
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", rewardItem.productId, rewardItem.price, rewardItem.giftName, "1", "", SKProductType.XYNormal);
                        MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("operate_activity", rewardItem.productId, rewardItem.price, null);
                        MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("click", _gaFromWhere, "buy_right", rewardItem.productId, rewardItem.price);
                    }
                }
            });
            if (rewardItem.discount > 0)
            {
                right_discount.SetActive(true);
                right_discountTxt.text = string.Format("{0}<size=22>折</size>", rewardItem.discount / 10);
            }
            else
            {
                right_discount.SetActive(false);
            }
            MonoSingleton<GAHelper>.Instance.GAGiftShow("operate_activity", rewardItem.productId, rewardItem.price, null);
        }


        //购买成功
        private void BuySucess(string proId)
        {

            // Buying while in a coin table sets a flag on the gift manager for the table flow.
            if (MonoSingleton<TableManager>.Instance.IsInCoinTabel())
            {
                Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftBuyInGame = true;
            }
            // Shows the extra daily turnplate tip only when the clicked column had a detail -2
            // reward, as recorded by its buy click.
            if (Singleton<UIWXJBGiftMgr>.Instance.turn_count != 0)
            {
                GameCommon.ShowTips("每日额外免费幸运转盘次数+" + Singleton<UIWXJBGiftMgr>.Instance.turn_count.ToString());
            }
            // This charge-success event always reports rewardList[0]'s product id and price.
            MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("operate_activity", Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[0].productId, Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[0].price, null);

            // GA: 购买成功打点
            {
                string clicked = "";
                RewardList clickedReward = null;
                // Maps _curClick to a label and a reward entry. For -1 or any other value
                // clickedReward stays null, and the buy-success pop-up event is not sent.
                switch (_curClick)
                {
                    case 0: clicked = "left";   clickedReward = Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[0]; break;
                    case 1: clicked = "center"; clickedReward = Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[1]; break;
                    case 2: clicked = "right";  clickedReward = Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[2]; break;
                }
                if (clickedReward != null)
                {
                    MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("buy_success", _gaFromWhere, clicked, clickedReward.productId, clickedReward.price);
                }
            }

            // Requests the turnplate reward list again after a purchase, then closes this view and
            // the rule and buy tip windows.
            Singleton<UITurnplateMgr>.Instance.SendMsgGetTurnplateRewardList();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBGiftView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBRuleView>();

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBGiftBuyTipView>();
            MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("infiniteCoin");
        }

        /// <summary>
        /// Formats counts with Chinese units: 100000000 and above divide into 亿, 10000 and above
        /// into 万. Float division keeps fractions, so 123456 becomes "12.3456万" and 9999 stays
        /// "9999".
        /// </summary>
        private string countNum(long num)
        {
            string str = num.ToString();
            if (num >= 100000000)
            {

                str = (num / 100000000f) + "亿";
            }
            else if (num >= 10000)
            {
                str = (num / 10000f) + "万";
            }

            return str;
        }

        /// <summary>
        /// Writes the remaining time, waits one scaled second, then counts down. Because
        /// WaitForSeconds uses scaled time, a time scale of 0 pauses the countdown.
        /// </summary>
        IEnumerator TimeCountDown(int time)
        {
            while (time > 0)
            {
                timeTxt.text = GameUtils.GetLastTimeStrFor2Unit(time, false);
                yield return new WaitForSeconds(1);
                time--;
            }
            // Reached when time runs out, or at once when the start value was 0 or less.
            Over();
        }

        void Over()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBGiftView>();
        }

        /// <summary>
        /// Position in tipsObjArr of the bubble currently shown by Update. Only the rotation uses
        /// it.
        /// </summary>
        private int index = 0;
        private float curCounterTime = 0;
        private const float changeDurationTime = 3.5f;
        /// <summary>
        /// Rotates the tip bubbles on unscaled time, so the rotation continues while the game is
        /// paused. For three bubbles, index goes 0, 1, 2, 0, each shown for 3.5 seconds.
        /// </summary>
        void Update()
        {
            if (tipsObjArr.Count > 0)
            {
                curCounterTime += Time.unscaledDeltaTime;
                if (curCounterTime > changeDurationTime)
                {
                    tipsObjArr[index].SetActiveEx(false);
                    index++;
                    // The modulo wraps the index. With a single bubble, the same object is hidden
                    // and shown again.
                    index = index % tipsObjArr.Count;
                    tipsObjArr[index].SetActiveEx(true);
                    curCounterTime = 0;
                }
            }

        }

        /// <summary>
        /// Shows a recharge confirmation for a money-priced item. Confirming buys it as "direct"
        /// and logs GA. Both buttons destroy the instantiated prompt.
        /// </summary>
        IEnumerator LoadUIRechargeTip(string content, RewardList rewardItem)
        {
            // Waits one frame before the asynchronous prefab load starts.
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject), pref =>
            {
                // The prompt is parented to the scene object named TopLayer. If that object does
                // not exist, parent.transform throws.
                var parent = GameObject.Find("TopLayer");
                var goView = UnityEngine.Object.Instantiate(pref as GameObject, parent.transform);
                GameObject go = goView;
                var cpt = go.TryAddComponent<UIRechargeTip>();
                cpt.ShowTip(content, () =>
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", rewardItem.productId, rewardItem.price, rewardItem.giftName, "1", "", SKProductType.XYNormal);
                        MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("operate_activity", rewardItem.productId, rewardItem.price, null);
                        // The GA label here is "buy_left" for every column that opens this prompt.
                        MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("click", _gaFromWhere, "buy_left", rewardItem.productId, rewardItem.price);
                        Destroy(go);
                        go = null;
                    },
                    () =>
                    {
                        // Cancelling only removes the prompt. No purchase or GA event is sent.
                        Destroy(go);
                        go = null;
                    });
            }, true, false);
        }
    }
}
