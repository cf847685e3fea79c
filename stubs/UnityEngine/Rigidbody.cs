// Stand-in for UnityEngine.Rigidbody.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float drag { get; set; }
        public void Sleep() => velocity = Vector3.zero;
    }
}
