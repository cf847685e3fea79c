using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Kept object that owns the platform SDK bridge. The bridge is made on first use: the plugin's
    /// Android or iOS bridge on those platforms, the plain SDKInterface elsewhere.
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
                    if (Application.platform == RuntimePlatform.Android)
                        _sdkInterface = new FishAndroidInterface();
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                        _sdkInterface = new FishIOSInterface();
                    else
                        _sdkInterface = new SDKInterface();
                    _sdkInterface.InitSdk();
                }
                return _sdkInterface;
            }
        }
    }
}
