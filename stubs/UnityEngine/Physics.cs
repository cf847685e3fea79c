// Stand-in for UnityEngine.Physics: a raycast tests the colliders of active objects on the mask's layers and reports
// the nearest hit. No simulation runs.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool hit = false;
            foreach (Object o in Engine.LiveObjects(typeof(Collider)))
            {
                var collider = (Collider)o;
                if ((layerMask & (1 << collider.gameObject.layer)) == 0 || !collider.Raycast(ray, out RaycastHit h, maxDistance)) continue;
                if (!hit || h.distance < hitInfo.distance) hitInfo = h;
                hit = true;
            }
            return hit;
        }
    }
}
