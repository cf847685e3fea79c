// Stand-in for UnityEngine.LocationService.
namespace UnityEngine
{
    public class LocationService
    {
        /// <summary>
        /// Always false in this stub; Unity reports the device's location setting.
        /// </summary>
        public bool isEnabledByUser => false;
        public LocationServiceStatus status { get; private set; } = LocationServiceStatus.Stopped;
        public LocationInfo lastData => default;
        public void Start() => status = LocationServiceStatus.Failed;
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) => Start();
    }
}
