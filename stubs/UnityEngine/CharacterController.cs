// Stand-in for the Unity engine: CharacterController; Move moves the transform and reports trigger overlaps.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        [NonSerialized] readonly List<Collider> touching = new List<Collider>();

        public override Bounds bounds { get { return Box(center, new Vector3(radius * 2f, height, radius * 2f)); } }

        // No collision: the move always happens. OnTriggerEnter/Exit go to both objects when an
        // enabled trigger collider starts or stops overlapping this controller's box.
        public void Move(Vector3 motion)
        {
            // Move returns nothing here, while Unity's Move returns CollisionFlags telling which
            // sides of the controller were hit during the move.
            transform.position += motion;
            touching.RemoveAll(c => !c || !c.enabled || !c.gameObject.activeInHierarchy);
            if (!enabled || !gameObject.activeInHierarchy) return;
            Bounds mine = bounds;
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (go == gameObject || !go.activeInHierarchy) continue;
                foreach (Component part in go.components.ToArray())
                {
                    Collider c = part as Collider;
                    if (c == null || !c.isTrigger || !c.enabled) continue;
                    bool overlap = mine.Intersects(c.bounds);
                    if (overlap == touching.Contains(c)) continue;
                    if (overlap) touching.Add(c);
                    else touching.Remove(c);
                    string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                    SendTrigger(c.gameObject, message, this);
                    SendTrigger(gameObject, message, c);
                }
            }
        }

        static void SendTrigger(GameObject go, string message, Collider other)
        {
            foreach (Component c in go.components.ToArray())
                if (c.awoken && !c.destroyed) Host.Send(c, message, other);
        }
    }
}
