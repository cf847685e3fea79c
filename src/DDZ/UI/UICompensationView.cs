/*
 * Compensation popup that lists the rewards from CommonPatFaceMgr.rewardList. On Awake each child
 * of m_Root_RectTransform is treated as a reward slot and filled by index. Slots without a reward
 * or without the expected parts are hidden. The mask and the close button both close the window,
 * and OnDestroy sends UI_PUSH_WINDOW_CLOSED when the window is destroyed.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UICompensationView : UIAniBaseView
    {
        private List<MButton> ButtonList = new List<MButton>();

        // 点击状态        
        private enum MButtonEventID
        {
            black_mask = 1,

            _closeBtn2 = 2
        }

        public RectTransform m_Root_RectTransform;


        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents ds = this.gameObject.GetComponent<UIRuntimeComponents>();
            ds.Reset();
            m_Root_RectTransform = ds.CurrentObject() as RectTransform;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents ds = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = ds.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mbutton = ButtonList[i];               
                this.AddButtonListener(mbutton);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mbutton = ButtonList[i];
                this.RemoveButtonListener(mbutton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!(this.ButtonList.Contains(mButton)))
                {
                    this.ButtonList.Add(mButton);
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
                this.ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            // This is sent on destruction, so it follows whatever destroyed the window, not only
            // the two close buttons.
            EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
        }

        public override void OnAddListener()
        {
			
        }

        public override void OnRemoveListener()
        {
			
        }

        public void InitView()
        {
            for(int i = 0; i < m_Root_RectTransform.childCount; i++)
            {
                // GetComponentsInChildren also returns the slot's own Image, and list[1] is the
                // second Image found, so a slot needs at least two Images and a Text to be filled.
                // With 4 slots and 2 rewards, slots 0 and 1 get an icon and a description while
                // slots 2 and 3 are hidden; a null rewardList hides every slot.
                Image[] list = m_Root_RectTransform.GetChild(i).GetComponentsInChildren<Image>();
                Text text = m_Root_RectTransform.GetChild(i).GetComponentInChildren<Text>();
                if (list != null && text != null && list.Length > 1 && MonoSingleton<CommonPatFaceMgr>.Instance.rewardList != null && i < MonoSingleton<CommonPatFaceMgr>.Instance.rewardList.Count)
                {
                    GameCommon.LoadImageByItemId(list[1], "item", MonoSingleton<CommonPatFaceMgr>.Instance.rewardList[i].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                    text.text = MonoSingleton<CommonPatFaceMgr>.Instance.rewardList[i].desc;
                }
                else
                { 
                    m_Root_RectTransform.GetChild(i).gameObject.SetActiveEx(false);
                }
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
			if (mButton == null)
                return;
			
            // Base handling runs before the HasBeenClicked check, so it also sees clicks that this
            // method then ignores.
            base.OnButtonClick(mButton);
            if(mButton.HasBeenClicked() == true)
			    return;
			
            int buttonCallBackID = mButton.eventID;
            switch (buttonCallBackID)
            {
                // The mask and the close button share the same close call.
                case (int)MButtonEventID.black_mask:
                case (int)MButtonEventID._closeBtn2:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICompensationView>(true);
                    }
                    break;
            }
        }
    }
}
