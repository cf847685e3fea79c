/*
 * Plays a queue of role income tips one at a time and then closes its own window. SetData keeps
 * the given list, removes the first entry and shows it. Each tip fills the name, message and head
 * icon, slides the root down, holds, then slides back up. The tween's final callback removes and
 * shows the next entry, or closes the window once the list is empty. Awake binds the component
 * fields and routes every registered button to OnButtonClick, and OnDestroy undoes the button
 * wiring.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIRoleSkillTipsView : UIBaseView
    {

        List<MButton> ButtonList = new List<MButton>();


        public UnityEngine.UI.Image m_pic_Image;
        public UnityEngine.RectTransform m_root_RectTransform;
        public UnityEngine.UI.Text m_name_Text;
        public UnityEngine.UI.Text m_incom_Text;


        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents Components = this.gameObject.GetComponent<UIRuntimeComponents>();
            Components.Reset();
            // Reset comes first so that the four CurrentObject reads start from the beginning and
            // come back in sequence. Their order must match the order of the components recorded
            // on UIRuntimeComponents, and any mismatched type comes out null through "as".
            this.m_pic_Image = Components.CurrentObject() as UnityEngine.UI.Image;
            this.m_root_RectTransform = Components.CurrentObject() as UnityEngine.RectTransform;
            this.m_name_Text = Components.CurrentObject() as UnityEngine.UI.Text;
            this.m_incom_Text = Components.CurrentObject() as UnityEngine.UI.Text;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents Components = this.gameObject.GetComponent<UIRuntimeComponents>();
            // This takes the component's own list rather than a copy, so the Clear in
            // UnRegisterButton also empties UIRuntimeComponents.ButtonList. For the same reason,
            // the Contains check in AddButtonListener stops any duplicate from being added here.
            this.ButtonList = Components.ButtonList;
            for (int buttonIndex = this.ButtonList.Count - 1; buttonIndex >= 0; buttonIndex--)
            {
                MButton btn_ = this.ButtonList[buttonIndex];
                this.AddButtonListener(btn_);
            }
        }

        private void UnRegisterButton()
        {
            // The loop walks backwards because RemoveButtonListener removes each entry from this
            // same list, and going from the end keeps the remaining indices valid.
            for (int buttonIndex = this.ButtonList.Count - 1; buttonIndex >= 0; buttonIndex--)
            {
                MButton btn_ = this.ButtonList[buttonIndex];
                this.RemoveButtonListener(btn_);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                // Existing listeners are cleared first, so calling this again on the same button
                // still leaves exactly one OnButtonClick handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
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
            // This is the empty InitView below, not the initView override that binds the fields.
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }


        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }



        public void InitView()
        {
        }
        List<RolePieceIncomeInfo> infoList;
        public void SetData(List<RolePieceIncomeInfo> list)
        {
            // Entries are removed from the caller's list itself, so that list is emptied as the
            // tips play. With an empty list nothing is shown and the window is not closed.
            infoList = list;
            if (infoList.Count > 0)
            {
                RolePieceIncomeInfo first = infoList[0];
                infoList.RemoveAt(0);
                showTip(first);
            }
        }
        private void showTip(RolePieceIncomeInfo info)
        {
            GameCommon.SetTextByItemId(this.m_name_Text, "item", new string[] { info.roleItemId, "name" });
            this.m_incom_Text.text = info.msg;
            GameCommon.LoadImageByItemId(this.m_pic_Image, "role", info.roleItemId, "headIcon", null, ImageSizeType.NativeSizeScale, false);
            // Each tip takes 2.2 seconds: 0.6 s sliding down to y = -100, a 1 s hold, then 0.6 s
            // sliding up to y = 50.
            Sequence seq = DOTween.Sequence();
            seq.Append(this.m_root_RectTransform.DOAnchorPosY(-100, 0.6f).SetEase(Ease.Linear));
            seq.AppendInterval(1);
            seq.Append(this.m_root_RectTransform.DOAnchorPosY(50, 0.6f).SetEase(Ease.Linear));


            // This runs after the upward slide. It kills the finished sequence and then either
            // starts a new sequence for the next entry by calling showTip again, or closes the
            // window.
            seq.AppendCallback(() =>
            {
                seq.Kill();
                if (infoList.Count > 0)
                {
                    info = infoList[0];
                    infoList.RemoveAt(0);
                    showTip(info);
                }
                else
                {
                    closeView();
                }
            });
        }
        private void closeView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRoleSkillTipsView>(true);
        }

    }
}
