// Stand-in for UnityEngine.Rendering.CompareFunction.
namespace UnityEngine.Rendering
{
    public enum CompareFunction { Equal = 3, Always = 8 }
}
