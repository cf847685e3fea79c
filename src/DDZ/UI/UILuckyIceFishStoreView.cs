/*
 * Builds the Lucky Ice Fish store list from the data that LuckyIceFishMgr holds and keeps the
 * daily free pack in the right place. Awake wires the buttons and two event handlers and then
 * starts an asynchronous load of the entry prefab. When the load finishes, InitStoreList creates
 * one ItemUILuckyIceFishStore per paid product and one for the daily free pack when present.
 * RefreshStoreList runs on a store-update event and re-renders the free pack after it changes.
 * OnDestroy removes the button listeners and the event registrations.
 */
using System.Collections.Generic;
using UnityEngine;
namespace DDZ.UI
{
    /// <summary>
    /// 超值优惠尾鳍鱼界面
    /// </summary>
    public class UILuckyIceFishStoreView : UIAniBaseView
    {
        #region UI Param
        // gen ui code start
        public RectTransform m_Content_RectTransform;
        // gen ui code end
        #endregion
        //按钮列表
        private List<MButton> ButtonList = new List<MButton>();

        private enum MButtonEventID
        {
            btn_close = 1
        }
        private readonly string _itemTreasureBoxStorePath = "UI/Prefabs/View/DualDan/LuckyIceFish/ItemUILuckyIceFishStore.prefab";
        /// <summary>
        /// Null until the asynchronous load completes; InitStoreList is only called from that
        /// completion callback, so it never sees the prefab unset.
        /// </summary>
        private GameObject _itemTreasureBoxStorePrefab;
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        // gen ui code start
        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_Content_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        private void UnRegisterButton()
        {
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
        // gen ui code end
        protected override void Awake()
        {
            // Event handlers are registered before the first load so that a times-info result
            // arriving later also rebuilds the list through InitView.
            base.Awake();
            RegisterButton();
            RegisterEventHandler();
            //切换界面时, 调用初始化
            InitView();
        }
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventID.OnLuckyIceFishTimesInfoResult, InitView);
            EventCenter.Instance.Register(EventID.UpdateLuckyIceFishStoreList, RefreshStoreList);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventID.OnLuckyIceFishTimesInfoResult, InitView);
            EventCenter.Instance.Unregister(EventID.UpdateLuckyIceFishStoreList, RefreshStoreList);
        }
        protected override void OnDestroy()
        {
            // The event handlers are removed here; without this they would stay registered with
            // EventCenter after the view is gone.
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton is null)
            {
                return;
            }
            // The base handler runs before the HasBeenClicked check, so it sees every non-null
            // tap, including ones this method then ignores.
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILuckyIceFishStoreView>();
                    break;
                default:
                    break;
            }
        }
        private void InitView()
        {
            // A failed load returns null and the list is simply not built.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(_itemTreasureBoxStorePath, typeof(GameObject), (obj) =>
            {
                if (obj == null)
                { return; }
                _itemTreasureBoxStorePrefab = obj as GameObject;
                InitStoreList();
            });
        }
        private void InitStoreList()
        {
            // An empty content panel is the guard against duplicates: a second InitView, such as
            // one fired by the times-info event, adds nothing once entries exist, and nothing is
            // built while the store result is still null.
            if (m_Content_RectTransform.childCount == 0 && MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishStorePackageResult != null)
            {
                for (int i = 0; i < MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishStorePackageResult.productList.Count; i++)
                {
                    GameObject itemStorePrefab = GameObject.Instantiate(_itemTreasureBoxStorePrefab, m_Content_RectTransform);
                    itemStorePrefab.transform.localScale = Vector3.one;
                    itemStorePrefab.transform.localPosition = Vector3.zero;
                    // The clone is activated before AddComponent so the item's Awake runs InitUi
                    // at once and its fields are bound before SetView.
                    itemStorePrefab.SetActive(true);
                    itemStorePrefab.AddComponent<ItemUILuckyIceFishStore>().SetView(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishStorePackageResult.productList[i], i);
                }
                if (MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishStorePackageResult.dailyFree != null)
                {
                    GameObject itemStorePrefab = GameObject.Instantiate(_itemTreasureBoxStorePrefab, m_Content_RectTransform);
                    itemStorePrefab.transform.localScale = Vector3.one;
                    itemStorePrefab.transform.localPosition = Vector3.zero;
                    itemStorePrefab.SetActive(true);
                    itemStorePrefab.AddComponent<ItemUILuckyIceFishStore>().SetView(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishStorePackageResult.dailyFree);
                    // An unclaimed free pack goes to the top, and a claimed one goes after all
                    // paid packs.
                    if (MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishStorePackageResult.dailyFree.remain != 0)
                    {
                        itemStorePrefab.transform.SetAsFirstSibling();
                    }
                    else
                    {
                        itemStorePrefab.transform.SetAsLastSibling();
                    }
                }
                // Runs only after every entry, including the free pack, has been created and
                // placed.
                ResetOrderArrayAfterInitView();
            }
        }
        private void RefreshStoreList()
        {
            // Assumes the free pack is the first child, which holds only while it is unclaimed;
            // with no children there is nothing to refresh.
            if (m_Content_RectTransform.childCount == 0)
            {
                return;
            }
            // When the free pack is already last, child 0 is a paid entry, its isFreeGiftPack is
            // false, and nothing changes.
            ItemUILuckyIceFishStore dailyFreeItem = m_Content_RectTransform.GetChild(0).GetComponent<ItemUILuckyIceFishStore>();
            if (dailyFreeItem != null && dailyFreeItem.isFreeGiftPack)
            {
                m_Content_RectTransform.GetChild(0).SetAsLastSibling();
                // The free entry is moved to the end before it is re-rendered, so a pack that has
                // just been claimed (remain 0) shows grayed at the bottom.
                dailyFreeItem.SetView(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishStorePackageResult.dailyFree);
            }
        }
    }
}
