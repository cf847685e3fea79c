/*
 * Runs the gem store tab: it shows the player's gem count, lists the "gem2diamond" products from
 * StoreMgr's store data in a looping scroll view, and buys a product when the player has enough
 * gems. Awake pulls its widgets from UIRuntimeComponents and wires the jump button to the gem
 * shop. onShow sends a gemDelivery request, builds the list and tracks the visit. While enabled,
 * the shop products message rebuilds the list and the gem message refreshes the count. The
 * looked-up tab is kept in storeTabData, which refreshGemItem reads for each item the scroll view
 * asks it to fill.
 */
using System;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using UniFramework.Event;
using EvmeTia;

namespace DDZ.UI
{
    public class UIStoreGem : UIBaseStoreComponent
    {
        public MScrollView m_gemList_MScrollView;
        public GameObject m_store_item_gem_GameObject;
        public MText m_gemCount_MText;
        public MButton m_jumpToGemShop_MButton;
        /// <summary>
        /// Filled by UpdateSmallProductView and indexed by refreshGemItem. It must still hold the
        /// tab that the scroll view was initialised with.
        /// </summary>
        private StoreTab storeTabData;
        private const string subStoreName = "gem2diamond";
        bool isPlayAnimation;

        private void Awake()
        {
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Reset followed by CurrentObject reads the registered objects in sequence. The four
            // assignments below must therefore stay in the order the component list was set up,
            // and a type mismatch makes the as cast give null.
            runtimeComponents.Reset();

            m_gemList_MScrollView = runtimeComponents.CurrentObject() as MScrollView;
            m_store_item_gem_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_gemCount_MText = runtimeComponents.CurrentObject() as MText;
            m_jumpToGemShop_MButton = runtimeComponents.CurrentObject() as MButton;

            m_jumpToGemShop_MButton.AddListener((MButton mButton) => {
                // The jump button asks UIGemShopMgr for base info with argument 0 and tracks a
                // Jeweller event.
                MonoSingleton<UIGemShopMgr>.Instance.SendBaseInfo(0);
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,"Jeweller",
                    new string[]{
                        "card1","jewelry_button"
                });
            });
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            EventCenter.Instance.Register(Proto.GameMsgCode.DRMsgSCShopProductsV2, refreshProductView);
            EventCenter.Instance.Register(Proto.GameMsgCode.DDZMsgSCGem, updateGemCount);
        }

        protected override void OnDisable()
        {
            EventCenter.Instance.Unregister(Proto.GameMsgCode.DRMsgSCShopProductsV2, refreshProductView);
            EventCenter.Instance.Unregister(Proto.GameMsgCode.DDZMsgSCGem, updateGemCount);
            base.OnDisable();
        }

        private void updateGemCount()
        {
            m_gemCount_MText.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.gem);
        }


        protected override void onShow()
        {
            // The gemDelivery request is sent before the local rebuild, which uses whatever store
            // data StoreMgr holds at this moment.
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "gemDelivery"));
            UpdateSmallProductView(true);
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,"Jeweller",
                new string[]{
                    "card1","enter_market"
            });
        }

        #region EventCenter

        private void refreshProductView()
        {
            if (!gameObject.activeSelf) return;
            UpdateSmallProductView(false);
        }
        #endregion
        private void UpdateSmallProductView(bool isPlayAnimation)
        {
            // The gem count is refreshed even when the tab lookup below fails.
            updateGemCount();
            MonoSingleton<StoreMgr>.Instance.storeNormalData.TabsDictionary.TryGetValue(subStoreName, out storeTabData);

            if (storeTabData == null)
            {
                GameCommon.ColorDebug("UIStoreGem storeTabData is null");
                return;
            }

            // isPlayAnimation is held in the field only for the duration of the InitForLoop call
            // and is reset to false right after it.
            this.isPlayAnimation = isPlayAnimation;
            m_gemList_MScrollView.InitForLoop(m_store_item_gem_GameObject, 4, storeTabData.items.Count, refreshGemItem);
            this.isPlayAnimation = false;
        }

        private void refreshGemItem(MScrollView.ItemInfo itemInfo)
        {

            // itemIndex indexes storeTabData.items, so the count given to InitForLoop must match
            // that list.
            var productData = storeTabData.items[itemInfo.itemIndex];

            UIRuntimeComponents uIRuntimeComponents = itemInfo.itemGO.GetComponent<UIRuntimeComponents>();
            // Each item's objects are read in a fixed order: picture, name, price, bonus, buy
            // button.
            uIRuntimeComponents.Reset();
            
            MImage m_product_pic = uIRuntimeComponents.CurrentObject() as MImage;
            Text m_product_name = uIRuntimeComponents.CurrentObject() as Text;
            Text m_product_price = uIRuntimeComponents.CurrentObject() as Text;
            Text m_product_bonus = uIRuntimeComponents.CurrentObject() as Text;
            MButton m_buyProduct = uIRuntimeComponents.CurrentObject() as MButton;

            string[] paramKeys = new string[] { productData.id, "imagePath" };
            string localImgPath;
            // A local imagePath for the product id is preferred; otherwise the product's URL is
            // passed to SetSprite.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("product", out localImgPath, paramKeys))
            {
                m_product_pic.SetSprite(localImgPath, ImageSizeType.None, null, false);
            }
            else
            {
                m_product_pic.SetSprite(productData.pic, ImageSizeType.None, null, false);
            }

            m_product_name.text = productData.name;
            // The displayed price is the gem cost in cost.count, not the price field, which is
            // passed on to BuyProduct instead.
            m_product_price.text = GameCommon.ConvertLongNum2DisplayStr(productData.cost.count);
            // bonus is shown with a percent sign; for example, 20 gives "20%".
            m_product_bonus.text = string.Format("{0}%", productData.clientParams.bonus);

            m_buyProduct.AddListener((MButton mButton) =>
            {
                // The balance is checked against cost.count at click time. For example, 80 gems
                // and a cost of 100 shows the shortage tip and sends nothing.
                if (UserData.Instance.gem >= productData.cost.count)
                {
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(productData.buy_type, productData.id, productData.price, productData.name, "1", "", SKProductType.XYNormal);
                    // Purchase tracking records the cost and this tab's name, and runs only after
                    // BuyProduct has been called.
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,"Jeweller",
                        new string[]{
                        "card1",productData.cost.count.ToString(),"card2",subStoreName
                    });
                }
                else
                {
                    GameCommon.ShowTips("紫宝石不足！请前往预订！");
                }
            });

        }

    }
}
