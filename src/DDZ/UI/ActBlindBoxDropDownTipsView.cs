/*
 * Briefly shows a tip about a reward's source item. When the view wakes, it loads that item's
 * image and the reward's tip text. It then slides the root to one height, holds it there, slides
 * it to a second height and closes itself. If there is no open result, no reward list, or a null
 * first reward, the window closes straight away.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ActBlindBoxDropDownTipsView : UIBaseView
    {
        List<MButton> ButtonList = new List<MButton>();

        public Image m_pic_Image;
        public Text m_tip_Text;
        public RectTransform m_root_RectTransform;
        /// <summary>
        /// Runs the base setup first, then binds the serialized fields.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Fields come from successive CurrentObject calls after Reset, so the order of these three
        /// assignments must match the component's object order.
        /// </summary>
        public void InitUi()
        {
            var uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_pic_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_tip_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_root_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
        }



        private void RegisterButton()
        {
            var uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var _mButton = ButtonList[i];
                AddButtonListener(_mButton);
            }
        }

        /// <summary>
        /// Iterates from the end because RemoveButtonListener removes from the same list.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var _mButton = ButtonList[i];
                RemoveButtonListener(_mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Clears the button's old listeners before adding OnButtonClick, so registration does not
        /// stack handlers.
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
        /// The effect starts from Awake, so it plays once per instance, after the base Awake.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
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

        /// <summary>
        /// 添加监听
        /// </summary>
        public override void OnAddListener()
        {

        }

        /// <summary>
        /// 解除监听
        /// </summary>
        public override void OnRemoveListener()
        {

        }

        public void InitView()
        {
            ShowEff();
        }

        public void SetView()
        {
           
        }

        public void ShowEff()
        {
            // Durations are in milliseconds and divided by 1000 for DOTween: 600 becomes 0.6 s and
            // 1000 becomes a 1 s hold.
            const int Start_Duration = 600;
            const int Delay_Duration = 1000;
            const int End_Duration = 600;

            const int End_Y = 430;
            const int Start_Y = 300;

            BlindBoxOpenResult openResult = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxOpenResult;
            if (openResult == null || openResult.rewards == null)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ActBlindBoxDropDownTipsView>();
                return;
            }

            // Only the first reward is used; its fromItem is read without a null check.
            BlindBoxExchangeReward reward = openResult.rewards[0];
            if (reward == null)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ActBlindBoxDropDownTipsView>();
                return;
            }

            OriginProductInfo fromReward = reward.fromItem;
            GameCommon.LoadImageByItemId(m_pic_Image, "item", fromReward.itemId, "imagePath");

            m_tip_Text.text = reward.tips;

            Sequence seq = DOTween.Sequence();

            // Moves to Start_Y, holds, then moves to End_Y, all with linear easing.
            seq.Append(m_root_RectTransform.DOLocalMoveY(Start_Y, Start_Duration / 1000f).SetEase(Ease.Linear));
            seq.AppendInterval(Delay_Duration / 1000f);
            seq.Append(m_root_RectTransform.DOLocalMoveY(End_Y, End_Duration / 1000f).SetEase(Ease.Linear));
            // After the last move the window closes itself and kills the sequence.
            seq.AppendCallback(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ActBlindBoxDropDownTipsView>();
                seq.Kill();
            });
        }

    }
}
