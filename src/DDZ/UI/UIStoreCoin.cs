/*
 * Keeps the coin store's product list in step with the "diamond2coin" tab of StoreMgr's store
 * data, building one cell per item from a prefab loaded in Awake. Cells are created or destroyed
 * so the content node has exactly one child per item. Each child then gets a UIStoreItemCommon
 * filled with its product under the "coin" sub-store name. The list is rebuilt on show and, while
 * the component is enabled, whenever the shop products message arrives. A rebuild that runs before
 * the prefab has loaded returns early, and the load callback rebuilds once the prefab is ready.
 */
using System.Collections.Generic;
using System.Collections;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using UniFramework.Event;

namespace DDZ.UI
{
    public class UIStoreCoin : UIBaseStoreComponent
    {
        private GameObject node_scrollviewProduct;
        private Transform node_content;

        private GameObject item_store_common;

        /// <summary>
        /// Tab key looked up in TabsDictionary; the cells themselves receive "coin", not this
        /// value.
        /// </summary>
        private const string subStoreName = "diamond2coin";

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
                     // Covers an onShow that ran before the prefab arrived, since
                     // UpdateSmallProductView returns early while item_store_common is null.
                     UpdateSmallProductView(true);
                 });
        }
#endregion
        protected override void onShow()
        {
            UpdateSmallProductView(true);
            MonoSingleton<GAHelper>.Instance.TrackAdboxShow("mallcoin", 1);
        }

#region EventCenter
        private void refreshProductView()
        {
            // Skips data refreshes while hidden, because onShow rebuilds the list when the store
            // is shown again. Refreshes pass false for isPlayAnimation, unlike onShow and the load
            // callback.
            if (!gameObject.activeSelf) return;
            UpdateSmallProductView(false);
        }
#endregion
        //new res way
        private void UpdateSmallProductView(bool isPlayAnimation)
        {
            if (this.item_store_common == null)
            {
                GameCommon.ColorDebug("UIStoreCoin item_store_common is null");
                return;
            }

            StoreTab storeTabData;
            MonoSingleton<StoreMgr>.Instance.storeNormalData.TabsDictionary.TryGetValue(subStoreName, out storeTabData);
            if (storeTabData == null)
            {
                GameCommon.ColorDebug("UIStoreCoin storeTabData is null");
                return;
            }

            var curLen = node_content.childCount;
            var count = storeTabData.items.Count;
            // Matches the child count to the item count. For example, 3 children and 5 items
            // instantiates 2 more, while 7 children and 5 items destroys the last 2.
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
                    // Destroy is deferred to the end of the frame, so childCount does not shrink
                    // yet. Removing children from the end keeps indexes 0 to count-1 pointing at
                    // the children that stay.
                    var childGO = node_content.GetChild(curLen - 1 - i);
                    GameObject.Destroy(childGO.gameObject);
                }
            }

            for (var i = 0; i < count; ++i)
            {
                GameObject itemGO = node_content.GetChild(i).gameObject;

                GameObjectEx.SetActiveEx(itemGO, true);
                StoreProductItem productData = storeTabData.items[i];
                var uiStoreItemCommon = GameObjectEx.TryAddComponent<UIStoreItemCommon>(itemGO);
                uiStoreItemCommon.SetShow(productData, "coin", i, isPlayAnimation);
            }
        }

#region OverrideOnDisable
        protected override void OnEnable()
        {
            base.OnEnable();
            // Registered only while enabled and removed in OnDisable, so a disabled store gets no
            // refresh callbacks.
            EventCenter.Instance.Register(Proto.GameMsgCode.DRMsgSCShopProductsV2, refreshProductView);
        }

        protected override void OnDisable()
        {
            EventCenter.Instance.Unregister(Proto.GameMsgCode.DRMsgSCShopProductsV2, refreshProductView);
            base.OnDisable();
        }
#endregion

    }
}
