// Stand-in for UnityEngine.Collider: settings kept; a ray tests the collider's shape (a plain collider has none). No
// physics runs.
namespace UnityEngine
{
    public class Collider : Component
    {
        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
    }
}
