/*
 * Shows the unlock offer for a puzzle activity: its diamond price, two rows of reward items and
 * the player's diamond balance, and handles the close, buy and diamond-store buttons. When shown,
 * the view reads the unlock info from ActivityPuzzleMgr and fills both reward rows by cloning
 * template nodes. The buy button sends the unlock request when the balance covers the price;
 * otherwise it starts the store payment flow. A later pay-success event sends the unlock request
 * only while the in-game store window is not active.
 */
using System;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIActivityPuzzleUnlockView311 : UIBaseView
    {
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
            // Reset rewinds the component cursor, and each CurrentObject call yields the next
            // bound object, so these assignments must keep the same order as the bindings; a
            // swapped line makes the cast return null.
            var runtimeComps = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComps.Reset();
            m_icon_Image = runtimeComps.CurrentObject() as Image;
            m_num_Text = runtimeComps.CurrentObject() as Text;
            m_rewards_GameObject = runtimeComps.CurrentObject() as GameObject;
            m_itemNode_GameObject = runtimeComps.CurrentObject() as GameObject;
            m_rewards2_GameObject = runtimeComps.CurrentObject() as GameObject;
            m_itemNode2_GameObject = runtimeComps.CurrentObject() as GameObject;
            m_txtDiamond_Text = runtimeComps.CurrentObject() as Text;
        }
        /// <summary>
        /// Values must match the eventID set on each MButton, which OnButtonClick switches on.
        /// </summary>
        private enum MButtonEventID
        {
            btnClose = 1,
            btnBuy = 2,
            btn_diamond = 3,
        }
        List<MButton> ButtonList = new List<MButton>();
        private void RegisterButton()
        {
            var runtimeComps = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComps.ButtonList;
            // AddButtonListener may add to ButtonList while it is being walked, so the loop runs
            // from the end.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        private void UnRegisterButton()
        {
            // RemoveButtonListener deletes from ButtonList inside the loop; walking backwards
            // keeps the remaining indices valid.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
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
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first means registering the same button twice still leaves exactly one
                // OnButtonClick handler.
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
            RegisterButton();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            // The rows are rebuilt each time the view becomes enabled.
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
        public override void OnAddListener()
        {
            // Event 1100 only refreshes the diamond balance text.
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
            EventCenter.Instance.Register(UIEventType.UI_STORE_PAY_SUCCESS, OnPaySuccess);
        }
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_PAY_SUCCESS, OnPaySuccess);
        }
        private void UpdateUnlockInfo()
        {
            var puzzleInfo = ActivityPuzzleMgr.Instance.puzzleUnlockInfo;
            m_num_Text.text = puzzleInfo.price.count.ToString();
            for (int i = 0; i < puzzleInfo.rewards.Count; i++)
            {
                // Each reward is a clone of the template node under its row, switched on because
                // its template may be hidden.
                var item = GameObject.Instantiate(m_itemNode_GameObject, m_rewards_GameObject.transform);
                item.SetActiveEx(true);
                var itemInfo = new UnlockRewardItem(item);
                // Every reward except the first (i != 0) shows the gift marker.
                itemInfo.SetData(puzzleInfo.rewards[i].itemId, puzzleInfo.rewards[i].count, i != 0);
            }
            for (int i = 0; i < puzzleInfo.otherRewards.Count; i++)
            {
                var item = GameObject.Instantiate(m_itemNode2_GameObject, m_rewards2_GameObject.transform);
                item.SetActiveEx(true);
                var itemInfo = new UnlockRewardItem(item);
                // The second row never shows the gift marker.
                itemInfo.SetData(puzzleInfo.otherRewards[i].itemId, puzzleInfo.otherRewards[i].count, false);
            }
            UpdateUserDataInfo();
        }
        private void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
        private void OnPaySuccess()
        {
            // Sends the unlock request with the same price as the buy button.
            if (!DDZUIMgr.Instance.GetWindowActive<UIStoreViewInGame>())
            {
                ActivityPuzzleMgr.Instance.SendAcSignInUnlockVo(ActivityPuzzleMgr.Instance.puzzleUnlockInfo.price);
            }
        }
        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);
            // Ignores null buttons and clicks that the button reports as already handled.
            if (mButton == null || mButton.HasBeenClicked()) return;
            int eventId = mButton.eventID;
            switch (eventId)
            {
                case (int)MButtonEventID.btnClose:
                    {
                        DDZUIMgr.Instance.CloseWindow<UIActivityPuzzleUnlockView311>();
                        break;
                    }
                case (int)MButtonEventID.btnBuy:
                    {
                        long diamond = UserData.Instance.diamond;
                        long priceDiamond = ActivityPuzzleMgr.Instance.puzzleUnlockInfo.price.count;
                        // For example, a balance of 50 against a price of 80 goes to payment with
                        // both amounts; a balance of 80 goes straight to the unlock request.
                        if (diamond < priceDiamond)
                        {
                            //砖石不足 跳转支付
                            var exchangeInfoStr = StoreMgr.Instance.GetExchangeProductInfoStr(null, null, null, priceDiamond.ToString(), "", "", "1", "");

                            bool isFullPay = UserData.Instance.isFullPay;
                            StoreMgr.Instance.SendReqStoreQueryPayMethod(priceDiamond, diamond, isFullPay, "shop", exchangeInfoStr);
                            break;
                        }
                        //发送解锁请求
                        ActivityPuzzleMgr.Instance.SendAcSignInUnlockVo(ActivityPuzzleMgr.Instance.puzzleUnlockInfo.price);
                        break;
                    }
                case (int)MButtonEventID.btn_diamond:
                    {
                        StoreMgr.Instance.ShowStoreViewInGameOutSide("diamond");
                        break;
                    }

            }

        }
        /// <summary>
        /// Wraps one cloned reward node and fills its icon, count, name and gift marker.
        /// </summary>
        public class UnlockRewardItem
        {
            Image icon;
            Text num;
            GameObject gift;
            Text desc;
            public UnlockRewardItem(GameObject obj)
            {
                // The node must have children named icon, num, gift and desc; a missing child
                // makes Find return null and the lookup throw.
                var root = obj.transform;
                icon = root.Find("icon").GetComponent<Image>();
                num = root.Find("num").GetComponent<Text>();
                gift = root.Find("gift").gameObject;
                desc = root.Find("desc").GetComponent<Text>();
            }
            public void SetData(string itemId, long count, bool isGift)
            {
                // When the item id is not in the "item" config, the icon and name keep their
                // template values, but the count and gift marker are still set.
                if (ConfigFormMgr.Instance.TryGetConfigItem("item", out var configItem, itemId))
                {
                    if (configItem.TryGetString(out string iconName, "imagePath"))
                    {
                        // The sprite arrives asynchronously, so it may appear after SetData
                        // returns; SetNativeSize resizes the image to the loaded sprite.
                        ResourceMgr.Instance.LoadAsync(iconName, typeof(Sprite), (obj) =>
                        {
                            icon.sprite = obj as Sprite;
                            icon.SetNativeSize();
                        });
                    }
                    if (configItem.TryGetString(out string goodName, "name"))
                    {
                        desc.text = goodName;
                    }
                }
                // The "" fallback keeps a null formatter result from leaving the text null.
                num.text = GameCommon.ConvertLongNum2DisplayStrStore(count) ?? "";
                gift.SetActiveEx(isGift);
            }
        }
    }
}
