/*
 * Shows a purchase panel for dice packs in the DaFuWeng board mode, where the player picks a
 * quantity from 1 to 10 and pays in diamonds. Awake calls InitUI, which sets the panel's look for
 * the current map type and asks DaFuWengMgr for product info, and then hooks up the buttons and
 * events. When the DaFuWeng_DiceData event arrives, RefreshUI builds the title line and one reward
 * cell per item. Slider moves and the add and reduce buttons all change curBuyCount and end in
 * RefreshBuyInfo, which rescales the prices and reward counts. OnClickBuy sets isCharging to block
 * repeat purchases until a success, failure or refresh event clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using EvmeTia;

namespace DDZ.UI
{
    public class UIDFWBuyView : UIAniBaseView
    {
        #region  UDPateUI 

        #region ExportFields
        //ExportFieldsType=0
        [Header("-----ExportFields-----")]
        public GameObject m_bg_normal_GameObject = null;
        public GameObject m_bg_special_GameObject = null;
        public RectTransform m_rewards_RectTransform = null;
        public GameObject m_slider_bg_sp_GameObject = null;
        public GameObject m_slider_bg_nor_GameObject = null;
        public Text m_text_progress_Text = null;
        public Slider m_slider_Slider = null;
        public GameObject m_img_add_gray_GameObject = null;
        public GameObject m_img_reduce_gray_GameObject = null;
        public GameObject m_bg_buy_nor_GameObject = null;
        public GameObject m_bg_buy_sp_GameObject = null;
        public GameObject m_ori_price_GameObject = null;
        public GameObject m_price_GameObject = null;
        public Text m_text_ori_price_Text = null;
        public Text m_text_price_Text = null;
        public RectTransform m_node_tips_RectTransform = null;
        public Text m_text_name_Text = null;
        public Text m_text_des_Text = null;
        public Text m_text_special_Text = null;
        public Text m_text_normal_Text = null;
        public RectTransform m_itemSimple_RectTransform = null;
        public Image m_ori_icon_Image = null;
        public Image m_price_icon_Image = null;
        public ContentSizeFitter m_node_title_special_ContentSizeFitter = null;
        public ContentSizeFitter m_node_title_normal_ContentSizeFitter = null;
        public Text m_txt_tips_Text = null;


        #endregion

        #region PrivateFields

        /// <summary>
        /// Holds the buttons routed to OnButtonClick. RegisterButton replaces it with the list from
        /// UIRuntimeComponents, and UnRegisterButton empties it.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        #endregion


        #region AutoGenCode

        public override void initView()
        {
            base.initView();
            InitUi();

        }
        public void InitUi()
        {
            //ExportFieldsType=1
            UIRuntimeComponents rc = gameObject.GetComponent<UIRuntimeComponents>();
            // After Reset, each CurrentObject call is assigned to the next field, so these
            // assignments must keep the order in which the components are stored. If an object's
            // type does not match, the as cast leaves that field null.
            rc.Reset();
            m_bg_normal_GameObject = rc.CurrentObject() as GameObject;
            m_bg_special_GameObject = rc.CurrentObject() as GameObject;
            m_rewards_RectTransform = rc.CurrentObject() as RectTransform;
            m_slider_bg_sp_GameObject = rc.CurrentObject() as GameObject;
            m_slider_bg_nor_GameObject = rc.CurrentObject() as GameObject;
            m_text_progress_Text = rc.CurrentObject() as Text;
            m_slider_Slider = rc.CurrentObject() as Slider;
            m_img_add_gray_GameObject = rc.CurrentObject() as GameObject;
            m_img_reduce_gray_GameObject = rc.CurrentObject() as GameObject;
            m_bg_buy_nor_GameObject = rc.CurrentObject() as GameObject;
            m_bg_buy_sp_GameObject = rc.CurrentObject() as GameObject;
            m_ori_price_GameObject = rc.CurrentObject() as GameObject;
            m_price_GameObject = rc.CurrentObject() as GameObject;
            m_text_ori_price_Text = rc.CurrentObject() as Text;
            m_text_price_Text = rc.CurrentObject() as Text;
            m_node_tips_RectTransform = rc.CurrentObject() as RectTransform;
            m_text_name_Text = rc.CurrentObject() as Text;
            m_text_des_Text = rc.CurrentObject() as Text;
            m_text_special_Text = rc.CurrentObject() as Text;
            m_text_normal_Text = rc.CurrentObject() as Text;
            m_itemSimple_RectTransform = rc.CurrentObject() as RectTransform;
            m_ori_icon_Image = rc.CurrentObject() as Image;
            m_price_icon_Image = rc.CurrentObject() as Image;
            m_node_title_special_ContentSizeFitter = rc.CurrentObject() as ContentSizeFitter;
            m_node_title_normal_ContentSizeFitter = rc.CurrentObject() as ContentSizeFitter;
            m_txt_tips_Text = rc.CurrentObject() as Text;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents rc = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = rc.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton tempButton = ButtonList[i];

                // Every stored button is routed to OnButtonClick, whatever its id.
                AddButtonListener(tempButton);
            }
        }
        private void UnRegisterButton()
        {
            // The loop walks from the end because RemoveButtonListener removes each button from
            // ButtonList during the loop. A forward walk would skip the entry that follows each
            // removal.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton tempButton = ButtonList[i];

                RemoveButtonListener(tempButton);

            }

            // Once the view is destroyed, the list is left empty and its spare capacity is
            // released.
            ButtonList.Clear();
            ButtonList.TrimExcess();

        }
        /// <summary>
		/// 添加监听事件
		/// </summary>
		/// <param name="mButton"></param>
		public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Existing listeners are dropped first, so repeated calls leave the button with
                // OnButtonClick attached once.
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
            }
        }

        /// <summary>
        /// 移除监听事件
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();

                ButtonList.Remove(mButton);

            }
        }

        #endregion

        #endregion

        #region Callback

        #endregion

        #region LifeCycle Methods

        protected override void Awake()
        {
            base.Awake();
            // InitView runs before buttons and events are hooked up, so no click or event reaches
            // the view before its counters and slider are set.
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        #region 注册事件
        public void RegisterEventHandler()
        {
            // RefreshUI fills in the product when DaFuWeng_DiceData arrives. BuySuccess,
            // HandBuyResult and CancleChargeing release the buy lock, each under its own
            // condition. DaFuWeng_Close shuts the panel.
            EventCenter.Instance.Register(GameEvent.DaFuWeng_DiceData, RefreshUI);
            EventCenter.Instance.Register(GameEvent.BuySuccess, BuySuccess);
            EventCenter.Instance.Register(GameEvent.HandGameServerResult, HandBuyResult);
            EventCenter.Instance.Register(GameEvent.RefreshMainUI_6, CancleChargeing);
            EventCenter.Instance.Register(GameEvent.DaFuWeng_Close, CloseView);
        }

        public void UnRegisterEventHandler()
        {
            // Each registration from RegisterEventHandler is removed with the same handler, so
            // that EventCenter no longer calls into this view after it is destroyed.
            EventCenter.Instance.Unregister(GameEvent.DaFuWeng_DiceData, RefreshUI);
            EventCenter.Instance.Unregister(GameEvent.BuySuccess, BuySuccess);
            EventCenter.Instance.Unregister(GameEvent.HandGameServerResult, HandBuyResult);
            EventCenter.Instance.Unregister(GameEvent.RefreshMainUI_6, CancleChargeing);
            EventCenter.Instance.Unregister(GameEvent.DaFuWeng_Close, CloseView);
        }
        #endregion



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
            // Buttons and events are released together, mirroring what Awake set up.
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        #endregion

        #region Event Method

        /// <summary>
        /// Listeners are wired in Awake instead, so these overrides are left empty.
        /// </summary>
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
            // The eventID is mapped onto the private MButtonEventID enum. Ids outside 1 to 4 match
            // no case and do nothing.
            MButtonEventID mID = (MButtonEventID)mButton.eventID;
            switch (mID)
            {
                case MButtonEventID.btn_add:
                    {
                        GameCommon.ColorDebug("alex say btn_add");
                        OnClickAdd();
                    }
                    break;
                case MButtonEventID.btn_reduce:
                    {
                        GameCommon.ColorDebug("alex say btn_reduce");
                        OnClickReduce();
                    }
                    break;
                case MButtonEventID.btn_buy:
                    {
                        GameCommon.ColorDebug("alex say btn_buy");
                        OnClickBuy();
                    }
                    break;
                case MButtonEventID.btn_close:
                    {
                        GameCommon.ColorDebug("alex say btn_close");
                        CloseView();
                    }
                    break;
            }
        }

        #endregion

        #region 业务逻辑处理

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitView()
        {
            InitUI(); 
        }
        public void SetView()
        {

        }
        #region 初始化UI
        /// <summary>
        /// OnBuyCount, OnClickAdd and OnClickReduce each clamp curBuyCount to the range minBuyCount
        /// to maxBuyCount, which is 1 to 10.
        /// </summary>
        private int curBuyCount = 1;
        private int minBuyCount = 1;
        private int maxBuyCount = 10;
        /// <summary>
        /// rewardCountTexts and rewardCountItems are parallel lists. AddReward appends to both
        /// together, and RefreshBuyInfo reads entry i of each as a pair.
        /// </summary>
        private List<Text> rewardCountTexts = new List<Text>();
        private List<RewardItem> rewardCountItems = new List<RewardItem>();
        private void InitUI()
        {
            // minBuyCount is not reset here and stays at its initial value of 1.
            curBuyCount = 1;
            maxBuyCount = 10;
            isCharging = false;
           
            // The map type chooses the skin. "normal" shows the normal pieces, "advanced" shows
            // the special ones, and any other value hides both.
            m_bg_normal_GameObject.SetActiveEx(MonoSingleton<DaFuWengMgr>.Instance.curMapType == "normal");
            m_bg_special_GameObject.SetActiveEx(MonoSingleton<DaFuWengMgr>.Instance.curMapType == "advanced");
            m_bg_buy_nor_GameObject.SetActiveEx(MonoSingleton<DaFuWengMgr>.Instance.curMapType == "normal");
            m_bg_buy_sp_GameObject.SetActiveEx(MonoSingleton<DaFuWengMgr>.Instance.curMapType == "advanced");
            
            #region 先隐藏掉跑马灯提示(可以解决跑马灯设置问题)
            m_text_special_Text.text = "";
            m_text_normal_Text.text = "";
            #endregion
            // The slider value is set before the listener is added, so this first assignment does
            // not call OnBuyCount.
            m_slider_Slider.minValue = minBuyCount;
            m_slider_Slider.maxValue = maxBuyCount;
            m_slider_Slider.value = minBuyCount;
            m_slider_Slider.onValueChanged.AddListener(OnBuyCount);


            string tips = "";
            // Without map info, the tip text is left empty.
            if (MonoSingleton<DaFuWengMgr>.Instance.dfwMapInfoResult != null)
            {
                tips = MonoSingleton<DaFuWengMgr>.Instance.dfwMapInfoResult.targetMsg;
            }
            m_txt_tips_Text.text = tips;

            // This requests product info for the current map. RefreshUI, RefreshBuyInfo,
            // OnClickBuy and BuySuccess all read the stored dfwDiceProductInfoResult.
            MonoSingleton<DaFuWengMgr>.Instance.SendDiceProductInfo(MonoSingleton<DaFuWengMgr>.Instance.curMapType);
        }

        private void RefreshUI()
        {
            DFWDiceProductInfoResult _mResult = MonoSingleton<DaFuWengMgr>.Instance.dfwDiceProductInfoResult;
            // If the product result is not there yet, nothing is drawn.
            if (_mResult == null || _mResult.product == null)
            {
                return;
            }
            CommonProductInfo productInfo = _mResult.product;
            if (productInfo == null)
            {
                return;
            }
            // The title uses the first reward's name and count, and the second reward's name with
            // a fixed quantity of 1. If a reward's name lookup fails, its part is left out.
            List<RewardItem> rewards = productInfo.items;
            string nameStr = "";
            string itemName;
            if (rewards[0] != null && Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemName, new string[] { rewards[0].itemId, "noUnitName" })) {
                nameStr = string.Format("购买{0}<color=#db6200>{1}</color>天,", itemName, rewards[0].count);
            }

            string itemName2;
            if (rewards[1] != null && Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemName2, new string[] { rewards[1].itemId, "noUnitName" })) {
                nameStr += "可获赠<color=#db6200>1</color>个" + itemName2;
            }

            // Only the title for the result's map type is filled. Rebuilding the layout at once
            // lets the fitted title size follow the new text in the same frame.
            if (_mResult.mapType == "advanced")
            {
                m_text_special_Text.text = nameStr;
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_text_special_Text.GetComponent<RectTransform>());
            }
            else if (_mResult.mapType == "normal")
            {
                m_text_normal_Text.text = nameStr;
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_text_normal_Text.GetComponent<RectTransform>());
            }

            // One cell is created per reward. AddReward skips null entries.
            for (int i = 0; i < rewards.Count; i++)
            {
                AddReward(rewards[i]);
            }

            // This sets the prices, the gray states and the quantity label for the current count.
            RefreshBuyInfo();
        }

        private void AddReward(RewardItem item)
        {
            if (item == null)
            {
                return;
            }
            // Each call clones the m_itemSimple template into the rewards container and activates
            // the copy.
            var model = Instantiate(m_itemSimple_RectTransform, m_rewards_RectTransform);
            model.gameObject.SetActiveEx(true);

            UIRuntimeComponents rc = model.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            // The first stored object is skipped. The icon, count, description and marker follow
            // in order.
            rc.CurrentObject();
            Image reward_icon = rc.CurrentObject() as Image;
            Text count_txt = rc.CurrentObject() as Text;
            Text desc_txt = rc.CurrentObject() as Text;
            GameObject fuli2 = rc.CurrentObject() as GameObject;

            // Counts reflect the current quantity; for example 5 per pack at quantity 3 shows 15.
            // Later slider changes update these cells in RefreshBuyInfo.
            count_txt.text = GameCommon.ConvertLongNum2DisplayStrNew(item.count * curBuyCount) ?? "";
            rewardCountTexts.Add(count_txt);
            rewardCountItems.Add(item);
            // The extra marker is shown only for the two listed item ids.
            fuli2.SetActiveEx(item.itemId == "item:19416" || item.itemId == "item:19417");
            GameCommon.LoadImageByItemId(reward_icon, "item", item.itemId, "imagePath");
            GameCommon.SetTextByItemId(desc_txt, "item", new string[] { item.itemId, "name" });
        }

        /// <summary>
        /// 相应滑块变化
        /// </summary>
        /// <param name="value"></param>
        private void OnBuyCount(float value)
        {
            // Fractional slider values round up, so 3.2 becomes 4, and the result is then clamped
            // to 1 to 10.
            curBuyCount = Mathf.CeilToInt(value);
            if (curBuyCount < minBuyCount)
            {
                curBuyCount = minBuyCount;
            }
            else if (curBuyCount > maxBuyCount)
            {
                curBuyCount = maxBuyCount;
            }
            RefreshBuyInfo();
        }

        /// <summary>
        /// 加1步
        /// </summary>
        private void OnClickAdd()
        {
            // At 10, a further click keeps the count at 10.
            curBuyCount++;
            if (curBuyCount > maxBuyCount)
            {
                curBuyCount = maxBuyCount;
            }
            // Setting the slider value raises onValueChanged when the value actually changes, so
            // OnBuyCount also runs with the same count.
            m_slider_Slider.value = curBuyCount;
            RefreshBuyInfo();
        }
        /// <summary>
        /// 减1步
        /// </summary>
        private void OnClickReduce()
        {
            // At 1, a further click keeps the count at 1.
            curBuyCount--;
            if (curBuyCount < minBuyCount)
            {
                curBuyCount = minBuyCount;
            }
            m_slider_Slider.value = curBuyCount;
            RefreshBuyInfo();
        }

        private void RefreshBuyInfo()
        {
            DFWDiceProductInfoResult _mResult = MonoSingleton<DaFuWengMgr>.Instance.dfwDiceProductInfoResult;
            if (_mResult == null || _mResult.product == null)
            {
                return;
            }
            CommonProductInfo productInfo = _mResult.product;
            // Both prices scale with the quantity. With an originPrice of "100" and a cost of 60,
            // quantity 3 shows 300 as the original price and 180 as the price.
            m_text_ori_price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(int.Parse(productInfo.clientParams.originPrice) * curBuyCount) ?? "";
            m_text_price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(productInfo.cost.count * curBuyCount) ?? "";
            for (int i = 0; i < rewardCountTexts.Count; i++)
            {
                rewardCountTexts[i].text = GameCommon.ConvertLongNum2DisplayStrNew(rewardCountItems[i].count * curBuyCount) ?? "";
            }
            // The gray overlays mark the end stops: the add button grays at 10 and the reduce
            // button grays at 1.
            m_img_add_gray_GameObject.SetActiveEx(curBuyCount >= maxBuyCount);
            m_img_reduce_gray_GameObject.SetActiveEx(curBuyCount <= minBuyCount);

            m_text_progress_Text.text = $"数量:<color=#db6200>{curBuyCount}</color>";

            // The layouts are rebuilt immediately so the price groups resize to their new text in
            // the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_ori_price_GameObject.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_price_GameObject.GetComponent<RectTransform>());
        }
        #endregion

        #region 购买相关
        /// <summary>
        /// OnClickBuy sets this flag. InitUI, BuySuccess, a non-zero HandBuyResult and
        /// CancleChargeing clear it. While it is set, further buy clicks are ignored.
        /// </summary>
        private bool isCharging = false ;
        private void OnClickBuy()
        {
            if (isCharging)
            {
                return;
            }
            // Analytics records the click as buy_putong on the normal map and buy_gaoji on any
            // other. Because this happens before the product check, the click is recorded even
            // when no product is loaded.
            string mapStr = MonoSingleton<DaFuWengMgr>.Instance.curMapType == "normal" ? "buy_putong" : "buy_gaoji";
            string[] param = new string[] { "card1", mapStr };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "dafuweng_btn", param);

            DFWDiceProductInfoResult _mResult = MonoSingleton<DaFuWengMgr>.Instance.dfwDiceProductInfoResult;
            if (_mResult == null || _mResult.product == null)
            {
                return;
            }
            CommonProductInfo productInfo = _mResult.product;
            // The flag is raised only once a product exists, so a missing product leaves buying
            // enabled.
            isCharging = true;
            //购买钻石
            int purchase_num = productInfo.cost.count * curBuyCount;
            if (UserData.Instance.diamond >= purchase_num)
            {
                // With enough diamonds, the product is bought directly, with the per-unit cost and
                // the quantity passed as separate strings.
                MonoSingleton<StoreMgr>.Instance.BuyProduct("exchange", productInfo.id, productInfo.cost.count.ToString(), productInfo.desc, curBuyCount.ToString());
            }
            else
            {
                // Otherwise, the exchange is packed for the payment flow and the quantity is
                // stored in CountBuyProductsMgr. StoreMgr is then asked for payment methods, given
                // the total and the current balance.
                var exchangeProductInfo = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(
                    productInfo.buy_type, productInfo.id, productInfo.desc, productInfo.cost.count.ToString(), "", "", curBuyCount.ToString());
                MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber = curBuyCount;

                //发送钻石不足消息
                MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(purchase_num, UserData.Instance.diamond,
                    UserData.Instance.isFullPay, "shop", exchangeProductInfo);
            }
        }

        private void CloseView()
        {
            // The window is closed only when DDZUIMgr reports it active, so a close request after
            // closing does nothing here.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDFWBuyView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDFWBuyView>();
            }
        }

        private void BuySuccess(string proId)
        {
            DFWDiceProductInfoResult _mResult = MonoSingleton<DaFuWengMgr>.Instance.dfwDiceProductInfoResult;
            if (_mResult == null || _mResult.product == null)
            {
                return;
            }
            // Any success clears isCharging once product info exists. Only a success for this
            // product id adds curBuyCount dice and closes the panel.
            isCharging = false;
            if (_mResult.product.id == proId)
            {
                MonoSingleton<DaFuWengMgr>.Instance.RefreshDiceCount(curBuyCount);
                CloseView();
            }
        }

        private void HandBuyResult(string param)
        {
            // The first '#'-separated field decides the outcome. A non-zero value, as in "3#...",
            // releases the buy lock, while "0#..." keeps it until BuySuccess arrives.
            string[] strArr = param.Split('#');
            if (int.Parse(strArr[0]) != 0)
            {
                isCharging = false;
            }
        }

        private void CancleChargeing()
        {
            // Runs on RefreshMainUI_6 and releases the buy lock unconditionally.
            isCharging = false;
        }
        #endregion

        #endregion

        /// <summary>
        /// These values must match the eventID set on each of the panel's buttons.
        /// </summary>
        private enum MButtonEventID : int
        {
            btn_close = 1,
            btn_add = 2,
            btn_reduce = 3,
            btn_buy = 4,
        }
    }
}
