// Stand-in for the Unity engine (headless): Time, advanced by HeadlessPlayer.Frame.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_time;
        private static float s_deltaTime;
        private static float s_fixedTime;
        private static float s_realtime;
        private static int s_frameCount;
        private static bool s_inFixedStep;
        private static float s_timeScale = 1f;
        private static float s_fixedDeltaTime = 0.02f;

        public static float time => s_inFixedStep ? s_fixedTime : s_time;
        public static float deltaTime => s_inFixedStep ? s_fixedDeltaTime : s_deltaTime;
        public static float realtimeSinceStartup => s_realtime;
        public static int frameCount => s_frameCount;

        public static float fixedDeltaTime
        {
            get { return s_fixedDeltaTime; }
            set { s_fixedDeltaTime = value > 0.0001f ? value : 0.0001f; }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame(float unscaledDelta)
        {
            if (unscaledDelta < 0f)
            {
                unscaledDelta = 0f;
            }
            s_frameCount++;
            // Real time grows only by the deltas passed in for each frame, not by the wall clock
            // as in Unity.
            s_realtime += unscaledDelta;
            s_deltaTime = unscaledDelta * s_timeScale;
            s_time += s_deltaTime;
        }

        internal static void BeginFixedStep()
        {
            s_fixedTime += s_fixedDeltaTime;
            s_inFixedStep = true;
        }

        internal static void EndFixedStep() => s_inFixedStep = false;

        internal static void Reset()
        {
            s_time = 0f;
            s_deltaTime = 0f;
            s_fixedTime = 0f;
            s_realtime = 0f;
            s_frameCount = 0;
            s_inFixedStep = false;
            s_timeScale = 1f;
            s_fixedDeltaTime = 0.02f;
        }
    }
}
