// Part of the plain stand-in for the Unity engine (which can't be had here): the object model.
// Objects, game objects, components and transforms keep their state in memory; the frame loop in
// Host.cs calls the message methods that the game's scripts declare.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Hosting;

namespace UnityEngine
{
    /// <summary>
    /// Keeps objects, game objects, components and transforms in memory and hands their lifetime
    /// and script calls to Host. Constructing a GameObject registers it and attaches its Transform,
    /// and adding a component, changing active or enabled state, destroying, invoking and starting
    /// coroutines all report to Host. Equality treats a destroyed object as null. Instantiate goes
    /// through Cloner, which copies a hierarchy while the copies are suspended, points references
    /// at the copies, and then activates the result.
    /// </summary>
    public class Object
    {
        private static int nextInstanceId = 1;

        private readonly int instanceId = nextInstanceId++;

        internal bool isDestroyed;

        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return (name ?? string.Empty) + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            var o = other as Object;
            if (other != null && o == null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x.isDestroyed;
            bool yNull = ReferenceEquals(y, null) || y.isDestroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return exists != null;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }
            Host.ScheduleDestroy(obj, t);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject;
            var component = target as Component;
            if (component != null)
            {
                go = component.gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.keptOnLoad = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T) FindObjectOfType(typeof (T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Host.LiveObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsAssignableFrom(typeof (GameObject)))
                {
                    found.Add(go);
                }
                foreach (var component in go.components)
                {
                    if (!component.isDestroyed && type.IsInstanceOfType(component))
                    {
                        found.Add(component);
                    }
                }
            }
            // As in the engine, the array is of the asked type, so callers may cast it.
            var typed = (Object[]) Array.CreateInstance(type, found.Count);
            found.CopyTo(typed);
            return typed;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T) Cloner.Clone(original, null, null);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        internal bool keptOnLoad;

        internal bool suspended;

        internal bool isPrefab;

        /// <summary>Part of a prefab: kept out of the scene, its scripts never run.</summary>
        internal bool InPrefab
        {
            get { return transformValue.root.gameObject.isPrefab; }
        }

        private bool activeSelfValue = true;

        private Transform transformValue;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tag = "Untagged";
            transformValue = new Transform();
            Attach(transformValue);
            Host.Register(this);
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        /// <summary>
        /// Any string is stored here; Unity throws when the tag is not defined in its tag manager.
        /// </summary>
        public string tag { get; set; }

        /// <summary>
        /// Any value is stored here; Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }

        public Transform transform
        {
            get { return transformValue; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfValue || isDestroyed)
                {
                    return false;
                }
                var parent = transformValue.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>Unity 4 kept the old property: setting it activates this object alone.</summary>
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            Host.OnActiveChanged(this, wasActive);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in transformValue)
            {
                child.gameObject.SetActiveRecursively(state);
            }
            SetActive(state);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.Trim('/').Split('/');
                foreach (var go in Host.LiveObjects())
                {
                    if (go.activeInHierarchy && go.name == parts[0] && go.transform.parent == null)
                    {
                        var found = go.transform.Find(string.Join("/", parts.Skip(1).ToArray()));
                        if (parts.Length == 1)
                        {
                            return go;
                        }
                        if (found != null)
                        {
                            return found.gameObject;
                        }
                    }
                }
                return null;
            }
            return Host.LiveObjects().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T) AddComponent(typeof (T));
        }

        public Component AddComponent(string className)
        {
            return AddComponent(Host.FindType(className));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof (RequireComponent), true))
            {
                if (require.m_Type0 != null && GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            var component = (Component) Activator.CreateInstance(componentType, true);
            Attach(component);
            Host.OnComponentAdded(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObjectValue = this;
            components.Add(component);
        }

        public T GetComponent<T>() where T : class
        {
            return GetComponent(typeof (T)) as T;
        }

        public Component GetComponent(Type type)
        {
            foreach (var component in components)
            {
                if (!component.isDestroyed && type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (var component in components)
            {
                if (!component.isDestroyed && component.GetType().Name == type)
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.Where(c => !c.isDestroyed).OfType<T>().ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return components.Where(c => !c.isDestroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return (T) GetComponentInChildren(typeof (T));
        }

        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy)
            {
                return null;
            }
            var own = GetComponent(type);
            if (own != null)
            {
                return own;
            }
            foreach (Transform child in transformValue)
            {
                var found = child.gameObject.GetComponentInChildren(type);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive) where T : Component
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transformValue)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var component in components.ToArray())
            {
                var behaviour = component as MonoBehaviour;
                if (behaviour != null && !behaviour.isDestroyed)
                {
                    received |= Host.SendMessageTo(behaviour, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// options is only passed down to the children and never checked, so no error is logged
        /// when nothing receives the message; Unity logs one when RequireReceiver is given and no
        /// component answers.
        /// </summary>
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in transformValue)
            {
                child.gameObject.BroadcastMessage(methodName, value, options);
            }
        }

        /// <summary>
        /// This is a plain string comparison, so an undefined tag just gives false here, where
        /// Unity logs an error that the tag is not defined.
        /// </summary>
        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public NetworkView networkView
        {
            get { return GetComponent<NetworkView>(); }
        }

        public ParticleEmitter particleEmitter
        {
            get { return GetComponent<ParticleEmitter>(); }
        }

        public ConstantForce constantForce
        {
            get { return GetComponent<ConstantForce>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public Light light
        {
            get { return GetComponent<Light>(); }
        }

        public GUITexture guiTexture
        {
            get { return GetComponent<GUITexture>(); }
        }

        public GUIText guiText
        {
            get { return GetComponent<GUIText>(); }
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectValue;

        public GameObject gameObject
        {
            get { return gameObjectValue; }
        }

        public Transform transform
        {
            get { return gameObjectValue.transform; }
        }

        public override string name
        {
            get { return gameObjectValue.name; }
            set { gameObjectValue.name = value; }
        }

        public string tag
        {
            get { return gameObjectValue.tag; }
            set { gameObjectValue.tag = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObjectValue.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObjectValue.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return gameObjectValue.GetComponent(type);
        }

        public T[] GetComponents<T>() where T : class
        {
            return gameObjectValue.GetComponents<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObjectValue.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return gameObjectValue.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return gameObjectValue.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            gameObjectValue.SendMessage(methodName, value, options);
        }

        public void SendMessage(string methodName, object value)
        {
            gameObjectValue.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName)
        {
            gameObjectValue.SendMessage(methodName);
        }

        public bool CompareTag(string value)
        {
            return gameObjectValue.CompareTag(value);
        }

        public Rigidbody rigidbody
        {
            get { return gameObjectValue.rigidbody; }
        }

        public Renderer renderer
        {
            get { return gameObjectValue.renderer; }
        }

        public Animation animation
        {
            get { return gameObjectValue.animation; }
        }

        public NetworkView networkView
        {
            get { return gameObjectValue.networkView; }
        }

        public ParticleEmitter particleEmitter
        {
            get { return gameObjectValue.particleEmitter; }
        }

        public ConstantForce constantForce
        {
            get { return gameObjectValue.constantForce; }
        }

        public Collider collider
        {
            get { return gameObjectValue.collider; }
        }

        public AudioSource audio
        {
            get { return gameObjectValue.audio; }
        }

        public Camera camera
        {
            get { return gameObjectValue.camera; }
        }

        public Light light
        {
            get { return gameObjectValue.light; }
        }

        public GUITexture guiTexture
        {
            get { return gameObjectValue.guiTexture; }
        }

        public GUIText guiText
        {
            get { return gameObjectValue.guiText; }
        }
    }

    public class Behaviour : Component
    {
        private bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                Host.OnEnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;

        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void Invoke(string methodName, float time)
        {
            Host.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke()
        {
            Host.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Host.CancelInvoke(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Host.IsInvoking(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = Host.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator) method.Invoke(this, value == null ? new object[0] : new[] {value});
            return Host.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();

        private Transform parentValue;

        private Vector3 localPositionValue;

        private Quaternion localRotationValue = Quaternion.identity;

        private Vector3 localScaleValue = new Vector3(1, 1, 1);

        internal List<Transform> Children
        {
            get { return children; }
        }

        public Transform parent
        {
            get { return parentValue; }
            // World position and rotation are kept, but localScale is left as it is, so the world
            // scale changes under a scaled parent; Unity keeps the world scale as well, as far as
            // it can.
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                SetParentKeepingLocal(value);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        internal void SetParentKeepingLocal(Transform value)
        {
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            parentValue = value;
            if (value != null)
            {
                value.children.Add(this);
            }
        }

        public Transform root
        {
            get { return parentValue == null ? this : parentValue.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        /// <summary>As in the engine, a rotation set on a transform is kept normalized.</summary>
        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = Unit(value); }
        }

        private static Quaternion Unit(Quaternion q)
        {
            float length = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return length < 1e-8f ? Quaternion.identity : new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 lossyScale
        {
            get
            {
                return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue);
            }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
            set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set { localRotationValue = Unit(parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * Unit(value)); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotationValue.eulerAngles; }
            set { localRotationValue = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var local = Quaternion.Inverse(rotation) * (point - position);
            var scale = lossyScale;
            return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
        }

        private static float Divide(float value, float by)
        {
            return by == 0 ? 0 : value / by;
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public Transform Find(string name)
        {
            Transform current = this;
            foreach (var part in name.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.gameObject.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public bool IsChildOf(Transform other)
        {
            return this == other || (parentValue != null && parentValue.IsChildOf(other));
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var direction = worldPosition - position;
            if (direction != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(direction, worldUp);
            }
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void Rotate(Vector3 eulerAngles)
        {
            Rotate(eulerAngles, Space.Self);
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            var turn = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self)
            {
                localRotation = localRotation * turn;
            }
            else
            {
                rotation = turn * rotation;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            Rotate(axis, angle, Space.Self);
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self)
            {
                localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
            }
            else
            {
                rotation = Quaternion.AngleAxis(angle, axis) * rotation;
            }
        }

        /// <summary>The engine's old form: the angle is in radians (the form with a point takes degrees).</summary>
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z), Space.Self);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class ScriptableObject : Object
    {
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        /// <summary>
        /// Only the one-type form is given here; Unity's attribute also has constructors taking two
        /// or three types, stored in m_Type1 and m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    /// <summary>
    /// Copies objects as Instantiate does: a game object with its children and components, the
    /// components' serialized fields (public or [SerializeField]; every field of the engine's own
    /// components), references into the copied hierarchy pointed at the copies.
    /// </summary>
    internal static class Cloner
    {
        /// <summary>The copy; prepare (if given) sees the copied hierarchy before its scripts wake.</summary>
        public static Object Clone(Object original, Vector3? position, Quaternion? rotation, Action<GameObject> prepare = null)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var component = original as Component;
            var sourceObject = component != null ? component.gameObject : original as GameObject;
            if (sourceObject == null)
            {
                var copy = (Object) Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            var clone = CopyHierarchy(sourceObject, null, map, true);
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map, ((Component) pair.Key).GetType().Assembly == typeof (Object).Assembly);
                }
            }
            clone.name = sourceObject.name + "(Clone)";
            clone.transform.localPosition = sourceObject.transform.position;
            clone.transform.localRotation = sourceObject.transform.rotation;
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
            }
            if (rotation.HasValue)
            {
                clone.transform.rotation = rotation.Value;
            }
            if (prepare != null)
            {
                prepare(clone);
            }
            Host.Activate(clone);
            return component != null ? (Object) map[component] : clone;
        }

        private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<object, object> map, bool root)
        {
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            Host.Suspend(copy);
            if (!source.activeSelf)
            {
                copy.SetActive(false);
            }
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.SetParentKeepingLocal(parent);
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components)
            {
                if (component is Transform || component.isDestroyed)
                {
                    continue;
                }
                var componentCopy = (Component) Activator.CreateInstance(component.GetType(), true);
                var behaviour = componentCopy as Behaviour;
                if (behaviour != null)
                {
                    behaviour.enabled = ((Behaviour) component).enabled;
                }
                copy.Attach(componentCopy);
                map[component] = componentCopy;
            }
            foreach (Transform child in source.transform)
            {
                CopyHierarchy(child.gameObject, copy.transform, map, false);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<object, object> map, bool allFields)
        {
            for (var type = source.GetType(); type != null && type != typeof (Component) && type != typeof (Object) && type != typeof (object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsNotSerialized)
                    {
                        continue;
                    }
                    if (!allFields && !field.IsPublic && field.GetCustomAttributes(typeof (SerializeField), true).Length == 0)
                    {
                        continue;
                    }
                    if (type == typeof (Behaviour) || type == typeof (MonoBehaviour))
                    {
                        continue;
                    }
                    field.SetValue(target, CopyValue(field.GetValue(source), map, 0));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            // A null field stays null in the copy; Unity's serializer instead gives a null field
            // of a serializable class or list type a new default instance or an empty list.
            if (value == null)
            {
                return null;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            var type = value.GetType();
            if (value is Object || type.IsPrimitive || type.IsEnum || value is string || depth > 4 || value is Delegate)
            {
                return value;
            }
            var array = value as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof (List<>))
            {
                var list = (IList) Activator.CreateInstance(type);
                foreach (var item in (IList) value)
                {
                    list.Add(CopyValue(item, map, depth + 1));
                }
                return list;
            }
            if (!type.IsValueType && type.IsSerializable && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = Activator.CreateInstance(type);
                CopyFields(value, copy, map, true);
                return copy;
            }
            return value;
        }
    }
}
