/*
 * Shows a level-up popup that plays a sound when created and lists rewards after SetData(oldLevel,
 * newLevel) is called. In unlock state 0 it fills two lists: the free rewards between the two
 * levels, and every normal and advanced reward from level 0 to the maximum. It also shows an
 * unlock button that opens the purchase window. In any other state it fills one combined list for
 * the levels gained, covering free and normal rewards (state 1) or free, normal and advanced
 * rewards. Buttons close the window, send a go-get-reward event, or open the purchase window, and
 * each of these paths ends by closing this one.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EvmeTia;

namespace DDZ.UI
{
    /// <summary>
    /// Level-up view; callers must call SetData after opening it, because nothing fills the reward
    /// lists otherwise.
    /// </summary>
    public class UIDoushenLevelUp_yundongkuangchao : UIBaseView
    {
        /// <summary>
        /// InitUi assigns these fields in this order from successive CurrentObject calls, so the
        /// prefab's component list must keep the same order.
        /// </summary>
        public Text m_levelTxt_Text;


        public GameObject m_free_GameObject;
        public RectTransform m_freeContent_RectTransform;

        public GameObject m_cost_GameObject;
        public RectTransform m_costContent_RectTransform;

        public GameObject m_total_GameObject;
        public RectTransform m_totalContent_RectTransform;

        public GameObject m_toUnLock_GameObject;
        public GameObject m_item_GameObject;
        public Text m_descTxt_Text;
        private List<MButton> ButtonList = new List<MButton>();



        string titleImg_free = "UI/Atlas/doushen/doushenling_free.png";
        string titleImg_cost = "UI/Atlas/doushen/doushenling_cost.png";


        /// <summary>
        /// 按钮类型
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// Later members count up implicitly: _toGetbtn is 2 and _toUnLock is 3, matching the
            /// buttons' eventID values.
            /// </summary>
            _closebtn=1,
            _toGetbtn,
            _toUnLock,
        }
       
        /// <summary>
        /// 界面预制体初始化时的相关操作
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// 初始化所有UI组件
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents mComponents = gameObject.GetComponent<UIRuntimeComponents>();
            mComponents.Reset();
            this.m_levelTxt_Text = mComponents.CurrentObject() as Text;
            this.m_free_GameObject = mComponents.CurrentObject() as GameObject;
            this.m_freeContent_RectTransform = mComponents.CurrentObject() as RectTransform;
            this.m_cost_GameObject = mComponents.CurrentObject() as GameObject;
            this.m_costContent_RectTransform = mComponents.CurrentObject() as RectTransform;
            this.m_total_GameObject = mComponents.CurrentObject() as GameObject;
            this.m_totalContent_RectTransform = mComponents.CurrentObject() as RectTransform;
            this.m_toUnLock_GameObject = mComponents.CurrentObject() as GameObject;
            this.m_item_GameObject = mComponents.CurrentObject() as GameObject;
            this.m_descTxt_Text = mComponents.CurrentObject() as Text;
          
        }
        /// <summary>
        /// 注册按钮事件
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents mComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = mComponents.ButtonList;
            // Walking the list does not change it, because AddButtonListener skips buttons already
            // listed.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        /// <summary>
        /// 取消注册按钮事件
        /// </summary>
        private void UnRegisterButton()
        {
            // Goes backwards because each RemoveButtonListener call removes the entry from this
            // list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            // After this ButtonList is null, so the add and remove methods can only be used before
            // OnDestroy.
            ButtonList = null;
        }
        /// <summary>
        /// 增加按钮事件监听
        /// </summary>
        /// <param name="mButton">按钮</param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first keeps a single OnButtonClick handler even if a button is
                // registered twice.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }
        /// <summary>
        /// 取消按钮事件
        /// </summary>
        /// <param name="mButton">按钮</param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }
        protected override void Awake()
        {
            base.Awake();
            // Plays the sound, subscribes to events (none are registered here), then wires the
            // buttons.
            InitView();
            RegisterEventHandler();
            RegisterButton();
            
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        public void InitView()
        {
            // Plays the achieve_fly voice once when the view awakes.
            SoundMgr.Instance.PlayVoice("achieve_fly");
        }
        /// <summary>
        /// 注册事件处理函数
        /// </summary>
        public void RegisterEventHandler()
        {
        }
        /// <summary>
        /// 取消事件处理函数
        /// </summary>
        public void UnRegisterEventHandler()
        {
        }

        



        /// <summary>
        /// Null buttons are ignored, and clicks that HasBeenClicked reports are dropped after the
        /// base handler runs.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked())
            {
                return;
            }
            int buttonEventID = mButton.eventID;
            switch (buttonEventID)
            {
                case (int)MButtonEventID._closebtn:
                    CloseView();
                    break;
                case (int)MButtonEventID._toGetbtn:
                    // Sends the go-get-reward event before closing, so listeners receive it while
                    // this window still exists.
                    EventCenter.Instance.SendEvent(UIEventType.UI_DOUSHEN_GOGETREWARD);
                    CloseView();
                    break;
                case (int)MButtonEventID._toUnLock:
                    // Tracks a game event named doushen_btn with this fixed parameter array, then
                    // opens the purchase window before closing this one.
                    string[] pos = {"card1", "unlock_doushen", "card2", "levelup_skip"};
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_btn", pos);
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenBuyPass_yundongkuangchao>();
                    CloseView();
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Clones new reward items into the content lists on every call, so calling it twice shows
        /// the rewards twice.
        /// </summary>
        public void SetData(int oldLevel,int newLevel)
        {
            // Only the new level is displayed; oldLevel is used just to select the rewards gained.
            this.m_levelTxt_Text.text =newLevel.ToString();

            int unlockState = Singleton<DoushenMgr>.Instance.GetUnlockState();
            if (unlockState == 0)
            {
                m_descTxt_Text.text = "现在解锁斗神令，可额外获得";

                DoushenPopupsInfo[] free_normal = Singleton<DoushenMgr>.Instance.GetPopupsBetweenFree(oldLevel, newLevel);

                int length = free_normal.Length;
                // More than 10 items puts the pivot on the left edge (0, 0.5); otherwise it is
                // centred. For example, 12 items give (0, 0.5) and 10 give (0.5, 0.5).
                if (length > 10)
                {
                    m_freeContent_RectTransform.pivot = new Vector2(0, 0.5f);
                }
                else
                {
                    m_freeContent_RectTransform.pivot = Vector2.one * 0.5f;
                }
                for (int i = 0; i < length; i++)
                {
                    GameObject newHead = GameObject.Instantiate(m_item_GameObject);
                    newHead.transform.SetParent(m_freeContent_RectTransform);
                    newHead.transform.localScale = Vector3.one;
                    newHead.transform.localPosition = Vector3.zero;
                    showItemInfo(newHead.transform, free_normal[i]);
                    newHead.SetActive(true);
                }

                // Unlike the free list, this one spans level 0 to the maximum level, so it shows
                // every reward the unlock would add, not just those for the levels gained.
                DoushenPopupsInfo[] normalAdvanced = Singleton<DoushenMgr>.Instance.GetPopupsBetweenNormalAndAdvanced(0, Singleton<DoushenMgr>.Instance.GetMaxLevel());

                length = normalAdvanced.Length;
                if (length > 10)
                {
                    m_costContent_RectTransform.pivot = new Vector2(0, 0.5f);
                }
                else
                {
                    m_costContent_RectTransform.pivot = Vector2.one * 0.5f;
                }
                for (int i = 0; i < length; i++)
                {
                    GameObject newHead = GameObject.Instantiate(m_item_GameObject);
                    newHead.transform.SetParent(m_costContent_RectTransform);
                    newHead.transform.localScale = Vector3.one;
                    newHead.transform.localPosition = Vector3.zero;
                    showItemInfo(newHead.transform, normalAdvanced[i]);
                    newHead.SetActive(true);
                }

                // State 0 shows the free and cost sections with the unlock button and hides the
                // combined total section.
                m_toUnLock_GameObject.SetActive(true);
                m_free_GameObject.SetActive(true);
                m_cost_GameObject.SetActive(true);
                m_total_GameObject.SetActive(false);
            }
            else 
            {
                //规避报错！
                DoushenPopupsInfo[] normal_advanced = null;

                // State 1 combines free and normal rewards; any other non-zero state also adds the
                // advanced rewards.
                if (unlockState == 1)
                {

                    normal_advanced = Singleton<DoushenMgr>.Instance.GetPopupsBetweenFreeAndNormal(oldLevel, newLevel);
                }
                else
                {
                    normal_advanced = Singleton<DoushenMgr>.Instance.GetPopupsBetweenFreeAndNormalAdvanced(oldLevel, newLevel);
                }

                if (normal_advanced == null)
                {
                    // With no reward array, the method returns before any section visibility is
                    // changed, so the prefab's defaults stay.
                    return;
                }

                int length = normal_advanced.Length;

                // Same pivot rule as the other lists: more than 10 items are aligned from the
                // left.
                if (length > 10)
                {
                    m_totalContent_RectTransform.pivot = new Vector2(0, 0.5f);
                }
                else
                {
                    m_totalContent_RectTransform.pivot = Vector2.one * 0.5f;
                }
                for (int i = 0; i < length; i++)
                {
                    GameObject newHead = GameObject.Instantiate(m_item_GameObject);
                    newHead.transform.SetParent(m_totalContent_RectTransform);
                    newHead.transform.localScale = Vector3.one;
                    newHead.transform.localPosition = Vector3.zero;
                    showItemInfo(newHead.transform, normal_advanced[i]);
                    newHead.SetActive(true);
                }

                // Hides the unlock button and the two split sections, leaving only the combined
                // list.
                m_toUnLock_GameObject.SetActive(false);
                m_free_GameObject.SetActive(false);
                m_cost_GameObject.SetActive(false);
                m_total_GameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Binds icon, count and name components in order, then fills them by item id from the item
        /// config.
        /// </summary>
        void showItemInfo(Transform item, DoushenPopupsInfo info)
        {
            UIRuntimeComponents itemMComponents = item.GetComponent<UIRuntimeComponents>();
            itemMComponents.Reset();
            Image img_Icon = itemMComponents.CurrentObject() as Image; //道具图片
            Text txt_Count = itemMComponents.CurrentObject() as Text;
            Text txt_Desc = itemMComponents.CurrentObject() as Text;
            itemMComponents.CurrentObject();
         

          
            GameCommon.LoadImageByItemId(img_Icon, "item", info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            GameCommon.SetItemCountByItemId(txt_Count, info.itemId, info.count);
            GameCommon.SetTextByItemId(txt_Desc, "item", info.itemId, "name");
        }

        void CloseView()
        {
            // Closes this window through DDZUIMgr; OnDestroy then unregisters the buttons.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenLevelUp_yundongkuangchao>();
        }
    }
}
