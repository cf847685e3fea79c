using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// The image on the polygon tops of the cumulative-recharge gift boxes; it is tinted and
    /// faded as an Image.
    /// </summary>
    public class PolygonImage : Image
    {
    }
}
