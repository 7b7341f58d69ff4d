// Stand-in for Unity's object model and player loop: Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour (lifecycle found by name, coroutines, Invoke), and Engine, the small
// frame loop and scene/prefab registry that a host drives in place of the Unity player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.time + t)); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.dontDestroy = true;
        }

        /// <summary>
        /// Only a GameObject made by LoadPrefab can be copied here. Its builder is run again, so
        /// the copy starts from the prefab's built state, not the original's current state. Unity's
        /// Instantiate clones any Object, including scene objects and single components, and copies
        /// their current values.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var prefab = original as GameObject;
            if (IsNull(original) || prefab == null || prefab.builder == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var copy = Engine.Build(prefab.builder);
            copy.name = prefab.name + "(Clone)";
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy;
        internal Func<GameObject> builder;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        internal GameObject(string name, Func<GameObject> builder) { this.name = name; this.builder = builder; }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (var t in components.Where(t => t != typeof(RectTransform) && t != typeof(Transform))) AddComponent(t);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            var before = Engine.Hierarchy(this).Where(g => g.activeInHierarchy).ToList();
            active = value;
            foreach (var g in Engine.Hierarchy(this))
            {
                bool was = before.Contains(g);
                if (!was && g.activeInHierarchy)
                    foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) b.Activate();
                else if (was && !g.activeInHierarchy)
                    foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (b.enabled && b.awoken) b.Call("OnDisable");
                        b.StopAllCoroutines();
                    }
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            // Asking for a RectTransform gives back the existing transform, even when that is a
            // plain Transform because the object was not built with RectTransform.
            // AddComponent<RectTransform>() then fails its cast. Unity instead replaces the
            // Transform with a RectTransform.
            if (type == typeof(RectTransform)) return transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (Engine.pending != null) Engine.pending.Add(mb);
                else if (activeInHierarchy) mb.Activate();
            }
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Engine.Hierarchy(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                var m = Engine.FindMethod(b.GetType(), methodName, value == null ? 0 : 1) ?? Engine.FindMethod(b.GetType(), methodName, 0);
                if (m == null) continue;
                received = true;
                var ps = m.GetParameters();
                object[] args = ps.Length == 0 ? new object[0] : new[] { Engine.Convert(value, ps[0].ParameterType) };
                Engine.Invoke(b, m, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            foreach (var g in Engine.objects.Where(o => o.activeInHierarchy && o.name == parts[0] && (parts.Length == 1 || o.transform.parent == null)).ToList())
            {
                var t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// Any tag string is accepted, and a tag that no object carries gives an empty array (or
        /// null from FindGameObjectWithTag). Unity throws a UnityException for a tag that is not
        /// defined in its tag manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public virtual Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public override Transform transform { get { return this; } }
        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (!worldPositionStays) return;
            position = wp;
            rotation = wr;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
        }
        static float Div(float a, float b) { return Math.Abs(b) < 1e-6f ? a : a / b; }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            var q = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parentTransform == null ? q : parentTransform.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = q * (position - point) + point;
            rotation = q * rotation;
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                var mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && gameObject.activeInHierarchy) mb.Call(value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal double until;
        internal int frame, fixedStep;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal void Activate()
        {
            if (!awoken) { awoken = true; Engine.behaviours.Add(this); Call("Awake"); }
            if (enabled && gameObject.activeInHierarchy) Call("OnEnable");
        }

        internal object Call(string method)
        {
            var m = Engine.FindMethod(GetType(), method, 0);
            return m == null ? null : Engine.Invoke(this, m, new object[0]);
        }

        /// <summary>
        /// The routine is started and stepped at once even when the game object is inactive. Unity
        /// refuses to start a coroutine on an inactive object and logs an error instead.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in coroutines) c.done = true;
            coroutines.Clear();
        }

        /// <summary>
        /// When the time comes, Frame calls the method through Call. If the behaviour has no
        /// parameterless method of that name, the call is skipped silently. Unity logs an error
        /// that the method couldn't be called.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, double>>(this, new KeyValuePair<string, double>(methodName, Time.time + time)));
        }
    }

    /// <summary>The player loop and the host's scene and prefab registry.</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<MonoBehaviour> pending;
        internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static List<KeyValuePair<MonoBehaviour, KeyValuePair<string, double>>> invokes = new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, double>>>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string pendingScene;
        static List<Action> later = new List<Action>();
        internal static int fixedSteps;
        static double fixedTimer;

        /// <summary>Unscaled seconds that each frame adds.</summary>
        public static float FrameStep = 0.02f;
        public static Action<string> Log = Console.WriteLine;
        public static string ActiveScene { get; internal set; }
        /// <summary>Counts the fresh players that Reset has made.</summary>
        public static int Generation { get; private set; }
        public static bool QuitRequested { get; internal set; }
        /// <summary>The player has quit: OnApplicationQuit has been sent and every object destroyed.</summary>
        public static bool HasQuit { get; private set; }

        /// <summary>Runs the action at the start of the next frame, as a plug-in's callback would arrive.</summary>
        public static void Later(Action action) { later.Add(action); }

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static void AddPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }
        internal static GameObject LoadPrefab(string path)
        {
            Func<GameObject> b;
            return prefabs.TryGetValue(path, out b) ? new GameObject(path.Split('/').Last(), b) : null;
        }
        internal static string SceneName(int index) { return scenes[index].Key; }
        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        /// <summary>Forgets every object, scene, prefab and clock: a fresh player.</summary>
        public static void Reset()
        {
            foreach (var o in objects) { o.destroyed = true; foreach (var c in o.components) c.destroyed = true; }
            Generation++;
            objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); invokes.Clear(); scenes.Clear(); prefabs.Clear();
            later.Clear(); pending = null; pendingScene = null; ActiveScene = null; QuitRequested = HasQuit = false; fixedSteps = 0; fixedTimer = 0;
            Time.Reset(); Input.Reset(); Physics2D.ignored.Clear(); GUI.labels.Clear(); Random.InitState(Environment.TickCount);
        }

        /// <summary>Runs build with Awake held back until the whole hierarchy exists, as Unity's loader does.</summary>
        public static GameObject Build(Func<GameObject> build)
        {
            var outer = pending;
            var mine = pending = new List<MonoBehaviour>();
            GameObject root;
            try { root = build(); }
            finally { pending = outer; }
            foreach (var b in mine) if (b.gameObject.activeInHierarchy && !b.destroyed) b.Activate();
            return root;
        }

        public static void LoadScene(string name)
        {
            int index = SceneIndex(name);
            if (index < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            foreach (var g in objects.Where(o => o.transform.parent == null && !o.transform.root.gameObject.dontDestroy).ToList()) DestroyNow(g);
            ActiveScene = name;
            Log("[scene] " + name);
            Build(() => { scenes[index].Value(); return null; });
        }

        /// <summary>The first object on the path; NAME[N] picks the Nth of the objects so named.</summary>
        public static GameObject Find(string path, bool activeOnly = false)
        {
            IEnumerable<Transform> found = null;
            foreach (var part in path.Trim('/').Split('/'))
            {
                var m = System.Text.RegularExpressions.Regex.Match(part, @"^(.*)\[(\d+)\]$");
                string name = m.Success ? m.Groups[1].Value : part;
                var named = (found == null ? objects.Select(o => o.transform) : found.SelectMany(t => t.children))
                    .Where(t => t.name == name && (!activeOnly || t.gameObject.activeInHierarchy)).ToList();
                found = m.Success ? named.Skip(int.Parse(m.Groups[2].Value)).Take(1) : named;
            }
            return found.Select(t => t.gameObject).FirstOrDefault();
        }

        /// <summary>Every component of type T, on active and inactive objects.</summary>
        public static IEnumerable<T> Components<T>() { return objects.ToList().SelectMany(o => o.components.OfType<T>()); }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameStep); i < n && !HasQuit; i++) Frame();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return behaviours.ToList().Where(b => !b.destroyed && b.isActiveAndEnabled);
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameStep;
            Time.unscaledTime += FrameStep;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            var now = later;
            later = new List<Action>();
            foreach (var a in now)
            {
                try { a(); } catch (Exception e) { LogException(e); }
            }

            RunStarts();
            fixedTimer += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (fixedTimer >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTimer -= Time.fixedDeltaTime;
                Time.fixedUnscaledDeltaTime = Time.timeScale > 0 ? Time.fixedDeltaTime / Time.timeScale : 0;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var b in Live()) if (b.started) b.Call("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                fixedSteps++;
                Resume(c => c.wait is WaitForFixedUpdate && c.fixedStep < fixedSteps);
                RunStarts();
            }
            Time.deltaTime = frameDelta;

            foreach (var b in Live()) if (b.started) b.Call("Update");
            foreach (var inv in invokes.Where(i => i.Value.Value <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (!inv.Key.destroyed) inv.Key.Call(inv.Value.Key);
            }
            Resume(c => c.frame < Time.frameCount && (c.wait == null
                || (c.wait is WaitForSeconds && Time.time >= c.until - 1e-6)
                || (c.wait is WaitForSecondsRealtime && Time.unscaledTime >= c.until - 1e-6)
                || (c.wait is WWW && ((WWW)c.wait).Finish())
                || (c.wait is Coroutine && ((Coroutine)c.wait).done)));
            foreach (var b in Live()) if (b.started) b.Call("LateUpdate");
            GUI.labels.Clear();
            foreach (var b in Live()) if (b.started) b.Call("OnGUI");
            Resume(c => c.wait is WaitForEndOfFrame);

            foreach (var d in destroyQueue.Where(d => d.Value <= Time.time + 1e-6).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.Key);
            }
            if (QuitRequested)
            {
                foreach (var b in behaviours.ToList().Where(b => !b.destroyed)) b.Call("OnApplicationQuit");
                foreach (var g in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(g);
                PlayerPrefs.Save();
                HasQuit = true;
            }
            else if (pendingScene != null)
            {
                var s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        static void RunStarts()
        {
            foreach (var b in Live().Where(b => !b.started).ToList())
            {
                b.started = true;
                var r = b.Call("Start") as IEnumerator;
                if (r != null) b.StartCoroutine(r);
            }
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var b in behaviours.ToList())
                foreach (var c in b.coroutines.ToList())
                    if (!c.done && ready(c)) Step(c);
        }

        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; c.owner.coroutines.Remove(c); return; }
            }
            catch (Exception e)
            {
                c.done = true;
                c.owner.coroutines.Remove(c);
                LogException(e);
                return;
            }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            c.fixedStep = fixedSteps;
            if (c.wait is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)c.wait).seconds;
            if (c.wait is WaitForSecondsRealtime) c.until = Time.unscaledTime + ((WaitForSecondsRealtime)c.wait).seconds;
            if (c.wait != null && !(c.wait is YieldInstruction) && !(c.wait is WWW) && !(c.wait is Coroutine)) c.wait = null;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            var comp = obj as Component;
            if (go == null && comp == null) { obj.destroyed = true; return; }
            if (go == null)
            {
                Teardown(comp);
                comp.gameObject.components.Remove(comp);
                return;
            }
            foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (var c in go.components.ToList()) Teardown(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Teardown(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null && b.awoken)
            {
                if (b.isActiveAndEnabled) b.Call("OnDisable");
                b.Call("OnDestroy");
                b.StopAllCoroutines();
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToList())
                foreach (var d in Hierarchy(c.gameObject)) yield return d;
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[key] = found;
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        internal static void LogException(Exception e) { Log(e.GetType().Name + ": " + e.Message); }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
