// Stand-in for UnityEngine.UI.MaskableGraphic: a graphic that masks can clip.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic, IClippable, IMaskable, IMaterialModifier
    {
        [Serializable] public class CullStateChangedEvent : UnityEvent<bool> { }
        /// <summary>
        /// These clip and cull calls do nothing, unlike Unity's.
        /// </summary>
        public virtual void Cull(Rect clipRect, bool validRect) { }
        public virtual void SetClipRect(Rect clipRect, bool validRect) { }
        public virtual void SetClipSoftness(Vector2 clipSoftness) { }
        public virtual void RecalculateClipping() { }
        public virtual void RecalculateMasking() { }
        GameObject IClippable.gameObject => gameObject;
    }
}
