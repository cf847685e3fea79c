// Stand-in for UnityEngine.Collision.
namespace UnityEngine
{
    public class Collision
    {
    }
}
