// Stand-in for UnityEngine.LineRenderer: its points and widths kept as set.
namespace UnityEngine
{
    public sealed class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount { get => points.Length; set => System.Array.Resize(ref points, value); }
        public bool loop { get; set; }
        public void SetPosition(int index, Vector3 position) => points[index] = position;
    }
}
