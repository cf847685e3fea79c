// Stand-in for UnityEngine.UI.Selectable: interactable state and transition settings; pointer events select it.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler,
        ISelectHandler, IDeselectHandler, IMoveHandler
    {
        public enum Transition { None, ColorTint }
        protected enum SelectionState { Normal, Highlighted, Pressed, Disabled = 4 }
        static readonly List<Selectable> allSelectables = new List<Selectable>();

        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;
        bool pressed, hovered;

        public bool interactable
        {
            get => m_Interactable;
            set { if (m_Interactable == value) return; m_Interactable = value; DoStateTransition(currentSelectionState, false); }
        }
        public Transition transition { get; set; } = Transition.ColorTint;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public Navigation navigation { get; set; } = Navigation.defaultNavigation;

        /// <summary>
        /// Unlike Unity, no Selected state exists, so selection never changes the tint.
        /// </summary>
        protected SelectionState currentSelectionState
            => !IsInteractable() ? SelectionState.Disabled : pressed ? SelectionState.Pressed : hovered ? SelectionState.Highlighted : SelectionState.Normal;

        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.interactable) return false;
                if (g != null && g.ignoreParentGroups) break;
            }
            return true;
        }
        protected bool IsPressed() => pressed && IsActive() && IsInteractable();

        /// <summary>
        /// Unlike Unity, enabling and disabling make no color transition; Unity resets the tint on
        /// disable and applies the current state on enable.
        /// </summary>
        protected override void OnEnable() { allSelectables.Add(this); }
        protected override void OnDisable() { allSelectables.Remove(this); pressed = hovered = false; }

        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (transition != Transition.ColorTint || m_TargetGraphic == null) return;
            ColorBlock c = colors;
            Color tint = state == SelectionState.Disabled ? c.disabledColor : state == SelectionState.Pressed ? c.pressedColor
                : state == SelectionState.Highlighted ? c.highlightedColor : c.normalColor;
            m_TargetGraphic.CrossFadeColor(tint * c.colorMultiplier, instant ? 0f : c.fadeDuration, true, true);
        }

        public virtual void Select()
        {
            if (EventSystem.current != null && !EventSystem.current.alreadySelecting) EventSystem.current.SetSelectedGameObject(gameObject);
        }
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (IsInteractable() && navigation.mode != Navigation.Mode.None) Select();
            pressed = true;
            DoStateTransition(currentSelectionState, false);
        }
        /// <summary>
        /// Unlike Unity, any button releases the press, not only the left one.
        /// </summary>
        public virtual void OnPointerUp(PointerEventData eventData) { pressed = false; DoStateTransition(currentSelectionState, false); }
        public virtual void OnPointerEnter(PointerEventData eventData) { hovered = true; DoStateTransition(currentSelectionState, false); }
        public virtual void OnPointerExit(PointerEventData eventData) { hovered = false; DoStateTransition(currentSelectionState, false); }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
        /// <summary>
        /// Unlike Unity, move events navigate nowhere.
        /// </summary>
        public virtual void OnMove(AxisEventData eventData) { }
    }
}
