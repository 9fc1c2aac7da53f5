// Plain stand-in for Unity's physics: boxes, gravity until resting, contacts and raycasts straight down.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal virtual Vector3 Center => Vector3.zero;
        internal virtual Vector3 Size => new Vector3(1, 1, 1);
        internal Vector3 Min => Corner(-0.5f);
        internal Vector3 Max => Corner(0.5f);
        /// <summary>
        /// Corners use only the local scale and ignore rotation, so each collider, a MeshCollider
        /// too, acts as an axis-aligned box; Unity uses the world scale, the rotation and a mesh
        /// collider's own shape.
        /// </summary>
        Vector3 Corner(float sign)
        {
            Vector3 s = transform.localScale, p = transform.position, c = Center, z = Size;
            return new Vector3(p.x + (c.x + sign * System.Math.Abs(z.x)) * s.x, p.y + (c.y + sign * System.Math.Abs(z.y)) * s.y, p.z + (c.z + sign * System.Math.Abs(z.z)) * s.z);
        }
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
        internal Rigidbody Body => GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Center => center;
        internal override Vector3 Size => size;
    }

    public class MeshCollider : Collider { }

    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public float angularDrag { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        internal float fallSpeed;
        internal bool Dynamic => !isKinematic && !destroyed && gameObject.activeInHierarchy;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        /// <summary>
        /// Gravity here is a fixed pull along y only, while Unity's Physics.gravity is a settable
        /// vector.
        /// </summary>
        const float Gravity = 9.81f, Touch = 1e-3f;
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();

        static bool Overlap(Collider a, Collider b, float margin)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x <= bmax.x + margin && bmin.x <= amax.x + margin && amin.y <= bmax.y + margin && bmin.y <= amax.y + margin
                && amin.z <= bmax.z + margin && bmin.z <= amax.z + margin;
        }
        static bool OverlapXZ(Collider a, Collider b) =>
            a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.z < b.Max.z && b.Min.z < a.Max.z;

        /// <summary>One physics step after FixedUpdate: gravity, then the contacts.</summary>
        internal static void Step()
        {
            List<Collider> all = Colliders();
            var bodies = Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList();
            foreach (Rigidbody body in bodies)
            {
                if (!body.Dynamic || !body.useGravity) { body.fallSpeed = 0; continue; }
                Collider[] own = body.GetComponentsInChildren<Collider>().Where(c => c.Live && !c.isTrigger).ToArray();
                float bottom = own.Length > 0 ? own.Min(c => c.Min.y) : body.transform.position.y;
                body.fallSpeed += Gravity * Time.fixedDeltaTime;
                float drop = body.fallSpeed * Time.fixedDeltaTime;
                // the highest collider below this body that it would reach
                float rest = float.MinValue;
                foreach (Collider c in all)
                    if (!c.isTrigger && c.Body != body && own.Any(o => OverlapXZ(o, c)) && c.Max.y <= bottom + Touch && c.Max.y > rest)
                        rest = c.Max.y;
                if (rest > float.MinValue && bottom - drop <= rest)
                {
                    drop = bottom - rest;
                    body.fallSpeed = 0;
                }
                body.transform.position = body.transform.position - new Vector3(0, drop, 0);
            }

            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in all)
            {
                Rigidbody ra = a.Body;
                if (ra == null || !ra.Dynamic) continue;
                foreach (Collider b in all)
                {
                    if (a == b || b.Body == ra || !Overlap(a, b, Touch)) continue;
                    var pair = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    now.Add(pair);
                }
            }
            // Triggers get only OnTriggerEnter in this stub, while Unity also sends OnTriggerStay
            // and OnTriggerExit.
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList())
                Tell(pair, pair.Item1.isTrigger || pair.Item2.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
            foreach (var pair in now.Where(p => contacts.Contains(p)).ToList())
                if (!pair.Item1.isTrigger && !pair.Item2.isTrigger) Tell(pair, "OnCollisionStay");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
                if (!pair.Item1.isTrigger && !pair.Item2.isTrigger) Tell(pair, "OnCollisionExit");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Tell((Collider, Collider) pair, string message)
        {
            (Collider a, Collider b) = pair;
            bool trigger = message == "OnTriggerEnter";
            if (!a.gameObject.destroyed) Engine.SendToObject(a.gameObject, message, trigger ? (object)b : new Collision { collider = b });
            if (!b.gameObject.destroyed) Engine.SendToObject(b.gameObject, message, trigger ? (object)a : new Collision { collider = a });
        }

        /// <summary>The nearest enabled collider along the ray, skipping layer 2 (Ignore Raycast).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            Collider best = null;
            foreach (Collider c in Colliders())
            {
                if (c.gameObject.layer == 2) continue;
                Vector3 min = c.Min, max = c.Max, o = ray.origin;
                // The ray's direction is ignored, and the hit is the collider with the highest top
                // under the origin, with only hit.collider filled; Unity casts along the direction
                // and fills point, normal and distance.
                if (o.x < min.x || o.x > max.x || o.z < min.z || o.z > max.z || min.y > o.y) continue;
                if (best == null || max.y > best.Max.y) best = c;
            }
            hit.collider = best;
            return best != null;
        }
    }
}
