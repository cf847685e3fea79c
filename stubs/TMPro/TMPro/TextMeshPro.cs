// Stand-in for TextMeshPro's TextMeshPro: the 3D text component.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
