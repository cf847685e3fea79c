/*
 * Window that shows the image and name of the item stored in CumulativeRechargeMgr.tableItemId,
 * with a back button that closes it. The image and title are loaded once in Awake, while button
 * listeners are attached on every OnEnable and removed on every OnDisable. SetView, the event
 * handler methods and the listener overrides have no body.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UICumulativeRechargeTableShowView : UIBaseView
    {
        private List<MButton> ButtonList = new List<MButton>();

        // 点击状态        
        private enum MButtonEventID
        {
            _backBtn = 1,
        }

        public Text m_titleTxt_Text;
        public Image m_showImage_Image;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents ds = this.gameObject.GetComponent<UIRuntimeComponents>();
            ds.Reset();
            m_titleTxt_Text = ds.CurrentObject() as Text;
            m_showImage_Image = ds.CurrentObject() as Image;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents ds = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Copies the component's list, so the removals, the clear and the null in
            // UnRegisterButton never touch UIRuntimeComponents.ButtonList; the next OnEnable
            // builds a fresh copy.
            ButtonList = new List<MButton>(ds.ButtonList);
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
            ButtonList = null;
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
            // tableItemId is read only here, so a change to it while this instance lives is not
            // shown until a new instance wakes.
            InitView();
        }

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            // Buttons are registered again on each enable because OnDisable removes their
            // listeners.
            RegisterButton();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

        }
        
        public void InitView()
        {
            GameCommon.LoadImageByItemId(m_showImage_Image, "item", 
                MonoSingleton<CumulativeRechargeMgr>.Instance.tableItemId, "imagePath", null, ImageSizeType.NativeSize);
            GameCommon.SetTextByItemId(m_titleTxt_Text, "item", MonoSingleton<CumulativeRechargeMgr>.Instance.tableItemId, "name");
        }

        public void SetView()
        {
            
        }

        public override void OnButtonClick(MButton mButton)
        {
            if(mButton == null)
                return;
			
            // Base handling runs before the HasBeenClicked check, as in the other views.
            base.OnButtonClick(mButton);
            if(mButton.HasBeenClicked() == true)
			    return;
			
            int buttonCallBackID = mButton.eventID;
            switch (buttonCallBackID)
            {
                case (int)MButtonEventID._backBtn:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICumulativeRechargeTableShowView>(true);
                    }
                    break;
            }
        }
    }
}
