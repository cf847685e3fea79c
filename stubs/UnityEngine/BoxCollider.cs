// Stand-in for UnityEngine.BoxCollider: a box of size around center in the object's space, which a ray hits where
// it enters it (not from inside, as the engine does).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin) - center, d = toLocal.MultiplyPoint3x4(ray.origin + ray.direction) - center - o;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float half = size[axis] / 2f;
                if (d[axis] == 0f)
                {
                    if (Mathf.Abs(o[axis]) > half) return false;
                    continue;
                }
                float t1 = (-half - o[axis]) / d[axis], t2 = (half - o[axis]) / d[axis];
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            if (enter > exit || enter < 0f) return false;
            Vector3 point = transform.localToWorldMatrix.MultiplyPoint3x4(o + d * enter + center);
            float distance = Vector3.Distance(ray.origin, point);
            if (distance > maxDistance) return false;
            // Only collider, point and distance are filled in; Unity also gives the surface normal
            // and other hit data.
            hitInfo = new RaycastHit { collider = this, point = point, distance = distance };
            return true;
        }
    }
}
