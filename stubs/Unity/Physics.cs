// Stand-in for the Unity engine (UnityEngine): plain physics. Rigidbodies move by MovePosition/MoveRotation and
// by their velocity each fixed step (no gravity, no collision response), after which their wheels on the ground
// take the velocity's sideways part away (and its forward part at a braked wheel); raycasts, wheel ground hits and
// trigger/collision messages are computed against enabled BoxColliders (oriented boxes).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezeRotationY = 32, FreezeRotationZ = 64,
    }

    public class Rigidbody : Component
    {
        internal Vector3? m_MoveTo;
        internal Quaternion? m_RotateTo;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }
        /// <summary>
        /// Step never reads angularVelocity, mass, angularDrag, maxAngularVelocity, constraints or
        /// centerOfMass, so in this stub they only hold what they are set to, whereas Unity's
        /// solver uses each of them.
        /// </summary>
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1;
        public float angularDrag { get; set; } = 0.05f;
        public float maxAngularVelocity { get; set; } = 7;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 centerOfMass { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void MovePosition(Vector3 position) => m_MoveTo = position;
        public void MoveRotation(Quaternion rot) => m_RotateTo = rot;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                    foreach (Component c in t.gameObject.m_Components)
                        if (c is Rigidbody rb && !rb.m_Destroyed) return rb;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        internal static readonly List<BoxCollider> s_All = new List<BoxCollider>();
        public BoxCollider() { s_All.Add(this); }
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        [NonSerialized] Box m_Box;
        internal Box Shape()
        {
            int stamp = transform.Stamp;
            if (m_Box == null || m_Box.stamp != stamp || m_Box.center != center || m_Box.size != size) m_Box = new Box(this, stamp);
            return m_Box;
        }
    }

    // A box collider in world space: centre, unit axes, half lengths, and half extents of its axis-aligned bounds.
    internal sealed class Box
    {
        public readonly int stamp;
        public readonly Vector3 center, size, c, h, ext;
        public readonly Vector3[] axes;
        public readonly float reach;
        public Box(BoxCollider b, int stamp)
        {
            this.stamp = stamp;
            center = b.center;
            size = b.size;
            Transform t = b.transform;
            c = t.TransformPoint(center);
            Vector3 s = size * 0.5f;
            Vector3 x = t.TransformVector(new Vector3(s.x, 0, 0)), y = t.TransformVector(new Vector3(0, s.y, 0)), z = t.TransformVector(new Vector3(0, 0, s.z));
            h = new Vector3(x.magnitude, y.magnitude, z.magnitude);
            axes = new[] { x.normalized, y.normalized, z.normalized };
            ext = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
            reach = h.magnitude;
        }
        public float Radius(Vector3 axis) =>
            h.x * Math.Abs(Vector3.Dot(axes[0], axis)) + h.y * Math.Abs(Vector3.Dot(axes[1], axis)) + h.z * Math.Abs(Vector3.Dot(axes[2], axis));
    }

    public class WheelCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float suspensionDistance { get; set; } = 0.3f;
        public float brakeTorque { get; set; }

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            if (!enabled || !gameObject.activeInHierarchy) return false;
            Rigidbody own = attachedRigidbody;
            bool found = Physics.Cast(transform.position, -transform.up, radius + suspensionDistance,
                c => !c.isTrigger && (own == null || c.attachedRigidbody != own), out RaycastHit r);
            if (found) hit = new WheelHit { collider = r.collider };
            return found;
        }
    }

    /// <summary>
    /// Only the collider is filled in this stub; Unity's WheelHit also gives point, normal, force,
    /// forwardDir, sidewaysDir, forwardSlip and sidewaysSlip.
    /// </summary>
    public struct WheelHit
    {
        public Collider collider { get; set; }
    }

    /// <summary>
    /// Only collider and point are set in this stub; Unity's RaycastHit also gives distance, normal
    /// and rigidbody.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        /// <summary>
        /// This stub gives the collider's own transform, while Unity gives the transform of the hit
        /// Rigidbody when the collider has one.
        /// </summary>
        public Transform transform => collider?.transform;
    }

    /// <summary>
    /// Only the other collider is known in this stub, and transform is that collider's; Unity's
    /// Collision also gives gameObject, rigidbody, contacts, relativeVelocity and impulse, and its
    /// transform is the Rigidbody's when there is one.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static readonly bool[,] s_Ignored = new bool[32, 32];
        static HashSet<(BoxCollider, BoxCollider)> s_Contacts = new HashSet<(BoxCollider, BoxCollider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2) => IgnoreLayerCollision(layer1, layer2, true);
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            s_Ignored[layer1, layer2] = s_Ignored[layer2, layer1] = ignore;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Cast(origin, direction, maxDistance, c => c.gameObject.layer != 2, out hitInfo);

        static List<BoxCollider> LiveBoxes()
        {
            BoxCollider.s_All.RemoveAll(b => b.m_Destroyed);
            return BoxCollider.s_All.Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
        }

        internal static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, Func<BoxCollider, bool> accept, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            BoxCollider.s_All.RemoveAll(b => b.m_Destroyed);
            foreach (BoxCollider b in BoxCollider.s_All)
            {
                Box box = b.Shape();
                Vector3 toBox = box.c - origin;
                float along = Vector3.Dot(toBox, dir), reach = box.reach;
                if (along < -reach || along > best + reach || (toBox - dir * along).sqrMagnitude > reach * reach) continue;
                if (!b.enabled || !b.gameObject.activeInHierarchy || !accept(b)) continue;
                float tin = float.NegativeInfinity, tout = float.PositiveInfinity;
                Vector3 p = origin - box.c;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float e = Vector3.Dot(box.axes[i], p), f = Vector3.Dot(box.axes[i], dir), h = box.h[i];
                    if (Math.Abs(f) < 1e-8f) { miss = Math.Abs(e) > h; continue; }
                    float t1 = (-h - e) / f, t2 = (h - e) / f;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    tin = Math.Max(tin, t1);
                    tout = Math.Min(tout, t2);
                    miss = tin > tout;
                }
                if (miss || tin < 0 || tin > best) continue;
                best = tin;
                hit = new RaycastHit { collider = b, point = origin + dir * tin };
            }
            return hit.collider != null;
        }

        static bool Overlap(Box a, Box b)
        {
            Vector3 d = b.c - a.c;
            var axes = new List<Vector3>(a.axes);
            axes.AddRange(b.axes);
            foreach (Vector3 x in a.axes)
                foreach (Vector3 y in b.axes)
                {
                    Vector3 n = Vector3.Cross(x, y);
                    if (n.sqrMagnitude > 1e-6f) axes.Add(n.normalized);
                }
            foreach (Vector3 axis in axes)
                if (Math.Abs(Vector3.Dot(d, axis)) > a.Radius(axis) + b.Radius(axis)) return false;
            return true;
        }

        // One fixed step: move the bodies, then send trigger and collision enter/exit messages.
        internal static void Step()
        {
            foreach (Rigidbody rb in World.s_Objects.ToArray().Where(g => g.activeInHierarchy)
                         .SelectMany(g => g.m_Components.OfType<Rigidbody>()).ToArray())
            {
                if (rb.m_MoveTo.HasValue) rb.position = rb.m_MoveTo.Value;
                if (rb.m_RotateTo.HasValue) rb.transform.rotation = rb.m_RotateTo.Value;
                rb.m_MoveTo = null;
                rb.m_RotateTo = null;
                if (rb.isKinematic) continue;
                rb.position += rb.velocity * Time.fixedDeltaTime;
                // The grip of its wheels on the ground: no sideways slide, and no rolling at a braked wheel.
                foreach (WheelCollider wheel in rb.GetComponentsInChildren<WheelCollider>())
                    if (rb.velocity != Vector3.zero && wheel.GetGroundHit(out _))
                    {
                        rb.velocity -= wheel.transform.right * Vector3.Dot(rb.velocity, wheel.transform.right);
                        // Any positive brakeTorque takes away the whole forward velocity at a
                        // grounded wheel in a single step, while Unity's WheelCollider slows the
                        // wheel by that torque over time.
                        if (wheel.brakeTorque > 0) rb.velocity -= wheel.transform.forward * Vector3.Dot(rb.velocity, wheel.transform.forward);
                    }
            }

            List<BoxCollider> boxes = LiveBoxes();
            var shapes = boxes.ToDictionary(b => b, b => b.Shape());
            var bodies = boxes.ToDictionary(b => b, b => b.attachedRigidbody);
            var contacts = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (BoxCollider a in boxes)
            {
                Rigidbody ra = bodies[a];
                if (ra == null) continue;
                Box sa = shapes[a];
                foreach (BoxCollider b in boxes)
                {
                    Box sb = shapes[b];
                    Vector3 d = sb.c - sa.c;
                    if (Math.Abs(d.x) > sa.ext.x + sb.ext.x || Math.Abs(d.y) > sa.ext.y + sb.ext.y || Math.Abs(d.z) > sa.ext.z + sb.ext.z) continue;
                    Rigidbody rb = bodies[b];
                    if (a == b || ra == rb || s_Ignored[a.gameObject.layer, b.gameObject.layer]) continue;
                    if (rb != null && a.GetInstanceID() > b.GetInstanceID()) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && ra.isKinematic && (rb == null || rb.isKinematic)) continue;
                    if (Overlap(sa, sb)) contacts.Add((a, b));
                }
            }
            foreach (var pair in contacts.ToArray())
                if (!s_Contacts.Contains(pair)) Notify(pair, "Enter");
            foreach (var pair in s_Contacts)
                if (!contacts.Contains(pair) && shapes.ContainsKey(pair.Item1) && shapes.ContainsKey(pair.Item2)) Notify(pair, "Exit");
            s_Contacts = contacts;
        }

        static void Notify((BoxCollider a, BoxCollider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Message(pair.a, pair.b, trigger, phase);
            Message(pair.b, pair.a, trigger, phase);
        }

        static void Message(Collider self, Collider other, bool trigger, string phase)
        {
            if (self.m_Destroyed || other.m_Destroyed) return;
            object arg = trigger ? other : new Collision { collider = other };
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (GameObject go in targets)
                foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToArray())
                    if (!mb.m_Destroyed && go.activeInHierarchy)
                        World.Send(mb, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
        }

        internal static void Reset()
        {
            s_Contacts.Clear();
            BoxCollider.s_All.Clear();
            Array.Clear(s_Ignored);
        }
    }
}
