using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Kept object that owns the platform SDK bridge. The bridge is made on first use: the plugin's
    /// Android or iOS bridge in those builds, the plain SDKInterface elsewhere.
    /// </summary>
    public class Framework4Unity : MonoBehaviour
    {
        private static Framework4Unity instance;
        private SDKInterface _sdkInterface;

        public static Framework4Unity Instance
        {
            get
            {
                if (!instance)
                {
                    var go = new GameObject("Framework4Unity");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<Framework4Unity>();
                }
                return instance;
            }
        }

        public SDKInterface sdkInterface
        {
            get
            {
                if (_sdkInterface == null)
                {
#if UNITY_ANDROID
                    _sdkInterface = new FishAndroidInterface();
#elif UNITY_IOS
                    _sdkInterface = new FishIOSInterface();
#else
                    _sdkInterface = new SDKInterface();
#endif
                    _sdkInterface.InitSdk();
                }
                return _sdkInterface;
            }
        }
    }
}
