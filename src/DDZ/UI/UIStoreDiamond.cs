/*
 * Shows the diamond store's product list from the "diamond" tab of StoreMgr's store data and
 * reports what was shown and bought. The list is built from a prefab loaded in Awake: the content
 * node is grown or trimmed to one child per item, and each child's UIStoreItemCommon is filled.
 * The ids and prices of all items are then sent to GAHelper.GAGiftShow. While enabled, three
 * events are handled. A product-item click stores the clicked product, a buy event reports that
 * stored product as charged and clears it, and the shop products message rebuilds the list.
 */
using System.Collections.Generic;
using System.Collections;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using UniFramework.Event;

namespace DDZ.UI
{
    public class UIStoreDiamond : UIBaseStoreComponent
    {
        private GameObject node_scrollviewProduct;
        private Transform node_content;

        private GameObject item_store_common;

        /// <summary>
        /// Last product sent with the ClickStoreProductItem event. It is cleared after a purchase
        /// is reported, so one selection is reported at most once.
        /// </summary>
        private StoreProductItem _curSelectProductData;

        private const string subStoreName = "diamond";

        public void Awake()
        {
            StartCoroutine(LoadRes());
            node_content = transform.Find("node_scrollviewProduct/Viewport/node_content");

        }
#region load new res
        IEnumerator LoadRes()
        {
            //load item
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                "UI/Prefabs/View/store/store_item_common.prefab",
                 typeof(UnityEngine.GameObject),
                 pref =>
                 {
                     this.item_store_common = pref as GameObject;
                     // Rebuilds once the prefab is loaded, covering an onShow that came first and
                     // returned early.
                     UpdateSmallProductView(true);
                 });
        }
#endregion
        protected override void onShow()
        {
            UpdateSmallProductView(true);
            MonoSingleton<GAHelper>.Instance.TrackAdboxShow("malldiam", 1);
        }

#region EventCenter
        private void refreshProductView()
        {
            // Hidden stores skip server refreshes. Each rebuild also sends the GAGiftShow report
            // again.
            if (!gameObject.activeSelf) return;
            UpdateSmallProductView(false);
        }
#endregion
        //new res way
        private void UpdateSmallProductView(bool isPlayAnimation)
        {
            if (this.item_store_common == null)
            {
                GameCommon.ColorDebug("UIStoreDiamond item_store_common is null");
                return;
            }

            StoreTab storeTabData;
            MonoSingleton<StoreMgr>.Instance.storeNormalData.TabsDictionary.TryGetValue(subStoreName, out storeTabData);
            if (storeTabData == null)
            {
                GameCommon.ColorDebug("UIStoreDiamond storeTabData is null");
                return;
            }

            var curLen = node_content.childCount;
            var count = storeTabData.items.Count;
            // Same create-or-recycle rule as the coin store. Children are destroyed from the end
            // because Destroy is deferred to the end of the frame and childCount does not shrink
            // yet.
            if (curLen < count)
            {
                //create
                for (var i = 0; i < (count - curLen); ++i)
                {
                    GameObject.Instantiate(this.item_store_common, node_content);
                }
            }
            else if (curLen > count)
            {
                //recycle
                for (var i = 0; i < (curLen - count); ++i)
                {
                    var childGO = node_content.GetChild(curLen - 1 - i);
                    GameObject.Destroy(childGO.gameObject);
                }
            }

            // Builds underscore-terminated lists in item order. For example, ids "a" and "b" with
            // prices "6" and "12" give "a_b_" and "6_12_".
            string pic_infos = "";
            string price_infos = "";
            for (var i = 0; i < count; ++i)
            {
                GameObject itemGO = node_content.transform.GetChild(i).gameObject;
                GameObjectEx.SetActiveEx(itemGO, true);
                var productData = storeTabData.items[i];

                var uiStoreItemCommon = GameObjectEx.TryAddComponent<UIStoreItemCommon>(itemGO);
                uiStoreItemCommon.SetShow(productData, subStoreName, i, isPlayAnimation);
                pic_infos += productData.id + "_";
                price_infos += productData.price + "_";
            }

            MonoSingleton<GAHelper>.Instance.GAGiftShow("shop_diamond", pic_infos, price_infos, null);
        }

#region OverrideOnDisable
        protected override void OnEnable()
        {
            base.OnEnable();
            EventCenter.Instance.Register(Proto.GameMsgCode.ClickStoreProductItem, onRcvItemClick);
            EventCenter.Instance.Register(GameClientLib.ValroLix.Store_S_BUY_BMP, OnBuySuccess);
            EventCenter.Instance.Register(Proto.GameMsgCode.DRMsgSCShopProductsV2, refreshProductView);
        }

        private void onRcvItemClick(object obj)
        {
            if (obj == null)
                return;
            // A payload that is not a StoreProductItem makes the as cast give null, which clears
            // the selection.
            _curSelectProductData = obj as StoreProductItem;
        }

        protected override void OnDisable()
        {
            EventCenter.Instance.Unregister(Proto.GameMsgCode.ClickStoreProductItem, onRcvItemClick);
            EventCenter.Instance.Unregister(GameClientLib.ValroLix.Store_S_BUY_BMP, OnBuySuccess);
            EventCenter.Instance.Unregister(Proto.GameMsgCode.DRMsgSCShopProductsV2, refreshProductView);
            base.OnDisable();
        }
#endregion
        protected void OnBuySuccess(string proId)
        {
            // Purchases made while the store is hidden are not reported. The selection also needs
            // a non-empty id and price before GAGiftChargeSuccess is sent.
            if (!gameObject.activeSelf) return;
            if (_curSelectProductData != null && !string.IsNullOrEmpty(_curSelectProductData.price) && !string.IsNullOrEmpty(_curSelectProductData.id))
            {
                GameCommon.ColorDebug("devuser say GAGiftChargeSuccess shop_diamond");
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("shop_diamond", _curSelectProductData.id, _curSelectProductData.price, null);
                _curSelectProductData = null;
            }
        }
    }
}
