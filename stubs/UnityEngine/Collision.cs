// Stand-in for UnityEngine.Collision.
namespace UnityEngine
{
    public class Collision
    {
        public Collider collider { get; internal set; }
    }
}
