/*
 * Pass purchase window: fills two horizontal reward lists from FireBattlePassMgr's popup info,
 * shows the current and original price, and starts the purchase through StoreMgr. Awake calls the
 * base, then runs InitView, which instantiates the item template into both lists and resets both
 * scroll views one frame later, and finally registers the buttons. Closing the window in pop mode
 * also closes ZhouNianBattlePassView316. A successful payment is handled by
 * UIFireBattlePassView.RechargeSuccess, which closes this window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UZhouNianBattlePassBuy :UIAniBaseView
    {
        /// <summary>
        /// Matched against MButton.eventID in OnButtonClick.
        /// </summary>
        private enum MButtonEventID 
        {
            _closeBtn2=1,
            _payBtn=2,
        }
        public GameObject m_item_GameObject;
        public RectTransform m_itemList_lock_RectTransform;
        public RectTransform m_itemList_all_RectTransform;
        public Text m_price_Text;
        public Text m_oldPrice_Text;
        public ScrollRect m_allPanel_ScrollRect;
        public ScrollRect m_lockPanel_ScrollRect;
        
        List<MButton> ButtonList = new List<MButton>();
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        /// <summary>
        /// After Reset, each CurrentObject call yields the next bound object, so the assignment
        /// order must match the order the objects were bound in.
        /// </summary>
        public void InitUi(){
            var ui = gameObject.GetComponent<UIRuntimeComponents>();
            ui.Reset();
            m_item_GameObject = ui.CurrentObject() as GameObject;
            m_itemList_lock_RectTransform = ui.CurrentObject() as RectTransform;
            m_itemList_all_RectTransform = ui.CurrentObject() as RectTransform;
            m_price_Text = ui.CurrentObject() as Text;
            m_oldPrice_Text = ui.CurrentObject() as Text;
            m_allPanel_ScrollRect = ui.CurrentObject() as ScrollRect;
            m_lockPanel_ScrollRect = ui.CurrentObject() as ScrollRect;
        }
        
        /// <summary>
        /// Each button already sits in ButtonList, so AddButtonListener only rewires its click
        /// handler.
        /// </summary>
        private void RegisterButton()
        {
            var ui = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = ui.ButtonList;
            for (int i = ButtonList.Count-1; i >=0; i--)
            {
                MButton _item = ButtonList[i];
                AddButtonListener(_item); 
            }
        }
        
        /// <summary>
        /// Iterates backwards because RemoveButtonListener removes each button from ButtonList as
        /// the loop goes.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count-1; i >=0; i--)
            {
                MButton _item = ButtonList[i];
                RemoveButtonListener(_item);   
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        
        /// <summary>
        /// The Contains check prevents duplicates, and clearing the listeners first leaves exactly
        /// one OnButtonClick handler per button.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if(mButton != null)
            {
                if (ButtonList.Contains(mButton) == false)
                {
                    ButtonList.Add(mButton);
                }
                
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if(mButton != null)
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
        }

        private void InitView()
        {
            SetDataLock();
            SetDataAll();
            // Runs as a coroutine so the scroll reset happens a frame after the items are
            // instantiated.
            StartCoroutine(RefreshLockPanel());
            // With no pass data the null-conditional yields null, and the text shows only the
            // surrounding words.
            m_price_Text.text = "仅需" + MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.passProduct.price + "元";
            m_oldPrice_Text.text = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.passProduct.clientParams.originalPrice + "元";

            CheckPopMode();

        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            // The base handler runs before the HasBeenClicked guard. Close and pay are the only
            // IDs handled here.
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked()) return;
            switch (mButton.eventID)
            {
                case (int)MButtonEventID._closeBtn2:
                {
                    CloseView();
                    break;
                }
                case (int)MButtonEventID._payBtn:
                {
                    // Passes the pass product's buy type, ID, price and name, followed by fixed
                    // extra arguments.
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.buyType, 
                        MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.productId, 
                        MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.price, 
                        MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.name, 
                        "1", 
                        "", 
                        SKProductType.XYNormal);
                    break;
                }
            }
        }

        public void SetDataAll()
        {
            // Every popup from level 0 to the max level goes into the full list. Items are
            // parented with their world position kept, then their scale and local position are
            // reset.
            var havePopups = MonoSingleton<FireBattlePassMgr>.Instance.GetPopupsBetweenFreeAndCost(0,MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel());
            for (int i = 0, count = havePopups.Length; i < count; i++)
            {
                var item = Instantiate(m_item_GameObject, m_itemList_all_RectTransform, true);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                ShowItemInfo(item.transform, havePopups[i], 2);
                item.SetActive(true);
            }
        }
        
        public void SetDataLock()
        {
            // Same pattern for the locked list, limited to levels 0 through the current level via
            // GetPopupsBetweenCost.
            var lockPopups = MonoSingleton<FireBattlePassMgr>.Instance.GetPopupsBetweenCost(0,MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel());
            for (int i = 0, count = lockPopups.Length; i < count; i++)
            {
                var item = Instantiate(m_item_GameObject, m_itemList_lock_RectTransform, true);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                ShowItemInfo(item.transform, lockPopups[i], 2);
                item.SetActive(true);
            }
        }
        
        /// <summary>
        /// Waits one frame, then moves both scroll views to their left end.
        /// </summary>
        private IEnumerator RefreshLockPanel()
        {
            yield return null;
            m_allPanel_ScrollRect.horizontalNormalizedPosition = 0;
            m_lockPanel_ScrollRect.horizontalNormalizedPosition = 0;
        }
        
        /// <summary>
        /// Reads five bound objects in order: image, count, name, blue background and orange
        /// background. bgIndex 1 shows blue, 2 shows orange, and any other value leaves both as
        /// they are; both callers here pass 2. The name is left unchanged when the item config has
        /// no name.
        /// </summary>
        private void ShowItemInfo(Transform item, FireBattlePassPopupsInfo info, int bgIndex = 1)
        {
            var getCompent = item.GetComponent<UIRuntimeComponents>();
            getCompent.Reset();
            var itemImg = getCompent.CurrentObject() as Image;
            var itemCountText = getCompent.CurrentObject() as Text;
            var itemNameText = getCompent.CurrentObject() as Text;
            var blueBkg = getCompent.CurrentObject() as GameObject;
            var orangeBkg = getCompent.CurrentObject() as GameObject;
            if (bgIndex == 1)
            {
                blueBkg.SetActive(true);
                orangeBkg.SetActive(false);
            }
            else if(bgIndex == 2)
            {
                blueBkg.SetActive(false);
                orangeBkg.SetActive(true);
            }
        
            itemCountText.text = "x" + GameCommon.ConvertLongNum2DisplayStr(info.count);
            GameCommon.LoadImageByItemId(itemImg, "item", info.itemId, 
                "imagePath");
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var value, info.itemId, "name"))
            {
                itemNameText.text = value;
            }
        }
        
        /// <summary>
        /// In pop mode this also closes the pass view and sends UI_PUSH_WINDOW_CLOSED, the same as
        /// RechargeSuccess in the pass view.
        /// </summary>
        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UZhouNianBattlePassBuy>();
            if (MonoSingleton<FireBattlePassMgr>.Instance.IsPopMode())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ZhouNianBattlePassView316>();
                EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            }
        }
        
        private void CheckPopMode()
        {
            // Shows the pass gift tip under the parent of the full list's scroll view.
            Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(m_allPanel_ScrollRect.transform.parent, null, GiftType.ActiveityPass);
        }
    }
}
