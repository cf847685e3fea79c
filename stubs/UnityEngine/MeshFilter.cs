// Stand-in for UnityEngine.MeshFilter.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        Mesh meshValue;
        public Mesh mesh { get => meshValue ??= new Mesh(); set => meshValue = value; }
    }
}
