// Stand-in for the Unity engine's physics, plain: boxes that do not turn, gravity, forces, resting on
// colliders without a body, overlap messages and rays. Not the engine's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic;

        /// <summary>Adds force / mass × the step to the velocity.</summary>
        public void AddForce(Vector3 force) => velocity = velocity + force * (Time.deltaTime / mass);

        /// <summary>ForceMode.Acceleration leaves the mass out.</summary>
        public void AddForce(Vector3 force, ForceMode mode) =>
            velocity = velocity + force * (mode == ForceMode.Acceleration ? Time.deltaTime : Time.deltaTime / mass);
    }

    /// <summary>An axis-aligned box of the given size around the transform's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
        internal bool Holds(Vector3 p, int axis) => Math.Abs(p[axis] - transform.position[axis]) < size[axis] / 2;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            // A zero direction gives NaN components here, while Unity's Ray normalizes it to a
            // zero vector instead.
            this.direction = direction * (1 / direction.magnitude);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        const float Slack = 1e-4f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Boxes are compared by their size alone, with no rotation or scale taken from the
        /// transform, unlike Unity's BoxCollider, whose box turns and scales with its object.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            for (int axis = 0; axis < 3; axis++)
                if (Math.Abs(pa[axis] - pb[axis]) >= (a.size[axis] + b.size[axis]) / 2 - Slack) return false;
            return true;
        }

        /// <summary>Moves the bodies, rests them on colliders without a body below them, then sends
        /// OnCollisionEnter, or OnTriggerEnter where one is a trigger, to both objects of each pair of
        /// boxes that starts to overlap.</summary>
        internal static void Step()
        {
            var colliders = Object.FindObjectsOfType<Collider>();
            var ground = colliders.Where(c => !c.isTrigger && !c.GetComponent<Rigidbody>()).ToList();
            foreach (var body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
            {
                body.velocity = body.velocity + gravity * Time.deltaTime;
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
                var box = body.GetComponent<Collider>();
                if (!box || box.isTrigger) continue;
                foreach (var floor in ground)
                {
                    var p = body.transform.position;
                    if (!Overlap(box, floor) || p.y < floor.transform.position.y) continue;
                    p.y = floor.transform.position.y + (floor.size.y + box.size.y) / 2;
                    body.transform.position = p;
                    if (body.velocity.y < 0) body.velocity.y = 0;
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var (a, b) = colliders[i].id < colliders[j].id ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]);
                    // A kinematic body counts here for OnCollisionEnter too, whereas by default
                    // Unity sends collision messages only where a non-kinematic body is involved.
                    if ((!a.GetComponent<Rigidbody>() && !b.GetComponent<Rigidbody>()) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
                        Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            // Only enter messages exist: a pair that parts just drops out of the set, where Unity
            // would also send Stay and Exit messages.
            touching = now;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);

        /// <summary>The nearest box that the ray enters within maxDistance; a box that holds the ray's
        /// start is skipped.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (var box in Object.FindObjectsOfType<Collider>())
            {
                if (Enumerable.Range(0, 3).All(axis => box.Holds(ray.origin, axis))) continue;
                float enter = 0, leave = float.PositiveInfinity;
                for (int axis = 0; axis < 3 && enter <= leave; axis++)
                {
                    float o = ray.origin[axis], d = ray.direction[axis], c = box.transform.position[axis], h = box.size[axis] / 2;
                    if (Math.Abs(d) < 1e-9f)
                    {
                        if (!box.Holds(ray.origin, axis)) leave = -1;
                        continue;
                    }
                    float t1 = (c - h - o) / d, t2 = (c + h - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                if (enter <= leave && enter <= hitInfo.distance)
                    hitInfo = new RaycastHit { collider = box, distance = enter };
            }
            return hitInfo.collider != null;
        }
    }
}
