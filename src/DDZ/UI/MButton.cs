/*
 * A Unity UI button that adds a single click callback, pointer down, up, enter and long-press
 * callbacks, a click cooldown and single selection within an MButtonGroup. Pointer down starts a
 * delayed call through GameCommon.DelayCallBack, and pointer up kills it, so the long-press
 * callback runs only if the button is still held after longPressDuration. The cooldown clears
 * canClicked and re-enables it via Invoke after ClickedCDTime. OnEnable starts the cooldown unless
 * InitCanClicked is set, and OnClick starts it when isOpenClickedCD is set. The group's
 * currMButton holds the selection, which Awake, HasBeenClicked and CancelClicked change while
 * showing or hiding each button's selectShow object.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// 按钮类 主个按钮之间是单选关系
    /// </summary>
    public class MButton : Button
    {
        [Header("按钮点击音效")]
        public string voiceName = "btn_click_positive";
        [SerializeField]
        [Header("按钮事件ID,仅限此界面")]
        public int eventID;
        public object paramObject;
        [Header("Toggle集合")]
        [SerializeField]
        public MButtonGroup mButtonGroup;
        [Header("是否选择")]
        [SerializeField]
        public bool isSelect;
        [SerializeField]
        [Header("按钮点击后需要显示的物体")]
        public GameObject selectShow;
        [Header("点击CD")]
        public float ClickedCDTime = 0.3f;
        [Header("是否开启点击CD")]
        public Boolean isOpenClickedCD;
        [Header("初始化后可以立即点击")]
        public bool InitCanClicked;

        /// <summary>
        /// Gates OnPointerDown and OnClick, and is false only while a cooldown is running.
        /// </summary>
        private bool canClicked = true;
        public float longPressDuration = 0.5f;

        /// <summary>
        /// Set on an accepted pointer down and cleared on pointer up; the long-press callback
        /// checks it when the delay ends.
        /// </summary>
        private bool isButtonPressed = false;
        System.Action<MButton> onPointerDown;
        System.Action<MButton> onPointerUp;
        System.Action<MButton> onPointerEnter;
        System.Action<MButton> onLongPress;

        /// <summary>
        /// The pending long-press delay, killed on pointer up and on destroy so the callback does
        /// not fire after release.
        /// </summary>
        Tween longPress_tween;

        public bool isPressed
        {
            get
            {
                return IsPressed();
            }
        }
        /// <summary>
        /// Each Add…Listener method assigns rather than combines, so only the latest callback per
        /// event is kept.
        /// </summary>
        public void AddPointerDownListener(Action<MButton> callBack)
        {
            onPointerDown = null;
            onPointerDown = callBack;
        }

        public void AddPointerEnterListener(Action<MButton> callBack)
        {
            onPointerEnter = null;
            onPointerEnter = callBack;
        }

        /// <summary>
        /// The new duration applies only to presses that start after this call.
        /// </summary>
        public void AddLongPressListener(Action<MButton> callBack, float duration = 0.5f)
        {
            onLongPress = null;
            onLongPress = callBack;
            longPressDuration = duration;
        }
        public void AddPointerUpListener(Action<MButton> callBack)
        {
            onPointerUp = null;
            onPointerUp = callBack;
        }
        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            EventCenter.Instance.SendEvent(UIEventType.UI_OnButtonClick, voiceName);
        }
        /// <summary>
        /// During the cooldown the whole press is ignored: no base pressed state, no long-press
        /// timer and no callback.
        /// </summary>
        public override void OnPointerDown(PointerEventData eventData)
        {
            if (canClicked)
            {
                base.OnPointerDown(eventData);
                isButtonPressed = true;
                ToOnLongPress();
                if (onPointerDown != null)
                {
                    onPointerDown(this);
                }
            }
        }

        /// <summary>
        /// Pointer up is handled even during the cooldown; killing the tween cancels a long press
        /// that has not fired yet.
        /// </summary>
        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            longPress_tween?.Kill();
            longPress_tween = null;
            isButtonPressed = false;
            if (onPointerUp != null)
            {
                onPointerUp(this);
            }

        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            if (onPointerEnter != null)
            {
                onPointerEnter(this);
            }
        }

        /// <summary>
        /// Removes all listeners.
        /// 移除所有监听
        /// </summary>
        public void RemoveAllListeners()
        {
            // This clears every onClick listener, including any added directly to onClick, but
            // leaves the pointer callbacks untouched.
            onClickCallBack = null;
            this.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Adds the listener.
        /// 添加监听
        /// </summary>
        /// <param name="callBack">Call back.</param>
        public void AddListener(Action<MButton> callBack)
        {
            // Clearing first keeps OnClick registered once; calling AddListener twice leaves only
            // the second callback.
            RemoveAllListeners();
            onClickCallBack = callBack;
            this.onClick.AddListener(OnClick);
        }

        private Action<MButton> onClickCallBack;

        /// <summary>
        /// 判断监听是否空
        /// </summary>
        /// <returns><c>true</c> if this instance is click call back empty; otherwise, <c>false</c>.</returns>
        public bool IsClickCallBackEmpty()
        {
            return onClickCallBack == null;
        }

        /// <summary>
        /// MButton点击统一方法
        /// </summary>
        private void OnClick()
        {
            if (canClicked)
            {
                // The cooldown starts before the callback runs, so the callback itself still
                // executes for this click.
                if (isOpenClickedCD)
                    OnClickedTime();
                if (onClickCallBack != null)
                {
                    onClickCallBack(this);
                }
            }
        }

        /// <summary>
        /// 唤醒。
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            if (mButtonGroup != null)
            {
                // The Contains check keeps the button from being listed twice if Awake runs with
                // the list already holding it.
                if (!mButtonGroup.buttonGroup.Contains(this))
                {
                    mButtonGroup.buttonGroup.Add(this);
                }
                if (isSelect)
                {
                    mButtonGroup.currMButton = this;
                    if (selectShow != null)
                    {
                        selectShow.SetActive(true);
                    }
                }
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!InitCanClicked)
                OnClickedTime();
        }

        /// <summary>
        /// 开始点击CD
        /// </summary>
        private void OnClickedTime()
        {
            canClicked = false;
            // Invoke finds the method by name, so renaming ResetCDCallBack would silently leave
            // canClicked false.
            Invoke("ResetCDCallBack", ClickedCDTime);
        }
        /// <summary>
        /// 结束CD回调
        /// </summary>
        private void ResetCDCallBack()
        {
            canClicked = true;
        }

        private void ToOnLongPress()
        {
            // The callback checks isButtonPressed when the delay ends, not when it starts.
            longPress_tween = GameCommon.DelayCallBack(longPressDuration, () =>
            {
                if (isButtonPressed && onLongPress != null)
                {
                    onLongPress(this);
                }
            });
        }

        /// <summary>
        /// 取消点击
        /// </summary>
        public void CancelClicked()
        {
            // This only acts when this button is the group's current selection; otherwise nothing
            // changes.
            if (mButtonGroup != null && mButtonGroup.currMButton == this)
            {
                mButtonGroup.currMButton = null;
                if (selectShow != null)
                {
                    selectShow.SetActiveEx(false);
                }
            }
        }

        /// <summary>
        /// 是否被点击
        /// </summary>
        /// <returns><c>true</c> if has been clicked; otherwise, <c>false</c>.</returns>
        public bool HasBeenClicked()
        {
            // With no group this returns false and changes nothing. Example: A is selected and B
            // calls this, so A's selectShow is hidden, B becomes current and false is returned; B
            // calling again returns true.
            if (mButtonGroup != null)
            {
                if (mButtonGroup.currMButton == this)
                {
                    if (selectShow != null)
                    {
                        selectShow.SetActiveEx(true);
                    }
                    return true;
                }
                else
                {
                    if (mButtonGroup.currMButton != null && mButtonGroup.currMButton.selectShow != null)
                    {
                        mButtonGroup.currMButton.selectShow.SetActiveEx(false);
                    }
                    mButtonGroup.currMButton = this;
                    if (selectShow != null)
                    {
                        selectShow.SetActiveEx(true);
                    }
                }
            }
            return false;
        }

        protected override void OnDestroy()
        {
            // Killing the tween stops a pending long-press callback from reaching this destroyed
            // button.
            longPress_tween?.Kill();
            longPress_tween = null;
            onPointerDown = null;
            onPointerUp = null;
            onPointerEnter = null;
            onLongPress = null;
            base.onClick.RemoveAllListeners();
        }
    }
}
