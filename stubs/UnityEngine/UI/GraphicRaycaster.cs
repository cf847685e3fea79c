// Stand-in for UnityEngine.UI.GraphicRaycaster: finds the raycast-target graphics of its canvas under a screen point.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {

        public override Camera eventCamera
        {
            get
            {
                Canvas c = GetComponent<Canvas>();
                return c == null || c.renderMode == RenderMode.ScreenSpaceOverlay ? null : c.worldCamera;
            }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var found = new List<Graphic>();
            foreach (Graphic g in GetComponentsInChildren<Graphic>())
                if (g.raycastTarget && g.isActiveAndEnabled && g.rectTransform != null
                    && RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, eventData.position, eventCamera))
                    found.Add(g);
            // Hits come in reversed child order rather than sorted by canvas depth as in Unity,
            // and blocking objects are never checked.
            found.Reverse();
            foreach (Graphic g in found)
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = g.gameObject, module = this, depth = g.depth, screenPosition = eventData.position,
                    index = resultAppendList.Count, sortingOrder = GetComponent<Canvas>() != null ? GetComponent<Canvas>().sortingOrder : 0
                });
        }
    }
}
