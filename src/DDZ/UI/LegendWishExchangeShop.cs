/*
 * Shows the lucky-item exchange shop: the player's lucky-item balance and one
 * LegendWishExchangeItem row per product in LegendWishMgr.legendWishExchangeShopResult. Opening
 * sends a shop request and at once renders whatever result the manager already holds. The
 * UI_LEGENDWISH_UPDATE_EXCHANGE_SHOP event, registered in Awake and removed in OnDestroy, reruns
 * RefreshUI when new data arrives. The only button closes the window.
 */
using Coffee.UIEffects;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class LegendWishExchangeShop : UIAniBaseView
    {
        private List<MButton> ButtonList = new List<MButton>();
        public RectTransform m_ScrollView_RectTransform;
        public RectTransform m_Content_RectTransform;
        public RectTransform m_LegendWishExchangeItem_RectTransform;
        public GameObject m_prop_GameObject;
        public Image m_icon_prop_Image;
        public Text m_txt_prop_count_Text;

        private enum MButtonEventID
        {
            btn_close = 1,
        }

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Same sequential binding as the other views: this order must match the
        /// UIRuntimeComponents list, or the casts give null.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_ScrollView_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_Content_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_LegendWishExchangeItem_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_prop_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_icon_prop_Image = runtimeComponents.CurrentObject() as Image;
            m_txt_prop_count_Text = runtimeComponents.CurrentObject() as Text;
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
            // Counts down because RemoveButtonListener removes each entry from ButtonList while
            // the loop runs.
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
            // RefreshUI is the handler, so every update event redraws the balance and product rows
            // from the manager's current result.
            EventCenter.Instance.Register(UIEventType.UI_LEGENDWISH_UPDATE_EXCHANGE_SHOP, RefreshUI);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_LEGENDWISH_UPDATE_EXCHANGE_SHOP, RefreshUI);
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
            }
        }
        /// <summary>
        /// The request goes out before RefreshUI, so the first render uses the manager's cached
        /// result and returns early if none exists yet; the update event later draws the new data.
        /// </summary>
        public void InitView()
        {
            // 发送请求
            MonoSingleton<LegendWishMgr>.Instance.SendReqLegendWishExchangeShop();
            RefreshUI();
        }
        public void SetView()
        {

        }

        /// <summary>
        /// Returns without touching the rows when the result or its product list is null, so rows
        /// drawn earlier stay on screen.
        /// </summary>
        void RefreshUI()
        {
            LegendWishExchangeShopResult legendWishExchangeShopResult = MonoSingleton<LegendWishMgr>.Instance.legendWishExchangeShopResult;
            if (legendWishExchangeShopResult == null)
            {
                return;
            }
            // 道具
            RefreshLuckyItemCount();
            // 显示信息
            List<LegendWishExchangeShopProduct> curShopList = legendWishExchangeShopResult.products;
            if (curShopList == null)
            {
                return;
            }

            // Reuses existing children before creating more. With 3 children and 5 products,
            // children 0-2 are refilled and two template copies are added. With 5 children and 3
            // products, the last two children are hidden.
            int childCount = m_Content_RectTransform.childCount;
            if (childCount < curShopList.Count)
            {
                for (int i = 0; i < curShopList.Count; i++)
                {
                    Transform trans;
                    if (i < childCount)
                    {
                        trans = m_Content_RectTransform.GetChild(i);
                    }
                    else
                    {
                        trans = GameObject.Instantiate(m_LegendWishExchangeItem_RectTransform, m_Content_RectTransform);
                    }
                    trans.gameObject.SetActiveEx(true);
                    // TryAddComponent puts a LegendWishExchangeItem on the row, which takes its
                    // product through InitParams before RefreshUI draws it.
                    LegendWishExchangeItem legendWishExchangeItem = trans.gameObject.TryAddComponent<LegendWishExchangeItem>();
                    legendWishExchangeItem.InitParams(curShopList[i]);
                    legendWishExchangeItem.RefreshUI();
                }
            }
            else
            {
                for (int i = 0; i < childCount; i++)
                {
                    Transform trans = m_Content_RectTransform.GetChild(i);
                    if (i < curShopList.Count)
                    {
                        trans.gameObject.SetActiveEx(true);
                        // 显示刷新
                        LegendWishExchangeItem legendWishExchangeItem = trans.gameObject.TryAddComponent<LegendWishExchangeItem>();
                        legendWishExchangeItem.InitParams(curShopList[i]);
                        legendWishExchangeItem.RefreshUI();
                    }
                    else
                    {
                        trans.gameObject.SetActiveEx(false);
                    }
                }
            }

            // item
            GameCommon.DestroyAllChild(m_Content_RectTransform);
            // After GameCommon.DestroyAllChild, each product gets one new copy of the template, so
            // the rows follow curShopList order.
            for (int i = 0; i < curShopList.Count; i++)
            {
                Component item = Instantiate(m_LegendWishExchangeItem_RectTransform, m_Content_RectTransform);
                item.gameObject.SetActiveEx(true);
                LegendWishExchangeItem legendWishExchangeItem = item.gameObject.TryAddComponent<LegendWishExchangeItem>();
                legendWishExchangeItem.InitParams(curShopList[i]);
                legendWishExchangeItem.RefreshUI();
            }
        }

        /// <summary>
        /// Shows the balance through GameCommon.ConvertLongNum2DisplayStrNew, or 0 when no shop
        /// result exists.
        /// </summary>
        void RefreshLuckyItemCount()
        {
            LegendWishExchangeShopResult legendWishExchangeShopResult = MonoSingleton<LegendWishMgr>.Instance.legendWishExchangeShopResult;
            if (legendWishExchangeShopResult == null)
            {
                m_txt_prop_count_Text.text = 0.ToString();
            }
            else
            {
                m_txt_prop_count_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(legendWishExchangeShopResult.luckyItemCount);
            }
        }
        /// <summary>
        /// Closes only when DDZUIMgr reports the window active; unlike LegendWishExchangeOne, it
        /// clears no manager state.
        /// </summary>
        void CloseView()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishExchangeShop>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<LegendWishExchangeShop>();
            }
        }
    }
}
