// Stand-in for UnityEngine.Compass.
namespace UnityEngine
{
    public class Compass
    {
        public bool enabled { get; set; }
    }
}
