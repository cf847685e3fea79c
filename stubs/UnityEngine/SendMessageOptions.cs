// Stand-in for UnityEngine.SendMessageOptions.
namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
