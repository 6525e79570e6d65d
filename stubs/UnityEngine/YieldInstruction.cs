// Stand-in for the Unity engine: YieldInstruction and the waits a coroutine can yield.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Scaled time: nothing elapses while Time.timeScale is 0.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // Resumes on the next frame in which scaled time moves (no fixed step runs at timeScale 0).
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    // A scene load in progress: progress goes 0..1 over the next frames, then the load happens and isDone is set.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
