// Stand-in for UnityEngine.UI.RectMask2D: clips its children to its rect; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class RectMask2D : UIBehaviour
    {
        readonly HashSet<IClippable> clip = new HashSet<IClippable>();
        public RectTransform rectTransform => transform as RectTransform;
        /// <summary>
        /// Registered clippables are only stored; unlike Unity, nothing ever clips them.
        /// </summary>
        public void AddClippable(IClippable clippable) { if (clippable != null) clip.Add(clippable); }
        public void RemoveClippable(IClippable clippable) { if (clippable != null) clip.Remove(clippable); }
        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
            => !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
    }
}
