// Stand-in for the Unity engine (UnityEngine.Time): simulated clocks advanced by a fixed step each frame (StandIn.Player).
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeExact, realtimeExact;
        static float scale = 1f;

        public static float time { get { return (float)timeExact; } }

        public static float deltaTime { get { return StandIn.Player.DeltaTime * scale; } }

        public static float unscaledTime { get { return (float)realtimeExact; } }

        public static float unscaledDeltaTime { get { return StandIn.Player.DeltaTime; } }

        /// <summary>
        /// Steps with the simulated frames here, not with the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)realtimeExact; } }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        internal static void Advance()
        {
            frameCount++;
            timeExact += deltaTime;
            realtimeExact += StandIn.Player.DeltaTime;
        }

        internal static void ResetClocks()
        {
            timeExact = realtimeExact = 0;
            frameCount = 0;
            scale = 1f;
        }
    }
}
