/*
 * Runs a pick-one popup with three buttons: one randomly chosen button shows the coin image and
 * the others show the bomb image. Awake rolls the winning eventID and wires every runtime button
 * to OnButtonClick. OnButtonClick sends the close button to CloseWindow and the three choice
 * buttons to ClickRandomBtn. A correct pick runs SuccessCallBack and closes. A wrong pick counts
 * toward failCountLimit and, until that limit is reached, moves the coin to another button.
 * Callers set the callbacks and the limit through BindCallback, and OnDestroy drops them along
 * with the button listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    //提示弹框
    public class UINoticeGame : UIAniBaseView
    {
        public MButton m_btn_1_MButton;
        public MButton m_btn_2_MButton;
        public MButton m_btn_3_MButton;
        public MButton m_btn_x_MButton;
        public UnityEngine.UI.Image m_btn_1_Img_Image;
        public UnityEngine.UI.Image m_btn_2_Img_Image;
        public UnityEngine.UI.Image m_btn_3_Img_Image;
        /// <summary>
        /// RegisterButton replaces this with the runtime component's own list, so clearing it on
        /// unregister also empties that shared list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        public Action SuccessCallBack;
        public Action FailCallBack;
        /// <summary>
        /// Number of wrong picks that ends the game; BindCallback defaults it to 3, and if it is
        /// never set it stays 0, so the first wrong pick already fails.
        /// </summary>
        public int failCountLimit;
        private int _failCount;

        /// <summary>
        /// Values must match each MButton's eventID; the three choice ids 2 to 4 are also the range
        /// rolled for _trueBtnId.
        /// </summary>
        private enum MButtonEventID
        {
            btn_x = 1,    //CONTENT.btn_x
            btn_1 = 2,    //CONTENT.loot_failed.btn_1
            btn_2 = 3,    //CONTENT.loot_failed.btn_2
            btn_3 = 4,    //CONTENT.btn_3
        }

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            // Reset comes before a fixed run of CurrentObject calls, one per field; `as` leaves a
            // field null instead of throwing when the object has another type.
            m_btn_1_MButton = runtimeComponents.CurrentObject() as MButton;
            m_btn_2_MButton = runtimeComponents.CurrentObject() as MButton;
            m_btn_3_MButton = runtimeComponents.CurrentObject() as MButton;
            m_btn_x_MButton = runtimeComponents.CurrentObject() as MButton;
            m_btn_1_Img_Image = runtimeComponents.CurrentObject() as UnityEngine.UI.Image;
            m_btn_2_Img_Image = runtimeComponents.CurrentObject() as UnityEngine.UI.Image;
            m_btn_3_Img_Image = runtimeComponents.CurrentObject() as UnityEngine.UI.Image;
        }

        private void RegisterButton()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            //index逆序遍历，可允许list内部删除元素
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                // ButtonList is the same list being iterated, so Contains is true here and
                // AddButtonListener only rebinds the click handler.
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            //index逆序遍历，可允许list内部删除元素
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            // The removals have already emptied the list; Clear and TrimExcess then shrink its
            // capacity.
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
                // Clearing before adding keeps exactly one OnButtonClick handler per button, even
                // when a button is registered twice.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // UnRegisterButton reaches this from its reverse loop, so removing from ButtonList
                // here does not skip the remaining entries.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }


        protected override void Awake()
        {
            base.Awake();
            // Rolls the first winning button and loads the three images, which needs the image
            // fields filled by InitUi.
            InitView();
            RegisterButton();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            SuccessCallBack = null;
            FailCallBack = null;
        }

        private readonly string _trueBtnImgPath = "Extend/Item/Icon/Common/icon_jingbi.png";
        private readonly string _falseBtnImgPath = "UI/Atlas/comment/other/bomb.png";
        /// <summary>
        /// eventID (2, 3 or 4) of the button that currently shows the coin.
        /// </summary>
        private int _trueBtnId;

        private void InitView()
        {
            // The int overload of Random.Range excludes the upper bound, so this yields 2, 3 or 4.
            _trueBtnId = Random.Range(2, 5);
            RefreshRandomBtn(_trueBtnId);
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null) return;
            base.OnButtonClick(mButton);
            //按钮点击需要增加连点限制
            if (mButton.HasBeenClicked()) return;
            //根据监听回来的按钮eventID判断点击的Button
            MButtonEventID buttonID = (MButtonEventID)mButton.eventID;
            // Ids outside the enum match no case and are ignored.
            switch (buttonID)
            {
                case MButtonEventID.btn_x:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UINoticeGame>();
                    break;
                case MButtonEventID.btn_1:
                case MButtonEventID.btn_2:
                case MButtonEventID.btn_3:
                    ClickRandomBtn(mButton.eventID);
                    break;
            }
        }

        public void BindCallback(Action successCallBack, Action failCallBack, int failLimit = 3)
        {
            SuccessCallBack = successCallBack;
            FailCallBack = failCallBack;
            failCountLimit = failLimit;
        }

        private void ClickRandomBtn(int btnId)
        {
            if (btnId == _trueBtnId)
            {
                SuccessCallBack?.Invoke();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UINoticeGame>();
            }
            else
            {
                _failCount++;
                // Same as _failCount >= failCountLimit: with the default limit of 3, the first two
                // wrong picks show the tip and reroll, and the third runs FailCallBack and closes.
                if (_failCount > failCountLimit - 1)
                {
                    FailCallBack?.Invoke();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UINoticeGame>();
                }
                else
                {
                    GameCommon.ShowTips("选择错误，请重新选择");
                    int btnIdZj;
                    // Rerolls until the result differs from the current winner, so after a wrong
                    // pick the coin always moves to one of the other two buttons.
                    while ((btnIdZj = Random.Range(2, 5)) == _trueBtnId)
                    {
                    }

                    _trueBtnId = btnIdZj;
                    RefreshRandomBtn(_trueBtnId);
                }
            }
        }

        private void RefreshRandomBtn(int btnId)
        {
            //1 设置正确按钮的样式
            GameCommon.LoadImage(m_btn_1_Img_Image, btnId == 2 ? _trueBtnImgPath : _falseBtnImgPath);
            GameCommon.LoadImage(m_btn_2_Img_Image, btnId == 3 ? _trueBtnImgPath : _falseBtnImgPath);
            GameCommon.LoadImage(m_btn_3_Img_Image, btnId == 4 ? _trueBtnImgPath : _falseBtnImgPath);
        }
    }
}
