// Stand-in for the Unity engine: Animation (legacy); remembers the clip playing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        // Name of the clip playing ("" for the default clip), null before anything played.
        public string playing;

        [System.NonSerialized]
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState();
                    state.name = name;
                    states[name] = state;
                }
                return state;
            }
        }

        public bool Play()
        {
            playing = "";
            return true;
        }

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public void CrossFade(string animation, float fadeLength)
        {
            playing = animation;
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }
    }
}
