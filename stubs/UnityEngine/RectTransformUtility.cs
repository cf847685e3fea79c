// Stand-in for UnityEngine.RectTransformUtility: screen points to and from rect-transform space.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        static Vector3 ToWorld(Camera cam, Vector2 screen, float z)
            => cam == null ? new Vector3(screen.x, screen.y, z) : cam.ScreenToWorldPoint(new Vector3(screen.x, screen.y, z));

        /// <summary>
        /// Always returns true; Unity returns false when the screen ray misses the rectangle's
        /// plane.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = ToWorld(cam, screenPoint, cam == null ? 0f : rect.position.z - cam.transform.position.z);
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = ToWorld(cam, screenPoint, cam == null ? 0f : rect.position.z - cam.transform.position.z);
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 local);
            return rect.rect.Contains(local);
        }
        public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
        {
            var b = new Bounds(root.InverseTransformPoint(child.position), Vector3.zero);
            if (child is RectTransform r)
            {
                Rect rc = r.rect;
                b.Encapsulate(root.InverseTransformPoint(child.TransformPoint(new Vector3(rc.xMin, rc.yMin))));
                b.Encapsulate(root.InverseTransformPoint(child.TransformPoint(new Vector3(rc.xMax, rc.yMax))));
            }
            return b;
        }
    }
}
