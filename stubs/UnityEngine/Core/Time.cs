// Stand-in for the Unity engine (not Unity's code): simulated time, so that runs are reproducible.
namespace UnityEngine
{
    public static class Time
    {
        static float sTime, sUnscaledTime, sDeltaTime, sUnscaledDeltaTime, sFixedTime;
        internal static bool sInFixed;

        public static float time { get { return sInFixed ? sFixedTime : sTime; } }
        public static float deltaTime { get { return sInFixed ? fixedDeltaTime : sDeltaTime; } }
        public static float unscaledTime { get { return sUnscaledTime; } }
        public static float unscaledDeltaTime { get { return sUnscaledDeltaTime; } }
        /// <summary>
        /// This value is fixed at 0.02 in the stub; Unity lets scripts set fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime { get; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float frame)
        {
            frameCount++;
            sUnscaledDeltaTime = frame;
            sUnscaledTime += frame;
            sDeltaTime = frame * timeScale;
            sTime += sDeltaTime;
        }
        internal static void AdvanceFixed() { sFixedTime += fixedDeltaTime; }
    }
}
