// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, coroutines, invokes, and the frame
// that the Unity player runs. The host (the example, or a test) builds scenes and steps frames
// through Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal float waitUntil = float.MinValue;
        internal Coroutine waitFor;
        internal bool done;
        internal int startedFrame;

        // Runs to the next yield; a yielded IEnumerator runs nested at once.
        internal void Step()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (!more) { stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator) { stack.Push((IEnumerator)cur); continue; }
                if (cur is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)cur).seconds;
                else if (cur is Coroutine) waitFor = (Coroutine)cur;
                return;
            }
            done = true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Invoked> invokes = new List<Invoked>();

        internal class Invoked { public string name; public float time; public float rate; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.owner = this;
            c.startedFrame = Time.frameCount;
            c.stack.Push(routine);
            c.Step();
            if (!c.done) coroutines.Add(c);
            return c;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Player.Call(this, methodName));
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
        // A repeat rate of 0 runs once.
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invoked { name = methodName, time = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.name == methodName); }
    }

    // The Unity player's part: the scene's objects, loading scenes, and the frame.
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static bool loading;
        static GameObject pressed;

        // Builds the placeholders of a scene loaded by name (set by the host).
        public static Action<string> sceneBuilder;
        public static string loadedLevel = "";

        public static IList<GameObject> all { get { return objects.AsReadOnly(); } }

        // Forgets every object, the time, input, GUI and PlayerPrefs read so far: a fresh player.
        public static void Reset()
        {
            objects.Clear(); destroyQueue.Clear(); startQueue.Clear(); pressed = null;
            Time.Reset(); Input.Reset(); GUI.Reset(); PlayerPrefs.Reset(); Debug.errors.Clear(); Handheld.played.Clear(); AudioSource.played.Clear();
            loadedLevel = "";
        }

        public static void LoadScene(string name, bool additive)
        {
            if (!additive)
                foreach (GameObject g in objects.ToArray())
                    if (g.transform.parent == null && !g.keepOnLoad) Object.Destroy(g);
            if (!additive) DestroyQueued();
            if (!additive) loadedLevel = name;
            bool was = loading;
            loading = true;
            int first = objects.Count;
            try { if (sceneBuilder != null) sceneBuilder(name); }
            finally { loading = was; }
            if (!loading)
                foreach (GameObject g in objects.GetRange(first, objects.Count - first).ToArray())
                    if (g.transform.parent == null && g.activeInHierarchy) AwakenTree(g);
        }

        internal static void Awaken(Component c)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if (m == null || m.awoken) return;
            m.awoken = true;
            Call(m, "Awake");
            if (m.enabled && !m.destroyed) Call(m, "OnEnable");
            startQueue.Add(m);
        }

        internal static void AwakenTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) Awaken(c);
            foreach (Transform child in g.transform.children.ToArray()) AwakenTree(child.gameObject);
        }

        // Makes a hidden object's behaviours new again: Awake and OnEnable when it is next shown,
        // then Start before its next Update.
        public static void Restart(GameObject g)
        {
            foreach (Component c in g.GetComponentsInChildrenAll())
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m == null) continue;
                m.StopAllCoroutines(); m.CancelInvoke();
                m.awoken = m.started = false;
                startQueue.Remove(m);
            }
        }

        internal static void ActiveChanged(GameObject g, bool active)
        {
            if (loading) return;
            if (active) { Enable(g); return; }
            foreach (Component c in g.components.ToArray())
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m == null || !m.awoken) continue;
                if (m.enabled) Call(m, "OnDisable");
                m.StopAllCoroutines();
            }
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, false);
        }

        static void Enable(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m == null) continue;
                if (!m.awoken) Awaken(m);
                else if (m.enabled) Call(m, "OnEnable");
            }
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) Enable(child.gameObject);
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args && !mi.ContainsGenericParameters) { m = mi; break; }
            methods[key] = m;
            return m;
        }

        // Calls a message method by name; a coroutine method is started as a coroutine.
        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name, args.Length);
            if (m == null && args.Length == 1) m = Find(b.GetType(), name, 0);
            if (m == null) return null;
            try
            {
                object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
                if (r is IEnumerator && name != "StartCoroutine" && IsMessage(name)) return b.StartCoroutine((IEnumerator)r);
                return r;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
        static bool IsMessage(string name) { return name == "Start" || name == "Awake"; }

        /// <summary>
        /// The require argument is never read, so no send here reports a missing receiver as
        /// Unity's RequireReceiver does.
        /// </summary>
        internal static void Send(GameObject g, string name, object[] args, bool require)
        {
            if (!g || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Call((MonoBehaviour)c, name, args ?? new object[0]);
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour m = c as MonoBehaviour;
                    if (m != null && !m.destroyed && m.awoken) yield return m;
                }
            }
        }

        // One frame: Start, mouse events, Update, invokes, coroutines, animations, LateUpdate, OnGUI,
        // then the frame's destroys.
        public static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            GUI.BeginFrame();
            foreach (MonoBehaviour m in startQueue.ToArray())
            {
                if (m.destroyed || !m.gameObject.activeInHierarchy || !m.enabled) continue;
                startQueue.Remove(m);
                m.started = true;
                Call(m, "Start");
            }
            MouseEvents();
            foreach (MonoBehaviour m in Live()) if (m.enabled && m.started) Call(m, "Update");
            foreach (MonoBehaviour m in Live())
                foreach (MonoBehaviour.Invoked i in m.invokes.ToArray())
                {
                    if (Time.time < i.time || !m.invokes.Contains(i)) continue;
                    if (i.rate > 0f) i.time += i.rate; else m.invokes.Remove(i);
                    Call(m, i.name);
                }
            foreach (MonoBehaviour m in Live())
                foreach (Coroutine c in m.coroutines.ToArray())
                {
                    if (c.done || c.startedFrame == Time.frameCount) continue;
                    if (c.waitFor != null) { if (!c.waitFor.done) continue; c.waitFor = null; }
                    if (Time.time < c.waitUntil) continue;
                    c.Step();
                    if (c.done) m.coroutines.Remove(c);
                }
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                {
                    Animation a = g.GetComponent<Animation>();
                    if (a != null && a.enabled) a.Advance(Time.deltaTime);
                }
            foreach (MonoBehaviour m in Live()) if (m.enabled && m.started) Call(m, "LateUpdate");
            // OnGUI runs once per behaviour per frame here; Unity calls it at least twice a frame,
            // for the layout and repaint events, and again for each input event.
            foreach (MonoBehaviour m in Live()) if (m.enabled && m.started) { GUI.BeginCall(); Call(m, "OnGUI"); }
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (GUITexture t in g.GetComponents(typeof(GUITexture))) if (t.enabled) GUI.DrawGUITexture(t);
            GUI.EndFrame();
            DestroyQueued();
            Input.EndFrame();
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Step(); }

        /// <summary>
        /// Only OnMouseDown and OnMouseUp are sent; Unity also sends OnMouseDrag, OnMouseEnter,
        /// OnMouseOver, OnMouseExit and OnMouseUpAsButton.
        /// </summary>
        static void MouseEvents()
        {
            if (Input.pointerDownThisFrame)
            {
                pressed = null;
                Camera cam = Camera.main;
                if (cam != null)
                {
                    Ray ray = cam.ScreenPointToRay(Input.mousePosition);
                    float best = float.MaxValue;
                    foreach (GameObject g in objects.ToArray())
                    {
                        if (g.destroyed || !g.activeInHierarchy) continue;
                        Collider col = g.GetComponent<Collider>();
                        RaycastHit hit;
                        if (col != null && col.enabled && col.Raycast(ray, out hit, float.MaxValue) && hit.distance < best) { best = hit.distance; pressed = g; }
                    }
                }
                if (pressed) Send(pressed, "OnMouseDown", null, false);
            }
            if (Input.pointerUpThisFrame && pressed)
            {
                GameObject g = pressed;
                pressed = null;
                Send(g, "OnMouseUp", null, false);
            }
        }

        internal static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queue)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject) DestroyTree((GameObject)o);
                    else if (o is Component) DestroyComponent((Component)o);
                    else o.destroyed = true;
                }
            }
        }

        // OnDestroy still sees the object's parent, as in Unity.
        static void DestroyTree(GameObject g)
        {
            Tear(g, g.activeInHierarchy);
            if (g.transform.parent != null) { g.transform.parent.children.Remove(g.transform); g.transform.parentT = null; }
        }

        static void Tear(GameObject g, bool active)
        {
            foreach (Transform child in g.transform.children.ToArray()) Tear(child.gameObject, active && child.gameObject.activeSelf);
            foreach (Component c in g.components.ToArray()) Finish(c, active);
            g.destroyed = true;
            objects.Remove(g);
        }

        /// <summary>
        /// A Transform is removed like any other component here, while Unity refuses to destroy a
        /// Transform and logs an error.
        /// </summary>
        static void DestroyComponent(Component c)
        {
            Finish(c, c.gameObject.activeInHierarchy);
            c.gameObject.components.Remove(c);
        }

        static void Finish(Component c, bool active)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if (m != null && m.awoken)
            {
                if (active && m.enabled) Call(m, "OnDisable");
                Call(m, "OnDestroy");
                m.StopAllCoroutines();
                m.CancelInvoke();
            }
            c.destroyed = true;
            startQueue.Remove(m);
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/30 second per frame, where Unity measures the real time each frame took.
        /// </summary>
        public static float deltaTime { get { return 1f / 30f; } }
        public static float smoothDeltaTime { get { return 1f / 30f; } }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Time moves only with stepped frames, 30 to the second (frame 45 gives time 1.5), not
        /// with the clock as in Unity.
        /// </summary>
        internal static void Advance() { frameCount++; time = frameCount / 30f; }
        internal static void Reset() { frameCount = 0; time = 0f; }
    }

    public static class Random
    {
        /// <summary>
        /// System.Random is not Unity's generator, so a seed set here does not reproduce Unity's
        /// sequence of values.
        /// </summary>
        static System.Random rng = new System.Random();
        public static int seed { set { rng = new System.Random(value); } }
        public static float value { get { return (float)rng.NextDouble(); } }
        // Both ends included, as Unity's float Range.
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        // The maximum excluded, as Unity's int Range.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public static class Debug
    {
        // Exceptions caught by the player loop, as Unity's console keeps them.
        public static readonly List<Exception> errors = new List<Exception>();
        public static bool quiet;
        public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        static readonly HashSet<string> shown = new HashSet<string>();
        // Each different exception is printed once.
        public static void LogException(Exception e) { errors.Add(e); if (!quiet && shown.Add(e.ToString())) Console.Error.WriteLine(e); }
    }
}
