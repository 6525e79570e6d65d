// Stand-in for the Unity engine: Transform (plain: world position = parent's world position + local position).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        Vector3 local;

        internal Transform()
        {
        }

        // Rotation and scale are kept as plain values (not combined with the parent's).
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localEulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 position
        {
            get { return parentValue == null ? local : parentValue.position + local; }
            set { local = parentValue == null ? value : value - parentValue.position; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        // Keeps the world position, as Unity does.
        public Transform parent
        {
            get { return parentValue; }
            set { SetParentLocal(value, value == null ? position : position - value.position); }
        }

        internal void SetParentLocal(Transform newParent, Vector3 localPos)
        {
            for (Transform t = newParent; t != null; t = t.parentValue)
                if (t == this) return;
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null) newParent.children.Add(this);
            local = localPos;
            if (gameObject.activeInHierarchy) gameObject.AwakeTree();
            else Host.StopInactiveCoroutines();
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentValue != null) t = t.parentValue;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException, while Unity throws
        /// a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        // A child by name, or a path of names like "Body/Hat".
        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
    }
}
