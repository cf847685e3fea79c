// Stand-in for the 2D physics components: settings kept; no physics runs.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
