/*
 * Renders one entry of the cumulative recharge exchange shop and handles its detail and exchange
 * buttons. SetShopItemInfo stores the entry in productInfo and styles it from the recharge
 * manager's current cumulativeRechargeType and the entry's previewType. OnButtonClick and
 * OpenDetail later read that same productInfo. Pressing buy picks the shop result of the current
 * tier, checks the coupon balance, asks for confirmation, and then sends an exchange request with
 * the product id and the current tier's gift box id. The detail button opens a preview whose kind
 * depends on previewType.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class CumulativeShopItem : DDZMonoBehaviour
    {
        public Image m_icon_Image;               //道具图标
        public Image m_priceIcon_Image;          //货币图标
        public Text m_name_Text;                 //名字
        public Text m_price_Text;                //数量
        public GameObject m_canNotBuy_GameObject;//已购买
        public MButton m_Detail_MButton;         //详情
        public GameObject m_belong_GameObject;   //头衔归属
        public Text m_belongName_Text;           //归属名字
        public RectTransform m_icon_RectTransform;
        public Text m_flag_Text;
        public Image m_BgImageLow_Image;
        public Image m_BgImageHigh_Image;
        public Image m_BgImageUltra_Image;
        public Image m_rewardBg_Image;
        /// <summary>
        /// After RegisterButton this refers to the UIRuntimeComponents button list, so
        /// UnRegisterButton empties that component's list as well.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        private Color nameColor = new Color(0.25490198f, 0.48235294f, 0.85490197f, 1.0f);
        // 点击状态        
        private enum MButtonEventID
        {
            Detail =1,

            _buyBtn = 2
        }
        //详情页详情字段
        CumulativeRechargeShopItemInfo productInfo;

        public void InitUi()
        {
            UIRuntimeComponents ds = this.gameObject.GetComponent<UIRuntimeComponents>();
            // The fields are taken in sequence after Reset, so this order has to match the
            // recorded components.
            ds.Reset();
            m_icon_Image = ds.CurrentObject() as Image;
            m_priceIcon_Image = ds.CurrentObject() as Image;
            m_name_Text = ds.CurrentObject() as Text;
            m_price_Text = ds.CurrentObject() as Text;
            m_canNotBuy_GameObject = ds.CurrentObject() as GameObject;
            m_Detail_MButton = ds.CurrentObject() as MButton;
            m_belong_GameObject = ds.CurrentObject() as GameObject;
            m_belongName_Text = ds.CurrentObject() as Text;
            m_icon_RectTransform = ds.CurrentObject() as RectTransform;
            m_flag_Text = ds.CurrentObject() as Text;
            m_BgImageLow_Image = ds.CurrentObject() as Image;
            m_BgImageHigh_Image = ds.CurrentObject() as Image;
            m_BgImageUltra_Image = ds.CurrentObject() as Image;
            m_rewardBg_Image = ds.CurrentObject() as Image;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents ds = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = ds.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mbutton = ButtonList[i];
                this.AddButtonListener(mbutton);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mbutton = ButtonList[i];
                this.RemoveButtonListener(mbutton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!(this.ButtonList.Contains(mButton)))
                {
                    this.ButtonList.Add(mButton);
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
                this.ButtonList.Remove(mButton);
            }
        }

        private void OnButtonClick(MButton mButton)
        {
            if(mButton == null)
                return;
			
            if(mButton.HasBeenClicked() == true)
			    return;
			
            int buttonCallBackID = mButton.eventID;
            switch (buttonCallBackID)
            {
                case (int)MButtonEventID.Detail:
                    OpenDetail();
                    break;
                case (int)MButtonEventID._buyBtn:
                    
                    CumulativeRechargeShopInfoResult shopInfoResult = null;
                    // Chooses the shop data of the tier currently selected in the manager; an
                    // unknown tier leaves shopInfoResult null, and the click is then dropped
                    // below.
                    switch(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType)
                    {
                        case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                            shopInfoResult = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneShopInfoResult;
                            break;
                        case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                            shopInfoResult = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryShopInfoResult;
                            break;
                        case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                            shopInfoResult = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraShopInfoResult;
                            break;
                    }             
                    // An entry already marked owned cannot be exchanged again.
                    if(productInfo == null || shopInfoResult == null || productInfo.owned == true)
                        return;

                    // An equal balance is enough. With 5 coupons and a cost of 8 the tip is shown;
                    // with a cost of 5 the confirmation opens.
                    if(shopInfoResult.exchangeCoupon.count < productInfo.cost.count)
                    {
                        GameCommon.ShowTips("兑换券不足");
                        return;
                    }
                    // The cancel callback and the third callback do nothing; only confirming sends
                    // the request.
                    MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", string.Format("是否确认兑换{0}？", productInfo.desc), "取消", "确定",
                            () => 
                            { 

                            }, () => 
                            {
                                // productInfo and the gift box id are read when the player
                                // confirms, not when buy was pressed, so a SetShopItemInfo call in
                                // between changes what is requested.
                                MonoSingleton<CumulativeRechargeMgr>.Instance.SendRequestTreasureBoxShopExchange(productInfo.id, MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes[MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType].id);
                            }, ()=>
                            {

                            });
                    break;
            }
        }

        protected void Awake()
        {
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
            RegisterEventHandler();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        protected void OnDestroy()
        {
            UnRegisterButton();
        }

        private void InitView()
        {
           
        }
        public void SetShopItemInfo(CumulativeRechargeShopItemInfo info)
        {
            productInfo = info;
            // Tier backgrounds are switched by color, white for the matching tier and clear
            // otherwise, so all three stay active and only one is visible.
            m_BgImageLow_Image.color = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType == CumulativeRechargeMgr.CumulativeRechargeType.Fortune ? Color.white : Color.clear;
            m_BgImageHigh_Image.color = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType == CumulativeRechargeMgr.CumulativeRechargeType.Luxury ? Color.white : Color.clear;
            m_BgImageUltra_Image.color = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType == CumulativeRechargeMgr.CumulativeRechargeType.Ultra ? Color.white : Color.clear;
            // Only the Fortune tier uses nameColor; the other tiers show white names.
            m_name_Text.color = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType == CumulativeRechargeMgr.CumulativeRechargeType.Fortune ? nameColor : Color.white;

            // previewType 0 hides the detail button and 1 shows it, both with a 112 by 112 icon.
            // Type 2 shows the button but keeps the icon size from the prefab or an earlier call.
            // Any other value, such as 3, changes no visibility.
            switch(info.previewType)
            {
                case 0:
                    m_Detail_MButton.gameObject.SetActiveEx(false);
                    m_belong_GameObject.SetActiveEx(false);
                    m_flag_Text.gameObject.SetActiveEx(false);
                    m_icon_RectTransform.sizeDelta = new Vector2(112,112);
                    break; 
                case 1:
                    m_Detail_MButton.gameObject.SetActiveEx(true);
                    m_belong_GameObject.SetActiveEx(false);
                    m_flag_Text.gameObject.SetActiveEx(false);
                    m_icon_RectTransform.sizeDelta = new Vector2(112, 112);
                    break;
                case 2:
                    m_belong_GameObject.SetActiveEx(false);
                    m_flag_Text.gameObject.SetActiveEx(false);
                    m_Detail_MButton.gameObject.SetActiveEx(true);
                    break;
                default:
                    break;
            }

            // An entry without extendItemId takes its icon from the item table. Otherwise a local
            // picture path is looked up, and when none is found the icon keeps whatever sprite it
            // already had.
            if (string.IsNullOrEmpty(productInfo.extendItemId))
            {
                GameCommon.LoadImageByItemId(m_icon_Image, "item", info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            }
            else
            {
                string localPicPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(info.extendItemId);
                if (!string.IsNullOrEmpty(localPicPath))
                {
                    m_icon_Image.transform.localScale = Vector3.one;
                    GameCommon.LoadImage(m_icon_Image, localPicPath);
                }
            }            
            GameCommon.LoadImageByItemId(m_priceIcon_Image, "item", info.cost.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            // The quality background is chosen from both the item id and the count.
            GameCommon.LoadItemQualityBgByItemId(m_rewardBg_Image, info.itemId, info.count);
            m_name_Text.text = info.desc;

            int pieceNum;
            // When the item table has a pieceNum it becomes the flag text, otherwise the text is
            // empty; previewType 0 to 2 hide the flag above in any case.
            if (Singleton<ConfigFormMgr>.Instance.TryGetInt("item", out pieceNum, info.itemId, "pieceNum"))
            {
                m_flag_Text.text = string.Format("{0}", pieceNum);
            }
            else
            {
                m_flag_Text.text = "";
            }

            m_price_Text.text = string.Format("{0}", info.cost.count);
            // Owned entries show the overlay that marks them as already bought.
            m_canNotBuy_GameObject.SetActiveEx(info.owned);
        }

        private void OpenDetail()
        {
            switch(productInfo.previewType)
            {
                case 0:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPreviewTableShowView>((view) =>
                    {
                        ((UIPreviewTableShowView)view).SetView(productInfo.itemId, "");
                    });
                    break;
                case 1:
                    // The item id is stored in the manager first. The window callback reads it
                    // back from there, and UICumulativeRechargeTableShowView reads the same field
                    // when it initialises.
                    MonoSingleton<CumulativeRechargeMgr>.Instance.tableItemId = productInfo.itemId;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPreviewTableShowView>((view) =>
                    {
                        ((UIPreviewTableShowView)view).SetView(MonoSingleton<CumulativeRechargeMgr>.Instance.tableItemId, "");
                    });
                    break;
                case 2:
                    if(productInfo != null)
                    {
                        GameCommon.PreviewRole(productInfo.itemId);
                        // After the role preview starts, this event asks the big reward view to
                        // close.
                        EventCenter.Instance.SendEvent(UIEventType.UI_CUMULAITIVERECHARGE_CLOSEBIGREWARD);
                    }
                    break;
                case 3:
                    if (productInfo != null)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPreviewTableShowView>((view) =>
                        {
                            ((UIPreviewTableShowView)view).SetView(productInfo.itemId, "");
                            // The callback checks previewType again once the window is ready, then
                            // shows the item again with the extra flag and schedules the window to
                            // close after 2.5 seconds.
                            if (productInfo.previewType == 3)
                            {
                                ((UIPreviewTableShowView)view).SetView(productInfo.itemId, "", true);
                                ((UIPreviewTableShowView)view).SetDelayClose(2.5f);
                            }
                        });                      
                    }
                    break;
            }
        }
    }
}
