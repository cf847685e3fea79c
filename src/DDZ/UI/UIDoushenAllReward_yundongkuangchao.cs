/*
 * Builds a popup that lists every reward of three reward tracks (free, normal, advanced) side by
 * side, and closes it from a close button. InitUi binds the fields in a fixed order from the
 * UIRuntimeComponents list, and Awake then fills the three rows through InitView and hooks up the
 * buttons. Each row is filled by cloning one template object per reward entry and handing the
 * entry to a PopupsDoushen_yundongkuangchao component. Buttons from UIRuntimeComponents all route
 * to OnButtonClick, which dispatches on each button's eventID.
 */
using QFramework;
using System.Collections.Generic;
using DDZ;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDoushenAllReward_yundongkuangchao : UIBaseView
    {
        public RectTransform m_itemList_free_RectTransform;
        public RectTransform m_itemList_normal_RectTransform;
        public RectTransform m_itemList_advanced_RectTransform;
        public GameObject m_PopupsDoushen_GameObject;
        public Button m_btn_close_Button;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Each CurrentObject call takes the next entry after Reset, so the assignment order must
        /// match the order the components are stored in; swapping two lines would bind the wrong
        /// objects or leave null after the as casts.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            component.Reset();
            m_itemList_free_RectTransform = component.CurrentObject() as RectTransform;
            m_itemList_normal_RectTransform = component.CurrentObject() as RectTransform;
            m_itemList_advanced_RectTransform = component.CurrentObject() as RectTransform;
            m_PopupsDoushen_GameObject = component.CurrentObject() as GameObject;
            m_btn_close_Button = component.CurrentObject() as Button;
        }

        List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Walks the list from the end to the start; AddButtonListener adds a button only if it is
        /// not already present, so buttons already in the list are not appended twice.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = component.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Iterates backwards because RemoveButtonListener removes each button from ButtonList
        /// during the loop, and going from the end keeps the remaining indices valid.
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
        /// Clearing listeners before adding OnButtonClick means repeated calls for the same button
        /// still leave exactly one handler from this view.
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

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Wires the close button directly in addition to the eventID path in OnButtonClick, then
        /// builds the reward rows before the buttons are registered.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            m_btn_close_Button.onClick.AddListener(delegate
            {
                CloseView();
            });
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

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        #region  <<< ---------- --- MButtonEventID --- ---------- >>>
        enum MButtonEventID
        {
            _closeBtn1 = 1,
        }
        #endregion // <<< END MButtonEventID

        /// <summary>
        /// A null button is ignored; after the base handler runs, a button whose HasBeenClicked
        /// reports true stops here, so the close action runs only for eventID 1 on a button not yet
        /// marked as clicked.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null) { return; }
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked()) { return; }
            int eventId = mButton.eventID;

            if (eventId == (int)MButtonEventID._closeBtn1)
            {
                CloseView();
            }
        }


        /// <summary>
        /// Each row's width is 130 per entry, for example 5 free rewards give a width of 650, and
        /// an empty list gives width 0 and no children; anchoredPosition is reset so every row
        /// starts at its origin.
        /// </summary>
        public void InitView()
        {
            List<DoushenPopupsInfo> freeList = DoushenMgr.Instance.GetStatisticsRewardsFree();
            m_itemList_free_RectTransform.sizeDelta = new Vector2(freeList.Count * 130, m_itemList_free_RectTransform.sizeDelta.y);
            m_itemList_free_RectTransform.anchoredPosition = Vector2.zero;
            foreach (DoushenPopupsInfo info in freeList)
            {
                GameObject go = GameObject.Instantiate(m_PopupsDoushen_GameObject);
                go.transform.SetParent(m_itemList_free_RectTransform);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                // initView is called before SetData so the popup's own components are bound before
                // data is applied.
                var it = go.AddComponent<PopupsDoushen_yundongkuangchao>();
                it.initView();
                // The type tag is written onto the info object from the manager before SetData: 1
                // for free, 2 for normal, 3 for advanced.
                info.type = 1;
                it.SetData(info);
                go.SetActiveEx(true);
            }

            List<DoushenPopupsInfo> normalList = DoushenMgr.Instance.GetStatisticsRewardsNormal();
            m_itemList_normal_RectTransform.sizeDelta = new Vector2(normalList.Count * 130, m_itemList_normal_RectTransform.sizeDelta.y);
            m_itemList_normal_RectTransform.anchoredPosition = Vector2.zero;
            foreach (DoushenPopupsInfo info in normalList)
            {
                GameObject go = GameObject.Instantiate(m_PopupsDoushen_GameObject);
                go.transform.SetParent(m_itemList_normal_RectTransform);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                var it = go.AddComponent<PopupsDoushen_yundongkuangchao>();
                it.initView();
                info.type = 2;
                it.SetData(info);
                go.SetActiveEx(true);
            }

            List<DoushenPopupsInfo> advancedList = DoushenMgr.Instance.GetStatisticsRewardsAdvanced();
            m_itemList_advanced_RectTransform.sizeDelta = new Vector2(advancedList.Count * 130, m_itemList_advanced_RectTransform.sizeDelta.y);
            m_itemList_advanced_RectTransform.anchoredPosition = Vector2.zero;
            foreach (DoushenPopupsInfo info in advancedList)
            {
                GameObject go = GameObject.Instantiate(m_PopupsDoushen_GameObject);
                go.transform.SetParent(m_itemList_advanced_RectTransform);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                var it = go.AddComponent<PopupsDoushen_yundongkuangchao>();
                it.initView();
                info.type = 3;
                it.SetData(info);
                go.SetActiveEx(true);
            }
        }

        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenAllReward_yundongkuangchao>();
        }
    }
}
