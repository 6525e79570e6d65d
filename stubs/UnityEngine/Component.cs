// Stand-in for the Unity engine: Component, a part attached to a GameObject (with Unity 4's shortcuts).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

        // Updates and OnGUI go only to enabled behaviours; other components count as enabled.
        internal virtual bool IsEnabled { get { return true; } }

        internal void DestroyComponent()
        {
            if (awoken) Host.Send(this, "OnDestroy");
            destroyed = true;
            owner.components.Remove(this);
        }
    }
}
