// Stand-in for the Unity engine: Animator (Mecanim); remembers the bools set and the state crossfaded to.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Name of the last state crossfaded to, null before any.
        public string state;

        [System.NonSerialized]
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name)
        {
            bool b;
            return bools.TryGetValue(name, out b) && b;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            state = stateName;
        }
    }
}
