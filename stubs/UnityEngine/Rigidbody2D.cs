// Stand-in for UnityEngine.Rigidbody2D.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
    }
}
