// Stand-in for the Unity engine: AnimationState, one clip of an Animation (values kept).
namespace UnityEngine
{
    public class AnimationState : TrackedReference
    {
        public string name;
        public float speed = 1f;
    }
}
