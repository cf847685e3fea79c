// Stand-in for UnityEngine.Rigidbody.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }
}
