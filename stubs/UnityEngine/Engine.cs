// Stand-in for the engine's player loop: it owns the live objects, calls MonoBehaviour messages as the engine
// does (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), steps coroutines and
// Invoke calls, destroys objects at the end of the frame and loads the scenes that the host registers.
// Nothing is drawn. The host example calls Boot, LoadScene and Run; frame time advances by a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Scene name to the code that builds its root objects (registered by the host).</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Resources path to the code that adds its components to the prefab's root (registered by the host).</summary>
        public static readonly Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>();
        /// <summary>Called when a placeholder is given a component, its serialized references filled, before its messages: the
        /// host hands it the references that a prefab would (registered by the host).</summary>
        public static Action<Component> PlaceholderComponentAdded;
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour mb, string method, float at, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static List<MonoBehaviour> pendingAwake;
        static readonly object nextFrameLock = new object();
        static bool booted;

        /// <summary>Called each frame after Update, for the stand-ins that run over frame time (tweens, animators).</summary>
        internal static event Action Updating;
        /// <summary>Called by Reset, for the stand-ins that keep state of their own.</summary>
        internal static event Action Resetting;

        public static bool QuitRequested { get; internal set; }
        internal static float RealTime => (float)clock.Elapsed.TotalSeconds;

        /// <summary>Calls the [RuntimeInitializeOnLoadMethod] methods of the loaded assemblies, as the engine does at start.</summary>
        public static void Boot(params Assembly[] assemblies)
        {
            if (booted) return;
            booted = true;
            var methods = new List<(RuntimeInitializeLoadType when, MethodInfo m)>();
            foreach (Assembly a in assemblies)
                foreach (Type t in SafeTypes(a))
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var attr = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (attr != null && m.GetParameters().Length == 0) methods.Add((attr.loadType, m));
                    }
            // Every load type other than BeforeSceneLoad runs straight after it, in this same
            // call. Unity runs SubsystemRegistration and AfterAssembliesLoaded earlier, and runs
            // AfterSceneLoad only once the first scene has loaded.
            foreach (var (_, m) in methods.OrderBy(x => x.when == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1))
                Call(null, m, null);
        }

        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        /// <summary>Runs frames until the program quits or the frame time reaches the limit; paced to real time.</summary>
        public static void Run(double seconds, bool paced = true)
        {
            double start = Time.time;
            while (!QuitRequested && Time.time - start < seconds)
            {
                double due = clock.Elapsed.TotalSeconds + FrameTime;
                Step();
                if (paced)
                {
                    double wait = due - clock.Elapsed.TotalSeconds;
                    if (wait > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
                }
            }
        }

        /// <summary>Runs frames until the condition holds or the frame time passes the limit.</summary>
        public static bool RunUntil(Func<bool> condition, double seconds, bool paced = false)
        {
            double start = Time.time;
            while (!condition())
            {
                if (QuitRequested || Time.time - start >= seconds) return false;
                Step();
                if (paced) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(FrameTime));
            }
            return true;
        }

        /// <summary>Drops every object and queued call: a clean engine for the next start. What the teardown itself
        /// creates (a singleton asked for by an OnDisable) is destroyed as well.</summary>
        public static void Reset()
        {
            for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parent == null || go.transform.parent.gameObject.destroyed) go.DestroyNow();
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            lock (nextFrameLock) nextFrame.Clear();
            Resources.Clear();
            SceneManagement.SceneManager.ResetState();
            Time.ResetState();
            Resetting?.Invoke();
            QuitRequested = false;
        }

        /// <summary>One frame of the player loop.</summary>
        public static void Step()
        {
            // Game time always moves by exactly one 1/60 s step, whatever real time has passed;
            // Unity uses the measured frame time.
            Time.Advance(FrameTime);
            List<Action> due;
            lock (nextFrameLock) { due = nextFrame; nextFrame = new List<Action>(); }
            foreach (Action a in due) Guard(a);

            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled) { mb.started = true; CallMessage(mb, "Start", null); }
            // FixedUpdate runs exactly once per frame here. In Unity it runs zero or more times
            // per frame, depending on the fixed timestep and the elapsed time.
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) CallMessage(mb, "FixedUpdate", null);
            ResumeCoroutines(o => o is WaitForFixedUpdate);
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) CallMessage(mb, "Update", null);
            RunInvokes();
            Guard(() => Updating?.Invoke());
            ResumeCoroutines(IsReady);
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) CallMessage(mb, "LateUpdate", null);
            ResumeCoroutines(o => o is WaitForEndOfFrame);

            foreach (var entry in destroyQueue.ToArray())
                if (entry.at <= Time.time) { destroyQueue.Remove(entry); entry.obj.DestroyNow(); }
            SceneManagement.SceneManager.ProcessPending();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
            return list;
        }

        internal static void NextFrame(Action action) { lock (nextFrameLock) nextFrame.Add(action); }

        // ---- objects ----
        internal static void Register(GameObject go) { if (!go.isAsset && !objects.Contains(go)) objects.Add(go); }
        internal static void Unregister(GameObject go) => objects.Remove(go);
        internal static IEnumerable<GameObject> Roots() => objects.Where(o => !o.destroyed && o.transform.parent == null).ToArray();
        internal static IEnumerable<Object> LiveObjects(Type type)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }
        internal static void DestroyScene(string name)
        {
            foreach (GameObject root in Roots())
                if (!root.keepOnLoad && (name == null || root.sceneName == name)) root.DestroyNow();
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (!destroyQueue.Any(e => ReferenceEquals(e.obj, obj))) destroyQueue.Add((obj, Time.time + delay));
        }

        /// <summary>Builds objects with their messages held back until all are built, as a scene or prefab loads.</summary>
        internal static void Build(Action build)
        {
            bool outer = pendingAwake == null;
            if (outer) pendingAwake = new List<MonoBehaviour>();
            try { build(); }
            finally
            {
                if (outer)
                {
                    List<MonoBehaviour> list = pendingAwake;
                    pendingAwake = null;
                    foreach (MonoBehaviour mb in list) Activate(mb);
                }
            }
        }

        // ---- messages ----
        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb) || !c.gameObject.activeInHierarchy) return;
            if (pendingAwake != null) pendingAwake.Add(mb);
            else Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; CallMessage(mb, "Awake", null); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) CallMessage(mb, "OnEnable", null);
        }

        internal static void Instantiated(GameObject copy)
        {
            foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>(true)) { mb.awoken = false; mb.started = false; }
            if (!copy.activeInHierarchy) return;
            Build(() => { foreach (MonoBehaviour mb in ActiveBehaviours(copy)) pendingAwake.Add(mb); });
        }

        static IEnumerable<MonoBehaviour> ActiveBehaviours(GameObject go, bool checkSelf = true)
        {
            if (checkSelf && !go.activeSelf) yield break;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) yield return mb;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (MonoBehaviour mb in ActiveBehaviours(child.gameObject)) yield return mb;
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            var list = new List<MonoBehaviour>(ActiveBehaviours(go, false));
            if (nowActive) { Build(() => pendingAwake.AddRange(list)); return; }
            foreach (MonoBehaviour mb in list)
                if (mb.awoken && mb.enabled) CallMessage(mb, "OnDisable", null);
            foreach (Coroutine co in coroutines.ToArray())
                if (list.Contains(co.owner)) { co.done = true; coroutines.Remove(co); }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (!mb.awoken) { Activate(mb); return; }
            CallMessage(mb, enabled ? "OnEnable" : "OnDisable", null);
        }

        internal static void ComponentDestroyed(Component c, bool wasActive)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (wasActive && mb.awoken && mb.enabled) CallMessage(mb, "OnDisable", null);
            if (mb.awoken) CallMessage(mb, "OnDestroy", null);
            StopAllCoroutines(mb);
            CancelInvoke(mb, null);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            lock (methodCache)
            {
                if (methodCache.TryGetValue((type, name), out MethodInfo cached)) return cached;
                MethodInfo found = null;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                        .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                methodCache[(type, name)] = found;
                return found;
            }
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            Call(mb, m, ps.Length == 0 ? null : new[] { arg });
            return true;
        }

        static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour mb && m.Name == "Start") StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        // ---- coroutines ----
        sealed class WaitUntilTime { public float at; public bool realtime; }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object current = top.Current;
                switch (current)
                {
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case WaitForSeconds w: co.waitingOn = new WaitUntilTime { at = Time.time + w.seconds }; return;
                    default: co.waitingOn = current; return;
                }
            }
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        static bool IsReady(object waitingOn)
        {
            switch (waitingOn)
            {
                case null: return true;
                case WaitUntilTime w: return (w.realtime ? RealTime : Time.time) >= w.at;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                case WaitForEndOfFrame _: return false;
                case WaitForFixedUpdate _: return false;
                default: return true;
            }
        }

        static void ResumeCoroutines(Func<object, bool> ready)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (ready(co.waitingOn)) Advance(co);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine co)
        {
            if (co != null && co.owner == owner) Finish(co);
        }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.ToArray()) if (co.owner == owner && co.routine == routine) Finish(co);
        }
        internal static void StopCoroutine(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == owner && co.routine.GetType().Name.Contains("<" + methodName + ">")) Finish(co);
        }
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.ToArray()) if (co.owner == owner) Finish(co);
        }

        // ---- Invoke ----
        internal static void Invoke(MonoBehaviour mb, string method, float time, float repeat)
            => invokes.Add((mb, method, Time.time + time, repeat));
        internal static void CancelInvoke(MonoBehaviour mb, string method)
            => invokes.RemoveAll(i => i.mb == (object)mb && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour mb, string method)
            => invokes.Any(i => i.mb == (object)mb && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var entry in invokes.ToArray())
            {
                if (entry.at > Time.time || !invokes.Contains(entry)) continue;
                invokes.Remove(entry);
                if (entry.mb.destroyed) continue;
                if (entry.repeat > 0f) invokes.Add((entry.mb, entry.method, entry.at + entry.repeat, entry.repeat));
                if (entry.mb.gameObject.activeInHierarchy || entry.repeat <= 0f)
                    if (!CallMessage(entry.mb, entry.method, null))
                        Debug.LogError($"Trying to Invoke method: {entry.mb.GetType().Name}.{entry.method} couldn't be called.");
            }
        }
    }
}
