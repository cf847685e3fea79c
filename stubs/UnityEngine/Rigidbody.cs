// Stand-in for UnityEngine.Rigidbody.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
    }
}
