// Stand-in for the Unity engine: TrackedReference, base of engine-owned handles such as AnimationState.
namespace UnityEngine
{
    public class TrackedReference
    {
    }
}
