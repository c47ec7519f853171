// Stand-in for the Unity engine: plain physics. A Collider is a box at its object's position sized by
// its localScale; rays hit the nearest box they enter; boxes that begin to overlap send
// OnTriggerEnter or OnCollisionEnter; a Rigidbody moves by its velocity. WheelColliders are a plain
// wheel drive of their body: torque pushes it along its forward, brakes and a rolling loss slow it,
// steered wheels turn it; no suspension, slip, gravity or collision response. A plain replacement;
// not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        internal Vector3 Half { get { Vector3 s = transform.localScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f; } }

        internal bool Contains(Vector3 p)
        {
            Vector3 d = p - transform.position, h = Half;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
        }

        internal bool Overlaps(Collider o)
        {
            Vector3 d = o.transform.position - transform.position, h = Half + o.Half;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
        }

        /// <summary>Distance along the ray to where it enters the box, or -1.</summary>
        internal float Enter(Vector3 origin, Vector3 dir)
        {
            Vector3 c = transform.position, h = Half;
            float near = 0, far = float.PositiveInfinity;
            float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { dir.x, dir.y, dir.z }, e = { h.x, h.y, h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (Math.Abs(o[i]) > e[i]) return -1; continue; }
                float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return -1;
            }
            return near;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public RigidbodyConstraints constraints;
        public bool isKinematic;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>A continuous force for this fixed step: velocity grows by force / mass x step.</summary>
        public void AddForce(Vector3 force) { velocity += force / mass * Time.deltaTime; }
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip, stiffness;
    }

    public struct JointSpring
    {
        public float damper;
    }

    public class WheelCollider : Component
    {
        public float rpm, motorTorque, brakeTorque, steerAngle, mass = 20, suspensionDistance = 0.3f, radius = 0.5f;
        public WheelFrictionCurve forwardFriction, sidewaysFriction;
        public JointSpring suspensionSpring;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>The rolling loss: this share of the forward speed a second, plus 0.1 m/s² so a body comes to rest.</summary>
        const float Rolling_Loss = 0.5f;

        static List<Collider> Colliders()
        {
            return Host.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>()).ToList();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            bool hit = false;
            foreach (Collider c in Colliders())
            {
                if (c.Contains(origin)) continue;
                float t = c.Enter(origin, dir);
                if (t >= 0 && t <= best)
                {
                    best = t; hit = true;
                    hitInfo = new RaycastHit { collider = c, point = origin + dir * t, distance = t };
                }
            }
            return hit;
        }

        /// <summary>The nearest Rigidbody in the wheel's parents, itself included.</summary>
        static Rigidbody Body(Transform t)
        {
            Rigidbody rb = null;
            for (; t && !rb; t = t.parent) rb = t.GetComponent<Rigidbody>();
            return rb;
        }

        /// <summary>One fixed step of the wheels of a body; a kinematic (parked) body stands still.</summary>
        static void Drive(Rigidbody rb, List<WheelCollider> wheels, float dt)
        {
            float speed = 0;
            if (!rb.isKinematic)
            {
                speed = Vector3.Dot(rb.velocity, rb.transform.forward) + wheels.Sum(w => w.motorTorque / w.radius) / rb.mass * dt;
                float loss = wheels.Sum(w => w.brakeTorque / w.radius) / rb.mass + Rolling_Loss * Math.Abs(speed) + 0.1f;
                speed = Mathf.MoveTowards(speed, 0, loss * dt);
                var steered = wheels.Where(w => w.steerAngle != 0).ToList();
                if (steered.Count > 0 && (rb.constraints & RigidbodyConstraints.FreezeRotationY) == 0)
                {
                    float wheelbase = Math.Max(1, wheels.Max(w => w.transform.localPosition.z) - wheels.Min(w => w.transform.localPosition.z));
                    float yaw = speed * (float)Math.Tan(steered.Average(w => w.steerAngle) * Mathf.Deg2Rad) / wheelbase;
                    rb.transform.Rotate(0, yaw * Mathf.Rad2Deg * dt, 0);
                }
            }
            rb.velocity = rb.transform.forward * speed;
            foreach (WheelCollider w in wheels) w.rpm = speed / (2 * (float)Math.PI * w.radius) * 60;
        }

        internal static void Step(float dt)
        {
            var active = Host.objects.Where(go => go.activeInHierarchy).ToList();
            foreach (var group in active.SelectMany(go => go.components.OfType<WheelCollider>()).GroupBy(w => Body(w.transform)).Where(g => g.Key != null).ToList())
                Drive(group.Key, group.ToList(), dt);
            foreach (Rigidbody rb in active.SelectMany(go => go.components.OfType<Rigidbody>()).ToList())
                if (!rb.isKinematic) rb.position += rb.velocity * dt;
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j])) now.Add((all[i], all[j]));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                if (a.destroyed || b.destroyed) continue;
                bool trigger = a.isTrigger || b.isTrigger;
                Send(a, b, trigger);
                Send(b, a, trigger);
            }
            touching = now;
        }

        static void Send(Collider self, Collider other, bool trigger)
        {
            foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (trigger) Host.Call(m, "OnTriggerEnter", other);
                else Host.Call(m, "OnCollisionEnter", new Collision { collider = other });
        }
    }
}
