/*
 * Reward popup that shows the items just received and, while the battle pass is still locked, the
 * extra items unlocking would have given. SetData clones m_item_GameObject for each reward into
 * the received list and collects wearable decorations for the wear button. It fills the locked
 * list from AnPaiBattlePassMgr.GetPopupsBetweenCost. The buttons close the popup, apply one-click
 * wear through DecorationMgr, or buy the current tab's battle pass product through StoreMgr. Every
 * action ends by closing this window and DualDanRewardFireworkView.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace DDZ.UI
{
    public class UIAnPaiRewardPopups : UIBaseView
    {
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Filled by SetData and passed to DecorationMgr.OneClickWear when the wear button is
        /// pressed; it is cleared at the start of each SetData call.
        /// </summary>
        private List<DecorationItemInfo> _oneClickWearInfoList = new List<DecorationItemInfo>(); // 一键佩戴
        #region 主动态MButtonEventIDDefine
		/// <summary>
		/// Matched against MButton.eventID in OnButtonClick.
		/// </summary>
		enum MButtonEventID
        {
            _closeBtn = 1,
            _okBtn = 2,
            _wearBtn = 3,
            _unLockBtn = 4,
        }
		#endregion
        #region common init

        public GameObject m_lockPanel_GameObject;
        public RectTransform m_itemList_lock_RectTransform;
        public RectTransform m_itemList_get_RectTransform;
        public GameObject m_item_GameObject;
        public Text m_descTxt_Text;
        public GameObject m_unLockBtn_GameObject;
        public GameObject m_wearBtn_GameObject;

        public override void initView()
        {
            base.initView();
            this.InitUi();
        }

        /// <summary>
        /// Reset comes first, then successive CurrentObject calls fill the seven fields, so their
        /// order matches the entries stored in UIRuntimeComponents.
        /// </summary>
        public void InitUi()
        {
            var components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();

            this.m_lockPanel_GameObject = components.CurrentObject() as GameObject;
            this.m_itemList_lock_RectTransform = components.CurrentObject() as RectTransform;
            this.m_itemList_get_RectTransform = components.CurrentObject() as RectTransform;
            this.m_item_GameObject = components.CurrentObject() as GameObject;
            this.m_descTxt_Text = components.CurrentObject() as Text;
            this.m_unLockBtn_GameObject = components.CurrentObject() as GameObject;
            this.m_wearBtn_GameObject = components.CurrentObject() as GameObject;
        }

        #endregion

        #region nodeEvent init
		private void RegisterButton()
        {
            var components = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = components.ButtonList;
            // Each button is already in ButtonList, so AddButtonListener only rebinds its handler.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walking backwards keeps indices valid while RemoveButtonListener removes entries
            // from this list.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }

                // Clearing first keeps repeated registration from stacking OnButtonClick handlers.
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
        #endregion
        #region core node
        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
            InitView();
        }
        

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }
        #endregion
        private void InitView()
        {
            // Plays the reward voice once, from Awake.
            SoundMgr.Instance.PlayVoice("common_reward_interface");
        }
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            if (mButton.HasBeenClicked())
                return;
            var buttonEventId = mButton.eventID;
            switch (buttonEventId)
            {
                case (int)MButtonEventID._closeBtn:
                    CloseView();
                    break;
                case (int)MButtonEventID._okBtn:
                    CloseView();
                    break;
                case (int)MButtonEventID._wearBtn:
                    // Wear uses the list collected by SetData; if SetData has not run, the list is
                    // empty.
                    Singleton<DecorationMgr>.Instance.OneClickWear(_oneClickWearInfoList);
                    CloseView();
                    break;
                case (int)MButtonEventID._unLockBtn:
                    // 通行证
                    var product = MonoSingleton<AnPaiBattlePassMgr>.Instance.anPaiBattlePassPackageResult.battlePassList[(int)MonoSingleton<AnPaiBattlePassMgr>.Instance.currentTab].product;
                    // The product read above comes from battlePassList indexed by the current tab
                    // cast to int, so each TabID value must be a valid index into that list. The
                    // purchase is started and the popup closes at once.
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(product.buy_type, product.id, product.price, product.name, "1", "", SKProductType.XYNormal);
                    CloseView();
                    break;
            }
        }

        public void SetData(List<RewardItem> list)
        {
            var wear = false;
            _oneClickWearInfoList.Clear();
            // Each reward gets its own clone under the received list, activated after ShowItemInfo
            // fills it.
            for (int i = 0, max = list.Count; i < max; i++)
            {
                var go = GameObject.Instantiate(m_item_GameObject, this.m_itemList_get_RectTransform, true);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;

                ShowItemInfo(go.transform, list[i]);
                go.SetActive(true);
                wear = Singleton<DecorationMgr>.Instance.IsRoleItem(list[i].itemId);

                // AddOneClickWearList decides per item whether it joins the list; the wear button
                // later depends on the resulting count.
                Singleton<DecorationMgr>.Instance.AddOneClickWearList(_oneClickWearInfoList, list[i].itemId);
            }

            // The wear button is hidden when wear is true; otherwise it shows only if at least one
            // item was collected for one-click wear.
            if (wear)
                GameObjectEx.SetActiveEx(m_wearBtn_GameObject, false);
            else
                GameObjectEx.SetActiveEx(m_wearBtn_GameObject, _oneClickWearInfoList.Count > 0);

            // When the pass is locked, the lock panel lists costs from level 0 to the current
            // level, its text is set and the unlock button appears; once unlocked, the lock panel
            // and the unlock button are both hidden.
            if (!MonoSingleton<AnPaiBattlePassMgr>.Instance.GetUnlockState())
            {
                
                // For example, at current level 5 this calls GetPopupsBetweenCost(0, 5) and
                // creates one clone per returned entry.
                var popupsBetweenCosts = MonoSingleton<AnPaiBattlePassMgr>.Instance.GetPopupsBetweenCost(0, MonoSingleton<AnPaiBattlePassMgr>.Instance.GetCurrentLevel());
                for (int i = 0, max = popupsBetweenCosts.Length; i < max; i++)
                {
                    var go = GameObject.Instantiate(m_item_GameObject, this.m_itemList_lock_RectTransform, true);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;

                    ShowItemInfo(go.transform, popupsBetweenCosts[i], 2);
                    go.SetActive(true);
                }
                
                this.m_descTxt_Text.text = "现在解锁通行证，可额外领取";
                
                m_unLockBtn_GameObject.SetActive(true);
            }
            else
            {
                m_lockPanel_GameObject.SetActive(false);
                m_unLockBtn_GameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Reads five entries by position from the item's UIRuntimeComponents: icon, count text,
        /// name text, then the normal and the advanced background objects. The advanced background
        /// is always the one shown, and it gets the quality sprite for the item id and count.
        /// </summary>
        private void ShowItemInfo(Transform item, RewardItem info, int bgIndex = 1)
        {
            var ui = item.GetComponent<UIRuntimeComponents>();
            ui.Reset();
            var itemIcon = ui.CurrentObject() as Image;
            var itemNum = ui.CurrentObject() as Text;
            var itemName = ui.CurrentObject() as Text;
            
            var iconBgNormal = ui.CurrentObject() as GameObject;
            var iconBgAdvanced = ui.CurrentObject() as GameObject;

            GameObjectEx.SetActiveEx(iconBgNormal, false);
            GameObjectEx.SetActiveEx(iconBgAdvanced, true);
            
            GameCommon.LoadItemQualityBgByItemId(iconBgAdvanced.GetComponent<Image>(), info.itemId, info.count);
            
            // Count and name are set only when their entries cast to Text; a null entry is
            // skipped.
            if(itemNum != null)
                GameCommon.SetItemCountByItemId(itemNum, info.itemId, info.count);
            GameCommon.LoadImageByItemId(itemIcon, "item", info.itemId, "imagePath");

            // Without a config name, the name text keeps its template value.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string name, info.itemId, "name"))
            {
               if (itemName != null)
                    itemName.text = name;
            }
        }

        private void CloseView()
        {
            // Also closes DualDanRewardFireworkView, so both windows go away together.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIAnPaiRewardPopups>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DualDanRewardFireworkView>();
        }
    }
}
