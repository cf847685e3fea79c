/*
 * Shows an unlock offer for a puzzle activity. It reads the price and two reward lists from the
 * ActivityPuzzleMgr singleton, clones a reward row for each entry, and keeps a diamond balance
 * label current. initView binds the fields from UIRuntimeComponents, Awake routes the stored
 * buttons to OnButtonClick, and OnEnable builds the rows. Pressing buy sends the unlock request
 * straight away when the balance covers the price. Otherwise it starts a store payment, and the
 * pay-done event sends the same request if the in-game store window is not active.
 */
using QFramework;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIActivityPuzzleUnlockView312 : UIBaseView
    {
        #region Components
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

        #region Unity CallBack
        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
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

        #region Init UI

        public void InitUi()
        {
            // The fields get their values only from the order of the CurrentObject calls after
            // Reset, not from names. Any added or reordered field must match the order the
            // component supplies. A type mismatch gives null through the `as` cast instead of
            // throwing.
            var uiData = gameObject.GetComponent<UIRuntimeComponents>();
            uiData.Reset();
            //Image
            m_icon_Image = uiData.CurrentObject() as Image;
            //Text
            m_num_Text = uiData.CurrentObject() as Text;
            //GameObject
            m_rewards_GameObject = uiData.CurrentObject() as GameObject;
            //GameObject
            m_itemNode_GameObject = uiData.CurrentObject() as GameObject;
            //GameObject
            m_rewards2_GameObject = uiData.CurrentObject() as GameObject;
            //GameObject
            m_itemNode2_GameObject = uiData.CurrentObject() as GameObject;
            //Text
            m_txtDiamond_Text = uiData.CurrentObject() as Text;
        }
        #endregion

        #region Button
        /// <summary>
        /// These values are compared with each MButton's eventID in OnButtonClick, so they must
        /// match the IDs set on the buttons.
        /// </summary>
        private enum MButtonEventID
        {
            btnClose = 1,
            btnBuy = 2,
            btn_diamond = 3,
        }

        private List<MButton> ButtonList = new List<MButton>();
        private void RegisterButton()
        {
            var uiData = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the component's own list object. The Contains check in
            // AddButtonListener therefore adds nothing, and the Clear in UnRegisterButton empties
            // the component's list as well.
            ButtonList = uiData.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }
        private void UnRegisterButton()
        {
            // The loop runs backwards because RemoveButtonListener removes each button from this
            // same list. Going downward keeps the remaining indices valid.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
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
                // Existing listeners are dropped first, so registering a button twice still leaves
                // a single OnButtonClick handler.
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


        #region Button Action

        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);
            if (mButton == null || mButton.HasBeenClicked()) return;

            int iBtnTag = mButton.eventID;
            switch (iBtnTag)
            {
                case (int)MButtonEventID.btnClose:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityPuzzleUnlockView312>();
                    break;
                case (int)MButtonEventID.btnBuy:
                    {
                        // For example, with 50 diamonds and a price of 120, the else branch is
                        // skipped. The store is asked for a payment method using price 120 and
                        // balance 50. With 200 diamonds, the unlock request is sent with the price
                        // object itself.
                        long curDiamond = UserData.Instance.diamond;
                        var price = Singleton<ActivityPuzzleMgr>.Instance.puzzleUnlockInfo.price.count;
                        if (curDiamond < price)
                        {
                            string strBody = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(
                                null, null, null, price.ToString(),
                                "", "", "1", "");
                            MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(price, curDiamond, UserData.Instance.isFullPay, "shop", strBody);
                        }
                        else
                        {
                            Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInUnlockVo(Singleton<ActivityPuzzleMgr>.Instance.puzzleUnlockInfo.price);
                        }
                        break;
                    }
                case (int)MButtonEventID.btn_diamond:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
            }
        }

        #endregion

        #region AddListener
        /// <summary>
        /// OnRemoveListener must unregister exactly these event and handler pairs. Otherwise the
        /// view keeps receiving balance and payment events.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(E_GameCoreToGameUI.GameUi_GameCoreNoticeUpdateUserDataInfo, UpdateUserDataInfo);
            EventCenter.Instance.Register(Enum_GAME_UI_PROTOCOL.GAMEUI_SHOWPAYDONE, OnPaySuccess);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(E_GameCoreToGameUI.GameUi_GameCoreNoticeUpdateUserDataInfo, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(Enum_GAME_UI_PROTOCOL.GAMEUI_SHOWPAYDONE, OnPaySuccess);
        }
        #endregion

        #region Function

        /// <summary>
        /// Runs on every OnEnable. Rows from the first list mark every entry except index 0 as a
        /// gift. For three rewards, the gift badge is hidden on row 0 and shown on rows 1 and 2.
        /// Rows from otherRewards never show it.
        /// </summary>
        private void UpdateUnlockInfo()
        {
            var unlockInfo = Singleton<ActivityPuzzleMgr>.Instance.puzzleUnlockInfo;
            m_num_Text.text = unlockInfo.price.count.ToString();
            for (int i = 0; i < unlockInfo.rewards.Count; i++)
            {
                // Each row is a clone of the template node, parented under its rewards container.
                // The template itself stays in place as the prototype.
                var rewardItem = GameObject.Instantiate(m_itemNode_GameObject, m_rewards_GameObject.transform);
                rewardItem.SetActiveEx(true);
                UnlockRewardItem item = new UnlockRewardItem(rewardItem);
                item.SetData(unlockInfo.rewards[i].itemId, unlockInfo.rewards[i].count, i != 0);
            }
            for (int i = 0; i < unlockInfo.otherRewards.Count; i++)
            {
                var rewardItem = GameObject.Instantiate(m_itemNode2_GameObject, m_rewards2_GameObject.transform);
                rewardItem.SetActiveEx(true);
                UnlockRewardItem item = new UnlockRewardItem(rewardItem);
                item.SetData(unlockInfo.otherRewards[i].itemId, unlockInfo.otherRewards[i].count, false);
            }
            // The balance label is refreshed here as well as on the user-data event, so it is
            // correct as soon as the view opens.
            UpdateUserDataInfo();
        }

        private void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

        /// <summary>
        /// The pay-done event only sends the unlock request when the UIStoreViewInGame window is
        /// not active. The request uses the same price object as the direct buy path.
        /// </summary>
        private void OnPaySuccess()
        {
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreViewInGame>())
            {
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInUnlockVo(Singleton<ActivityPuzzleMgr>.Instance.puzzleUnlockInfo.price);
            }
        }
        #endregion

        #region Utility 
        
        /// <summary>
        /// Wraps one cloned reward row. It holds the row's children named icon, num, gift and desc.
        /// Transform.Find returns null for a missing child, so the GetComponent or gameObject
        /// access in the constructor would then throw.
        /// </summary>
        public class UnlockRewardItem
        {
            private Image icon;
            private Text num;
            private GameObject gift;
            private Text desc;
            public UnlockRewardItem(GameObject obj)
            {
                var t = obj.transform;
                icon = t.Find("icon").GetComponent<Image>();
                num = t.Find("num").GetComponent<Text>();
                gift = t.Find("gift").gameObject;
                desc = t.Find("desc").GetComponent<Text>();
            }

            public void SetData(string itemId, long count, bool isGift)
            {
                // If the item id has no config entry, icon and desc keep whatever the template
                // shows. Count and gift state are still set below.
                if(Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var data, itemId))
                {
                    string imgPath;
                    if (data.TryGetString(out imgPath, "imagePath")) 
                    {
                        // The sprite is assigned when the asynchronous load calls back, not before
                        // SetData returns. SetNativeSize then resizes the icon to that sprite.
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), obj =>
                        {
                            icon.sprite = obj as Sprite;
                            icon.SetNativeSize();
                        }, false, false);
                    }
                    string content;
                    if(data.TryGetString(out content, "name"))
                    {
                        desc.text = content;
                    }
                }
                // The null-coalescing fallback keeps the label from being set to null when the
                // formatter returns nothing.
                num.text = GameCommon.ConvertLongNum2DisplayStrStore(count) ?? "";
                gift.SetActiveEx(isGift);
            }
        }
        #endregion
    }
}
