// Stand-in for UnityEngine.CanvasRenderer: the colour and alpha a UI graphic is drawn with; nothing is drawn.
namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
        Color color = Color.white;
        public void SetColor(Color c) => color = c;
        public Color GetColor() => color;
        public void SetAlpha(float alpha) => color.a = alpha;
        public bool cull { get; set; }
        public void Clear() { }
        public bool hasRectClipping { get; private set; }
        public Rect clipRect { get; private set; }
        public void EnableRectClipping(Rect rect) { clipRect = rect; hasRectClipping = true; }
        public void DisableRectClipping() => hasRectClipping = false;
    }
}
