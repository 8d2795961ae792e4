// Part of the plain stand-in for the Unity engine (which can't be had here): physics.
// Still plain: rigidbodies and colliders keep their values; nothing moves, ray and sphere casts hit
// nothing, and no collision messages are sent.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static void Step(float deltaTime)
        {
        }

        internal static void Forget(Component component)
        {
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
            hitInfo = new RaycastHit();
            return false;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float distance)
        {
            return new RaycastHit[0];
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            return RaycastAll(new Ray(origin, direction), distance);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo)
        {
            return SphereCast(new Ray(origin, direction), radius, out hitInfo, Mathf.Infinity);
        }

        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance)
        {
            return new RaycastHit[0];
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

    public class Collider : Component
    {
        public bool enabled = true;

        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;

        public float radius = 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;

        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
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

        public Vector3 worldCenterOfMass
        {
            get { return transform.position; }
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
        }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(float x, float y, float z, ForceMode mode)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
        }

        public void Sleep()
        {
        }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force;

        public Vector3 relativeForce;

        public Vector3 torque;
    }

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }
}
