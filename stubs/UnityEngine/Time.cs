// Stand-in for UnityEngine.Time: frame time advanced by the engine's frame loop.
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get => scale; set => scale = value < 0f ? 0f : value; }
        public static float realtimeSinceStartup => Engine.RealTime;
        public static double realtimeSinceStartupAsDouble => Engine.RealTime;

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            // Unlike Unity, deltaTime is not capped by maximumDeltaTime here, so a long step
            // passes through whole.
            deltaTime = step * scale;
            time += deltaTime;
        }

        internal static void ResetState() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0f; frameCount = 0; scale = 1f; }
    }
}
