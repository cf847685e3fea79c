// Stand-in for UnityEngine.Collision2D.
namespace UnityEngine
{
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }
}
