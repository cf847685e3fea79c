/*
 * Button that shrinks by scaleFactor while pressed and springs back on release, using DOTween
 * scale tweens on its own transform. With singleTouchProtection, the first release locks the
 * button. Later presses still animate but fire no click until Unlock is called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// 具有缩放弹性形变的按钮
    /// </summary>
    public class UIScaleButton : Button
    {
        /// <summary>
        /// 缩放比例
        /// </summary>
        [Tooltip("缩放比例")]
        [SerializeField]
        public Vector3 scaleFactor = new Vector3(0.94f, 0.94f, 1f);


        /// <summary>
        /// Scale captured at each press and restored on release.
        /// </summary>
        private Vector3 _init_scale;
        private Transform _selfTrans;

        [Tooltip("单次点击保护")] [SerializeField]
        public bool singleTouchProtection = false;

        /// <summary>
        /// 用作于正在动画的锁
        /// </summary>
        private bool _lock = false;

        /// <summary>
        /// Whether the button was locked when the current press began
        /// </summary>
        private bool _pressLocked = false;

        protected override void Awake()
        {
            // Button's own color or sprite transition is turned off, leaving the scale tween as
            // the only press feedback.
            transition = Selectable.Transition.None;
            base.Awake();
            _selfTrans = transform;
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            if (!interactable)
            {
                return;
            }
            // 解除tween锁死
            DOTween.Kill(_selfTrans, false);
            // Killing with false stops the press tween where it is, without jumping to its end,
            // before the 0.15 second return to _init_scale.
            _selfTrans.DOScale(_init_scale, 0.15F);
            // 动画中锁，其余事件可继续执行
            if (_lock)
            {
                return;
            }
            if (singleTouchProtection)
            {
                // Locks after the first accepted release; only Unlock clears it.
                _lock = true;
            }
            base.OnPointerUp(eventData);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!interactable)
            {
                return;
            }
            // Remembered at press time, so OnPointerClick judges the click by the lock state when
            // this press began, not after the release has set it.
            _pressLocked = _lock;
            _init_scale = _selfTrans.localScale;
            DOTween.Kill(_selfTrans, false);
            // From a scale of 1, the default factor of 0.94, 0.94, 1 tweens to 0.94, 0.94, 1 over
            // 0.15 seconds, with an OutBack overshoot.
            _selfTrans.DOScale(new Vector3(_init_scale.x * scaleFactor.x, _init_scale.y * scaleFactor.y,
                _init_scale.z * scaleFactor.z), 0.15F).SetEase(Ease.OutBack);
            // 动画中锁，其余事件可继续执行
            if (_lock)
            {
                return;
            }
            base.OnPointerDown(eventData);
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (_pressLocked)
            {
                return;
            }
            base.OnPointerClick(eventData);
        }

        public void Unlock()
        {
            _lock = false;
        }

        protected override void OnDestroy()
        {
            // Stops tweens on this transform so none outlive the button.
            DOTween.Kill(_selfTrans, false);
            base.OnDestroy();
        }
    }
}
