// Stand-in for the Unity engine's core (UnityEngine): objects, components, the transform hierarchy, the script life cycle,
// the frame loop, time, coroutines, Invoke, scenes, Resources and Instantiate. It runs the game's scripts as the engine
// would, without a renderer, sound or a physics engine. `Engine` is the host's side: the start example and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object x ? this == x : o == null && !this; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object o) { Engine.Destroy(o, 0f); }
        public static void Destroy(Object o, float t) { Engine.Destroy(o, t); }
        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            // Marks the root of the object's tree as kept across loads, so a child keeps its whole
            // tree; Unity's DontDestroyOnLoad works only on root objects and warns for a child.
            if (go) go.transform.root.gameObject.keep = true;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, parent, t => { t.position = position; t.rotation = rotation; });
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            if (type == typeof(GameObject)) return Engine.SceneObjects().Where(g => g.activeInHierarchy).ToArray();
            return Engine.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// No Awake or OnEnable is called on the new instance here, unlike Unity's CreateInstance,
        /// which calls both.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return Activator.CreateInstance<T>(); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            go.SendMessage(method, value, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                var mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && go.activeInHierarchy) Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var result = Engine.CallWith(this, methodName, value, true) as IEnumerator;
            return result == null ? null : Engine.StartCoroutine(this, result, methodName);
        }
        public void StopCoroutine(string methodName) { foreach (var c in coroutines.Where(c => c.methodName == methodName).ToList()) c.Stop(); }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in coroutines.Where(c => c.root == routine).ToList()) c.Stop(); }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.Stop(); }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToList()) c.Stop(); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeField = true, keep, prefab;
        public Transform transform { get; private set; }
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            var transformType = types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)Activator.CreateInstance(transformType);
            transform.go = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (var t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeField; } }
        public bool activeInHierarchy { get { return activeField && (transform.parent == null || transform.parent.go.activeInHierarchy); } }
        /// <summary>
        /// Always the active scene, even for an object kept across loads; Unity reports the scene
        /// the object belongs to, a separate one for kept objects.
        /// </summary>
        public Scene scene { get { return SceneManager.GetActiveScene(); } }
        public void SetActive(bool value)
        {
            if (activeField == value) return;
            Engine.ChangeHierarchy(this, () => activeField = value);
        }
        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            Engine.Awaken(c);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)components.FirstOrDefault(c => c is T); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Engine.Walk(this, g => { if (includeInactive || g.activeInHierarchy) found.AddRange(g.components.OfType<T>()); });
            return found.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // Every script on the object that has the method gets the message, disabled or not yet
            // awoken ones too, and even when the object is inactive; Unity sends no messages to
            // inactive objects.
            bool received = false;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && Engine.Find(mb.GetType(), method) != null) { received = true; Engine.CallWith(mb, method, value, false); }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver on " + name);
        }

        public static GameObject Find(string path)
        {
            var parts = path.Split('/').Where(p => p.Length > 0).ToArray();
            bool fromRoot = path.StartsWith("/");
            foreach (var g in Engine.SceneObjects())
            {
                if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                var t = g.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && (!fromRoot || t.parent == null)) return g;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentField; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Engine.ChangeHierarchy(go, () =>
            {
                if (parentField != null) parentField.children.Remove(this);
                parentField = p;
                if (p != null) p.children.Add(this);
            });
            if (!worldPositionStays) return;
            position = pos;
            rotation = rot;
            var ps = p == null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
        public Transform root { get { return parentField == null ? this : parentField.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 position
        {
            get { return parentField == null ? localPosition : parentField.TransformPoint(localPosition); }
            set { localPosition = parentField == null ? value : parentField.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
            set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(rotation) * (p - position);
            var s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }
        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledTime, unscaledDeltaTime, realtimeSinceStartup, timeScale = 1f, fixedDeltaTime = 0.02f;
        public static int frameCount;
        internal static float levelLoadTime;
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Jumps from 0 to 1 when the load ends; Unity reports values in between while a scene
        /// loads.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal bool done;
        internal void Stop() { done = true; owner.coroutines.Remove(this); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public static class Resources
    {
        /// <summary>
        /// Only assets registered with Engine.RegisterResource are found; any other path gives
        /// null, as a missing asset does in Unity.
        /// </summary>
        public static Object Load(string path) { Object o; return Engine.resources.TryGetValue(path, out o) ? o : null; }
        public static Object Load(string path, Type type) { var o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    /// <summary>The host's side of the engine: scenes, the frame loop, prefabs and the script life cycle.</summary>
    public static class Engine
    {
        internal class Invocation { public string method; public float at, rate; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        static readonly List<(Object target, float at)> toDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> deferred;
        static float fixedTime;
        static (string name, int index, AsyncOperation op)? pendingLoad;
        internal static Scene activeScene = new Scene("", -1);

        /// <summary>Every exception that a script threw; the engine logs it and goes on, as Unity does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        /// <summary>Forgets every object, scene, resource, pending input and time; PlayerPrefs are read again from their file.</summary>
        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); resources.Clear(); scenes.Clear(); toDestroy.Clear(); Exceptions.Clear();
            deferred = null; pendingLoad = null; fixedTime = 0f; QuitRequested = false;
            activeScene = new Scene("", -1);
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = Time.levelLoadTime = 0f;
            Time.timeScale = 1f; Time.frameCount = 0;
            Input.Reset();
            InControl.InputManager.Reset();
            SceneManager.ClearLoaded();
            PlayerPrefs.Reload();
        }

        /// <summary>Registers the builder that creates the objects of scene <paramref name="name"/>.</summary>
        public static void RegisterScene(string name, int buildIndex, Action build) { scenes[name] = (buildIndex, build); }
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        /// <summary>Runs <paramref name="build"/> as a scene load does: Awake and OnEnable wait until every object exists.</summary>
        public static void Build(Action build)
        {
            var outer = deferred;
            deferred = new List<Component>();
            try { build(); }
            finally
            {
                var created = deferred;
                deferred = outer;
                foreach (var c in created) Awaken(c);
            }
        }

        /// <summary>Marks an object tree as a prefab: outside every scene, never updated, kept across loads, cloned by Instantiate.</summary>
        public static T Prefab<T>(T root) where T : Object
        {
            var go = root as GameObject ?? (root as Component).gameObject;
            go.prefab = true;
            return root;
        }

        /// <summary>Loads a scene now, as the end of a frame would.</summary>
        public static void LoadScene(string name) { pendingLoad = (name, -1, null); ProcessLoad(); }

        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Input.BeginFrame();
            InControl.InputManager.Update();
            StartNewScripts();
            fixedTime += Time.deltaTime;
            float frameDelta = Time.deltaTime, frameEnd = Time.time + Time.deltaTime;
            // Every owed fixed step runs, however long the frame: a deltaTime of 0.5 gives about
            // 25 steps, while Unity caps catch-up with Time.maximumDeltaTime. A timeScale of 0
            // makes deltaTime 0, so no fixed step runs.
            while (fixedTime >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Time.time = Math.Min(Time.time + Time.fixedDeltaTime, frameEnd);
                ForEachBehaviour(mb => Call(mb, "FixedUpdate"));
                ResumeCoroutines(o => o is WaitForFixedUpdate);
                // Physics is stepped after the WaitForFixedUpdate coroutines resume; in Unity
                // those resume after the physics step of that fixed frame.
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;
            Time.time = frameEnd;
            StartNewScripts();
            ForEachBehaviour(mb => Call(mb, "Update"));
            ResumeCoroutines(o => !(o is WaitForFixedUpdate) && !(o is WaitForEndOfFrame));
            RunInvokes();
            ForEachBehaviour(mb => Call(mb, "LateUpdate"));
            foreach (var e in Input.FrameEvents()) { Event.current = e; ForEachBehaviour(mb => Call(mb, "OnGUI")); }
            Event.current = null;
            ResumeCoroutines(o => o is WaitForEndOfFrame);
            ProcessDestroy();
            ProcessLoad();
        }

        public static void Run(int frames, float deltaTime = 1f / 60f) { for (int i = 0; i < frames; i++) Frame(deltaTime); }
        public static void RunSeconds(float seconds, float deltaTime = 1f / 60f) { Run((int)Math.Ceiling(seconds / deltaTime), deltaTime); }
        /// <summary>Runs frames until <paramref name="condition"/> holds; false when <paramref name="maxFrames"/> pass first.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 6000, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Frame(deltaTime); }
            return condition();
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.transform.root.go.prefab).ToList(); }
        internal static List<T> Components<T>() where T : Component
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
        }
        static void ForEachBehaviour(Action<MonoBehaviour> action)
        {
            foreach (var mb in Components<MonoBehaviour>())
                if (!mb.destroyed && mb.enabledField && mb.go.activeInHierarchy && mb.awoken) action(mb);
        }
        // Start runs once, before a script's first FixedUpdate or Update.
        static void StartNewScripts() { ForEachBehaviour(mb => { if (!mb.started) { mb.started = true; StartScript(mb); } }); }
        static void StartScript(MonoBehaviour mb)
        {
            var result = CallWith(mb, "Start", null, false) as IEnumerator;
            if (result != null) StartCoroutine(mb, result, null);
        }

        internal static void Walk(GameObject g, Action<GameObject> action)
        {
            action(g);
            foreach (var child in g.transform.children.ToList()) Walk(child.go, action);
        }

        internal static void Awaken(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.awoken || mb.destroyed) return;
            if (deferred != null) { deferred.Add(c); return; }
            if (!mb.go.activeInHierarchy || mb.go.transform.root.go.prefab) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabledField && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ChangeHierarchy(GameObject g, Action change)
        {
            var before = new List<(GameObject g, bool active)>();
            Walk(g, x => before.Add((x, x.activeInHierarchy)));
            change();
            foreach (var (x, was) in before)
            {
                if (was == x.activeInHierarchy) continue;
                foreach (var mb in x.components.OfType<MonoBehaviour>().ToList())
                {
                    if (was)
                    {
                        if (mb.awoken && mb.enabledField) Call(mb, "OnDisable");
                        foreach (var co in mb.coroutines.ToList()) co.Stop();
                    }
                    else if (!mb.awoken) Awaken(mb);
                    else if (mb.enabledField) Call(mb, "OnEnable");
                }
            }
        }

        internal static MethodInfo Find(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }
        internal static void Call(MonoBehaviour mb, string name) { CallWith(mb, name, null, false); }
        internal static object CallWith(MonoBehaviour mb, string name, object arg, bool required)
        {
            var m = Find(mb.GetType(), name);
            if (m == null)
            {
                if (required) Debug.LogError("Method " + name + " not found on " + mb.GetType().Name);
                return null;
            }
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }
        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy || owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            owner.coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); c.Stop(); return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.Stop(); return; }
                    continue;
                }
                var y = top.Current;
                c.waitingFor = y;
                var seconds = y as WaitForSeconds;
                if (seconds != null) c.resumeAt = Time.time + seconds.seconds;
                if (y is IEnumerator && !(y is CustomYieldInstruction)) { c.stack.Push((IEnumerator)y); c.waitingFor = null; continue; }
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            var y = c.waitingFor;
            if (y is WaitForSeconds) return Time.time >= c.resumeAt;
            if (y is CustomYieldInstruction) return !((CustomYieldInstruction)y).keepWaiting;
            if (y is Coroutine) return ((Coroutine)y).done;
            if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
            return true;
        }

        static void ResumeCoroutines(Func<object, bool> phase)
        {
            foreach (var g in SceneObjects().Where(g => g.activeInHierarchy).ToList())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    foreach (var c in mb.coroutines.ToList())
                        if (!c.done && !mb.destroyed && phase(c.waitingFor) && Ready(c)) { c.waitingFor = null; Step(c); }
        }

        static void RunInvokes()
        {
            foreach (var g in SceneObjects())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    foreach (var i in mb.invokes.ToList())
                    {
                        if (mb.destroyed || Time.time < i.at || !mb.invokes.Contains(i)) continue;
                        if (i.rate < 0f) mb.invokes.Remove(i); else i.at += Math.Max(i.rate, 1e-4f);
                        CallWith(mb, i.method, null, true);
                    }
        }

        internal static void Destroy(Object o, float t)
        {
            if (o) toDestroy.Add((o, Time.time + t));
        }
        static void ProcessDestroy()
        {
            var due = toDestroy.Where(d => Time.time >= d.at).ToList();
            toDestroy.RemoveAll(due.Contains);
            foreach (var d in due) DestroyNow(d.target);
        }
        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            var go = o as GameObject;
            if (go != null)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                DestroyTree(go);
                return;
            }
            var c = o as Component;
            // A Transform is only flagged as destroyed and stays on its object; Unity refuses to
            // destroy a Transform and logs an error.
            if (c == null || c is Transform) { o.destroyed = true; return; }
            DestroyComponent(c);
            c.go.components.Remove(c);
        }
        static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) DestroyTree(child.go);
            foreach (var c in go.components.ToList()) DestroyComponent(c);
            go.destroyed = true;
            objects.Remove(go);
        }
        static void DestroyComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && mb.awoken)
            {
                if (mb.enabledField && mb.go.activeInHierarchy) Call(mb, "OnDisable");
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static AsyncOperation RequestLoad(string name, int index)
        {
            var op = new AsyncOperation();
            pendingLoad = (name, index, op);
            return op;
        }
        static void ProcessLoad()
        {
            if (pendingLoad == null) return;
            var (name, index, op) = pendingLoad.Value;
            pendingLoad = null;
            if (name == null) name = scenes.FirstOrDefault(s => s.Value.index == index).Key ?? index.ToString();
            (int index, Action build) scene;
            // A name with no builder, or an unknown build index such as 42 (named 42 above), still
            // unloads every root that is neither kept nor a prefab and activates an empty scene;
            // Unity logs an error and keeps the current scene.
            if (!scenes.TryGetValue(name, out scene)) scene = (index, null);
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep && !g.prefab).ToList()) DestroyNow(g);
            toDestroy.RemoveAll(d => !d.target);
            activeScene = new Scene(name, scene.index);
            Time.levelLoadTime = Time.time;
            if (scene.build != null) Build(scene.build);
            if (op != null) op.isDone = true;
            SceneManager.RaiseLoaded(activeScene);
            ProcessDestroy();
        }

        /// <summary>Instantiate: clones an object tree with its components' serialized fields; references inside the tree point at the clone.</summary>
        internal static Object Clone(Object original, Transform parent, Action<Transform> place = null)
        {
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                // An Object that is neither a GameObject nor a component, such as a
                // ScriptableObject, is copied shallowly: its arrays, lists and other referenced
                // objects stay shared with the original, whereas Unity gives the copy its own
                // serialized data.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.id = ++Object.nextId;
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var outer = deferred;
            deferred = new List<Component>();
            GameObject clone;
            try
            {
                clone = CloneTree(go, map);
                clone.name = go.name + "(Clone)";
                clone.transform.SetParent(parent, false);
                if (place != null) place(clone.transform);
                foreach (var pair in map) if (pair.Key is Component) Remap((Component)pair.Value, map);
            }
            finally { var created = deferred; deferred = outer; foreach (var c in created) if (!c.destroyed) Awaken(c); }
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name, source.transform.GetType()) { tag = source.tag, layer = source.layer };
            g.activeField = source.activeField;
            map[source] = g;
            map[source.transform] = g.transform;
            CopyFields(source.transform, g.transform);
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.go = g;
                g.components.Add(copy);
                CopyFields(c, copy);
                if (c is Behaviour) ((Behaviour)copy).enabledField = ((Behaviour)c).enabledField;
                map[c] = copy;
                deferred.Add(copy);
            }
            foreach (var child in source.transform.children)
            {
                var cc = CloneTree(child.go, map);
                cc.transform.parentField = g.transform;
                g.transform.children.Add(cc.transform);
            }
            return g;
        }

        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
        /// <summary>
        /// Picks instance fields that are neither readonly nor NonSerialized, walking base types
        /// until an engine base is reached (Behaviour's enabled flag is copied apart). Fields
        /// declared in Object's assembly are taken whatever their access, others only when public
        /// or marked SerializeField. Unity also skips field types it cannot serialize, such as
        /// dictionaries, which are copied here.
        /// </summary>
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            bool engineType = type.Assembly == typeof(Object).Assembly;
            for (var t = type; t != null && !engineBases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (engineType || t.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }
        static void CopyFields(Component from, Component to)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from)));
        }
        /// <summary>
        /// Arrays and System.Collections.Generic collections are rebuilt as shallow copies of the
        /// original's items; anything else, a plain class instance included, is shared by
        /// reference, while Unity gives the clone its own copy of serializable class data.
        /// </summary>
        static object CopyValue(object v)
        {
            if (v is Array) return ((Array)v).Clone();
            if (v != null && v.GetType().IsGenericType && v.GetType().Namespace == "System.Collections.Generic")
                return Activator.CreateInstance(v.GetType(), v);
            return v;
        }
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(c.GetType()))
            {
                var v = f.GetValue(c);
                Object o = v as Object, m;
                if (o != null && map.TryGetValue(o, out m)) f.SetValue(c, m);
                var a = v as Array;
                if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    for (int i = 0; i < a.Length; i++)
                        if (a.GetValue(i) is Object e && map.TryGetValue(e, out m)) a.SetValue(m, i);
                var l = v as IList;
                if (l != null && a == null)
                    for (int i = 0; i < l.Count; i++)
                        if (l[i] is Object e && map.TryGetValue(e, out m)) l[i] = m;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
        /// <summary>
        /// Always true, even for a default Scene value, which Unity reports as not loaded.
        /// </summary>
        public bool isLoaded { get { return true; } }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return Engine.activeScene; }
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName, -1); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(null, sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestLoad(sceneName, -1); }
        // A handler's exception is logged as a script error, as Unity does; the handlers after it don't run.
        internal static void RaiseLoaded(Scene scene)
        {
            try { if (sceneLoaded != null) sceneLoaded(scene, LoadSceneMode.Single); }
            catch (Exception e) { Engine.Report(e); }
        }
        internal static void ClearLoaded() { sceneLoaded = null; }
    }
}
