// Stand-in for UnityEngine.RaycastHit: the collider a ray hit, where and how far along the ray.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }
}
