// Stand-in for UnityEngine.CircleCollider2D.
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
    }
}
