// Stand-in for UnityEngine.TextMesh: 3D text settings kept; nothing is drawn.
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}
