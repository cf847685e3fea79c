// Stand-in for UnityEngine.SpriteMeshType.
namespace UnityEngine
{
    public enum SpriteMeshType { Tight = 1 }
}
