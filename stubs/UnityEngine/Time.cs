// Stand-in for the Unity engine: Time, advanced by Host.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeValue;

        // Scaled seconds since the start (or the last Host.Reset).
        public static float time { get { return (float)timeValue; } }

        // Scaled seconds of this frame (0 while timeScale is 0).
        public static float deltaTime { get; internal set; }

        public static int frameCount { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }
}
