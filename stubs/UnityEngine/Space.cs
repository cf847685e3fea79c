// Stand-in for UnityEngine.Space: the frame a transform rotation is applied in.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
    }
}
