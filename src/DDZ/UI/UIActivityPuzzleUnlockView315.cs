/*
 * Shows the price and reward lists for the puzzle activity unlock and lets the player pay for it
 * with diamonds. initView binds the serialized fields from UIRuntimeComponents. Awake points every
 * registered button at OnButtonClick, which branches on the button's eventID. OnEnable builds
 * reward entries from ActivityPuzzleMgr.puzzleUnlockInfo and shows the diamond balance. Event
 * center hooks refresh that balance when user data changes and, after a payment, send the unlock
 * request unless the in-game store window is active.
 */
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIActivityPuzzleUnlockView315 : UIBaseView
    {
        #region UI变量

        public Image m_icon_Image;
        public Text m_num_Text;
        public GameObject m_rewards_GameObject;
        public GameObject m_itemNode_GameObject;
        public GameObject m_rewards2_GameObject;
        public GameObject m_itemNode2_GameObject;
        public Text m_txtDiamond_Text;
        #endregion
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // The seven assignments below depend on the order in which CurrentObject yields
            // objects after Reset. Because each uses as, a type mismatch leaves the field null
            // instead of throwing.
            uiRuntimeComponents.Reset();

            m_icon_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_num_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_rewards_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_itemNode_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_rewards2_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_itemNode2_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_txtDiamond_Text = uiRuntimeComponents.CurrentObject() as Text;
        }

        #region 按钮点击事件
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// ButtonList becomes the component's own list object, so the Contains check in
        /// AddButtonListener finds every button already there and adds nothing while this loop
        /// runs.
        /// </summary>
        private void RegisterButton()
        {
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        /// <summary>
        /// Iterates backwards because RemoveButtonListener removes each button from the list, and
        /// this keeps the remaining indices valid. ButtonList is the same object as the component's
        /// list, so Clear empties that list too.
        /// </summary>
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
        /// <summary>
        /// Removing all listeners before adding means a button registered twice still calls
        /// OnButtonClick once per click.
        /// </summary>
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
        /// Clears the onClick listeners and drops the button from the tracked list; passing null
        /// does nothing.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Compared against MButton.eventID in OnButtonClick; an id not listed here falls through
        /// the switch and does nothing.
        /// </summary>
        private enum MButtonEventID
        {
            btnClose = 1,
            btnBuy = 2,
            btn_diamond = 3,
        }

        #endregion

        #region 系统事件
        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Reward entries are built on every enable, reading the current unlock info at that
            // moment.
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

        /// <summary>
        /// SET_USER_DATA only redraws the diamond label, while PAY_SUCCESS may send the unlock
        /// request.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventType.SET_USER_DATA, UpdateUserDataInfo);
            EventCenter.Instance.Register(EventType.PAY_SUCCESS, OnPaySuccess);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventType.SET_USER_DATA, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(EventType.PAY_SUCCESS, OnPaySuccess);
        }
        #endregion
        /// <summary>
        /// Wraps one cloned reward entry. The constructor needs children named icon, num, gift and
        /// desc; if one is missing, Transform.Find returns null and the next call throws
        /// NullReferenceException.
        /// </summary>
        public class UnlockRewardItem
        {
            private Image icon;
            private Text num;
            private GameObject gift;
            private Text desc;
            public UnlockRewardItem(GameObject obj)
            {
                Transform transform = obj.transform;
                icon = transform.Find("icon").GetComponent<Image>();
                num = transform.Find("num").GetComponent<Text>();
                gift = transform.Find("gift").gameObject;
                desc = transform.Find("desc").GetComponent<Text>();
            }
            /// <summary>
            /// If the item id has no config, the icon and name are left as they are, but the count
            /// and gift badge are still set. The icon sprite arrives later through an async load
            /// callback.
            /// </summary>
            public void SetData(string itemId, long count, bool isGift)
            {
                if(Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem itemConfigItem, itemId))
                {
                    //icon 图标路径
                    if(itemConfigItem.TryGetString(out string iconPath, "imagePath"))
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(iconPath, typeof(Sprite), (obj) =>
                        {
                            icon.sprite = obj as Sprite;
                            icon.SetNativeSize();
                        });
                    }
                    //desc 道具名称
                    if (itemConfigItem.TryGetString(out string name, "name"))
                    {
                        desc.text = name;
                    }
                }
                // A null result from the formatter is shown as an empty string.
                num.text = GameCommon.ConvertLongNum2DisplayStrStore(count) ?? "";
                gift.SetActiveEx(isGift);
            }
        }
        //解锁信息刷新
        private void UpdateUnlockInfo()
        {
            // In the main list, only the first reward is drawn without the gift badge. For
            // example, with three rewards, entries two and three show it. Entries in otherRewards
            // never show the badge.
            AcSignInUnlockInfo unlockInfo = Singleton<ActivityPuzzleMgr>.Instance.puzzleUnlockInfo;
            m_num_Text.text = unlockInfo.price.count.ToString();
            for (int i = 0; i < unlockInfo.rewards.Count; i++)
            {
                // Each entry is a clone of the template, activated and placed under its list's
                // container.
                GameObject go = Instantiate(m_itemNode_GameObject, m_rewards_GameObject.transform);
                go.SetActiveEx(true);
                UnlockRewardItem unlockRewardItem = new UnlockRewardItem(go);
                unlockRewardItem.SetData(unlockInfo .rewards[i].itemId, unlockInfo.rewards[i].count, i != 0);
            }

            for (int i = 0; i < unlockInfo.otherRewards.Count; i++)
            {
                GameObject go = Instantiate(m_itemNode2_GameObject, m_rewards2_GameObject.transform);
                go.SetActiveEx(true);
                UnlockRewardItem unlockRewardItem = new UnlockRewardItem(go);
                unlockRewardItem.SetData(unlockInfo.otherRewards[i].itemId, unlockInfo.otherRewards[i].count, false);
            }
            // Runs at the end so the diamond balance is current whenever the view is shown.
            UpdateUserDataInfo();
        }
        private void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond); 
        }

        private void OnPaySuccess()
        {
            // The unlock request is sent only when UIStoreViewInGame is not active.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreViewInGame>())
            {
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInUnlockVo(Singleton<ActivityPuzzleMgr>.Instance.puzzleUnlockInfo.price);
            }
        }

        #region 点击事件处理
        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);
            // The base handler always runs first. A null button, or one that reports it has
            // already been clicked, stops here.
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }

            MButtonEventID mId = (MButtonEventID)mButton.eventID;
            switch (mId)
            {
                case MButtonEventID.btnClose:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityPuzzleUnlockView315>();
                    break;
                case MButtonEventID.btnBuy:
                    long diamond = UserData.Instance.diamond;
                    long cost = Singleton<ActivityPuzzleMgr>.Instance.puzzleUnlockInfo.price.count;
                    // A balance equal to the cost counts as enough. With 80 diamonds and a cost of
                    // 100, the store's pay-method query is sent with those two numbers; with 100
                    // or more, the unlock request is sent directly.
                    if(diamond < cost)
                    {
                        // Builds the product info string for the shortfall, passing the cost as a
                        // string.
                        var str = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(null, null, null, cost.ToString(), "", "", "1");
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(cost, diamond, UserData.Instance.isFullPay, "shop", str);
                    }
                    else
                    {
                        Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInUnlockVo(Singleton<ActivityPuzzleMgr>.Instance.puzzleUnlockInfo.price);
                    }
                   
                    break;
                case MButtonEventID.btn_diamond:
                    // Opens the in-game store with the "diamond" argument, so the player can top
                    // up without buying the unlock.
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
            }
        }
        #endregion
    }
}
