/*
 * Shows the battle pass purchase popup with two horizontal lists of reward items, the pass price
 * and original price, a pay button and a close button. Awake fills the lock list from
 * GetPopupsBetweenCost over levels 0 to the current level and the full list from
 * GetPopupsBetweenFreeAndCost over levels 0 to the max level, cloning m_item_GameObject for each
 * entry. It then starts a coroutine that resets both scroll positions a frame later, writes the
 * price texts, shows a gift tip and routes the component buttons to OnButtonClick. Paying passes
 * the pass product to StoreMgr.BuyProduct.
 */
namespace DDZ.UI
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 限时直购-战令
    /// </summary>
    public class UIXianDanBattlePassBuy : UIAniBaseView
    {
        /// <summary>
        /// item Prefab
        /// </summary>
        public GameObject m_item_GameObject;

        /// <summary>
        /// 未解锁列表
        /// </summary>
        public RectTransform m_itemList_lock_RectTransform;

        /// <summary>
        /// 完整列表
        /// </summary>
        public RectTransform m_itemList_all_RectTransform;

        /// <summary>
        /// 价格
        /// </summary>
        public Text m_price_Text;

        /// <summary>
        /// 折扣价格
        /// </summary>
        public Text m_oldPrice_Text;
        /// <summary>
        /// 完整列表滚动条
        /// </summary>
        public ScrollRect m_allPanel_ScrollRect;

        /// <summary>
        /// 未解锁列表滚动条
        /// </summary>
        public ScrollRect m_lockPanel_ScrollRect;

        #region 初始化相关
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        /// <summary>
        /// Reads objects in sequence after Reset, so this order must follow the order in which they
        /// are stored on the UIRuntimeComponents.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents getComponent = this.gameObject.GetComponent<UIRuntimeComponents>();
            getComponent.Reset();
            m_item_GameObject = (GameObject)getComponent.CurrentObject();
            m_itemList_lock_RectTransform = (RectTransform)getComponent.CurrentObject();
            m_itemList_all_RectTransform = (RectTransform)getComponent.CurrentObject();
            m_price_Text = (Text)getComponent.CurrentObject();
            m_oldPrice_Text = (Text)getComponent.CurrentObject();
            m_allPanel_ScrollRect = (ScrollRect)getComponent.CurrentObject();
            m_lockPanel_ScrollRect = (ScrollRect)getComponent.CurrentObject();
        }
        /// <summary>
        /// 按钮集合
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// 按钮类型枚举值
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// Must match each button's eventID: close is 1 and pay is 2.
            /// </summary>
            _closeBtn2 = 1,
            _payBtn,
        }
        /// <summary>
        /// 把组件上按钮注册
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents getComponent = this.gameObject.GetComponent<UIRuntimeComponents>();

            ButtonList = getComponent.ButtonList;
            // Each button taken from ButtonList is already in it, so AddButtonListener only
            // replaces its listeners with OnButtonClick.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// 把组件上按钮事件清理
        /// </summary>
        private void UnRegisterButton()
        {
            // Goes backwards because RemoveButtonListener removes entries from ButtonList while
            // the loop runs.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 把组件上按钮绑定事件处理函数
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
        /// 把组件上按钮绑定事件处理函数移除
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

        #region 逻辑相关

        protected override void Awake()
        {
            base.Awake();
            // InitView uses the bound list, text and scroll fields, so they must be set before
            // Awake; buttons are hooked after the content is built.
            InitView();
            RegisterButton();
        }
        /// <summary>
        /// 初始化信息
        /// </summary>
        private void InitView()
        {
            // Both lists are filled before the coroutine starts, so the scroll reset one frame
            // later acts on the finished content.
            SetDataLock();
            SetDataAll();
            StartCoroutine(RefreshLockPanel());

            // The ?. operator makes the whole chain null when there is no result, so the texts
            // then read 仅需元 and 元 with no number.
            m_price_Text.text = $"仅需{MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.passProduct.price}元";
            m_oldPrice_Text.text = $"{MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.passProduct.clientParams.originalPrice}元";
            CheckPopMode();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();

            UnRegisterButton();


        }
        #endregion

        #region 控件事件

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // base.OnButtonClick runs before the HasBeenClicked test, so it sees every non-null
            // click, including the ones this method then ignores.
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID._closeBtn2:
                    CloseView();
                    break;
                case (int)MButtonEventID._payBtn:

                    // Sends the pass product's buy type, id, price and name along with the fixed
                    // arguments "1", an empty string and SKProductType.XYNormal; the window stays
                    // open after the call.
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(
                        MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.buyType,
                        MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.productId,
                        MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.price,
                        MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.passProduct.name,
                        "1",
                        "",
                        SKProductType.XYNormal);
                    break;
            }
        }
        #endregion
        #region 逻辑块相关特殊处理
        /// <summary>
        /// 设置完整显示
        /// </summary>
        public void SetDataAll()
        {
            // Each popup entry from level 0 to GetMaxLevel gets its own clone in the full list,
            // drawn with background 2.
            FireBattlePassPopupsInfo[] infos = MonoSingleton<FireBattlePassMgr>.Instance.GetPopupsBetweenFreeAndCost(0, MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel());
            for (int i = 0, length = infos.Length; i < length; i++)
            {
                // Instantiate with worldPositionStays true keeps the template's world transform,
                // so scale and local position are reset afterwards to sit the clone at the list's
                // origin.
                var go = GameObject.Instantiate(m_item_GameObject, m_itemList_all_RectTransform, true);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                ShowItemInfo(go.transform, infos[i], 2);
                go.SetActive(true);
            }
        }
        /// <summary>
        /// 设置未解锁
        /// </summary>
        public void SetDataLock()
        {
            // The lock list covers levels 0 to GetCurrentLevel and uses the same template and
            // background as the full list.
            FireBattlePassPopupsInfo[] infos = MonoSingleton<FireBattlePassMgr>.Instance.GetPopupsBetweenCost(0, MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel());
            for (int i = 0, length = infos.Length; i < length; i++)
            {
                var go = GameObject.Instantiate(m_item_GameObject, m_itemList_lock_RectTransform, true);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                ShowItemInfo(go.transform, infos[i], 2);
                go.SetActive(true);
            }
        }
        /// <summary>
        /// 刷新ScrollRect 位置
        /// </summary>
        /// <returns></returns>
        private System.Collections.IEnumerator RefreshLockPanel()
        {
            // Waits one frame so the layout of the new children is rebuilt, then scrolls both
            // lists to their left edge (0).
            yield return null;
            m_allPanel_ScrollRect.horizontalNormalizedPosition = 0;
            m_lockPanel_ScrollRect.horizontalNormalizedPosition = 0;
        }
        /// <summary>
        /// 显示物品
        /// </summary>
        /// <param name="item"></param>
        /// <param name="info"></param>
        /// <param name="bgIndex"></param>
        private void ShowItemInfo(Transform item, FireBattlePassPopupsInfo info, int bgIndex = 1)
        {
            UIRuntimeComponents getComponent = item.GetComponent<UIRuntimeComponents>();
            getComponent.Reset();
            Image image_icon = (Image)getComponent.CurrentObject();
            Text text_num = (Text)getComponent.CurrentObject();
            Text mText_itemName = (Text)getComponent.CurrentObject();
            GameObject bg1 = (GameObject)getComponent.CurrentObject();
            GameObject bg2 = (GameObject)getComponent.CurrentObject();
            // bgIndex 1 shows bg1 and 2 shows bg2; any other value leaves both as the template had
            // them. Both lists pass 2.
            if (bgIndex == 1)
            {
                bg1.SetActive(true);
                bg2.SetActive(false);
            }
            else if (bgIndex == 2)
            {
                bg1.SetActive(false);
                bg2.SetActive(true);
            }

            // The count is shown with an x prefix before the display string from
            // ConvertLongNum2DisplayStr.
            text_num.text = "x" + GameCommon.ConvertLongNum2DisplayStr(info.count);
            GameCommon.LoadImageByItemId(image_icon, "item", info.itemId, "imagePath");
            string showName;
            // If the item has no name in the config, the clone keeps the template's text.
            if(Singleton<ConfigFormMgr>.Instance.TryGetString("item", out showName, info.itemId, "name"))
            { 
                mText_itemName.text = showName;
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIXianDanBattlePassBuy>();
            // In pop mode, closing also closes UIXiandanBattlePassView312 and sends
            // CLOSE_UI_XIANDAN_BATTLE_PASS_NEW.
            if (MonoSingleton<FireBattlePassMgr>.Instance.IsPopMode())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIXiandanBattlePassView312>();
                EventCenter.Instance.SendEvent(EventId.CLOSE_UI_XIANDAN_BATTLE_PASS_NEW);
            }
        }
        
        private void CheckPopMode()
        {
            // Shows the ActiveityPass gift tip under the parent of the full list's scroll rect; it
            // does not check pop mode.
            Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(m_allPanel_ScrollRect.transform.parent, null, GiftType.ActiveityPass);
        }
        #endregion
    }
}
