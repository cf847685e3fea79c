// Stand-in for UnityEngine.Gyroscope.
namespace UnityEngine
{
    public class Gyroscope
    {
    }
}
