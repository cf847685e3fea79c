// Stand-in for UnityEngine.TrailRenderer: settings kept; no trail is drawn.
namespace UnityEngine
{
    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float widthMultiplier { get; set; } = 1f;
        public void Clear() { }
    }
}
