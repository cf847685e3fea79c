// Stand-in for UnityEngine.TouchType.
namespace UnityEngine
{
    public enum TouchType { Direct, Indirect, Stylus }
}
