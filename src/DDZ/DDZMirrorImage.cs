using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// The card games' image component; views find it among their runtime components and load
    /// sprites into it through GameCommon.LoadImage.
    /// </summary>
    public class DDZMirrorImage : Image
    {
    }
}
