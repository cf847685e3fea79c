/*
 * Builds a popup that lists every statistics reward from DoushenMgr in three horizontal rows:
 * free, normal and advanced. Awake wires the close Button, then calls InitView to clone one
 * PopupsDoushen_haiyangdamaoxian cell per reward into its row. It then hooks every MButton held by
 * UIRuntimeComponents to OnButtonClick, and OnDestroy undoes that hookup. The public fields must
 * already be set when Awake runs, because Awake reads the close button and all three row
 * transforms straight away.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDoushenAllReward_haiyangdamaoxian : UIBaseView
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
        /// The fields are read after Reset in a fixed sequence, so reordering these lines would
        /// hand each field a different component. A component of the wrong type makes `as` give
        /// null instead of throwing.
        /// </summary>
        public void InitUi()
        {
            var ui = this.gameObject.GetComponent<UIRuntimeComponents>();
            ui.Reset();
            m_itemList_free_RectTransform = ui.CurrentObject() as RectTransform;
            m_itemList_normal_RectTransform = ui.CurrentObject() as RectTransform;
            m_itemList_advanced_RectTransform = ui.CurrentObject() as RectTransform;
            m_PopupsDoushen_GameObject = ui.CurrentObject() as GameObject;
            m_btn_close_Button = ui.CurrentObject() as Button;
        }

        private void RegisterButton()
        {
            var ui = this.gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the component's own list, not a copy. As a result, the
            // Contains check in AddButtonListener finds each button already present and adds
            // nothing, and UnRegisterButton later empties that shared list as well.
            ButtonList = ui.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mBtn = ButtonList[i];
                this.AddButtonListener(mBtn);
            }
        }

        private void UnRegisterButton()
        {
            // Walking backwards keeps the remaining indices valid while RemoveButtonListener
            // deletes each entry from the same list being iterated.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mBtn = ButtonList[i];
                this.RemoveButtonListener(mBtn);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;
            if (!ButtonList.Contains(mButton))
                ButtonList.Add(mButton);
            // Existing listeners are cleared before OnButtonClick is added, so calling this again
            // for the same button does not attach the handler twice.
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }

        protected override void Awake()
        {
            base.Awake();
            // The close Button gets its own direct listener here, separate from the MButton event
            // ids handled in OnButtonClick.
            m_btn_close_Button.onClick.AddListener(() =>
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

        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Values are compared with each MButton's eventID, and 1 is the only id this window acts
        /// on.
        /// </summary>
        private enum MButtonEventID
        {
            _closeBtn1 = 1,
        };
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            base.OnButtonClick(mButton);
            //防止重复点击
            if (mButton.HasBeenClicked())
                return;
            if (mButton.eventID == (int)MButtonEventID._closeBtn1)
            {
                CloseView();
            }
        }

        public void InitView()
        {
            var freeRewards = Singleton<DoushenMgr>.Instance.GetStatisticsRewardsFree();
            // Each reward cell gets 130 units of row width, so 5 free rewards make the row 650
            // wide. An empty list gives width 0 and creates no cells. Resetting anchoredPosition
            // puts the row back at its anchor before cells are added.
            m_itemList_free_RectTransform.sizeDelta = new Vector2(130 * freeRewards.Count, m_itemList_free_RectTransform.sizeDelta.y);
            m_itemList_free_RectTransform.anchoredPosition = Vector2.zero;
            foreach (var item in freeRewards)
            {
                var frobj = GameObject.Instantiate(m_PopupsDoushen_GameObject);
                // SetParent keeps world position by default, so scale and local position are reset
                // afterwards to place the clone at the row's origin.
                frobj.transform.SetParent(m_itemList_free_RectTransform);
                frobj.transform.localScale = Vector3.one;
                frobj.transform.localPosition = Vector3.zero;
                var frview = frobj.AddComponent<PopupsDoushen_haiyangdamaoxian>();
                frview.initView();
                // type is written on the returned reward object itself before SetData, tagging its
                // row: 1 for free, 2 for normal, 3 for advanced.
                item.type = 1;
                frview.SetData(item, -1, false, true, false);
                // The clone is shown only after its view has been initialised and given its data.
                frobj.SetActiveEx(true);
            }
            var normalRewards = Singleton<DoushenMgr>.Instance.GetStatisticsRewardsNormal();
            m_itemList_normal_RectTransform.sizeDelta = new Vector2(130 * normalRewards.Count, m_itemList_normal_RectTransform.sizeDelta.y);
            m_itemList_normal_RectTransform.anchoredPosition = Vector2.zero;
            foreach (var item in normalRewards)
            {
                var frobj = GameObject.Instantiate(m_PopupsDoushen_GameObject);
                frobj.transform.SetParent(m_itemList_normal_RectTransform);
                frobj.transform.localScale = Vector3.one;
                frobj.transform.localPosition = Vector3.zero;
                var frview = frobj.AddComponent<PopupsDoushen_haiyangdamaoxian>();
                frview.initView();
                item.type = 2;
                frview.SetData(item, -1, false, true, false);
                frobj.SetActiveEx(true);
            }
            var advancedRewards = Singleton<DoushenMgr>.Instance.GetStatisticsRewardsAdvanced();
            m_itemList_advanced_RectTransform.sizeDelta = new Vector2(130 * advancedRewards.Count, m_itemList_advanced_RectTransform.sizeDelta.y);
            m_itemList_advanced_RectTransform.anchoredPosition = Vector2.zero;
            foreach (var item in advancedRewards)
            {
                var frobj = GameObject.Instantiate(m_PopupsDoushen_GameObject);
                frobj.transform.SetParent(m_itemList_advanced_RectTransform);
                frobj.transform.localScale = Vector3.one;
                frobj.transform.localPosition = Vector3.zero;
                var frview = frobj.AddComponent<PopupsDoushen_haiyangdamaoxian>();
                frview.initView();
                item.type = 3;
                frview.SetData(item, -1, false, true, false);
                frobj.SetActiveEx(true);
            }
        }

        private void CloseView()
        {
            // Both the close Button and event id 1 end here, asking the UI manager to close this
            // window by its type.
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<UIDoushenAllReward_haiyangdamaoxian>();
        }
    }
}
