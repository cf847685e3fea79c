/*
 * Shows the price and rewards for unlocking the puzzle activity and lets the player pay for the
 * unlock with diamonds. Each time the view is enabled, it reads
 * ActivityPuzzleMgr.Instance.puzzleUnlockInfo, destroys the reward rows it cloned earlier, and
 * clones a template row for each reward into two containers. Each clone is wrapped in an
 * UnlockRewardItem, which fills in the icon, name and count. In Awake, the buttons listed in
 * UIRuntimeComponents are bound to OnButtonClick, which dispatches on each button's eventID. A
 * user-data event refreshes the diamond label, and a charge-success event resends the unlock
 * request unless the in-game store window is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DDZ;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIActivityPuzzleUnlockView319 : UIBaseView
    {
        #region 定义变量
        //====================================== UI定义 ======================================
        public Image m_icon_Image;
        public Text m_num_Text;
        public GameObject m_rewards_GameObject;
        public GameObject m_itemNode_GameObject;
        public GameObject m_rewards2_GameObject;
        public GameObject m_itemNode2_GameObject;
        public Text m_txtDiamond_Text;

        //====================================== 变量定义 ======================================
        List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Holds every row cloned by UpdateUnlockInfo, so the next enable can destroy them before
        /// rebuilding; without this list, rows would pile up each time the view reopens.
        /// </summary>
        List<GameObject> rewardObjs = new List<GameObject>();

        #endregion

        #region 引擎回调
        // ============================= 引擎回调 =======================
        // 初始化组件
        public override void initView()
        {
            //请于base后初始化组件信息
            base.initView();
            InitUi();
        }

        #region InitUi 节点初始化
        /// <summary>
        /// 执行时机：初始化时
        /// 功能说明：初始化节点数据
        /// 调用过程: 初始化时
        /// 被调过程：无
        /// </summary>
        public void InitUi()
        {
            // Each CurrentObject call is cast to a different field, so the calls read the bound
            // nodes in sequence after Reset. The assignment order must therefore match the binding
            // order, because an "as" cast to the wrong type yields null rather than throwing.
            UIRuntimeComponents uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();

            //必要:清除上次绑定节点数据
            uIRuntimeComponents.Reset();
            // icon
            m_icon_Image = uIRuntimeComponents.CurrentObject() as Image;
            // num
            m_num_Text = uIRuntimeComponents.CurrentObject() as Text;
            // rewards
            m_rewards_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            // itemNode
            m_itemNode_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            // rewards2
            m_rewards2_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            // itemNode2
            m_itemNode2_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            // txtDiamond
            m_txtDiamond_Text = uIRuntimeComponents.CurrentObject() as Text;
        }
        #endregion

        /// <summary>
        /// 注册按钮
        /// </summary>
        void RegisterButton()
        {
            UIRuntimeComponents uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList becomes the component's own list, so the Contains check in
            // AddButtonListener finds each button already present and only rebinds its listener;
            // UnRegisterButton later empties this same list.
            ButtonList = uIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count-1; i >= 0; --i)
            {
                var button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        /// <summary>
        /// 取消按钮注册
        /// </summary>
        void UnRegisterButton()
        {
            // Walking from the end lets RemoveButtonListener delete entries from ButtonList during
            // the loop without skipping any.
            for (int i = ButtonList.Count-1; i >= 0; --i)
            {
                var button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }


        /// <summary>
        /// 添加按钮监听
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if(mButton != null)
            {
                if(!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Earlier listeners are cleared first, so registering a button again does not
                // stack a second OnButtonClick handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 移除按钮监听
        /// </summary>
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
            // The panel is rebuilt on every show, so the price and rewards follow the current
            // puzzleUnlockInfo.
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

        /// <summary>
        /// 添加事件触发
        /// </summary>
        public override void OnAddListener()
        {
            // The same delegates must be passed to Unregister in OnRemoveListener for removal to
            // match.
            EventCenter.Instance.Register(EventType.UpdateUserDataInfo, UpdateUserDataInfo);
            EventCenter.Instance.Register(EventTypeExtension.EventTypeExtensionEnums.Charge_success, OnPaySuccess);
        }

        /// <summary>
        /// 移除事件触发
        /// </summary>
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventType.UpdateUserDataInfo, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(EventTypeExtension.EventTypeExtensionEnums.Charge_success, OnPaySuccess);
        }

        /// <summary>
        /// 按钮事件枚举
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// Values start at 1 and must equal the eventID set on each MButton, so btnBuy is 2 and
            /// btn_diamond is 3.
            /// </summary>
            btnClose = 1,
            btnBuy,
            btn_diamond
        }

        #region 自定义方法
        // ===================================== 自定义方法 =======================

        void UpdateUnlockInfo()
        {
            AcSignInUnlockInfo unlockInfo = ActivityPuzzleMgr.Instance.puzzleUnlockInfo;
            //解锁价格数量
            m_num_Text.text = unlockInfo.price.count.ToString();

            foreach (GameObject oldObj in rewardObjs)
            {
                // The null check skips rows that Unity has already destroyed, for example together
                // with a parent.
                if (oldObj != null) GameObject.Destroy(oldObj);
            }
            rewardObjs.Clear();

            //解锁奖励
            for(int i = 0; i < unlockInfo.rewards.Count; i++)
            {
                // Only the template is cloned, never moved; each clone is activated explicitly, so
                // it shows whatever the template's own active state is.
                GameObject rewardObj = GameObject.Instantiate(m_itemNode_GameObject, m_rewards_GameObject.transform);
                rewardObjs.Add(rewardObj);
                GameObjectEx.SetActiveEx(rewardObj, true);
                var item = new UnlockRewardItem(rewardObj);
                // The first reward hides the gift marker and every later one shows it; three
                // rewards give the flags false, true, true.
                item.SetData(unlockInfo.rewards[i].itemId, unlockInfo.rewards[i].count, i != 0);
            }

            //额外赠送奖励
            for(int i = 0; i < unlockInfo.otherRewards.Count; i++)
            {
                GameObject rewardObj = GameObject.Instantiate(m_itemNode2_GameObject, m_rewards2_GameObject.transform);
                rewardObjs.Add(rewardObj);
                GameObjectEx.SetActiveEx(rewardObj, true);
                var item = new UnlockRewardItem(rewardObj);
                // Extra rewards never show the gift marker, but unlike the main rewards they get a
                // quality background.
                item.SetData(unlockInfo.otherRewards[i].itemId, unlockInfo.otherRewards[i].count, false);
                item.SetQualityBG(unlockInfo.otherRewards[i].itemId, unlockInfo.otherRewards[i].count);
            }

            // Refreshed here as well, so the label is current even if no user-data event arrived
            // while the view was hidden.
            UpdateUserDataInfo();
        }

        void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

        void OnPaySuccess()
        {
            // While the in-game store window is open this handler does nothing; otherwise a
            // successful charge completes the purchase by sending the unlock request with the
            // configured price.
            if(!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreViewInGame>())
            {
                //购买成功后发送解锁请求
                ActivityPuzzleMgr.Instance.SendAcSignInUnlockVo(ActivityPuzzleMgr.Instance.puzzleUnlockInfo.price);
            }
        }

        #endregion



        #region 事件回调


        /// <summary>
        /// 按钮事件统一功能
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);
            // After the base handling, a null button or one whose HasBeenClicked reports true is
            // ignored.
            if (mButton == null || mButton.HasBeenClicked()) return;

            int eventID = mButton.eventID;
            switch (eventID)
            {
                case (int)MButtonEventID.btnClose:    //关闭
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityPuzzleUnlockView319>();
                    break;

                case (int)MButtonEventID.btnBuy:    //购买
                {
                    long haveDiamond = UserData.Instance.diamond;
                    long needDiamond = ActivityPuzzleMgr.Instance.puzzleUnlockInfo.price.count;
                    //钻石不够，跳转充值界面
                    if(haveDiamond < needDiamond)
                    {
                        // The product info string carries the required diamond count as text and
                        // is passed on with the "shop" source.
                        string exchangeInfo = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(null, null, null,
                            needDiamond.ToString(), "", "", "1", "");
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(needDiamond, haveDiamond,
                            UserData.Instance.isFullPay, "shop", exchangeInfo);
                    }
                    else
                    {
                        ActivityPuzzleMgr.Instance.SendAcSignInUnlockVo(ActivityPuzzleMgr.Instance.puzzleUnlockInfo.price);
                    }
                    break;
                }

                case (int)MButtonEventID.btn_diamond://充值
                    // Opens the store with the "diamond" argument, whatever the current balance.
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;


                default:
                    break;
            }
        }

    #endregion

    #region 奖励Item
        /// <summary>
        /// Wraps one cloned reward row. Children are found by name, so the template needs an Image
        /// on its root and children named icon, num, gift and desc; otherwise Find returns null and
        /// the constructor throws.
        /// </summary>
        public class UnlockRewardItem
        {
            private Image bg;
            private Image icon;
            private Text num;
            private GameObject gift;
            private Text desc;

            public UnlockRewardItem(GameObject obj)
            {
                Transform trans = obj.transform;
                bg = trans.GetComponent<Image>();
                icon = trans.Find("icon").GetComponent<Image>();
                num = trans.Find("num").GetComponent<Text>();
                gift = trans.Find("gift").gameObject;
                desc = trans.Find("desc").GetComponent<Text>();
            }
            
            public void SetData(string itemId, long count, bool isGift)
            {
                // 设置icon
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item",out var item,itemId))
                {
                    if (item.TryGetString(out string imagePath,"imagePath"))
                    {
                        // The sprite is applied and resized to its native size only when the
                        // asynchronous load calls back, so until then the clone shows the
                        // template's sprite.
                        ResourceMgr.Instance.LoadAsync(imagePath, typeof(Sprite), (obj) =>
                        {
                            icon.sprite = obj as Sprite;
                            icon.SetNativeSize();
                        });
                    }

                    if (item.TryGetString(out string desStr,"name"))
                    {
                        desc.text = desStr;
                    }
                }
                
                // 设置数量
                num.text = GameCommon.ConvertLongNum2DisplayStrStore(count) + "";
                // The count uses the store variant of the long-number formatter, and the gift
                // marker is visible only when isGift is true.
                GameObjectEx.SetActiveEx(gift, isGift);
            }

            // 设置icon品质底
            public void SetQualityBG(string itemId, long count)
            {
                // The root Image of the row receives a background chosen from the item id and
                // count.
                GameCommon.LoadItemQualityBgByItemId(bg, itemId, count);
            }
        }
        #endregion
    }
}
