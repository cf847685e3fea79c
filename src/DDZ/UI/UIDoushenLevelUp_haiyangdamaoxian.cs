/*
 * Shows a popup after a level change, listing rewards tied to the levels between oldLevel and
 * newLevel. SetData chooses the layout from DoushenMgr's unlock state. State 0 shows the free
 * rewards for the crossed levels, every normal and advanced reward, and a button that opens
 * UIDoushenBuyPass_haiyangdamaoxian. Other states show one combined list. Each reward row is a
 * copy of m_item_GameObject filled by showItemInfo, and the buttons close the window, send
 * UI_DOUSHEN_GOGETREWARD, or switch to the purchase window.
 */
using DDZ;
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{

    public class UIDoushenLevelUp_haiyangdamaoxian : UIBaseView
    {
        #region 变量
        /// <summary>
        /// InitUi fills these in the component's stored order. SetData writes m_levelTxt_Text and
        /// the three content panels, so it must be called after initView.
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
        private string titleImg_free = "UI/Atlas/doushen/doushenling_free.png";
        private string titleImg_cost = "UI/Atlas/doushen/doushenling_cost.png";

        /// <summary>
        /// These values must match the eventID set on each MButton, because OnButtonClick switches
        /// on them.
        /// </summary>
        private enum MButtonEventID
        {
            _closebtn = 1,
            _toGetbtn = 2,
            _toUnLock = 3,
        }

        #endregion

        #region 数据处理和获取部分
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            UIRuntimeComponents rc = this.gameObject.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            m_levelTxt_Text = rc.CurrentObject() as Text;
            m_free_GameObject = rc.CurrentObject() as GameObject;
            m_freeContent_RectTransform = rc.CurrentObject() as RectTransform;
            m_cost_GameObject = rc.CurrentObject() as GameObject;
            m_costContent_RectTransform = rc.CurrentObject() as RectTransform;
            m_total_GameObject = rc.CurrentObject() as GameObject;
            m_totalContent_RectTransform = rc.CurrentObject() as RectTransform;
            m_toUnLock_GameObject = rc.CurrentObject() as GameObject;
            m_item_GameObject = rc.CurrentObject() as GameObject;
            m_descTxt_Text = rc.CurrentObject() as Text;
        }

        #endregion

        #region UI界面事件处理部分
        private void RegisterButton()
        {
            UIRuntimeComponents rc = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = rc.ButtonList;
            // Iterates backwards so that indices stay valid; AddButtonListener appends only
            // buttons that are not already listed.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks from the end because each RemoveButtonListener call removes an entry from
            // ButtonList during the loop.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            // The list is null after this, so AddButtonListener and RemoveButtonListener must not
            // be called once OnDestroy has run.
            ButtonList = null;
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null) { return; }
            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }
            // Clearing first leaves exactly one OnButtonClick handler per button, even if it is
            // registered twice.
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null) { return; }
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }

        protected override void Awake()
        {
            base.Awake();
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
        #endregion

        #region 界面
        public void InitView()
        {
            // Only plays the achieve_fly voice; the reward content comes from SetData.
            SoundMgr.Instance.PlayVoice("achieve_fly");
        }
        #endregion

        #region 事件处理部分
        /// <summary>
        /// Both methods are empty, so this view reacts only to its buttons and to SetData.
        /// </summary>
        public void RegisterEventHandler()
        {
        }
        public void UnRegisterEventHandler()
        {
        }
        #endregion

        #region 控件事件处理
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            base.OnButtonClick(mButton);
            // The base handler runs first, and then a button that reports HasBeenClicked is
            // ignored.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            int eventID = mButton.eventID;
            switch (eventID)
            {
                case (int)MButtonEventID._closebtn:
                    {
                        CloseView();
                    }
                    break;
                case (int)MButtonEventID._toGetbtn:
                    {
                        // Sends UI_DOUSHEN_GOGETREWARD and closes; collecting the rewards is left
                        // to whoever handles that event.
                        EventCenter.Instance.SendEvent(UIEventType.UI_DOUSHEN_GOGETREWARD);
                        CloseView();
                    }
                    break;
                case (int)MButtonEventID._toUnLock:
                    {
                        // Logs a doushen_btn game event with the card1 and card2 pairs shown,
                        // opens the purchase window, and then closes this one.
                        string[] parame = new string[] { "card1", "unlock_doushen", "card2", "levelup_skip" };
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_btn", parame);

                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenBuyPass_haiyangdamaoxian>();
                        CloseView();
                    }
                    break;
                default:
                    { }
                    break;
            }
        }
        #endregion

        #region 业务
        public void SetData(int oldLevel ,int newLevel)
        {
            // newLevel is shown directly; oldLevel is used only as a bound for the free and
            // combined reward lists.
            m_levelTxt_Text.text = newLevel.ToString();
            int state = Singleton<DoushenMgr>.Instance.GetUnlockState();
            if (state == 0)
            {
                m_descTxt_Text.text = "现在解锁斗神令，可额外获得";
                // In state 0 the free list covers only the crossed levels, while the cost list
                // below spans level 0 to GetMaxLevel, so it holds every normal and advanced
                // reward.
                DoushenPopupsInfo[] free = Singleton<DoushenMgr>.Instance.GetPopupsBetweenFree(oldLevel, newLevel);
                int length = free.Length;
                // With more than 10 items, the pivot moves to the left edge (x 0, y 0.5); with 10
                // or fewer it stays centred. All three panels follow the same rule, so 11 items
                // are anchored left and 10 are centred.
                if (length > 10)
                    m_freeContent_RectTransform.pivot = new Vector2(0, 0.5f);
                else
                    m_freeContent_RectTransform.pivot = Vector2.one * 0.5f;
                for (int i = 0; i < length; ++i)
                {
                    // SetParent keeps the world transform by default, so local scale and position
                    // are reset after parenting.
                    GameObject obj = UnityEngine.Object.Instantiate(m_item_GameObject);
                    obj.transform.SetParent(m_freeContent_RectTransform);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = Vector3.zero;

                    showItemInfo(obj.transform, free[i]);

                    obj.SetActive(true);
                }

                DoushenPopupsInfo[] normalAndAdvanced = Singleton<DoushenMgr>.Instance.GetPopupsBetweenNormalAndAdvanced(0, Singleton<DoushenMgr>.Instance.GetMaxLevel());
                length = normalAndAdvanced.Length;
                if(length > 10)
                    m_costContent_RectTransform.pivot = new Vector2(0, 0.5f);
                else
                    m_costContent_RectTransform.pivot = Vector2.one * 0.5f;
                for (int i = 0; i < length; ++i)
                {
                    GameObject obj = UnityEngine.Object.Instantiate(m_item_GameObject);
                    obj.transform.SetParent(m_costContent_RectTransform);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = Vector3.zero;

                    showItemInfo(obj.transform, normalAndAdvanced[i]);

                    obj.SetActive(true);
                }

                m_toUnLock_GameObject.SetActive(true);
                m_free_GameObject.SetActive(true);
                m_cost_GameObject.SetActive(true);
                m_total_GameObject.SetActive(false);
            }
            else
            {
                DoushenPopupsInfo[] totalRewards = null;
                // State 1 combines free and normal rewards for the crossed levels; any other
                // non-zero state adds the advanced rewards as well.
                if (state == 1)
                {
                    totalRewards = Singleton<DoushenMgr>.Instance.GetPopupsBetweenFreeAndNormal(oldLevel, newLevel);
                }
                else
                {
                    totalRewards = Singleton<DoushenMgr>.Instance.GetPopupsBetweenFreeAndNormalAdvanced(oldLevel, newLevel);
                }

                // A null list returns before the panel toggles below, so their visibility stays as
                // it was.
                if (totalRewards == null)
                {
                    return;
                }
                int length = totalRewards.Length;
                if (length > 10)
                    m_totalContent_RectTransform.pivot = new Vector2(0, 0.5f);
                else
                    m_totalContent_RectTransform.pivot = Vector2.one * 0.5f;
                for (int i = 0; i < length; ++i)
                {
                    GameObject obj = UnityEngine.Object.Instantiate(m_item_GameObject);
                    obj.transform.SetParent(m_totalContent_RectTransform);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = Vector3.zero;

                    showItemInfo(obj.transform, totalRewards[i]);

                    obj.SetActive(true);
                }

                // Only the combined panel is shown; the unlock button and the free and cost panels
                // are hidden.
                m_toUnLock_GameObject.SetActive(false);
                m_free_GameObject.SetActive(false);
                m_cost_GameObject.SetActive(false);
                m_total_GameObject.SetActive(true);
            }

        }

        private void showItemInfo(Transform item , DoushenPopupsInfo info)
        {
            UIRuntimeComponents rc = item.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            // Four objects are read in order, and the fourth is read and discarded. The icon loads
            // from the item's imagePath, the second text gets the amount, and the third gets the
            // configured item name.
            Image image = rc.CurrentObject() as Image;
            Text name = rc.CurrentObject() as Text;
            Text count = rc.CurrentObject() as Text;
            rc.CurrentObject();
            GameCommon.LoadImageByItemId(image, "item", info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            GameCommon.SetItemCountByItemId(name, info.itemId, info.count);
            GameCommon.SetTextByItemId(count, "item", new string[] { info.itemId, "name" });
        }
        

        #endregion

        private void CloseView()
        {
            // Only closes this window; unlike the purchase view, it sends no UI_PUSH_WINDOW_CLOSED
            // event.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenLevelUp_haiyangdamaoxian>();
        }

    }

}
