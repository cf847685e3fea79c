// Stand-in for TextMeshPro's text option enums.
namespace TMPro
{
    public enum TextAlignmentOptions
    {
    }
}
