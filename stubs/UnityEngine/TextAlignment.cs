// Stand-in for UnityEngine.TextAlignment.
namespace UnityEngine
{
    public enum TextAlignment { Left, Center, Right }
}
