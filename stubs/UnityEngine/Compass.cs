// Stand-in for UnityEngine.Compass.
namespace UnityEngine
{
    public class Compass
    {
    }
}
