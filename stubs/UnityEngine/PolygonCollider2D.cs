// Stand-in for UnityEngine.PolygonCollider2D.
namespace UnityEngine
{
    public class PolygonCollider2D : Collider2D
    {
    }
}
