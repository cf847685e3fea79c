/*
 * Shows and hides a bubble object from a button. The button's click only sets a flag, and Update
 * acts on the next left-mouse release: after a button click it toggles the bubble, and after any
 * other click it hides a visible bubble. When autoHideDelay is positive, each show starts a
 * coroutine that hides the bubble after that many seconds, and each show or hide cancels the
 * previous one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Fish
{
    public class UIBubbleController : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("触发气泡显示的按钮")]
        private Button triggerButton;

        [Tooltip("需要显示/隐藏的气泡对象")]
        [SerializeField]
        private GameObject bubble;

        /// <summary>
        /// The coroutine runs only for values above zero, so 0 also disables auto-hide, not just
        /// -1.
        /// </summary>
        [Tooltip("气泡自动隐藏的延时时间（秒），设置为-1则不自动隐藏")]
        [SerializeField]
        private float autoHideDelay = -1f;

        private bool isShowing = false;
        /// <summary>
        /// Set by the button's click listener and consumed by the next left-mouse release in
        /// Update. This lets a click on the button toggle the bubble instead of being treated as an
        /// outside click.
        /// </summary>
        private bool buttonClicked = false;
        private Coroutine autoHideCoroutine;

        private void Start()
        {
            // If either reference is missing, the bubble is not hidden at start and no listener is
            // added, so Update never sees a button click. It can still hide the bubble on mouse
            // release if isShowing is set.
            if (triggerButton != null && bubble != null)
            {
                // 初始化时隐藏气泡
                bubble.SetActive(false);

                // 为按钮添加点击事件
                triggerButton.onClick.AddListener(OnButtonClick);
            }
        }

        private void OnDestroy()
        {
            // 移除按钮的点击事件监听
            if (triggerButton != null)
            {
                triggerButton.onClick.RemoveListener(OnButtonClick);
            }
        }

        private void Update()
        {
            // 检测鼠标点击状态 - 使用GetMouseButtonUp确保按钮点击已完成事件处理
            if (Input.GetMouseButtonUp(0))
            {
                // The button flag takes priority. A release after a button click toggles the
                // bubble, even when the bubble is showing and the click counts as both cases.
                if (buttonClicked)
                {
                    // 如果是按钮被点击后的鼠标释放，切换气泡显示状态
                    ToggleBubble();
                    buttonClicked = false;
                }
                else if (isShowing)
                {
                    // 如果气泡正在显示且不是按钮点击，则隐藏气泡
                    HideBubble();
                }
            }
        }

        /// <summary>
        /// 按钮点击事件处理
        /// </summary>
        private void OnButtonClick()
        {
            buttonClicked = true;
        }

        /// <summary>
        /// 切换气泡显示状态
        /// </summary>
        private void ToggleBubble()
        {
            if (isShowing)
            {
                HideBubble();
            }
            else
            {
                ShowBubble();
            }
        }

        /// <summary>
        /// 显示气泡
        /// </summary>
        private void ShowBubble()
        {
            bubble?.SetActive(true);
            isShowing = true;

            // 停止之前的隐藏协程
            if (autoHideCoroutine != null)
            {
                // Stops a timer from an earlier show so it cannot hide this newly shown bubble
                // early.
                StopCoroutine(autoHideCoroutine);
                autoHideCoroutine = null;
            }

            // 如果设置了延时隐藏，启动协程
            if (autoHideDelay > 0)
            {
                // For example, with autoHideDelay 3 the bubble hides 3 seconds after this show
                // unless it is hidden or shown again first.
                autoHideCoroutine = StartCoroutine(AutoHideCoroutine());
            }
        }

        /// <summary>
        /// 隐藏气泡
        /// </summary>
        private void HideBubble()
        {
            // 停止自动隐藏协程
            if (autoHideCoroutine != null)
            {
                StopCoroutine(autoHideCoroutine);
                autoHideCoroutine = null;
            }

            bubble?.SetActive(false);
            isShowing = false;
        }

        /// <summary>
        /// 自动隐藏协程
        /// </summary>
        private IEnumerator AutoHideCoroutine()
        {
            // Waits in scaled game time, so a timeScale of 0 stops the countdown.
            yield return new WaitForSeconds(autoHideDelay);
            HideBubble();
        }
    }
} 
