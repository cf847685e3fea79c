// Stand-in for UnityEngine.Avatar.
namespace UnityEngine
{
    public class Avatar : Object
    {
    }
}
