// Stand-in for the Unity engine: GameObject, a scene object holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A scene object that owns its Transform and component list and registers with Host on
    /// construction; activation drives Awake through AwakeTree, and DestroyTree takes apart
    /// children, components and the parent link.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool kept;
        internal bool asset;
        readonly Transform transformValue;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transformValue = new Transform();
            transformValue.owner = this;
            transformValue.awoken = true;
            components.Add(transformValue);
            Host.objects.Add(this);
        }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public bool activeSelf { get { return activeSelfValue; } }

        // Prefab assets are never active in the scene.
        public bool activeInHierarchy { get { return !transformValue.root.gameObject.asset && ActiveChain; } }

        internal bool ActiveChain
        {
            get { return activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.ActiveChain); }
        }

        // Unity 4's old flag: reads as activeInHierarchy, sets like SetActive.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            // Only Awake or coroutine stopping follows here, whereas Unity also sends OnEnable or
            // OnDisable to the object's enabled behaviours.
            if (value) AwakeTree();
            else Host.StopInactiveCoroutines();
        }

        // Awake for every component not yet awoken, once the object is active in the scene.
        internal void AwakeTree()
        {
            foreach (Component c in components.ToArray())
            {
                if (!activeInHierarchy) return;
                if (c.awoken || c.destroyed) continue;
                c.awoken = true;
                Host.Send(c, "Awake");
            }
            foreach (Transform child in transformValue.children.ToArray())
                if (activeInHierarchy) child.gameObject.AwakeTree();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T), true);
        }

        internal Component AddComponent(Type type, bool awake)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            // Only Awake is sent here, whereas Unity also sends OnEnable to an enabled behaviour
            // added to an active object.
            if (awake && activeInHierarchy)
            {
                c.awoken = true;
                Host.Send(c, "Awake");
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found, false, true);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive, false);
            return found.ToArray();
        }

        // Depth first, this object first; inactive objects are skipped unless asked for.
        void Collect<T>(List<T> found, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !ActiveChain) return;
            foreach (Component c in components)
            {
                if (!(c is T)) continue;
                found.Add((T)(object)c);
                if (firstOnly) return;
            }
            foreach (Transform child in transformValue.children)
            {
                child.gameObject.Collect(found, includeInactive, firstOnly);
                if (firstOnly && found.Count > 0) return;
            }
        }

        // The first scene object with that name that is active in the hierarchy.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transformValue.children.ToArray())
                child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray())
                if (!(c is Transform) && !c.destroyed) c.DestroyComponent();
            if (transformValue.parent != null) transformValue.parent.children.Remove(transformValue);
            transformValue.destroyed = true;
            destroyed = true;
            Host.objects.Remove(this);
        }
    }
}
