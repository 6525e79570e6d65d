// Stand-in for the Unity engine: Collider and BoxCollider (box bounds only, no physics solver).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // World-space box; a plain collider is a point at its position.
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // Box centre offset and size scaled by the product of the local scales up the hierarchy.
        internal Bounds Box(Vector3 center, Vector3 size)
        {
            Vector3 scale = Vector3.one;
            for (Transform t = transform; t != null; t = t.parent)
                scale = new Vector3(scale.x * t.localScale.x, scale.y * t.localScale.y, scale.z * t.localScale.z);
            return new Bounds(transform.position + new Vector3(center.x * scale.x, center.y * scale.y, center.z * scale.z),
                new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds { get { return Box(center, size); } }
    }
}
