/*
 * Shows a push popup described by CommonPatFaceMgr.commonPatFaceData. On Awake it loads the
 * manager's prefab into the content root, wires its two close buttons, sets its picture, and shows
 * one action button per entry of buttonAction. Missing data, a failed load, or a prefab without
 * the expected components closes the window at once. Every exit clears the manager's data.
 * CloseView also sends UI_PUSH_WINDOW_CLOSED, while an action button closes the window and then
 * runs its action.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UICommonPatFaceV2 : UIBaseView
    {
        public RectTransform m_ContentRoot_RectTransform;

        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// InitView copies this from the manager, and it is kept after the manager's field is
        /// cleared so that BtnFunction can still run the chosen action.
        /// </summary>
        private CommonPatFaceData _commonPatFaceData;

        public override void initView()
        {
            base.initView();
            // Fills m_ContentRoot_RectTransform, which InitView needs as the parent of the loaded
            // prefab.
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents ds = this.gameObject.GetComponent<UIRuntimeComponents>();
            ds.Reset();
            m_ContentRoot_RectTransform = ds.CurrentObject() as RectTransform;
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
        }


        private void InitView()
        {
            _commonPatFaceData = MonoSingleton<CommonPatFaceMgr>.Instance.commonPatFaceData;
            // A null data object or an empty slapFaceId closes the window without loading
            // anything.
            if(_commonPatFaceData != null && !string.IsNullOrEmpty(_commonPatFaceData.slapFaceId))
            {
                GameCommon.LoadPrefab(m_ContentRoot_RectTransform, MonoSingleton<CommonPatFaceMgr>.Instance.commonPatFacePrefabPath, (go) =>
                {
                    if (go == null)
                    {
                        CloseView();
                        return;
                    }

                    //初始化UIRuntimeComponents
                    UIRuntimeComponents ui = go.GetComponent<UIRuntimeComponents>();
                    ui.Reset();

                    // Components are read from the loaded prefab in this order: close icon button,
                    // mask button, action button container, picture; any null closes the window.
                    MButton mButton_lightIcon = ui.CurrentObject() as MButton;

                    MButton mButton_blackMask = ui.CurrentObject() as MButton;

                    RectTransform tranButtons = ui.CurrentObject() as RectTransform;

                    MImage showImg = ui.CurrentObject() as MImage;

                    if (mButton_lightIcon == null || mButton_blackMask == null || tranButtons == null || showImg == null)
                    {
                        CloseView();
                        return;
                    }

                    //关闭按钮
                    mButton_lightIcon.onClick.RemoveAllListeners();
                    mButton_lightIcon.onClick.AddListener(CloseView);

                    mButton_blackMask.onClick.RemoveAllListeners();
                    mButton_blackMask.onClick.AddListener(CloseView);

                    //显示图片
                    if (!string.IsNullOrEmpty(_commonPatFaceData.picLocal))
                    {
                        // For http paths the image is blanked and made transparent first;
                        // SetSprite is then called for both local and http paths.
                        if (_commonPatFaceData.picLocal.StartsWith("http"))
                        {
                            showImg.sprite = null;
                            showImg.color = Color.clear;
                        }
                        showImg.SetSprite(_commonPatFaceData.picLocal);
                    }

                    //按钮处理
                    for (int j = 0; j < tranButtons.childCount; j++)
                    {
                        MButton button = tranButtons.GetChild(j).GetComponent<MButton>();
                        if (button != null)
                        {
                            //有对应的按钮数据则显示，并处理点击事件。无则隐藏
                            if (_commonPatFaceData.buttonAction.Count > j && _commonPatFaceData.buttonAction[j].action != null)
                            {
                                button.gameObject.SetActiveEx(true);
                                // eventID is overwritten with the index because BtnFunction uses
                                // it to pick the action.
                                button.eventID = j;
                                button.AddListener(BtnFunction);
                            }
                            else
                            {
                                button.gameObject.SetActiveEx(false);
                            }
                        }
                    }



                }, false);
            }
            else
            {
                CloseView();
            }
        }

        void BtnFunction(MButton button)
        {
            // The manager's data is cleared and the window closed before the action runs, and the
            // action is read through the local copy. This path sends no push-window-closed event.
            MonoSingleton<CommonPatFaceMgr>.Instance.commonPatFaceData = null;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICommonPatFaceV2>(true);
            _commonPatFaceData.buttonAction[button.eventID].action();
        }


        void CloseView()
        {
            MonoSingleton<CommonPatFaceMgr>.Instance.commonPatFaceData = null;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICommonPatFaceV2>(true);
            EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
        }

    }
}
