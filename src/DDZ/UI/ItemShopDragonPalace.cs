/*
 * Renders one Dragon Palace shop entry and handles its buy button. SetData stores the product and
 * fills the name, the price or free label, the purchase limit and the sold-out overlay. A buy
 * click on the entry whose id is "free" requests the free ticket; any other entry starts a store
 * purchase. When the free-ticket event arrives, SetData runs again on the stored product. Awake
 * registers the event and buttons, and OnDestroy removes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ.UI
{
    public class ItemShopDragonPalace : DDZMonoBehaviour
    {
        public Image m_icon_Image;// m_icon_Image
        public Text m_name_Text;  //m_name_Text
        public GameObject m_buyBtnDiamondImg_GameObject;  //m_buyBtnDiamondImg_GameObject
        public Text m_costNum_Text;  //m_costNum_Text
        public GameObject m_sellOut_GameObject;  //m_sellOut_GameObject
        public Text m_tip_Text;  //m_tip_Text
        public Text m_limitBuy_Text;//m_limitBuy_Text 


        /// <summary>
        /// SetData sets this field; the click handler and the ticket-event handler read it.
        /// </summary>
        private DragonPalaceProductInfo productInfo;
        public void initView()
        {
            // InitUi runs only through this method; Awake calls the empty InitView instead.
            InitUi();
        }

        public void InitUi()
        {
            // Fields are taken in a fixed sequence after Reset, so this order must match how the
            // component list was set up.
            UIRuntimeComponents uiComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            UIRuntimeComponents uiComponents1 = uiComponents;
            uiComponents1.Reset();
            m_icon_Image = uiComponents1.CurrentObject() as Image;
			m_name_Text = uiComponents1.CurrentObject() as Text;
			m_buyBtnDiamondImg_GameObject = uiComponents1.CurrentObject() as GameObject;
			m_costNum_Text = uiComponents1.CurrentObject() as Text;
			m_sellOut_GameObject = uiComponents1.CurrentObject() as GameObject;
			m_tip_Text = uiComponents1.CurrentObject() as Text;
            m_limitBuy_Text = uiComponents1.CurrentObject() as Text;
        }

        private enum MButtonEventID
        {
            /// <summary>
            /// OnButtonClick compares this value against MButton.eventID.
            /// </summary>
            _buyBtn = 1,
        }

        List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// 注册按钮
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents uiComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiComponents.ButtonList;
            // AddButtonListener does not add a button that is already in the list, so walking this
            // list only attaches the handler.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // The loop walks backwards because RemoveButtonListener removes each button from this
            // same list, which keeps the remaining lower indexes valid.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            // After this the instance holds no button list, which is why it runs from OnDestroy.
            ButtonList = null;
        }

        /// <summary>
        /// 添加按钮监听器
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
                // Clearing first leaves exactly one OnButtonClick listener, however often a button
                // is registered.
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


        protected void Awake()
        {
            InitView();
            RegisterEventHandler();
            RegisterButton();
        }
        protected void OnDestroy()
        {
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_DRAGONPALACE_GET_FREE_TICKET, new EventCenter.EventNoneHandler(GetFreeTicketSuccess));
        }

        public void UnRegisterEventHandler()
        {
            // A new delegate over the same method and instance compares equal to the one
            // registered in Awake.
            EventCenter.Instance.Unregister(UIEventType.UI_DRAGONPALACE_GET_FREE_TICKET, new EventCenter.EventNoneHandler(GetFreeTicketSuccess));
        }

        /// <summary>
        /// 领取免费券成功的监听方法 刷新界面
        /// </summary>
        private void GetFreeTicketSuccess()
        {
            // Only the free entry re-renders on this event; other products ignore it.
            if (productInfo.id == "free")
            {
                SetData(productInfo);
            }
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitView()
        {

        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(DragonPalaceProductInfo info)
        {
            productInfo = info;
            m_name_Text.text = productInfo.name;
            // A null price marks a free product. It gets the free label, a plain white icon tint
            // and no limit text, and no product image is loaded.
            if (productInfo.price == null)
            {
                m_icon_Image.color = new Color(1f,1f,1f);
                m_costNum_Text.text = "免费";
                m_limitBuy_Text.gameObject.SetActive(false);
            }
            else
            {
                GameCommon.LoadImageByItemId(m_icon_Image, "product", productInfo.id, "imagePath", null, ImageSizeType.NativeSizeScale);
                m_costNum_Text.text = productInfo.price + "元";
                m_limitBuy_Text.gameObject.SetActive(true);
            }
            //限购
            m_limitBuy_Text.text = "限购：" + productInfo.remainBuyCount.ToString();
            //售罄
            m_sellOut_GameObject.SetActive(productInfo.remainBuyCount <= 0);
            //提示
            m_tip_Text.gameObject.SetActive(productInfo.price != null);
        }


        /// <summary>
        /// 按钮点击回调
        /// </summary>
        /// <param name="mButton"></param>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // Clicks that HasBeenClicked reports are dropped.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID._buyBtn:
                    // The limit check runs before the free branch, so a used-up free ticket shows
                    // the limit tip instead of sending a request.
                    if (productInfo.remainBuyCount <= 0)
                    {
                        GameCommon.ShowTips("已达上限");
                        return;
                    }
                    if (productInfo.id == "free")//不走购买流程，发送领取免费门票请求
                    {
                        Singleton<DragonPalaceMgr>.Instance.SendReqGetFreeTicket();
                        return;
                    }

                    MonoSingleton<StoreMgr>.Instance.BuyProduct(productInfo.buy_type, productInfo.id, productInfo.price, productInfo.name, "1", "", SKProductType.XYNormal);
                    break;
                default:
                    break;
            }
        }
    }
}
