// Stand-in for the Unity engine: Object, base of everything in a scene (destroyed objects equal null; cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        /// <summary>
        /// Gives the short type name, as in "Hat (GameObject)", while Unity gives the full type
        /// name, as in "Hat (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        // Takes effect at the end of the frame (OnDestroy then runs).
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj) && !Host.toDestroy.Contains(obj)) Host.toDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            // A Transform falls through to the last branch and is only marked destroyed, while
            // Unity refuses to destroy a Transform apart from its GameObject and logs an error.
            if (go != null) go.DestroyTree();
            else if (c != null && !(c is Transform)) c.DestroyComponent();
            else obj.destroyed = true;
        }

        // Keeps the object's whole hierarchy across scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (target is Component) go = ((Component)target).gameObject;
            // A child's target marks its whole root as kept, while Unity keeps only root objects
            // and just warns for a child.
            if (!IsNull(go)) go.transform.root.gameObject.kept = true;
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, true, position, rotation);
        }

        static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original is Component ? ((Component)original).gameObject : original as GameObject;
            if (go == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(go, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            root.name = go.name + "(Clone)";
            root.transform.localPosition = placed ? position : go.transform.position;
            root.transform.rotation = placed ? rotation : go.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is GameObject) ((GameObject)pair.Value).activeSelfValue = ((GameObject)pair.Key).activeSelf;
            root.AwakeTree();
            return map[original];
        }

        // Copies the hierarchy inactive (no messages yet); components come without their field values.
        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelfValue = false;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType(), false);
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParentLocal(copy.transform, child.localPosition);
            }
            return copy;
        }

        // Serialized fields, as Unity copies them: a script's public and [SerializeField] fields, every field of an engine component.
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            if (source is MonoBehaviour) ((Behaviour)copy).enabled = ((Behaviour)source).enabled;
            for (Type t = source.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && t.Assembly != typeof(Object).Assembly && !f.IsDefined(typeof(SerializeField))) continue;
                    // A field holding a plain class object is shared with the source, while Unity
                    // gives the clone its own copy of a [Serializable] class; readonly fields are
                    // copied too, which Unity does not serialize.
                    f.SetValue(copy, Remap(f.GetValue(source), map));
                }
        }

        // References into the cloned hierarchy point at the clones; arrays and lists are copied.
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object clone;
            if (o != null) return map.TryGetValue(o, out clone) ? clone : value;
            Array array = value as Array;
            if (array != null && array.Rank == 1)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            return value;
        }
    }
}
