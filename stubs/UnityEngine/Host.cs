// Part of the plain stand-in for the Unity engine (which can't be had here): the frame loop that the
// engine's player runs (each frame also takes in and sends the network's traffic, Network.cs), and
// the few calls through which the start program (play/) and the tests drive it: register scenes and
// resources, build a scene, run frames, act as the user.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Hosting
{
    public static class Host
    {
        #region State

        private static readonly List<GameObject> objects = new List<GameObject>();

        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();

        private static readonly List<string> sceneNames = new List<string>();

        private static readonly Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>();

        private static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();

        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

        private static readonly List<Coroutine> coroutines = new List<Coroutine>();

        private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        private static int buildDepth;

        private static string pendingScene;

        private static AsyncOperation pendingOperation;

        /// <summary>True once Application.Quit was called: the start program stops running frames.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>The number of frames run so far.</summary>
        public static int FrameCount { get; private set; }

        /// <summary>The scene loaded last, by name.</summary>
        public static string LoadedScene { get; private set; }

        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
        }

        #endregion

        #region What the start program calls

        /// <summary>Registers the builder that creates a scene's objects when the game loads it by name.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            if (!sceneBuilders.ContainsKey(name))
            {
                sceneNames.Add(name);
            }
            sceneBuilders[name] = builder;
        }

        /// <summary>Registers what Resources.Load returns for a path (a prefab built from the game's components).</summary>
        public static void RegisterResource(string path, Func<Object> factory)
        {
            Object made = null;
            resources[path] = delegate
            {
                if (made == null)
                {
                    made = factory();
                }
                return made;
            };
        }

        /// <summary>
        /// Builds objects as a scene holds them: the game objects made inside the builder wake (Awake,
        /// OnEnable) only once all are made and their inspector fields are filled.
        /// </summary>
        public static void BuildScene(Action builder)
        {
            var before = new HashSet<GameObject>(objects);
            buildDepth++;
            try
            {
                builder();
            }
            finally
            {
                buildDepth--;
            }
            Network.NumberSceneViews(objects.Where(o => !before.Contains(o)).ToArray());
            foreach (var go in objects.Where(o => !before.Contains(o)).ToArray())
            {
                if (!go.InPrefab && (go.transform.parent == null || before.Contains(go.transform.parent.gameObject)))
                {
                    Activate(go);
                }
            }
        }

        /// <summary>Makes a game object that is kept out of every scene: a prefab that Instantiate copies.</summary>
        public static GameObject CreatePrefab(string name)
        {
            var go = new GameObject(name);
            go.suspended = true;
            go.keptOnLoad = true;
            go.isPrefab = true;
            return go;
        }

        /// <summary>Loads a scene by name now, as Application.LoadLevel does at the next frame.</summary>
        public static void LoadScene(string name)
        {
            foreach (var go in objects.ToArray())
            {
                if (!go.isDestroyed && !go.keptOnLoad && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            LoadedScene = name;
            Action builder;
            if (sceneBuilders.TryGetValue(name, out builder))
            {
                BuildScene(builder);
            }
            else
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            int index = sceneNames.IndexOf(name);
            foreach (var behaviour in Behaviours())
            {
                SendMessageTo(behaviour, "OnLevelWasLoaded", index);
            }
        }

        /// <summary>Runs one frame: Start, FixedUpdate with physics, Update, invokes, coroutines, LateUpdate, OnGUI, destroys.</summary>
        public static void Frame()
        {
            FrameCount++;
            Time.BeginFrame();
            if (pendingScene != null)
            {
                var scene = pendingScene;
                var operation = pendingOperation;
                pendingScene = null;
                pendingOperation = null;
                LoadScene(scene);
                if (operation != null)
                {
                    operation.isDone = true;
                }
            }
            Input.BeginFrame();
            Network.BeginFrame();

            foreach (var behaviour in Behaviours())
            {
                if (!behaviour.started && IsRunning(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            // This stub runs FixedUpdate exactly once per frame and then steps physics by that
            // frame's Time.deltaTime. Unity instead runs FixedUpdate and its physics step on a
            // fixed timestep, so it may run them zero, one or several times in a frame depending
            // on how long the frame took. Code that counts FixedUpdate calls, or expects physics
            // time to advance in equal steps, will therefore see different numbers here than in
            // the engine.
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.started && IsRunning(behaviour))
                {
                    Call(behaviour, "FixedUpdate");
                }
            }
            Physics.Step(Time.deltaTime);
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.started && IsRunning(behaviour))
                {
                    Call(behaviour, "Update");
                }
            }
            RunInvokes();
            RunCoroutines();
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.started && IsRunning(behaviour))
                {
                    Call(behaviour, "LateUpdate");
                }
            }
            // As the engine does, particles are simulated after the scripts' updates.
            ParticleEmitter.Step(Time.deltaTime);

            GUI.BeginFrame();
            foreach (var guiEvent in Input.FrameEvents())
            {
                Event.current = guiEvent;
                foreach (var behaviour in Behaviours())
                {
                    if (IsRunning(behaviour) && FindMethod(behaviour.GetType(), "OnGUI", 0) != null)
                    {
                        GUI.BeginCall(guiEvent.type == EventType.Repaint);
                        Call(behaviour, "OnGUI");
                    }
                }
            }
            Event.current = null;
            GUI.EndFrame();

            ProcessDestroys();
            Network.EndFrame();
            Input.EndFrame();
            if (QuitRequested)
            {
                Broadcast("OnApplicationQuit");
                PlayerPrefs.Save();
            }
        }

        /// <summary>Runs a number of frames.</summary>
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++)
            {
                Frame();
            }
        }

        /// <summary>Sends a message to every script of every live object, as the engine does for application events.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var behaviour in Behaviours())
            {
                SendMessageTo(behaviour, message, args);
            }
        }

        #endregion

        #region Object model

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (buildDepth > 0)
            {
                go.suspended = true;
            }
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(o => !o.isDestroyed && !o.InPrefab).ToArray();
        }

        private static MonoBehaviour[] Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
            {
                if (go.isDestroyed || go.suspended || go.InPrefab)
                {
                    continue;
                }
                foreach (var component in go.components.ToArray())
                {
                    var behaviour = component as MonoBehaviour;
                    if (behaviour != null && !behaviour.isDestroyed)
                    {
                        list.Add(behaviour);
                    }
                }
            }
            return list.ToArray();
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.isDestroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.gameObject.suspended;
        }

        internal static void Suspend(GameObject go)
        {
            go.suspended = true;
        }

        /// <summary>Wakes a built or copied hierarchy: Awake and OnEnable of its active scripts.</summary>
        internal static void Activate(GameObject root)
        {
            var all = new List<GameObject>();
            Collect(root.transform, all);
            foreach (var go in all)
            {
                go.suspended = false;
            }
            foreach (var go in all)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var component in go.components.ToArray())
                {
                    Wake(component as MonoBehaviour);
                }
            }
        }

        private static void Collect(Transform transform, List<GameObject> all)
        {
            all.Add(transform.gameObject);
            foreach (var child in transform.Children.ToArray())
            {
                Collect(child, all);
            }
        }

        private static void Wake(MonoBehaviour behaviour)
        {
            if (behaviour == null || behaviour.isDestroyed)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.isDestroyed && behaviour.gameObject.activeInHierarchy)
            {
                Call(behaviour, "OnEnable");
            }
        }

        internal static void OnComponentAdded(Component component)
        {
            var go = component.gameObject;
            if (!go.suspended && !go.InPrefab && go.activeInHierarchy)
            {
                Wake(component as MonoBehaviour);
            }
        }

        internal static void OnActiveChanged(GameObject go, bool wasActive)
        {
            if (go.suspended || go.InPrefab || go.activeInHierarchy == wasActive)
            {
                return;
            }
            var all = new List<GameObject>();
            Collect(go.transform, all);
            foreach (var each in all)
            {
                foreach (var component in each.components.ToArray())
                {
                    var behaviour = component as MonoBehaviour;
                    if (behaviour == null || behaviour.isDestroyed)
                    {
                        continue;
                    }
                    if (wasActive)
                    {
                        if (behaviour.enabled && behaviour.awoken)
                        {
                            Call(behaviour, "OnDisable");
                        }
                        StopCoroutines(behaviour);
                    }
                    else if (each.activeInHierarchy)
                    {
                        Wake(behaviour);
                    }
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour behaviour)
        {
            var script = behaviour as MonoBehaviour;
            if (script == null || script.gameObject == null || script.gameObject.suspended || script.gameObject.InPrefab || !script.gameObject.activeInHierarchy)
            {
                return;
            }
            if (script.enabled)
            {
                Wake(script);
            }
            else if (script.awoken)
            {
                Call(script, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void ProcessDestroys()
        {
            var due = pendingDestroys.Where(p => p.Value <= Time.time + 0.0001f).ToArray();
            pendingDestroys.RemoveAll(p => p.Value <= Time.time + 0.0001f);
            foreach (var pair in due)
            {
                if (pair.Key != null)
                {
                    DestroyNow(pair.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (var child in go.transform.Children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (var each in go.components.ToArray())
                {
                    if (!(each is Transform))
                    {
                        DestroyNow(each);
                    }
                }
                go.transform.SetParentKeepingLocal(null);
                go.transform.isDestroyed = true;
                go.isDestroyed = true;
                objects.Remove(go);
                return;
            }
            var behaviour = obj as MonoBehaviour;
            if (behaviour != null && !behaviour.isDestroyed)
            {
                if (behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.gameObject.suspended)
                {
                    Call(behaviour, "OnDisable");
                }
                if (behaviour.awoken)
                {
                    Call(behaviour, "OnDestroy");
                }
                CancelInvoke(behaviour, null);
                StopCoroutines(behaviour);
            }
            var component = obj as Component;
            if (component != null && component.gameObject != null)
            {
                component.gameObject.components.Remove(component);
                Physics.Forget(component);
            }
            obj.isDestroyed = true;
        }

        internal static void RequestSceneLoad(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingOperation = operation;
        }

        /// <summary>The prefab of that name made last (the current level's), for Network.Instantiate.</summary>
        internal static GameObject FindPrefab(string name)
        {
            return objects.LastOrDefault(o => o.isPrefab && !o.isDestroyed && o.name == name);
        }

        internal static Object LoadResource(string path)
        {
            Func<Object> factory;
            return resources.TryGetValue(path, out factory) ? factory() : null;
        }

        #endregion

        #region Messages, invokes and coroutines

        internal static Type FindType(string name)
        {
            Type type;
            if (typeCache.TryGetValue(name, out type))
            {
                return type;
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(name, false);
                if (type == null)
                {
                    try
                    {
                        type = assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof (Component).IsAssignableFrom(t));
                    }
                    catch (ReflectionTypeLoadException)
                    {
                    }
                }
                if (type != null)
                {
                    break;
                }
            }
            typeCache[name] = type;
            return type;
        }

        /// <summary>The method of that name a script declares, public or not, looked up through its base classes.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argumentCount)
        {
            string key = type.FullName + ":" + name + ":" + argumentCount;
            MethodInfo method;
            if (methodCache.TryGetValue(key, out method))
            {
                return method;
            }
            for (var t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType)
            {
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (m.GetParameters().Length == argumentCount || (argumentCount == 1 && m.GetParameters().Length == 0)));
                if (method != null)
                {
                    break;
                }
            }
            methodCache[key] = method;
            return method;
        }

        private static void Call(MonoBehaviour behaviour, string name)
        {
            var method = FindMethod(behaviour.GetType(), name, 0);
            if (method != null)
            {
                Run(behaviour, method, new object[0]);
            }
        }

        internal static bool SendMessageTo(MonoBehaviour behaviour, string name, params object[] args)
        {
            var method = FindMethod(behaviour.GetType(), name, args.Length);
            if (method == null)
            {
                return false;
            }
            Run(behaviour, method, method.GetParameters().Length == 0 ? new object[0] : args);
            return true;
        }

        internal static bool SendMessageTo(MonoBehaviour behaviour, string name, object value)
        {
            var method = FindMethod(behaviour.GetType(), name, 1);
            if (method == null)
            {
                return false;
            }
            Run(behaviour, method, method.GetParameters().Length == 0 ? new object[0] : new[] {value});
            return true;
        }

        internal static void Run(MonoBehaviour behaviour, MethodInfo method, object[] args)
        {
            try
            {
                var result = method.Invoke(behaviour, args);
                var routine = result as IEnumerator;
                if (routine != null)
                {
                    StartCoroutine(behaviour, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new InvokeEntry {Owner = owner, Method = method, Time = Time.time + time});
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.Owner == owner && (method == null || i.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.Owner == owner && i.Method == method);
        }

        private static void RunInvokes()
        {
            foreach (var entry in invokes.ToArray())
            {
                if (entry.Owner == null)
                {
                    invokes.Remove(entry);
                    continue;
                }
                if (entry.Time > Time.time + 0.0001f || !entry.Owner.gameObject.activeInHierarchy)
                {
                    continue;
                }
                invokes.Remove(entry);
                SendMessageTo(entry.Owner, entry.Method, new object[0]);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var coroutine in coroutines.Where(c => c.Owner == owner).ToArray())
            {
                coroutine.Done = true;
                coroutines.Remove(coroutine);
            }
        }

        private static void RunCoroutines()
        {
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.Owner == null || !coroutine.Owner.gameObject.activeInHierarchy)
                {
                    coroutine.Done = true;
                    coroutines.Remove(coroutine);
                    continue;
                }
                // A coroutine started earlier in this frame (from Start, FixedUpdate or Update)
                // has already run to its first yield, and it can be stepped again in this same
                // pass. For example, if it yields null, Ready returns true, so its code after the
                // yield runs in the frame that started it. In Unity, a coroutine that yields null
                // resumes in the next frame, not the one that started it.
                if (coroutine.Done || !coroutine.Ready())
                {
                    continue;
                }
                Step(coroutine);
            }
        }

        private static void Step(Coroutine coroutine)
        {
            while (coroutine.Stack.Count > 0)
            {
                var top = coroutine.Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    moved = false;
                    coroutine.Stack.Clear();
                    break;
                }
                if (!moved)
                {
                    coroutine.Stack.Pop();
                    continue;
                }
                var nested = top.Current as IEnumerator;
                if (nested != null)
                {
                    coroutine.Stack.Push(nested);
                    continue;
                }
                coroutine.Wait(top.Current);
                return;
            }
            coroutine.Done = true;
            coroutines.Remove(coroutine);
        }

        #endregion
    }
}

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;

        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();

        internal bool Done;

        private object waitingFor;

        private float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Stack.Push(routine);
        }

        internal void Wait(object instruction)
        {
            waitingFor = instruction;
            var seconds = instruction as WaitForSeconds;
            if (seconds != null)
            {
                resumeAt = Time.time + seconds.Seconds;
            }
        }

        internal bool Ready()
        {
            if (waitingFor is WaitForSeconds)
            {
                return Time.time + 0.0001f >= resumeAt;
            }
            var nested = waitingFor as Coroutine;
            if (nested != null)
            {
                return nested.Done;
            }
            var operation = waitingFor as AsyncOperation;
            if (operation != null)
            {
                return operation.isDone;
            }
            var www = waitingFor as WWW;
            if (www != null)
            {
                return www.isDone;
            }
            // In this stub, any yielded value that is not one of the four types checked above
            // (null included) counts as ready at the next coroutine pass. That pass comes after
            // Update and the invokes. Unity times some yield instructions differently:
            // WaitForFixedUpdate resumes after the next FixedUpdate, and WaitForEndOfFrame resumes
            // after the frame is rendered.
            return true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress
        {
            // In this stub, progress only ever reads 0 or 1, because it is derived from isDone
            // alone. isDone is set only when Frame performs the pending scene load, which happens
            // synchronously. Unity instead reports progress in steps between 0 and 1 while a load
            // is under way.
            get { return isDone ? 1f : 0f; }
        }
    }
}
