/*
 * A Button that turns off Unity's built-in transition and shrinks to 94% of the scale captured in
 * Awake while pressed, restoring that scale on release. Pointer events are ignored while it is not
 * interactable.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;

namespace DDZ.UI
{
    public class UIButtonScale : Button
    {
        private Vector3 _init_scale;
        
        private Transform _selfTrans;

        protected override void Awake()
        {
            // Set before base.Awake, so the Selectable starts with no color tint or sprite swap.
            base.transition = UnityEngine.UI.Selectable.Transition.None;
            base.Awake();
            _selfTrans = this.transform;
            _init_scale = _selfTrans.localScale;
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            if (!interactable)
            {
                return;
            }
            base.OnPointerUp(eventData);
            _selfTrans.localScale = _init_scale;
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!interactable)
            {
                return;
            }
            base.OnPointerDown(eventData);
            // Multiplies the saved scale rather than the current one, so a scale of (1,1,1)
            // becomes (0.94,0.94,0.94) and repeated presses never compound.
            _selfTrans.localScale = _init_scale * 0.94f;
        }
    }
}
