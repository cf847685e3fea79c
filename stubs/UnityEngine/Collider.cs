// Stand-in for UnityEngine.Collider: settings kept; no physics runs.
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
