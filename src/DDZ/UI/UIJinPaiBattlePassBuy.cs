/*
 * Shows the battle pass purchase panel. On Awake it fills two horizontal lists by cloning an item
 * template: one list from GetPopupsBetweenCost over 0 to the current level, the other from
 * GetPopupsBetweenFreeAndCost over 0 to the maximum level. It then writes the current and original
 * price from the pass manager's package result and adds a gift tip. A coroutine resets both scroll
 * positions one frame later. The close button closes this window, and in pop mode the pass view
 * too; the pay button hands the pass product's fields to the store manager.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    public class UIJinPaiBattlePassBuy : UIAniBaseView
    {
        // 生成的面板属性，不要改动下面的代码
        #region  Panel_Auto_Code
        private enum MButtonEventID
        {
            /// <summary>
            /// Values match each button's eventID; OnButtonClick casts eventID to this enum, so
            /// renumbering an entry unhooks that button's case.
            /// </summary>
            _closeBtn2 = 1,
            _payBtn = 2 ,
        }

        public GameObject m_item_GameObject;
        public RectTransform m_itemList_lock_RectTransform;
        public RectTransform m_itemList_all_RectTransform;
        public Text m_price_Text;
        public Text m_oldPrice_Text;
        public ScrollRect m_allPanel_ScrollRect;
        public ScrollRect m_lockPanel_ScrollRect;


        /// <summary>
        /// 初始化面板属性Ui组件以替代近期代码中的 [SerializeField] 字段声明
        /// </summary>
        public override void initView()
        {
            // Base setup runs before the fields are bound. The private InitView that Awake calls
            // is a separate method, and it reads every field InitUi assigns.
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // The seven entries are read in sequence after Reset, so the assignment order must
            // match the component's entry order.
            UIRuntimeComponents data = gameObject.GetComponent<UIRuntimeComponents>();
            data.Reset();
            this.m_item_GameObject = data.CurrentObject() as GameObject;
            this.m_itemList_lock_RectTransform = data.CurrentObject() as RectTransform;
            this.m_itemList_all_RectTransform = data.CurrentObject() as RectTransform;
            this.m_price_Text = data.CurrentObject() as Text;
            this.m_oldPrice_Text = data.CurrentObject() as Text;
            this.m_allPanel_ScrollRect = data.CurrentObject() as ScrollRect;
            this.m_lockPanel_ScrollRect = data.CurrentObject() as ScrollRect;

        }

        /// <summary>
        /// 迭代面板按钮组件并完成绑定，自动注册按钮监听
        /// </summary>
        private void RegisterButton()
        {
            //按钮生成代码
            UIRuntimeComponents data = gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = data.ButtonList;
            // ButtonList is now the list being iterated, so the Contains check in
            // AddButtonListener finds every button, and only the listener reset and attach take
            // effect.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        /// <summary>
        /// 记得必须在panel被destroy前将按钮事件反注册
        /// </summary>
        private void UnRegisterButton()
        {
            // Backward, so the removal inside RemoveButtonListener does not shift entries the loop
            // has yet to visit.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }
        /// <summary>
        /// 添加按钮监听接口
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
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 移除按钮监听接口
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion
        protected override void Awake()
        {
            // InitView builds both lists and writes the prices before RegisterButton attaches
            // click handling.
            base.Awake();
            InitView();
            RegisterButton();
        }

        /// <summary>
        /// 监听列表
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();
        
        private void InitView()
        {
            SetDataLock();
            SetDataAll();
            // The coroutine defers the scroll resets by one frame, so they happen after the clones
            // added just above have been in place for a frame.
            StartCoroutine(RefreshLockPanel());
            // When the package result is null, the ?. makes the price part null, and the text
            // shows only the fixed words around it.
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
            if(mButton == null)
            {
                return;
            }
            // The base handler runs before the HasBeenClicked check, so it sees every non-null
            // click, including repeats this method ignores.
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked())
            {
                return;
            }
            MButtonEventID eventId = (MButtonEventID)mButton.eventID;
            switch (eventId)
            {
                case MButtonEventID._closeBtn2:
                    CloseView();
                    break;
                case MButtonEventID._payBtn:
                    // Buy type, product id, price and name all come from the package result's pass
                    // product; the last three arguments are fixed values.
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.buyType,
                        MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.productId,
                        MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.price, 
                        MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.name,
                        "1", "", SKProductType.XYNormal);
                    break;
            }
        }
        
        public void SetDataAll()
        {
            // One clone per entry returned for levels 0 to GetMaxLevel; an empty array leaves the
            // container empty.
            var list = MonoSingleton<FireBattlePassMgr>.Instance.GetPopupsBetweenFreeAndCost(0, MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel());
            var count = list.Length;
            GameObject prefabIns;
            for (int i = 0; i < count; i++)
            {
                // Instantiate with worldPositionStays true keeps the template's world transform,
                // so local scale and position are reset to place the clone in the container's own
                // space.
                prefabIns = GameObject.Instantiate(m_item_GameObject, m_itemList_all_RectTransform, true);
                prefabIns.transform.localScale = Vector3.one;
                prefabIns.transform.localPosition = Vector3.zero;
                // Both lists pass 2, so every clone shows all_item_bg and hides lock_item_bg.
                ShowItemInfo(prefabIns.transform, list[i],2);
                prefabIns.SetActive(true);
            }
        }

        public void SetDataLock()
        {
            // Entries are requested for levels 0 to GetCurrentLevel and placed under the lock-list
            // container.
            var list = MonoSingleton<FireBattlePassMgr>.Instance.GetPopupsBetweenCost(0, MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel());
            var count = list.Length;
            GameObject prefabIns;
            for (int i = 0; i < count; i++)
            {
                prefabIns = GameObject.Instantiate(m_item_GameObject, m_itemList_lock_RectTransform, true);
                prefabIns.transform.localScale = Vector3.one;
                prefabIns.transform.localPosition = Vector3.zero;
                ShowItemInfo(prefabIns.transform, list[i],2);
                prefabIns.SetActive(true);
            }
        }
        private IEnumerator RefreshLockPanel()
        {
            // yield return null resumes the coroutine on the next frame; setting
            // horizontalNormalizedPosition to 0 then moves each view to its left end.
            yield return null;
            m_allPanel_ScrollRect.horizontalNormalizedPosition = 0;
            m_lockPanel_ScrollRect.horizontalNormalizedPosition = 0;
        }
        
        /// <summary>
        /// Reads five entries from the clone in order: icon, count, name and the two backgrounds.
        /// bgIndex 1 shows the lock background, 2 shows the all background, and any other value
        /// leaves both as the template had them.
        /// </summary>
        private void ShowItemInfo(Transform item,FireBattlePassPopupsInfo info,int bgIndex = 1)
        {
            UIRuntimeComponents data = item.GetComponent<UIRuntimeComponents>();
            data.Reset();
            Image reward = data.CurrentObject() as Image;
            Text rewardNum = data.CurrentObject() as Text;
            Text itemName = data.CurrentObject() as Text;
            GameObject lock_item_bg = data.CurrentObject() as GameObject;
            GameObject all_item_bg = data.CurrentObject() as GameObject;
            if (bgIndex == 1)
            {
                lock_item_bg.SetActive(true);
                all_item_bg.SetActive(false);
            }
            else if (bgIndex == 2)
            {
                lock_item_bg.SetActive(false);
                all_item_bg.SetActive(true);
            }
            // The count is formatted by ConvertLongNum2DisplayStr and prefixed with "x".
            rewardNum.text = "x"+GameCommon.ConvertLongNum2DisplayStr(info.count);
            GameCommon.LoadImageByItemId(reward, "item", info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);

            // If the item config has no name for this id, the template's name text is left as it
            // was.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string desc, info.itemId, "name"))
            {
                itemName.text = desc ;
            }
        }

        void CloseView()
        {
            // This window closes first; in pop mode JinPaiBattlePassView319 is closed too and
            // UI_PUSH_WINDOW_CLOSED is sent.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJinPaiBattlePassBuy>();
            if (MonoSingleton<FireBattlePassMgr>.Instance.IsPopMode())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<JinPaiBattlePassView319>();
                EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            }
            
        }

        /// <summary>
        ///显示对应的推荐礼包
        /// </summary>
        void CheckPopMode()
        {
            // Places the recommendation tip for GiftType.ActiveityPass under the parent of the
            // all-list scroll view.
            Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(m_allPanel_ScrollRect.transform.parent, null,GiftType.ActiveityPass);
        }
    }
}
