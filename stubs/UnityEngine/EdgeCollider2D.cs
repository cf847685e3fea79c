// Stand-in for UnityEngine.EdgeCollider2D.
namespace UnityEngine
{
    public class EdgeCollider2D : Collider2D
    {
    }
}
