// Stand-in for Unity's physics (the Unity engine is not available here): bodies move by their
// velocity each fixed step (no gravity); spheres that start touching get OnTriggerEnter or
// OnCollisionEnter once per contact start,
// sent to disabled scripts too, as Unity does; pairs of layers the project's collision matrix
// ignores never touch.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    /// <summary>The axes a body may not move along (only the one the host sets).</summary>
    [Flags] public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Change(torque, mode);
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.rotation * torque, mode);

        private Vector3 Change(Vector3 f, ForceMode mode)
        {
            return mode == ForceMode.Impulse ? f / mass : f / mass * Time.fixedDeltaTime;
        }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
            velocity *= 1f / (1f + drag * dt);
            angularVelocity *= 1f / (1f + angularDrag * dt);
            transform.position += velocity * dt;
            float w = angularVelocity.magnitude;
            if (w > 0f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        [NonSerialized] internal bool _enabled = true;
        public bool isTrigger;

        public bool enabled { get => _enabled; set => _enabled = value; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>
        /// Always the transform's position: this stub has no center offset, which Unity's colliders
        /// add to it.
        /// </summary>
        internal Vector3 Center => transform.position;

        internal virtual float WorldRadius
        {
            // Any collider that is not a SphereCollider is treated as a sphere whose radius is
            // half the largest absolute scale axis, not as its own box or mesh shape as in Unity.
            get { Vector3 s = transform.lossyScale; return 0.5f * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float WorldRadius => radius * 2f * base.WorldRadius;
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
        public GameObject gameObject => collider.gameObject;
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public ContactPoint[] contacts { get; internal set; }
    }

    public static class Physics
    {
        private static HashSet<(int, int)> _touching = new HashSet<(int, int)>();
        private static readonly HashSet<(int, int)> _ignored = new HashSet<(int, int)>();

        /// <summary>The project's layer collision matrix: colliders on these two layers never touch.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) _ignored.Add(key); else _ignored.Remove(key);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => _ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        private static Collider[] Active() =>
            Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<Collider>()).Where(c => c._enabled && !c._destroyed).ToArray();

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Active().Where(c => Vector3.Distance(c.Center, position) <= radius + c.WorldRadius).ToArray();

        internal static void Step(float dt)
        {
            foreach (var rb in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<Rigidbody>()).ToArray())
                rb.Step(dt);
            var cols = Active();
            var now = new HashSet<(int, int)>();
            var started = new List<(Collider, Collider)>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra == rb) continue;
                    if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    if (Vector3.Distance(a.Center, b.Center) > a.WorldRadius + b.WorldRadius) continue;
                    var key = (a._id, b._id);
                    now.Add(key);
                    if (!_touching.Contains(key)) started.Add((a, b));
                }
            _touching = now;
            // Only contact starts are reported: unlike Unity, no OnTriggerStay, OnTriggerExit,
            // OnCollisionStay or OnCollisionExit is sent, and touching bodies are not pushed
            // apart.
            foreach (var (a, b) in started)
            {
                if (!Usable(a) || !Usable(b)) continue;
                // Two kinematic bodies, or a kinematic body and a static collider, also get
                // OnCollisionEnter here, where Unity sends none.
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a, "OnTriggerEnter", b);
                    Tell(b, "OnTriggerEnter", a);
                }
                else
                {
                    Tell(a, "OnCollisionEnter", Hit(a, b));
                    Tell(b, "OnCollisionEnter", Hit(b, a));
                }
            }
        }

        private static bool Usable(Collider c) => !c._destroyed && c._enabled && c.gameObject.activeInHierarchy;

        private static Collision Hit(Collider self, Collider other)
        {
            Vector3 n = (self.Center - other.Center).normalized;
            return new Collision { collider = other, contacts = new[] { new ContactPoint { point = other.Center + n * other.WorldRadius, normal = n } } };
        }

        private static void Tell(Collider target, string message, object arg)
        {
            var gos = new List<GameObject> { target.gameObject };
            var rb = target.attachedRigidbody;
            if (rb != null && rb.gameObject != target.gameObject) gos.Add(rb.gameObject);
            foreach (var go in gos)
                foreach (var mb in go._components.OfType<MonoBehaviour>().ToArray())
                    if (!mb._destroyed && go.activeInHierarchy) Engine.Send(mb, message, arg);
        }

        internal static void Reset() { _touching.Clear(); _ignored.Clear(); }
    }
}
