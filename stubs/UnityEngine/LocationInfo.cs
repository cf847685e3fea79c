// Stand-in for UnityEngine.LocationInfo.
namespace UnityEngine
{
    public struct LocationInfo
    {
        /// <summary>
        /// Settable here; Unity's LocationInfo properties are read-only.
        /// </summary>
        public float latitude { get; set; }
        public float longitude { get; set; }
        public double timestamp { get; set; }
    }
}
