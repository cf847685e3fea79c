/*
 * Extends the UGUI ScrollRect so the content settles on multiples of itemSize. On Start, on
 * Refresh and after a drag ends, the current normalized position is rounded to the nearest item.
 * Update then eases toward that target each frame and calls the onScrollEnd listeners when it
 * arrives. The btnSrc and btnDst children step one item back or forward. The optional arrow
 * objects are hidden at either end, or when the content fits in the viewport. Targets, easing
 * flags and the viewport size captured in Start are shared by the drag handlers, the buttons and
 * Update.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fish
{
    public class UIScrollRectSnap : ScrollRect
    {
        /// <summary>
        /// Spacing in content pixels between snap points. It becomes a normalized step when divided
        /// by content size minus viewport size.
        /// </summary>
        public float itemSize = 100f;
        /// <summary>
        /// Lerp factor per second: each frame covers spring * deltaTime of the remaining distance,
        /// so larger values settle faster.
        /// </summary>
        public float spring = 10f;
        public bool ignoreAdjustWhenStart = false;
        public GameObject arrowSrc;
        public GameObject arrowDst;

        private Action onScrollEnd;
        /// <summary>
        /// The viewport size is read once in Start, so later resizing is not picked up.
        /// </summary>
        private Vector2 rcSize;
        private bool lerpH, lerpV;
        private float targetH, targetV;

        protected override void Awake()
        {
            // 查找箭头按钮
            Utils.BindButton(transform, "btnSrc", OnBtnSrc);
            Utils.BindButton(transform, "btnDst", OnBtnDst);
        }

        // 监听滚动结束
        public void ListenScrollEnd(Action cb)
        {
            // Removing first keeps repeated calls from adding the same delegate twice.
            onScrollEnd -= cb;
            onScrollEnd += cb;
        }

        public void Refresh()
        {
            if (horizontal) SetTargetH(FindNearestH(horizontalNormalizedPosition));
            if (vertical) SetTargetV(FindNearestV(verticalNormalizedPosition));
        }

        protected override void Start()
        {
            base.Start();

            rcSize = GetComponent<RectTransform>().sizeDelta;
            // Unrestricted movement and no inertia leave all settling to the snap easing in
            // Update.
            movementType = MovementType.Unrestricted;
            inertia = false;

            // When set, the first snap is skipped and the arrows keep their scene state until the
            // first Refresh, drag or button press.
            if (ignoreAdjustWhenStart) return;
            if (horizontal) SetTargetH(FindNearestH(horizontalNormalizedPosition));
            if (vertical) SetTargetV(FindNearestV(verticalNormalizedPosition));
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            onScrollEnd = null;
        }

        public void OnBtnSrc()
        {
            if (horizontal)
            {
                // Jumps to the pending target first, so a press during easing steps from the
                // target and not from a point in between.
                horizontalNormalizedPosition = targetH;
                // For example, itemSize 100, content width 600 and viewport 200 give unit 0.25, so
                // one press moves a quarter of the range.
                float unit = itemSize / (content.sizeDelta.x - rcSize.x);
                SetTargetH(horizontalNormalizedPosition - unit);
            }

            if (vertical)
            {
                verticalNormalizedPosition = targetV;
                // In vertical mode 1 is the top, so subtracting moves toward the bottom.
                float unit = itemSize / (content.sizeDelta.y - rcSize.y);
                SetTargetV(verticalNormalizedPosition - unit);
            }
        }

        public void OnBtnDst()
        {
            if (horizontal)
            {
                horizontalNormalizedPosition = targetH;
                float unit = itemSize / (content.sizeDelta.x - rcSize.x);
                SetTargetH(horizontalNormalizedPosition + unit);
            }

            if (vertical)
            {
                verticalNormalizedPosition = targetV;
                float unit = itemSize / (content.sizeDelta.y - rcSize.y);
                SetTargetV(verticalNormalizedPosition + unit);
            }
        }

        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);
            // Stops the easing so Update does not fight the user's drag. OnEndDrag restarts it
            // with a new target.
            lerpH = false;
            lerpV = false;
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            Refresh();
        }

        private void Update()
        {
            if (lerpH)
            {
                horizontalNormalizedPosition =
                    Mathf.Lerp(horizontalNormalizedPosition, targetH, spring * Time.deltaTime);
                // Lerp never lands exactly on the target, so arrival is accepted within 0.001.
                // onScrollEnd fires once per axis that finishes, which means twice if both axes
                // snap.
                if (Approximately(horizontalNormalizedPosition, targetH))
                {
                    lerpH = false;
                    onScrollEnd?.Invoke();
                }
            }

            if (lerpV)
            {
                verticalNormalizedPosition = Mathf.Lerp(verticalNormalizedPosition, targetV, spring * Time.deltaTime);
                if (Approximately(verticalNormalizedPosition, targetV))
                {
                    lerpV = false;
                    onScrollEnd?.Invoke();
                }
            }
        }

        // 根据条目大小，找到最近的
        private float FindNearestH(float value)
        {
            // For example, unit 0.25 and value 0.6 give index 2 and distances 0.1 and 0.15, so 0.5
            // is returned. Ties go to the higher index.
            float unit = itemSize / (content.sizeDelta.x - rcSize.x);
            value = Mathf.Clamp01(value);

            int index = (int)(value / unit);
            float distance = Mathf.Abs(value - index * unit);
            float distance2 = Mathf.Abs(value - (index + 1) * unit);

            return distance < distance2 ? unit * index : (index + 1f) * unit;
        }

        // 根据条目大小，找到最近的
        private float FindNearestV(float value)
        {
            float unit = itemSize / (content.sizeDelta.y - rcSize.y);
            // Flips the value so item 0 sits at 1, the top, then flips the result back. For
            // example, 0.9 with unit 0.25 becomes 0.1, index 0, and returns 1.
            value = Mathf.Clamp01(1f - Mathf.Clamp01(value));
            int index = (int)(value / unit);
            float distance = Mathf.Abs(value - index * unit);
            float distance2 = Mathf.Abs(value - (index + 1) * unit);

            return distance < distance2 ? 1f - unit * index : 1f - (index + 1f) * unit;
        }

        private void SetTargetH(float target)
        {
            // Clamping holds button steps that go past either end at 0 or 1.
            targetH = Mathf.Clamp01(target);
            lerpH = true;
            SetTarget(targetH);
        }

        private void SetTargetV(float target)
        {
            targetV = Mathf.Clamp01(target);
            lerpV = true;
            SetTarget(targetV);
        }

        private void SetTarget(float value)
        {
            // If the content does not exceed the viewport on a scrolling axis, there is nothing to
            // page through, so both arrows are hidden. Otherwise the source arrow shows unless the
            // value is at 0 and the destination arrow unless it is at 1. With both axes on, the
            // axis set last decides.
            if ((horizontal && content.sizeDelta.x <= rcSize.x) ||
                (vertical && content.sizeDelta.y <= rcSize.y))
            {
                if (arrowSrc != null) arrowSrc.SetActive(false);
                if (arrowDst != null) arrowDst.SetActive(false);
                return;
            }

            if (arrowSrc != null) arrowSrc.SetActive(!Approximately(value, 0f));
            if (arrowDst != null) arrowDst.SetActive(!Approximately(value, 1f));
        }

        private bool Approximately(float a, float b)
        {
            return Mathf.Abs(a - b) < 0.001f;
        }
    }
}
