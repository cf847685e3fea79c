// Stand-in for UnityEngine.LightType.
namespace UnityEngine
{
    public enum LightType { Spot, Directional, Point, Area, Rectangle = 3, Disc = 4 }
}
