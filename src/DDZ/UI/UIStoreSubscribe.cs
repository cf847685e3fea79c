/*
 * Hosts the subscription page of the store. On Awake it starts a coroutine that loads the
 * subscription view prefab and instantiates it under this object, and right after asks StoreMgr to
 * send iOS subscription info without waiting for the load to finish. onShow records an ad-box
 * impression.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;

namespace DDZ.UI
{
    public class UIStoreSubscribe : UIBaseStoreComponent
    {
        GameObject item_store_common = null;

        const string subStoreName = "subscribe";

        const string subscribePath = "UI/Prefabs/View/store/UISubscribe.prefab";
        

        public void Awake()
        {
            IEnumerator item = MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(subscribePath, typeof(GameObject), (pref) =>
            {
                Instantiate(pref as GameObject, transform);
            });
            StartCoroutine(item);
            MonoSingleton<StoreMgr>.Instance.SendIOSSubscribeInfo();
        }

        protected override void onShow()
        {
            // 广告展示 analytics
            MonoSingleton<GAHelper>.Instance.TrackAdboxShow("mallsubscribe");
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }
    }
}
