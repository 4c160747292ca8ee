// Stand-in for Unity's object model and frame loop (Object, GameObject, Component, Transform,
// MonoBehaviour, coroutines, Time, Debug, Application). It is not the engine: it only lets the
// game's scripts run in a console, one frame of 0.02 s at a time, driven by Engine.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public int GetInstanceID() => id;

        // A destroyed object compares equal to null and converts to false, as in Unity.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => id;

        // Takes effect at the end of the frame, with the object's children.
        public static void Destroy(Object obj)
        {
            if (obj is Component c && !(obj is Transform)) Engine.pendingComponents.Add(c);
            else if (obj is GameObject go) Engine.pendingDestroy.Add(go);
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Unity can clone any object or component; here anything but a GameObject loaded as a
            // prefab throws.
            if (!(original is GameObject go) || go.prefab == null)
                throw new NotSupportedException("the stand-in instantiates prefabs loaded from Resources only");
            return Prefab.Build(go.prefab.Value, parent, go.prefabPath) as T;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal System.Text.Json.JsonElement? prefab;
        internal string prefabPath;
        internal bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => prefab == null && !destroyed;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Turning an object off calls no OnDisable here, unlike Unity. Turning it on runs
            // Awake the first time and OnEnable, as Unity does.
            if (value && activeInHierarchy) Engine.Activate(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            AddComponent(component);
            return component;
        }

        internal void AddComponent(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour mb) Engine.Wake(mb);
        }

        // Calls the method on every script of the object; one without a parameter is called without
        // the value.
        public void SendMessage(string methodName, object value = null)
        {
            // Here a message that no script answers is silently ignored, while Unity's SendMessage
            // logs an error by default.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.destroyed) Engine.Call(mb, methodName, value);
            }
        }

        // Find and FindWithTag see active objects only.
        public static GameObject Find(string name) => Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => Engine.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent => parentTransform;

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        /// <summary>
        /// Rotation is ignored here: eulerAngles plays no part in positions, unlike Unity's
        /// TransformPoint.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) => position + Vector3.Scale(lossyScale, point);

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            Vector3 d = point - position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        // Keeps the world position, as Unity's SetParent does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            SetParentLocal(newParent);
            position = world;
        }

        internal void SetParentLocal(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            if (parentTransform == null) Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (gameObject.inScene) Engine.roots.Add(gameObject);
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                if (current == null) return null;
            }
            return current;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Behaviour : Component
    {
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        // Runs to its first yield at once; it ends with its object.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines.Where(c => c.owner == (object)this)) co.done = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(i => i.owner == (object)this);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Always 0.02 here, in Update too; Unity's deltaTime follows each frame's real length.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("ERROR: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Here this is the program's own folder, not the game data folder that Unity returns.
        /// </summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextArea : Attribute
    {
    }

    /// <summary>
    /// The stand-in's own frame loop, for the host: Frame() runs one frame of 0.02 s.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal class Invoke
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float next;
            internal float rate;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static readonly HashSet<GameObject> pendingDestroy = new HashSet<GameObject>();
        internal static readonly HashSet<Component> pendingComponents = new HashSet<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frameCount;

        // Every object of the scene, each parent before its children, for the host to draw.
        public static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>(roots.Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        public static void Frame()
        {
            frameCount++;
            Time.time = (float)(frameCount * (double)FrameTime);
            Input.BeginFrame();

            // Each frame here runs exactly one FixedUpdate and physics step, and LateUpdate is
            // never called. Unity runs as many fixed steps as elapsed time needs and calls
            // LateUpdate after Update.
            foreach (MonoBehaviour mb in Running(false))
            {
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in Running(true)) Call(mb, "FixedUpdate");
            Physics2D.Step();
            foreach (MonoBehaviour mb in Running(true)) Call(mb, "Update");

            foreach (Coroutine co in coroutines.ToList())
            {
                // Here coroutines keep running on an object that has been set inactive; Unity
                // stops them when their object is deactivated.
                if (!co.done && Time.time >= co.resumeAt - 0.0001f) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Invoke inv in invokes.ToList())
            {
                if (inv.owner.destroyed || !invokes.Contains(inv) || Time.time < inv.next - 0.0001f) continue;
                inv.next += inv.rate;
                Call(inv.owner, inv.method);
            }
            invokes.RemoveAll(i => i.owner.destroyed);

            FlushDestroys();
            SceneManagement.SceneManager.LoadPending();
        }

        static List<MonoBehaviour> Running(bool started) =>
            behaviours.Where(mb => mb.started == started && mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy).ToList();

        internal static void Step(Coroutine co)
        {
            if (co.owner.destroyed || co.owner.gameObject.destroyed)
            {
                co.done = true;
                return;
            }
            if (!co.routine.MoveNext())
            {
                co.done = true;
                return;
            }
            // Here every yield except WaitForSeconds waits one frame, even a nested IEnumerator or
            // a Coroutine; Unity would wait on those until they finish.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time + FrameTime;
        }

        // Awake then OnEnable for each script of an object that has just become active, then its
        // active children.
        internal static void Activate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!go.activeInHierarchy) return;
                Wake(mb);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Call(mb, "Awake");
            }
            if (mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        // A message is found by name on the most derived class that declares it, any visibility.
        internal static void Call(MonoBehaviour target, string name, object value = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                }
                methods[(type, name)] = method;
            }
            if (method == null) return;
            ParameterInfo[] ps = method.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0 || pendingComponents.Count > 0)
            {
                foreach (Component c in pendingComponents.ToList())
                {
                    pendingComponents.Remove(c);
                    DestroyComponent(c);
                }
                foreach (GameObject go in pendingDestroy.ToList())
                {
                    pendingDestroy.Remove(go);
                    DestroyNow(go);
                }
            }
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            if (c is MonoBehaviour m) behaviours.Remove(m);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            // Only OnDestroy is sent here; Unity also sends OnDisable before it to the scripts of
            // an active object.
            foreach (Component c in go.components.ToList()) DestroyComponent(c);
            go.destroyed = true;
            go.transform.destroyed = true;
            go.transform.SetParentLocal(null);
            roots.Remove(go);
        }

        /// <summary>
        /// Destroys every object and starts time again, as a fresh start of the program would.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList()) DestroyNow(go);
            FlushDestroys();
            coroutines.Clear();
            invokes.Clear();
            frameCount = 0;
            Time.time = 0;
            Input.ReleaseAll();
            Physics2D.Reset();
        }
    }
}
