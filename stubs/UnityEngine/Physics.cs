// Part of the plain stand-in for the Unity engine (which can't be had here): physics, plain but
// real. Rigidbodies move by their velocity, forces and gravity, with drag; colliders are spheres
// and boxes (a box turned with its transform; a mesh collider without a mesh is left out);
// Raycast and SphereCast hit them (but for the Ignore Raycast layer); overlaps send OnCollisionEnter/Stay/Exit (pushing a moving
// body out of what it hit) and OnTriggerEnter/Stay/Exit, to the collider's object and to the
// object of its rigidbody. No friction, no rotation from contacts, no joints.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Hosting;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        private static readonly HashSet<long> touching = new HashSet<long>();

        private static readonly Dictionary<long, KeyValuePair<Collider, Collider>> touchingPairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();

        /// <summary>Moves the rigidbodies, then finds what overlaps and sends the messages.</summary>
        internal static void Step(float deltaTime)
        {
            var colliders = Object.FindObjectsOfType(typeof (Collider)).Cast<Collider>().Where(c => c.enabled && c.Shape != null).ToList();
            foreach (Rigidbody body in Object.FindObjectsOfType(typeof (Rigidbody)))
            {
                body.Step(deltaTime);
            }

            var now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    var bodyA = a.attachedRigidbody;
                    var bodyB = b.attachedRigidbody;
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB)
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    // A body with detectCollisions off still forms pairs here: it receives trigger
                    // messages, and it is still pushed apart and messaged when the other body is
                    // dynamic. In Unity, turning detectCollisions off takes the body out of
                    // collisions.
                    bool dynamic = (bodyA != null && !bodyA.isKinematic && bodyA.detectCollisions) || (bodyB != null && !bodyB.isKinematic && bodyB.detectCollisions);
                    if (!trigger && !dynamic)
                    {
                        continue;
                    }
                    Vector3 normal;
                    float depth;
                    if (!a.Shape.Overlaps(b.Shape, out normal, out depth))
                    {
                        continue;
                    }
                    long key = Key(a, b);
                    now[key] = new KeyValuePair<Collider, Collider>(a, b);
                    bool entered = !touching.Contains(key);
                    if (trigger)
                    {
                        SendBoth(a, b, entered ? "OnTriggerEnter" : "OnTriggerStay", b, a);
                    }
                    else
                    {
                        var point = b.Shape.ClosestPoint(a.Shape.Center);
                        Separate(bodyA, bodyB, normal, depth);
                        SendBoth(a, b, entered ? "OnCollisionEnter" : "OnCollisionStay",
                                 Contact(b, a, point, normal), Contact(a, b, point, -normal));
                    }
                }
            }

            foreach (var pair in touchingPairs)
            {
                if (!now.ContainsKey(pair.Key))
                {
                    var a = pair.Value.Key;
                    var b = pair.Value.Value;
                    if (a == null || b == null)
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendBoth(a, b, "OnTriggerExit", b, a);
                    }
                    else
                    {
                        SendBoth(a, b, "OnCollisionExit", Contact(b, a, a.transform.position, Vector3.up), Contact(a, b, b.transform.position, Vector3.up));
                    }
                }
            }
            touching.Clear();
            touchingPairs.Clear();
            foreach (var pair in now)
            {
                touching.Add(pair.Key);
                touchingPairs[pair.Key] = pair.Value;
            }
        }

        private static long Key(Collider a, Collider b)
        {
            return ((long) Math.Min(a.GetInstanceID(), b.GetInstanceID()) << 32) | (uint) Math.Max(a.GetInstanceID(), b.GetInstanceID());
        }

        /// <summary>The collision as the first collider's side sees it: the other one, where they met.</summary>
        private static Collision Contact(Collider other, Collider own, Vector3 point, Vector3 normal)
        {
            var relative = Vector3.zero;
            if (own.attachedRigidbody != null)
            {
                relative += own.attachedRigidbody.velocity;
            }
            if (other.attachedRigidbody != null)
            {
                relative -= other.attachedRigidbody.velocity;
            }
            return new Collision
                {
                    collider = other,
                    relativeVelocity = relative,
                    contacts = new[] {new ContactPoint {point = point, normal = normal, thisCollider = own, otherCollider = other}}
                };
        }

        /// <summary>Pushes the moving bodies apart along the normal (pointing from b to a) and stops them going further in.</summary>
        private static void Separate(Rigidbody a, Rigidbody b, Vector3 normal, float depth)
        {
            bool movesA = a != null && !a.isKinematic;
            bool movesB = b != null && !b.isKinematic;
            float share = movesA && movesB ? 0.5f : 1f;
            if (movesA)
            {
                a.transform.position += normal * (depth * share);
                float into = Vector3.Dot(a.velocity, normal);
                if (into < 0)
                {
                    a.velocity -= normal * into;
                }
            }
            if (movesB)
            {
                b.transform.position -= normal * (depth * share);
                float into = Vector3.Dot(b.velocity, -normal);
                if (into < 0)
                {
                    b.velocity += normal * into;
                }
            }
        }

        private static void SendBoth(Collider a, Collider b, string message, object toA, object toB)
        {
            Send(a, message, toA);
            Send(b, message, toB);
        }

        /// <summary>Sends to the collider's object and to its rigidbody's object.</summary>
        private static void Send(Collider collider, string message, object value)
        {
            if (collider == null)
            {
                return;
            }
            var body = collider.attachedRigidbody;
            collider.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != collider.gameObject && body.gameObject != null)
            {
                body.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void Forget(Component component)
        {
        }

        private static IEnumerable<RaycastHit> Cast(Ray ray, float radius, float distance)
        {
            foreach (Collider collider in Object.FindObjectsOfType(typeof (Collider)))
            {
                // As the engine's default mask does, casts pass through the Ignore Raycast layer (2).
                if (!collider.enabled || collider.Shape == null || collider.gameObject.layer == 2)
                {
                    continue;
                }
                RaycastHit hit;
                if (collider.Shape.Cast(ray, radius, out hit) && hit.distance <= distance)
                {
                    hit.collider = collider;
                    yield return hit;
                }
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
        {
            RaycastHit hit;
            return Raycast(new Ray(origin, direction), out hit, distance);
        }

        public static bool Raycast(Ray ray, float distance)
        {
            RaycastHit hit;
            return Raycast(ray, out hit, distance);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return SphereCast(ray, 0, out hitInfo, distance);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float distance)
        {
            return SphereCastAll(ray, 0, distance);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            return RaycastAll(new Ray(origin, direction), distance);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance)
        {
            var hits = SphereCastAll(ray, radius, distance);
            hitInfo = hits.Length == 0 ? new RaycastHit() : hits[0];
            return hits.Length > 0;
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo)
        {
            return SphereCast(new Ray(origin, direction), radius, out hitInfo, Mathf.Infinity);
        }

        /// <summary>Every collider the ray (widened by the radius) meets within the distance, nearest first.</summary>
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance)
        {
            // Hits are sorted nearest first here, while Unity gives RaycastAll and SphereCastAll
            // results in no set order, so code that reads index 0 as the nearest hit works only
            // against this stub.
            return Cast(ray, radius, distance).OrderBy(h => h.distance).ToArray();
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;

        public Vector3 normal;

        public float distance;

        public Collider collider;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }

        public Rigidbody rigidbody
        {
            get { return collider == null ? null : collider.attachedRigidbody; }
        }
    }

    /// <summary>A collider's shape in the world: a sphere, or a box turned with its transform.</summary>
    internal sealed class Shape
    {
        public Vector3 Center;

        public float Radius;

        public Vector3 Extents;

        public Quaternion Rotation = Quaternion.identity;

        public bool IsBox;

        public Vector3 ToLocal(Vector3 point)
        {
            return Quaternion.Inverse(Rotation) * (point - Center);
        }

        public Vector3 ClosestPoint(Vector3 point)
        {
            if (!IsBox)
            {
                var away = point - Center;
                return away.magnitude <= Radius ? point : Center + away.normalized * Radius;
            }
            var local = ToLocal(point);
            local = new Vector3(Mathf.Clamp(local.x, -Extents.x, Extents.x), Mathf.Clamp(local.y, -Extents.y, Extents.y), Mathf.Clamp(local.z, -Extents.z, Extents.z));
            return Center + Rotation * local;
        }

        /// <summary>Whether the two overlap; the normal points from the other shape to this one.</summary>
        public bool Overlaps(Shape other, out Vector3 normal, out float depth)
        {
            normal = Vector3.up;
            depth = 0;
            if (IsBox && other.IsBox)
            {
                // Boxes meet as their bounds in the world do.
                var a = Bounds();
                var b = other.Bounds();
                var overlap = new Vector3(Mathf.Min(a.max.x, b.max.x) - Mathf.Max(a.min.x, b.min.x),
                                          Mathf.Min(a.max.y, b.max.y) - Mathf.Max(a.min.y, b.min.y),
                                          Mathf.Min(a.max.z, b.max.z) - Mathf.Max(a.min.z, b.min.z));
                if (overlap.x <= 0 || overlap.y <= 0 || overlap.z <= 0)
                {
                    return false;
                }
                var side = a.center - b.center;
                if (overlap.x <= overlap.y && overlap.x <= overlap.z)
                {
                    normal = new Vector3(Mathf.Sign(side.x), 0, 0);
                    depth = overlap.x;
                }
                else if (overlap.y <= overlap.z)
                {
                    normal = new Vector3(0, Mathf.Sign(side.y), 0);
                    depth = overlap.y;
                }
                else
                {
                    normal = new Vector3(0, 0, Mathf.Sign(side.z));
                    depth = overlap.z;
                }
                return true;
            }
            if (IsBox)
            {
                bool hit = other.Overlaps(this, out normal, out depth);
                normal = -normal;
                return hit;
            }
            // This is a sphere.
            var nearest = other.ClosestPoint(Center);
            var toCenter = Center - nearest;
            if (other.IsBox && other.ToLocal(Center) == other.ToLocal(nearest))
            {
                // The center is inside the box: out through the nearest face.
                var local = other.ToLocal(Center);
                var gap = new Vector3(other.Extents.x - Mathf.Abs(local.x), other.Extents.y - Mathf.Abs(local.y), other.Extents.z - Mathf.Abs(local.z));
                var axis = gap.x <= gap.y && gap.x <= gap.z ? new Vector3(Mathf.Sign(local.x), 0, 0) : gap.y <= gap.z ? new Vector3(0, Mathf.Sign(local.y), 0) : new Vector3(0, 0, Mathf.Sign(local.z));
                normal = other.Rotation * axis;
                depth = Mathf.Min(gap.x, Mathf.Min(gap.y, gap.z)) + Radius;
                return true;
            }
            if (!other.IsBox)
            {
                var between = Center - other.Center;
                float reach = Radius + other.Radius;
                if (between.sqrMagnitude >= reach * reach)
                {
                    return false;
                }
                normal = between.magnitude > 0.0001f ? between.normalized : Vector3.up;
                depth = reach - between.magnitude;
                return true;
            }
            if (toCenter.sqrMagnitude >= Radius * Radius)
            {
                return false;
            }
            normal = toCenter.magnitude > 0.0001f ? toCenter.normalized : Vector3.up;
            depth = Radius - toCenter.magnitude;
            return true;
        }

        public Bounds Bounds()
        {
            if (!IsBox)
            {
                return new Bounds(Center, new Vector3(Radius, Radius, Radius) * 2);
            }
            var size = Vector3.zero;
            for (int i = 0; i < 8; i++)
            {
                var corner = Rotation * new Vector3((i & 1) == 0 ? -Extents.x : Extents.x, (i & 2) == 0 ? -Extents.y : Extents.y, (i & 4) == 0 ? -Extents.z : Extents.z);
                size = new Vector3(Mathf.Max(size.x, Mathf.Abs(corner.x)), Mathf.Max(size.y, Mathf.Abs(corner.y)), Mathf.Max(size.z, Mathf.Abs(corner.z)));
            }
            return new Bounds(Center, size * 2);
        }

        /// <summary>Where a ray, widened by a radius, first meets the shape (from outside).</summary>
        public bool Cast(Ray ray, float radius, out RaycastHit hit)
        {
            hit = new RaycastHit();
            if (!IsBox)
            {
                float reach = Radius + radius;
                var toCenter = Center - ray.origin;
                float along = Vector3.Dot(toCenter, ray.direction);
                float apart = toCenter.sqrMagnitude - along * along;
                if (apart > reach * reach)
                {
                    return false;
                }
                float half = Mathf.Sqrt(reach * reach - apart);
                float t = along - half;
                // A sphere that contains the ray's origin is still hit here, at the far side where
                // the ray leaves it. Unity's Raycast does not report a collider the ray starts
                // inside.
                if (t < 0)
                {
                    t = along + half;
                    if (t < 0)
                    {
                        return false;
                    }
                }
                hit.distance = t;
                var atSurface = ray.GetPoint(t);
                hit.normal = (atSurface - Center).normalized;
                hit.point = atSurface - hit.normal * radius;
                return true;
            }
            var origin = ToLocal(ray.origin);
            var direction = Quaternion.Inverse(Rotation) * ray.direction;
            var extents = Extents + new Vector3(radius, radius, radius);
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(direction[i]) < 1e-8f)
                {
                    if (origin[i] < -extents[i] || origin[i] > extents[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-extents[i] - origin[i]) / direction[i];
                float t2 = (extents[i] - origin[i]) / direction[i];
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > near)
                {
                    near = t1;
                    axis = i;
                }
                far = Mathf.Min(far, t2);
                if (near > far)
                {
                    return false;
                }
            }
            if (far < 0)
            {
                return false;
            }
            // A box that contains the ray's origin is hit here at distance 0, with the near side's
            // normal. Unity's Raycast does not report a collider the ray starts inside.
            float distance = Mathf.Max(near, 0);
            var localNormal = Vector3.zero;
            localNormal[axis] = direction[axis] > 0 ? -1 : 1;
            hit.distance = distance;
            hit.normal = Rotation * localNormal;
            hit.point = ray.GetPoint(distance) - hit.normal * radius;
            return true;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        public bool isTrigger;

        /// <summary>The rigidbody on this object or the nearest above it.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get { return Shape == null ? new Bounds(transform.position, Vector3.zero) : Shape.Bounds(); }
        }

        internal virtual Shape Shape
        {
            get { return null; }
        }

        internal static float MaxScale(Transform transform)
        {
            var scale = transform.lossyScale;
            return Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;

        public float radius = 0.5f;

        internal override Shape Shape
        {
            get { return new Shape {Center = transform.TransformPoint(center), Radius = radius * MaxScale(transform)}; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;

        public Vector3 size = new Vector3(1, 1, 1);

        internal override Shape Shape
        {
            get
            {
                var scale = transform.lossyScale;
                return new Shape
                    {
                        IsBox = true,
                        Center = transform.TransformPoint(center),
                        Rotation = transform.rotation,
                        Extents = new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), Mathf.Abs(size.z * scale.z)) / 2
                    };
            }
        }
    }

    /// <summary>Without mesh data here, a mesh collider takes part only as the box of its mesh's vertices.</summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        internal override Shape Shape
        {
            get
            {
                if (sharedMesh == null || sharedMesh.vertices.Length == 0)
                {
                    return null;
                }
                var bounds = new Bounds(sharedMesh.vertices[0], Vector3.zero);
                foreach (var vertex in sharedMesh.vertices)
                {
                    bounds.Encapsulate(vertex);
                }
                var scale = transform.lossyScale;
                return new Shape
                    {
                        IsBox = true,
                        Center = transform.TransformPoint(bounds.center),
                        Rotation = transform.rotation,
                        Extents = Vector3.Scale(bounds.extents, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z)))
                    };
            }
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider;

        public Vector3 point;

        public Vector3 normal;
    }

    public struct ContactPoint
    {
        public Vector3 point;

        public Vector3 normal;

        public Collider thisCollider;

        public Collider otherCollider;
    }

    public class Collision
    {
        public Collider collider;

        public ContactPoint[] contacts = new ContactPoint[0];

        public Vector3 relativeVelocity;

        public GameObject gameObject
        {
            get { return collider == null ? null : collider.gameObject; }
        }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }

        public Rigidbody rigidbody
        {
            get { return collider == null ? null : collider.attachedRigidbody; }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public Vector3 angularVelocity;

        public float mass = 1f;

        public float drag;

        public float angularDrag = 0.05f;

        public bool useGravity = true;

        public bool isKinematic;

        public bool detectCollisions = true;

        private Vector3 force;

        public Vector3 worldCenterOfMass
        {
            // This is always the transform's position here. Unity derives the world center of mass
            // from the attached colliders and any centerOfMass that was set, so an offset collider
            // gives a different point there.
            get { return transform.position; }
        }

        internal void Step(float deltaTime)
        {
            if (isKinematic)
            {
                force = Vector3.zero;
                return;
            }
            var constant = GetComponent<ConstantForce>();
            if (constant != null && constant.enabled)
            {
                force += constant.force + transform.TransformDirection(constant.relativeForce);
            }
            var acceleration = force / Mathf.Max(mass, 0.0001f);
            if (useGravity)
            {
                acceleration += Physics.gravity;
            }
            force = Vector3.zero;
            velocity += acceleration * deltaTime;
            velocity *= Mathf.Clamp01(1f - drag * deltaTime);
            transform.position += velocity * deltaTime;
            if (angularVelocity != Vector3.zero)
            {
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * Mathf.Rad2Deg * deltaTime, angularVelocity) * transform.rotation;
                angularVelocity *= Mathf.Clamp01(1f - angularDrag * deltaTime);
            }
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Kinematic bodies are not skipped here: Impulse and VelocityChange change velocity at
            // once, and Force and Acceleration build up until Step clears them unused. In Unity,
            // AddForce has no effect on a kinematic body.
            switch (mode)
            {
                case ForceMode.Impulse:
                    velocity += force / Mathf.Max(mass, 0.0001f);
                    break;
                case ForceMode.VelocityChange:
                    velocity += force;
                    break;
                case ForceMode.Acceleration:
                    this.force += force * mass;
                    break;
                default:
                    this.force += force;
                    break;
            }
        }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(float x, float y, float z, ForceMode mode)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        /// <summary>A push away from the point, weaker with distance to nothing at the radius, lifted by the upwards modifier.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            var from = explosionPosition - Vector3.up * upwardsModifier;
            var away = worldCenterOfMass - from;
            float distance = away.magnitude;
            if (explosionRadius > 0 && distance > explosionRadius)
            {
                return;
            }
            float strength = explosionRadius > 0 ? explosionForce * (1f - distance / explosionRadius) : explosionForce;
            AddForce((distance > 0.0001f ? away / distance : Vector3.up) * strength, mode);
        }

        public void Sleep()
        {
            velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
        }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force;

        public Vector3 relativeForce;
    }

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }
}
