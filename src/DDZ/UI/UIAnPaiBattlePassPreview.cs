/*
 * Battle pass preview popup that lists the free and advanced reward totals from AnPaiBattlePassMgr
 * side by side. On Awake it wires its buttons and then builds the view. The current tab chooses
 * the advanced background sprite and the two-line title text, and SetItemInfo clones the
 * m_PopupsAnPaiReward template once per reward into the free and advanced containers. Each clone
 * is filled through its own UIRuntimeComponents and then activated. Only btn_close closes the
 * window, through DDZUIMgr.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using System.Linq;

namespace DDZ.UI
{
	/// <summary>
	/// 暗牌豪华版预览界面
	/// </summary>
    public class UIAnPaiBattlePassPreview : UIAniBaseView
    {
        #region 主动态MButtonEventIDDefine
        /// <summary>
        /// Compared with MButton.eventID in OnButtonClick; _closeBtn1 has a case there that does
        /// nothing.
        /// </summary>
        enum MButtonEventID
        {
            _closeBtn1 = 1,
            btn_close = 2,
        }
        #endregion

        private List<MButton> ButtonList = new List<MButton>();
        #region common init

        public RectTransform m_itemList_free_RectTransform;
        public RectTransform m_itemList_advanced_RectTransform;
        public GameObject m_PopupsAnPaiReward_GameObject;
        /// <summary>
        /// Shows the tab name above 至尊; it is set only for the three tabs named in InitView.
        /// </summary>
        public Text m_txt_zhizun_Text;

        public override void initView()
        {
            base.initView();
            this.InitUi();
        }

        /// <summary>
        /// Reset comes first, then each CurrentObject call fills the next field in order;
        /// m_PopupsAnPaiReward_GameObject is the template cloned for every reward entry.
        /// </summary>
        public void InitUi()
        {
            var components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();

            this.m_itemList_free_RectTransform = components.CurrentObject() as RectTransform;
            this.m_itemList_advanced_RectTransform = components.CurrentObject() as RectTransform;
            this.m_PopupsAnPaiReward_GameObject = components.CurrentObject() as GameObject;
            this.m_txt_zhizun_Text = components.CurrentObject() as Text;
        }

        #endregion

        #region nodeEvent init

        private void RegisterButton()
        {
            var components = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = components.ButtonList;
            // AddButtonListener only rebinds the handler, since each button is already in the
            // list.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walking backwards keeps indices valid while RemoveButtonListener shrinks the same
            // list.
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

                // Clearing first keeps repeated registration from stacking handlers.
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
            // InitView uses m_txt_zhizun_Text and both item containers, so those fields must
            // already be set when Awake runs it.
            RegisterButton();
            InitView();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }
        #endregion

        #region listeners init

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        #endregion

        private void InitView()
        {
            // 高级奖励背景
            var advancedBgName = "icon_f_apzl_putong";

            // The putong background is the default: for a tab other than the three listed,
            // advanced items use it and the title keeps its prefab text. For example,
            // TabID.rongyao selects icon_f_apzl_rongyao and sets the title to 荣耀 over 至尊 on two
            // lines.
            var tabName = MonoSingleton<AnPaiBattlePassMgr>.Instance.currentTab;
            switch (tabName)
            {
                case AnPaiBattlePassMgr.TabID.wushuang:
                    advancedBgName = "icon_f_apzl_wushuang";
                    this.m_txt_zhizun_Text.text = "无双\n至尊";
                    break;
                case AnPaiBattlePassMgr.TabID.rongyao:
                    advancedBgName = "icon_f_apzl_rongyao";
                    this.m_txt_zhizun_Text.text = "荣耀\n至尊";
                    break;
                case AnPaiBattlePassMgr.TabID.chuanqi:
                    advancedBgName = "icon_f_apzl_chuanqi";
                    this.m_txt_zhizun_Text.text = "传奇\n至尊";
                    break;
            }

            // The chosen name is only a sprite name; SetItemInfo prefixes it with atlasPrefix for
            // the advanced list.
            SetItemInfo(advancedBgName);
        }

        private void SetItemInfo(string advancedBgName)
        {
            var rewardItem = new RewardItem();
            // A fixed sample item for style display.
            rewardItem.itemId = "item:1311"; // 箱子奖励-样式展示用
            rewardItem.count = 1000;

            // Free rewards always use the putong background, whatever the tab.
            var freeList = MonoSingleton<AnPaiBattlePassMgr>.Instance.GetStatisticsRewardsFree();
            // Resetting anchoredPosition puts the container back at its origin before the clones
            // are added.
            m_itemList_free_RectTransform.anchoredPosition = Vector2.zero;
            foreach (var i in freeList)
            {
                // Passing true keeps the template's world position while reparenting, and the
                // local scale is reset to one right after.
                var go = GameObject.Instantiate(m_PopupsAnPaiReward_GameObject, m_itemList_free_RectTransform, true);
                go.transform.localScale = Vector3.one;
                // Clones without UIRuntimeComponents are neither filled nor activated here.
                if (go.TryGetComponent(out UIRuntimeComponents components))
                {
                    components.Reset();
                    // The entries are read in this fixed order (background, icon, count,
                    // description, gain), which must match the order stored on the reward
                    // template; a type mismatch yields null from the as cast.
                    Image m_bg_item_Image = components.CurrentObject() as Image;
                    var m_icon_item_Image = components.CurrentObject() as Image;
                    var m_txt_item_num_Text = components.CurrentObject() as Text;
                    var m_txt_item_desc_Text = components.CurrentObject() as Text;
                    var m_icon_gain_GameObject = components.CurrentObject() as GameObject;

                    //物品背景
                    GameCommon.LoadImage(m_bg_item_Image, MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix +"icon_f_apzl_putong");
                    //物品图标
                    GameCommon.LoadImageByItemId(m_icon_item_Image, "item", i.itemId, "imagePath");
                    //物品数量
                    m_txt_item_num_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(i.count);
                    //物品名称
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem item, i.itemId) && item.TryGetString(out string itemName, "name"))
                    {
                        // If the item config or its name is missing, the description keeps the
                        // template's text.
                        m_txt_item_desc_Text.text = itemName;
                    }

                    // The clone is activated only after all of its fields are filled.
                    go.SetActiveEx(true);
                }
            }

            // These are the same steps as the free list, but into the advanced container and with
            // the tab's background.
            var normalList = MonoSingleton<AnPaiBattlePassMgr>.Instance.GetStatisticsRewardsAdvanced();
            m_itemList_advanced_RectTransform.anchoredPosition = Vector2.zero;
            foreach (var i in normalList)
            {
                var go = GameObject.Instantiate(m_PopupsAnPaiReward_GameObject, m_itemList_advanced_RectTransform, true);
                go.transform.localScale = Vector3.one;
                if (go.TryGetComponent(out UIRuntimeComponents components))
                {
                    components.Reset();
                    Image m_bg_item_Image = components.CurrentObject() as Image;
                    var m_icon_item_Image = components.CurrentObject() as Image;
                    var m_txt_item_num_Text = components.CurrentObject() as Text;
                    var m_txt_item_desc_Text = components.CurrentObject() as Text;
                    var m_icon_gain_GameObject = components.CurrentObject() as GameObject;

                    //物品背景
                    GameCommon.LoadImage(m_bg_item_Image, MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + advancedBgName);
                    //物品图标
                    GameCommon.LoadImageByItemId(m_icon_item_Image, "item", i.itemId, "imagePath");
                    //物品数量
                    m_txt_item_num_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(i.count);
                    //物品名称
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem item, i.itemId) && item.TryGetString(out string itemName, "name"))
                    {
                        m_txt_item_desc_Text.text = itemName;
                    }

                    go.SetActiveEx(true);
                }
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            // A null button, or one that HasBeenClicked reports, is ignored.
            if (mButton is null)
                return;
            if (mButton.HasBeenClicked())
                return;
            var buttonEventId = mButton.eventID;

            switch (buttonEventId)
            {
                // _closeBtn1 is recognised but takes no action here.
                case (int)MButtonEventID._closeBtn1:
                    break;
                case (int)MButtonEventID.btn_close:
                    CloseView();
                    break;
            }
        }

        private void CloseView()
        {
            // Closes the window by type through DDZUIMgr.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIAnPaiBattlePassPreview>();
        }

    }
}
