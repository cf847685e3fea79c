// Stand-in for UnityEngine.Application: the player's settings and paths (under GAME_DATA_PATH, or the temp folder).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        static string dataRoot;
        static string DataRoot
        {
            get
            {
                if (dataRoot != null) return dataRoot;
                string root = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(root)) root = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(root);
                return dataRoot = root;
            }
        }

        public static bool isPlaying => true;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static RuntimePlatform platform => RuntimePlatform.Android; // the client runs inside the Android host app (stubs/AndroidHost)
        public static string persistentDataPath => DataRoot;
        public static string streamingAssetsPath => Path.Combine(DataRoot, "StreamingAssets");
        /// <summary>
        /// Version, product name and identifier are fixed here; Unity takes them from the player
        /// settings.
        /// </summary>
        public static string version => "1.0.0";
        public static string productName => "Game";
        public static string identifier => "com.game.client";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Fixed here; Unity reports the device's language and network state.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.ChineseSimplified;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

        public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
        public static void Quit(int exitCode) => Quit();
        /// <summary>
        /// Only logs here; Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);

        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            logMessageReceived?.Invoke(condition, stack, type);
            logMessageReceivedThreaded?.Invoke(condition, stack, type);
        }
    }
}
