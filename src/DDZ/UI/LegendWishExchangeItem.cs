/*
 * Shows one product of the legend-wish exchange shop and starts its exchange. Awake binds the
 * controls from UIRuntimeComponents and routes the buttons to OnButtonClick. The owner then calls
 * InitParams with the product and RefreshUI to draw it, since InitParams only stores the data. The
 * buy button runs OnClickExchange, which checks ownership, the purchase limit and the lucky-item
 * count, records an analytics event, stores the product on LegendWishMgr, and opens
 * LegendWishExchangeOne if it is not already open.
 */
using Newtonsoft.Json;
using QFramework;
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class LegendWishExchangeItem : DDZMonoBehaviour
    {
        #region 控件
        public GameObject m_bg_GameObject;
        public Image m_itemBg_Image; // 奖励背景
        public Image m_img_reward_Image; // 奖励图标
        public Text m_txt_name_Text; // 奖励名称
        public Text m_txt_limit_Text; // 当前可兑换情况
        public MButton m_btn_buy_MButton; // 兑换
        public Text m_text_price_Text; // 购买价格
        public Image m_price_icon_Image;
        public Text m_txt_count_Text; // 奖励数量
        public Image m_bg_buy_Image;
        public GameObject m_previewBtn_GameObject; // 查看详情

        #endregion
        #region 控件与枚举数据
        private enum MButtonEventID
        {
            btn_buy = 1,// 购买
            previewBtn = 2, // 查看详情
        }
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Set by InitParams; RefreshUI and OnClickExchange return without acting while it is null.
        /// </summary>
        private LegendWishExchangeShopProduct _productData;
        #endregion
        #region 基础
        public void InitUi()
        {
            UIRuntimeComponents UIComs = gameObject.GetComponent<UIRuntimeComponents>();
            // Objects are read back in stored order, so these assignments must stay in the same
            // order as the component's list.
            UIComs.Reset();

            m_bg_GameObject = UIComs.CurrentObject() as GameObject;
            m_itemBg_Image = UIComs.CurrentObject() as Image;
            m_img_reward_Image = UIComs.CurrentObject() as Image;
            m_txt_name_Text = UIComs.CurrentObject() as Text;
            m_txt_limit_Text = UIComs.CurrentObject() as Text;
            m_btn_buy_MButton = UIComs.CurrentObject() as MButton;
            m_text_price_Text = UIComs.CurrentObject() as Text;
            m_price_icon_Image = UIComs.CurrentObject() as Image;
            m_txt_count_Text = UIComs.CurrentObject() as Text;
            m_bg_buy_Image = UIComs.CurrentObject() as Image;
            m_previewBtn_GameObject = UIComs.CurrentObject() as GameObject;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents UIComs = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = UIComs.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Iterates in reverse because RemoveButtonListener removes entries from ButtonList
            // during the loop.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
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
                    ButtonList.Add(mButton);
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

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked()) { return; }

            int tmpButtonID = mButton.eventID;
            switch (tmpButtonID)
            {
                case (int)MButtonEventID.btn_buy:
                    OnClickExchange();
                    break;
                case (int)MButtonEventID.previewBtn:
                    GameCommon.ColorDebug("devuser say 选中预览");
                    // Reads _productData, so the product must be set through InitParams first;
                    // RefreshUI shows this button only for role items.
                    GameCommon.PreviewRole(_productData.rewardsItemId);
                    break;
                default:
                    break;
            }
        }

        protected void Awake()
        {
            // Controls are bound before the buttons are registered; the product data arrives later
            // through InitParams.
            InitUi();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        protected void OnEnable()
        {
        }

        protected void OnDisable()
        {
        }

        protected void OnDestroy()
        {
            UnRegisterButton();
        }

        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {

        }

        public void InitView()
        {

        }

        public void SetView()
        {

        }
        #endregion

        #region

        public void InitParams(LegendWishExchangeShopProduct productData)
        {
            // Only stores the reference; nothing is redrawn until RefreshUI is called.
            _productData = productData;
        }

        public void RefreshUI()
        {
            if (_productData == null)
            {
                return;
            }
            GameCommon.LoadImageByItemId(m_img_reward_Image, "item", _productData.rewardsItemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            GameCommon.SetTextByItemId(m_txt_name_Text, "item", new string[] { _productData.rewardsItemId, "noUnitName" });
            GameCommon.LoadItemQualityBgByItemId(m_itemBg_Image, _productData.rewardsItemId, _productData.rewardsCount);

            //商品限时信息显示
            if (_productData.buyLimit == -1)
            {
                // A buyLimit of -1 marks an unlimited product, so there is no limit text and the
                // button is never grayed. Otherwise the text shows remain/buyLimit, e.g. 2/5, and
                // canExchange false grays the button.
                m_txt_limit_Text.text = $"";
                ImageEx.SetGray(m_bg_buy_Image, false);
            }
            else
            {
                m_txt_limit_Text.text = $"限购：{_productData.remain}/{_productData.buyLimit}";
                if (!_productData.canExchange)
                {
                    ImageEx.SetGray(m_bg_buy_Image, true);
                }
                else
                {
                    ImageEx.SetGray(m_bg_buy_Image, false);
                }
            }

            // An owned product shows the owned label in dark gray in place of the price and hides
            // the currency icon; otherwise needCount is shown in dark red with the icon.
            if (_productData.isHave)
            {
                m_text_price_Text.text = "已拥有";
                m_text_price_Text.color = new Color32(46, 46, 46, 255);
                GameObjectEx.SetActiveEx(m_price_icon_Image.gameObject, false);
            }
            else
            {
                m_text_price_Text.text = $"{_productData.needCount}";
                m_text_price_Text.color = new Color32(137, 10, 0, 255);
                GameObjectEx.SetActiveEx(m_price_icon_Image.gameObject, true);
            }

            // Rebuilds the price text layout at once so its size follows the new string.
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_text_price_Text.GetComponent<RectTransform>());
            m_txt_count_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(_productData.rewardsCount);

            bool isRoleItem = GameCommon.IsRoleItem(_productData.rewardsItemId);
            // The preview button is visible only when the reward is a role item.
            GameObjectEx.SetActiveEx(m_previewBtn_GameObject, isRoleItem);
        }

        /// <summary>
        /// 兑换
        /// </summary>
        private void OnClickExchange()
        {
            LegendWishExchangeShopResult info = MonoSingleton<LegendWishMgr>.Instance.legendWishExchangeShopResult;
            if (info == null || _productData == null)
            {
                return;
            }
            // The player's lucky-item total comes from the shop result and is compared with this
            // product's needCount.
            long hasLuckyItemCount = info.luckyItemCount;
            int needCount = _productData.needCount;
            // Checks run in order: owned, then the limit (skipped when buyLimit is -1), then the
            // item count; each failure shows a tip and stops.
            if (_productData.isHave)
            {
                GameCommon.ShowTips("已拥有");
                return;
            }

            // 是能购买的
            if (_productData.buyLimit != -1)
            {
                if (_productData.remain <= 0)
                {
                    GameCommon.ShowTips("已达到兑换上限");
                    return;
                }
            }

            // Example: holding 4 with needCount 5 stops here.
            if (hasLuckyItemCount < needCount)
            {
                GameCommon.ShowTips("好运签数量不足");
                return;
            }

            string[] param = new string[] { "card1", "exchange", "card2", _productData.rewardsItemId };
            
            // Sends a legendWish game event tagged with the exchange action and the reward item
            // ID.
            GAManager.Instance.track(GAManager.EventType.game, "legendWish",param);
            // Stored on the manager before the window opens, because LegendWishExchangeOne is
            // opened with null rather than with the product.
            MonoSingleton<LegendWishMgr>.Instance.curExchangeProductData = _productData;

            // 一次兑换  十次兑换   兑换选择界面
            if (DDZUIMgr.Instance.GetWindowActive<LegendWishExchangeOne>() == false)
            {
                // Opened only when not already active, so a second click while it is open does not
                // open it again.
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<LegendWishExchangeOne>(null);
            }
        }

        #endregion
    }
}
