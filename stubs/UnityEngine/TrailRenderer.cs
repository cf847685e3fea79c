// Stand-in for UnityEngine.TrailRenderer: settings kept; no trail is drawn.
namespace UnityEngine
{
    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float widthMultiplier { get; set; } = 1f;
        public bool emitting { get; set; } = true;
        public int positionCount => 0;
        public void Clear() { }
    }
}
