// Stand-in for UnityEngine.Physics2D.
namespace UnityEngine
{
    public static class Physics2D
    {
    }
}
