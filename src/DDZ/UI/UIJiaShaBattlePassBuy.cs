using System.Collections;
using System.Collections.Generic;
using DDZ;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Purchase window for the battle pass. It builds two reward strips from a single item template
    /// and routes its button clicks to closing the window or buying the pass product.
    /// </summary>
    public class UIJiaShaBattlePassBuy : UIAniBaseView
    {
        public GameObject m_item_GameObject;

        public RectTransform m_itemList_lock_RectTransform;

        public RectTransform m_itemList_all_RectTransform;

        public Text m_price_Text;

        public Text m_oldPrice_Text;
        
        public ScrollRect m_allPanel_ScrollRect;
        public ScrollRect m_lockPanel_ScrollRect;

        /// <summary>
        /// This list is replaced by the runtime component's button list in RegisterButton.
        /// AddButtonListener's Contains check keeps each button in it once.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        /// <summary>
        /// The fields are filled by successive CurrentObject calls after Reset, so the order of
        /// these lines must match the order the component yields its objects. Because the casts use
        /// `as`, a mismatch leaves a field null instead of throwing.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents =
                gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_item_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_itemList_lock_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_itemList_all_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_price_Text = runtimeComponents.CurrentObject() as Text;
            m_oldPrice_Text = runtimeComponents.CurrentObject() as Text;
            m_allPanel_ScrollRect = runtimeComponents.CurrentObject() as ScrollRect;
            m_lockPanel_ScrollRect = runtimeComponents.CurrentObject() as ScrollRect;
        }
    
        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            // The loop walks backward, but the Contains check in AddButtonListener means no button
            // is appended twice while iterating.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton item = ButtonList[i];
                AddButtonListener(item);
            }
        }

        private void UnRegisterButton()
        {
            int count = ButtonList.Count;
            // The loop runs backward because RemoveButtonListener removes the button from this
            // same list, and a descending index stays valid after each removal.
            for (int i = count - 1; i >= 0; i--)
            {
                MButton item = ButtonList[i];
                RemoveButtonListener(item);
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

                // All listeners are cleared before adding OnButtonClick, so registering the same
                // button twice still leaves exactly one handler.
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
            // InitView fills the item lists and price texts before RegisterButton wires the
            // clicks.
            InitView();
            RegisterButton();
        }

        private void InitView()
        {
            SetDataLock();
            SetDataAll();
            // The coroutine resets both strips to their left edge one frame later, after the items
            // added above are in place.
            StartCoroutine(RefreshLockPanel());
            // With a null reward package result, the `?.` chain yields null and the label shows
            // only the fixed text around an empty price.
            m_price_Text.text = "仅需" + MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.passProduct.price + "元";
            m_oldPrice_Text.text = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.passProduct.clientParams.originalPrice + "元";
            CheckPopMode();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        private enum MButtonEventID
        {
            /// <summary>
            /// `_payBtn` is implicitly 2. The eventID set on each button must equal these values
            /// for the switch in OnButtonClick to match.
            /// </summary>
            _closeBtn2 = 1,
            _payBtn
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton is null)
            {
                return;
            }
            base.OnButtonClick(mButton);
            // A button that reports it has already been clicked is ignored here, so repeated taps
            // do not close or buy twice.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            int eventId = mButton.eventID;
            switch (eventId)
            {
                case (int)MButtonEventID._closeBtn2:
                    CloseView();
                    break;
                case (int)MButtonEventID._payBtn:
                // Buys the pass product with its buy type, id, price and name, a quantity string
                // of "1", an empty string and the XYNormal product type.
                MonoSingleton<StoreMgr>.Instance.BuyProduct(
                    MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.buyType,
                    MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.productId,
                    MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.price,
                    MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.name, "1", ""
                    , SKProductType.XYNormal);
                    break;
            }
        }

        public void SetDataAll()
        {
            // Covers every level from 0 up to the maximum level, so this strip lists all the pass
            // rewards.
            FireBattlePassPopupsInfo[] arr =
                MonoSingleton<FireBattlePassMgr>.Instance.GetPopupsBetweenFreeAndCost(0, MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel());
            for (int i = 0, j = arr.Length; i < j; i++)
            {
                // Passing true keeps the clone's world transform when it is parented, so its scale
                // and local position are reset on the next lines to sit cleanly in the layout.
                GameObject itemObj =
                    Instantiate(m_item_GameObject, m_itemList_all_RectTransform, true);
                itemObj.transform.localScale = Vector3.one;
                itemObj.transform.localPosition = Vector3.zero;
                // Background index 2 selects the small frame.
                ShowItemInfo(itemObj.transform, arr[i], 2);
                itemObj.SetActive(true);
            }
        }
        
        public void SetDataLock()
        {
            // Only rewards from level 0 up to the player's current level go into this strip.
            FireBattlePassPopupsInfo[] arr = MonoSingleton<FireBattlePassMgr>.Instance.GetPopupsBetweenCost(0, MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel());
            for (int i = 0, j = arr.Length; i < j; i++)
            {
                GameObject itemObj = Instantiate(m_item_GameObject,  m_itemList_lock_RectTransform, true);
                itemObj.transform.localScale = Vector3.one;
                itemObj.transform.localPosition = Vector3.zero;
                ShowItemInfo(itemObj.transform, arr[i], 2);
                itemObj.SetActive(true);
            }
        }

        IEnumerator RefreshLockPanel()
        {
            yield return null;
            m_allPanel_ScrollRect.horizontalNormalizedPosition = 0;
            m_lockPanel_ScrollRect.horizontalNormalizedPosition = 0;
        }
        /// <summary>
        /// Fills one cloned item. bgIndex 1 shows the big frame and 2 the small one; any other
        /// value leaves both frames as the template had them. The item objects are read in the same
        /// fixed order as in InitUi.
        /// </summary>
        void ShowItemInfo(Transform item, FireBattlePassPopupsInfo info, int bgIndex = 1)
        {
            UIRuntimeComponents runtimeComponents = item.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            Image m_iteItem_Image = runtimeComponents.CurrentObject() as Image;
            Text m_iteCount_Text = runtimeComponents.CurrentObject() as Text;
            Text m_iteName_Text = runtimeComponents.CurrentObject() as Text;
            GameObject m_bigTiaokuang_GameObject = runtimeComponents.CurrentObject() as GameObject;
            GameObject m_smallTiaokuang_GameObject = runtimeComponents.CurrentObject() as GameObject;
            if (bgIndex == 1)
            {
                m_bigTiaokuang_GameObject.SetActive(true);
                m_smallTiaokuang_GameObject.SetActive(false);
            }
            else if (bgIndex == 2)
            {
                m_bigTiaokuang_GameObject.SetActive(false);
                m_smallTiaokuang_GameObject.SetActive(true);
            }

            // For example, a count passes through ConvertLongNum2DisplayStr and then gets an "x"
            // prefix.
            m_iteCount_Text.text = "x" + GameCommon.ConvertLongNum2DisplayStr(info.count);
            GameCommon.LoadImageByItemId(m_iteItem_Image, "item", info.itemId,
                "imagePath");
            string name;
            // If the item has no name entry, the text keeps whatever the template held.
            if (ConfigFormMgr.Instance.TryGetString("item", out name, info.itemId,
                    "name"))
            {
                m_iteName_Text.text = name;
            }
        }
        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiaShaBattlePassBuy>();
            // In pop mode the parent battle pass window is closed too, and UI_PUSH_WINDOW_CLOSED
            // is sent so listeners know the pushed window sequence has ended.
            if (MonoSingleton<FireBattlePassMgr>.Instance.IsPopMode())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiaShaBattlePassView315>();
                EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            }
        }

        private void CheckPopMode()
        {
            // The gift tip for the pass gift type is anchored on the parent of the all-rewards
            // scroll view.
            GiftRecommendMgr.Instance.ShowGiftTip( m_allPanel_ScrollRect.transform.parent, null, GiftType.ActiveityPass);
        }
    }
}
