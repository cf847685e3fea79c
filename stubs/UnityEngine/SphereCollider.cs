// Stand-in for UnityEngine.SphereCollider.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's SphereCollider, this stub has no radius property.
    /// </summary>
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
    }
}
