#region 模块信息
/**********************************************************************
// Modify Date: 2024/10/09 16:22:52
// Description : 双升秘籍解锁界面
//***********************************************************************/
#endregion

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Shows the unlock panel for the DualDan puzzle by filling it from DualDanPuzzleMgr's
    /// puzzleUnlockInfo. Each time the panel is enabled it writes the price text and clones one
    /// reward entry per item into two reward lists. It binds its UI fields in order from
    /// UIRuntimeComponents. Its MButtons all route to OnButtonClick, which uses eventID to choose
    /// between closing, buying and opening the diamond store. Buying compares the user's diamonds
    /// with the price, then either starts a store payment query or sends the unlock request.
    /// </summary>
    public class DualDanDailyGiftsUnlockView : UIBaseView
    {
        //Auto Gen Code Begin
        public Image m_icon_Image;
        public Text m_num_Text;
        public GameObject m_rewards_GameObject;
        public GameObject m_itemNode_GameObject;
        public GameObject m_rewards2_GameObject;
        public GameObject m_itemNode2_GameObject;
        public Text m_txtDiamond_Text;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents _uiCmp = gameObject.GetComponent<UIRuntimeComponents>();
            // Each field below takes the next CurrentObject result after this Reset, so reordering
            // these lines would bind the wrong objects. The as casts yield null when the type does
            // not match.
            _uiCmp.Reset();

            m_icon_Image = _uiCmp.CurrentObject() as Image;
            m_num_Text = _uiCmp.CurrentObject() as Text;
            m_rewards_GameObject = _uiCmp.CurrentObject() as GameObject;
            m_itemNode_GameObject = _uiCmp.CurrentObject() as GameObject;
            m_rewards2_GameObject = _uiCmp.CurrentObject() as GameObject;
            m_itemNode2_GameObject = _uiCmp.CurrentObject() as GameObject;
            m_txtDiamond_Text = _uiCmp.CurrentObject() as Text;
        }
        //Auto Gen Code End

        #region Member Functions
        private List<MButton> ButtonList = new List<MButton>();
        private void RegisterButton()
        {
            UIRuntimeComponents uiCmp = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiCmp.ButtonList;
            // Hooks OnButtonClick onto every button supplied by the component. AddButtonListener
            // skips adding a button that ButtonList already contains.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backward because RemoveButtonListener removes each button from ButtonList
            // during the loop, and a forward index would skip entries.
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
                // Clearing first means a repeated call for the same button replaces the
                // OnButtonClick handler instead of stacking a second one.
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
        #endregion

        #region Unity Functions
        protected override void Awake()
        {
            base.Awake();
            // Buttons are wired once here in Awake and unwired in OnDestroy.
            RegisterButton();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Rebuilds the price, rewards and diamond text on every enable.
            UpdateUnlockInfo();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }
        #endregion

        public override void OnAddListener()
        {
            // Paired with the Unregister call in OnRemoveListener, so the diamond label only
            // refreshes while listeners are attached.
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
        }
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
        }

        public class UnlockRewardItem
        {
            private Image icon;
            private Text num;
            private GameObject gift;
            private Text desc;

            public UnlockRewardItem(GameObject obj)
            {
                Transform tran = obj.transform;
                // Needs children named icon, num, gift and desc. Transform.Find returns null for a
                // missing child, and calling GetComponent on that null throws.
                icon = tran.Find("icon").GetComponent<Image>();
                num = tran.Find("num").GetComponent<Text>();
                gift = tran.Find("gift").gameObject;
                desc = tran.Find("desc").GetComponent<Text>();
            }

            public void SetData(string itemId, long count, bool isGift)
            {
                BaseConfigItem cfg;
                // If the item config is not found, icon and desc keep their prefab content, but
                // the count and gift marker below are still set.
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out cfg, itemId))
                {
                    string path;
                    if (cfg.TryGetString(out path, "imagePath"))
                    {
                        // The sprite is assigned when the async load finishes, and SetNativeSize
                        // then resizes the image to that sprite.
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) => { icon.sprite = obj as Sprite; icon.SetNativeSize(); });
                    }
                    string name;
                    if (cfg.TryGetString(out name, "name"))
                    {
                        desc.text = name;
                    }
                }

                // Prefixes the formatted count with "x", for example "x" plus the formatted form
                // of 100.
                num.text = "x" + GameCommon.ConvertLongNum2DisplayStrStore(count);
                GameObjectEx.SetActiveEx(gift, isGift);
            }
        }

        private void UpdateUnlockInfo()
        {
            //更新描述信息
            DualDanPuzzleUnlockInfo info = Singleton<DualDanPuzzleMgr>.Instance.puzzleUnlockInfo;
            // The price count is shown as a raw number, not through the display formatter used for
            // diamonds.
            m_num_Text.text = info.price.count.ToString();

            for (int i = 0; i < info.rewards.Count; i++)
            {
                // Instantiate copies the template's active state, so each clone is switched on
                // explicitly.
                GameObject obj = Instantiate(m_itemNode_GameObject, m_rewards_GameObject.transform);
                GameObjectEx.SetActiveEx(obj, true);
                UnlockRewardItem item = new UnlockRewardItem(obj);
                // Only the first reward has its gift marker hidden. With three rewards, indexes 1
                // and 2 show it and index 0 does not.
                item.SetData(info.rewards[i].itemId, info.rewards[i].count, i != 0);
            }

            for (int i = 0; i < info.otherRewards.Count; i++)
            {
                GameObject obj = Instantiate(m_itemNode2_GameObject, m_rewards2_GameObject.transform);
                GameObjectEx.SetActiveEx(obj, true);
                UnlockRewardItem item = new UnlockRewardItem(obj);
                // Entries in the second list never show the gift marker.
                item.SetData(info.otherRewards[i].itemId, info.otherRewards[i].count, false);
            }


            UpdateUserDataInfo();
        }
        /// <summary>
        /// 更新用户数据信息
        /// </summary>
        private void UpdateUserDataInfo()
        {

            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

        /// <summary>
        /// These values must equal the eventID set on each button for the switch in OnButtonClick
        /// to match.
        /// </summary>
        private enum MButtonEventID
        {
            //====auto gen code MButtonEventID start====
            btnClose = 1,
            btnBuy = 2,
            btn_diamond = 3,
            //====auto gen code MButtonEventID end====
        }

        /// <summary>
        /// 响应按钮事件
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);

            // Returns early for null buttons and for buttons whose HasBeenClicked reports true.
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }

            int eventID = mButton.eventID;

            switch (eventID)
            {
                case (int)DualDanDailyGiftsUnlockView.MButtonEventID.btnClose:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DualDanDailyGiftsUnlockView>();
                    }
                    break;

                case (int)DualDanDailyGiftsUnlockView.MButtonEventID.btnBuy:
                    {
                        long diamond = UserData.Instance.diamond;
                        long cost = Singleton<DualDanPuzzleMgr>.Instance.puzzleUnlockInfo.price.count;
                        // With 50 diamonds and a cost of 60, this takes the store path. With
                        // exactly 60 diamonds, it sends the unlock request instead.
                        if (diamond < cost)
                        {
                            // Only the cost string and "1" are filled in; the other product fields
                            // are null or empty. The result goes to the pay-method query together
                            // with the cost and the current balance.
                            string overData = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(null, null, null, cost.ToString(),"","","1","");
                            MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(cost, diamond, UserData.Instance.isFullPay, "shop", overData);
                        }
                        else
                        {
                            // Sends the configured price object itself as the unlock payload.
                            Singleton<DualDanPuzzleMgr>.Instance.SendDualDanPuzzleUnlockVo(Singleton<DualDanPuzzleMgr>.Instance.puzzleUnlockInfo.price);
                        }
                    }
                    break;

                case (int)DualDanDailyGiftsUnlockView.MButtonEventID.btn_diamond:
                    {
                        MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                        break;
                    }
            }
        }
    }
}
