// Stand-in for the Unity engine: ParticleEmitter (legacy particles); only whether it emits.
namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }
}
