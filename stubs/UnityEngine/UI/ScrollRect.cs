// Stand-in for UnityEngine.UI.ScrollRect: the content's place inside the viewport, as normalized positions that
// move the content; drags move it by their delta. No inertia runs without input.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler, ILayoutGroup
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public bool inertia { get; set; } = true;
        public float scrollSensitivity { get; set; } = 1f;
        public Scrollbar horizontalScrollbar { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        protected RectTransform viewRect => m_Viewport != null ? m_Viewport : transform as RectTransform;
        Vector2 Hidden(out Vector2 view)
        {
            view = viewRect != null ? viewRect.rect.size : Vector2.zero;
            Vector2 c = m_Content != null ? m_Content.rect.size : Vector2.zero;
            return new Vector2(Math.Max(0f, c.x - view.x), Math.Max(0f, c.y - view.y));
        }

        public float horizontalNormalizedPosition
        {
            get
            {
                Vector2 hidden = Hidden(out _);
                return hidden.x <= 0f || m_Content == null ? 0f : -m_Content.anchoredPosition.x / hidden.x;
            }
            set => SetNormalizedPosition(value, 0);
        }
        public float verticalNormalizedPosition
        {
            get
            {
                Vector2 hidden = Hidden(out _);
                return hidden.y <= 0f || m_Content == null ? 1f : 1f - m_Content.anchoredPosition.y / hidden.y;
            }
            set => SetNormalizedPosition(value, 1);
        }
        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }

        /// <summary>
        /// Unlike Unity, which uses the content and view bounds, this assumes the content is
        /// anchored at the viewport's top-left.
        /// </summary>
        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null) return;
            Vector2 hidden = Hidden(out _);
            Vector2 pos = m_Content.anchoredPosition;
            if (axis == 0) pos.x = -value * hidden.x; else pos.y = (1f - value) * hidden.y;
            SetContentAnchoredPosition(pos);
        }

        /// <summary>
        /// Unlike Unity, which updates scrollbars and raises onValueChanged in LateUpdate, this
        /// does both immediately on each change.
        /// </summary>
        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (!horizontal) position.x = m_Content.anchoredPosition.x;
            if (!vertical) position.y = m_Content.anchoredPosition.y;
            if (position == m_Content.anchoredPosition) return;
            m_Content.anchoredPosition = position;
            horizontalScrollbar?.SetValueWithoutNotify(horizontalNormalizedPosition);
            verticalScrollbar?.SetValueWithoutNotify(verticalNormalizedPosition);
            m_OnValueChanged.Invoke(normalizedPosition);
        }
        /// <summary>
        /// Unlike Unity, these do no layout of viewport or scrollbars.
        /// </summary>
        public virtual void Rebuild(CanvasUpdate executing) { }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => velocity = Vector2.zero;
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        /// <summary>
        /// Moves by each event's delta; unlike Unity, Elastic does not rubber-band beyond the edges
        /// and OnBeginDrag records no start position.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (m_Content == null || eventData.button != PointerEventData.InputButton.Left) return;
            Vector2 pos = m_Content.anchoredPosition + eventData.delta;
            if (movementType == MovementType.Clamped)
            {
                Vector2 hidden = Hidden(out _);
                pos = new Vector2(Mathf.Clamp(pos.x, -hidden.x, 0f), Mathf.Clamp(pos.y, 0f, hidden.y));
            }
            SetContentAnchoredPosition(pos);
        }
        /// <summary>
        /// Unlike Unity, Clamped movement does not clamp scrolling here.
        /// </summary>
        public virtual void OnScroll(PointerEventData data)
        {
            if (m_Content == null) return;
            SetContentAnchoredPosition(m_Content.anchoredPosition - new Vector2(data.scrollDelta.x, -data.scrollDelta.y) * scrollSensitivity);
        }
    }
}
