// Stand-in for the Unity engine (not the engine): EngineHost, the frame loop that drives MonoBehaviour messages by
// reflection (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnRenderImage, OnGUI, OnDisable, OnDestroy),
// the animators' update, the screen-space canvases' size, Invoke and coroutines; Time; the yield instructions (WaitForSeconds, WaitForEndOfFrame, Coroutine, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameTime = 1f / 30;
        /// <summary>True (tests): exceptions thrown inside messages propagate instead of being logged.</summary>
        public static bool ThrowExceptions;
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;
        public static string ResourcesPath = Path.Combine(Directory.GetCurrentDirectory(), "Resources");
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Called before each OnGUI pass with the pass's event type (the GUI stand-in sets Event.current).</summary>
        public static Action<EventType> GUIEvent;
        public static void Print(string line) => Output?.Invoke(line);

        static List<string> shown = new List<string>(), lastShown = new List<string>();
        public static void ShowText(string text) => shown.Add(text);

        internal static bool inFrame;
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();

        internal sealed class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static void Frame()
        {
            inFrame = true;
            try
            {
                Time.Advance(FrameTime);
                foreach (Behaviour b in behaviours.ToArray())
                    if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
                while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
                {
                    Time.fixedTime += Time.fixedDeltaTime;
                    Broadcast("FixedUpdate");
                }
                Broadcast("Update");
                foreach (Invocation inv in invokes.ToArray())
                {
                    if (inv.due > Time.time || !invokes.Contains(inv)) continue;
                    if (Object.Dead(inv.target)) { invokes.Remove(inv); continue; }
                    if (inv.repeat > 0f) inv.due += inv.repeat; else invokes.Remove(inv);
                    Call(inv.target, inv.method);
                }
                StepCoroutines(false);
                foreach (Animator a in behaviours.OfType<Animator>().ToArray()) if (a.isActiveAndEnabled) a.Animate();
                Broadcast("LateUpdate");
                Render();
                GUIEvent?.Invoke(EventType.Layout);   // as in the engine, a Layout pass comes before the Repaint pass
                Broadcast("OnGUI");
                shown.Clear();                         // the texts of a frame are those of its Repaint pass
                GUIEvent?.Invoke(EventType.Repaint);
                Broadcast("OnGUI");
                StepCoroutines(true);
                foreach (var d in doomed.ToArray())
                    if (d.Value <= Time.time) { doomed.Remove(d); Object.DestroyNow(d.Key); }
                Input.EndFrame();
                PlayerPrefs.Flush();
                if (!shown.SequenceEqual(lastShown)) foreach (string s in shown) Print("[screen] " + s);
                lastShown = shown;
                shown = new List<string>();
            }
            finally { inFrame = false; }
        }

        /// <summary>Destroys every object and clears time, input, invokes, coroutines and the PlayerPrefs cache.</summary>
        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.ToArray()) if (g.transform?.parent == null) Object.DestroyNow(g);
            GameObject.all.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear();
            shown.Clear(); lastShown.Clear();
            Time.Reset(); Input.Reset(); PlayerPrefs.ClearCache(); Resources.Reset();
            QuitRequested = false; inFrame = false;
        }

        /// <summary>Sends OnApplicationPause(paused) to every active behaviour, as a device does when the app is left.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.isActiveAndEnabled) Send(b, "OnApplicationPause", paused);
        }

        static void Broadcast(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Call(b, message);
        }

        /// <summary>The render step: root screen-space canvases take the screen's size, then each enabled camera (by depth)
        /// sends OnRenderImage(src, dst) to its scripts; nothing is drawn into the textures.</summary>
        static void Render()
        {
            foreach (Canvas c in behaviours.OfType<Canvas>().ToArray()) if (c.isActiveAndEnabled) c.FitScreen();
            foreach (Camera cam in behaviours.OfType<Camera>().Where(c => c.isActiveAndEnabled).OrderBy(c => c.depth).ToArray())
            {
                RenderTexture src = null;
                foreach (Component c in cam.gameObject.components.ToArray())
                {
                    MethodInfo m = c is MonoBehaviour mb && mb.started && mb.isActiveAndEnabled ? FindMethod(c.GetType(), "OnRenderImage", 2) : null;
                    if (m != null) Invoke(m, c, new object[] { src ?? (src = RenderTexture.GetTemporary(cam.pixelWidth, cam.pixelHeight, 24)), cam.targetTexture });
                }
            }
        }

        // --- lifecycle ---
        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b && c.gameObject.activeInHierarchy) Awaken(b);
        }
        static void Awaken(Behaviour b)
        {
            b.awoken = true;
            behaviours.Add(b);
            Call(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }
        internal static void ActivationChanged(GameObject go, bool now)
        {
            var tree = new List<GameObject>();
            void Walk(GameObject g) { tree.Add(g); foreach (Transform c in g.transform.children.ToArray()) if (c.gameObject.activeSelf) Walk(c.gameObject); }
            Walk(go);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is Behaviour b) || b.destroyed || g.activeInHierarchy != now) continue;
                    if (now) { if (!b.awoken) Awaken(b); else if (b.enabled) Call(b, "OnEnable"); }
                    else
                    {
                        if (b is MonoBehaviour mb) StopAll(mb, false);
                        if (b.awoken && b.enabled) Call(b, "OnDisable");
                    }
                }
        }
        internal static void DestroyLater(Object o, float t) => doomed.Add(new KeyValuePair<Object, float>(o, Time.time + Math.Max(0f, t)));
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) =>
            invokes.Add(new Invocation { target = mb, method = method, due = Time.time + time, repeat = repeat });
        internal static void StopAll(MonoBehaviour mb, bool invokesToo = true)
        {
            foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
            if (invokesToo) invokes.RemoveAll(i => i.target == mb);
        }

        // --- reflection messages ---
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name, argc), out MethodInfo m)) return m;
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
                return methods[(type, name, argc)] = m;
            }
        }
        /// <summary>Calls a parameterless message (any visibility); a method returning IEnumerator starts a coroutine.</summary>
        internal static bool Call(object target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name, 0);
            if (m == null) return false;
            object r = Invoke(m, target, null);
            if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, name);
            return true;
        }
        /// <summary>SendMessage: the method with one parameter that takes the value, else the parameterless one.</summary>
        internal static bool Send(object target, string name, object value)
        {
            MethodInfo m1 = FindMethod(target.GetType(), name, 1);
            if (m1 != null && (value == null ? !m1.GetParameters()[0].ParameterType.IsValueType : m1.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            {
                object r = Invoke(m1, target, new[] { value });
                if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, name);
                return true;
            }
            return Call(target, name);
        }
        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) when (e.InnerException != null) { Report(e.InnerException); }
            return null;
        }
        internal static void Report(Exception e)
        {
            if (ThrowExceptions) ExceptionDispatchInfo.Capture(e).Throw();
            string stack = string.Join(Environment.NewLine, (e.StackTrace ?? "").Split('\n').Select(l => l.TrimEnd('\r')).TakeWhile(l => !l.Contains(" System.Reflection.")));
            Print("[error] " + e.GetType().FullName + ": " + e.Message + Environment.NewLine + stack);
        }

        // --- coroutines ---
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, methodName = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { c.done = true; Report(e); break; }
                if (c.done) break;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator ie) { c.stack.Push(ie); continue; }
                c.wait = y; c.waitFrame = Time.frameCount; c.waitAtEnd = stepAtEnd;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
            coroutines.Remove(c);
        }
        static bool stepAtEnd;
        static void StepCoroutines(bool endOfFrame)
        {
            stepAtEnd = endOfFrame;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || Object.Dead(c.owner)) { c.done = true; coroutines.Remove(c); continue; }
                bool later = Time.frameCount > c.waitFrame;
                bool ready = c.wait switch
                {
                    WaitForEndOfFrame _ => endOfFrame && (later || !c.waitAtEnd),
                    WaitForSeconds _ => !endOfFrame && later && Time.time >= c.resumeAt,
                    Coroutine other => !endOfFrame && other.done,
                    AsyncOperation op => !endOfFrame && op.isDone,
                    _ => !endOfFrame && later,
                };
                if (ready) Step(c);
            }
            stepAtEnd = false;
        }
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledTime, unscaledDeltaTime, timeSinceLevelLoad, realtimeSinceStartup, fixedTime;
        public static float timeScale = 1f, fixedDeltaTime = 0.02f, maximumDeltaTime = 1f / 3;
        public static int frameCount, captureFramerate;
        public static float smoothDeltaTime => deltaTime;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; deltaTime = dt * timeScale;
            time += deltaTime; unscaledTime += dt; realtimeSinceStartup += dt; timeSinceLevelLoad += deltaTime;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = timeSinceLevelLoad = realtimeSinceStartup = fixedTime = 0f;
            timeScale = 1f; frameCount = 0;
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal bool waitAtEnd, done;
        internal float resumeAt;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    /// <summary>Yielding one of these waits until keepWaiting is false (it is an IEnumerator, as in Unity).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        internal bool done = true;
        public bool isDone => done;
        public float progress => done ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }
}
