// Stand-in for UnityEngine.Texture2D: a blank texture (missing art) with its size.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }
}
