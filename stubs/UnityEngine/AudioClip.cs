// Stand-in for the Unity engine: AudioClip, a sound asset known by name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
