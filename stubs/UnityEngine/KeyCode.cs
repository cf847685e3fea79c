// Stand-in for UnityEngine.KeyCode.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        F6 = 287,
    }
}
