// Stand-in for UnityEngine.Time (Unity engine): a fixed frame time of 1/60 s, scaled by timeScale;
// EngineHost moves it on after each frame.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        private const float FrameTime = 1f / 60f;
        private static Stopwatch _clock = Stopwatch.StartNew();

        public static float timeScale { get; set; } = 1f;

        /// <summary>
        /// Always 1/60 s times timeScale here; Unity measures the real length of the last frame.
        /// </summary>
        public static float deltaTime { get { return FrameTime * timeScale; } }

        public static float fixedDeltaTime { get { return FrameTime; } }

        public static float time { get; private set; }

        public static float unscaledTime { get; private set; }

        public static int frameCount { get; private set; }

        public static float realtimeSinceStartup { get { return (float)_clock.Elapsed.TotalSeconds; } }

        internal static void EndFrame()
        {
            time += deltaTime;
            unscaledTime += FrameTime;
            frameCount++;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = 0f;
            unscaledTime = 0f;
            frameCount = 0;
            _clock = Stopwatch.StartNew();
        }
    }
}
