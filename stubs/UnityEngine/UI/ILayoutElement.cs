// Stand-in for the UnityEngine.UI layout interfaces.
namespace UnityEngine.UI
{
    /// <summary>
    /// Lacks Unity's flexibleWidth and flexibleHeight.
    /// </summary>
    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();
        void CalculateLayoutInputVertical();
        float minWidth { get; }
        float preferredWidth { get; }
        float minHeight { get; }
        float preferredHeight { get; }
        int layoutPriority { get; }
    }
}
