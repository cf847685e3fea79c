// Stand-in for UnityEngine.Gyroscope.
namespace UnityEngine
{
    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 gravity => new Vector3(0f, -1f, 0f);
    }
}
