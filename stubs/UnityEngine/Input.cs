// Stand-in for UnityEngine.Input: no input device is attached; a test or host may feed keys, buttons and touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();

        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount => touchList.Count;
        public static Touch[] touches => touchList.ToArray();
        public static Vector3 acceleration => Vector3.zero;
        public static LocationService location { get; } = new LocationService();

        public static Touch GetTouch(int index) => touchList[index];
        public static bool GetKeyDown(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(string name) => false;
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => false;
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 gravity => new Vector3(0f, -1f, 0f);
    }

    public class Compass
    {
        public bool enabled { get; set; }
    }

    public class LocationService
    {
        public bool isEnabledByUser => false;
        public LocationServiceStatus status { get; private set; } = LocationServiceStatus.Stopped;
        public LocationInfo lastData => default;
        public void Start() => status = LocationServiceStatus.Failed;
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) => Start();
        public void Stop() => status = LocationServiceStatus.Stopped;
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }
    public struct LocationInfo
    {
        public float latitude { get; set; }
        public float longitude { get; set; }
        public double timestamp { get; set; }
    }
}
