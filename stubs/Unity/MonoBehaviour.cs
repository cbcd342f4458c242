// Stand-in for Unity's MonoBehaviour, its messages, coroutines, invokes and the player loop.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool awoken, live, started;
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (!value) Deactivate();
                else if (awoken && gameObject.activeInHierarchy) Activate();
            }
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                PlayerLoop.LoadScene();
                PlayerLoop.Send(this, "Awake");
                if (!gameObject.activeInHierarchy) return;
            }
            if (_enabled && !live)
            {
                live = true;
                PlayerLoop.Send(this, "OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (!live) return;
            live = false;
            PlayerLoop.Send(this, "OnDisable");
        }

        internal void Die()
        {
            Deactivate();
            if (awoken) PlayerLoop.Send(this, "OnDestroy");
            PlayerLoop.Unregister(this);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, root = routine };
            c.stack.Push(routine);
            PlayerLoop.Advance(c);
            if (!c.done) PlayerLoop.coroutines.Add(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine) => PlayerLoop.Stop(c => c.owner == this && c.root == routine);
        public void StopCoroutine(Coroutine routine) => PlayerLoop.Stop(c => c == routine);
        public void StopAllCoroutines() => PlayerLoop.Stop(c => c.owner == this);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.invokes.Add(new PlayerLoop.Call { owner = this, name = methodName, at = PlayerLoop.now + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => PlayerLoop.invokes.RemoveAll(i => i.owner == this && i.name == methodName);
        public void CancelInvoke() => PlayerLoop.invokes.RemoveAll(i => i.owner == this);
        public bool IsInvoking(string methodName) => PlayerLoop.invokes.Any(i => i.owner == this && i.name == methodName);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double resume;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// An operation here is finished from the moment it is made, and progress is only 0 or 1,
    /// unlike Unity, where isDone starts false and progress climbs from 0 while the work runs.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        public float progress => isDone ? 1 : 0;
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad = 0, BeforeSceneLoad = 1 }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute() { }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) => this.loadType = loadType;
        public RuntimeInitializeLoadType loadType { get; }
    }

    public static class Time
    {
        /// <summary>
        /// Game time advances by exactly Dt (0.02 s) each frame, whatever real time passes, so
        /// deltaTime is that fixed value too; in Unity, time and deltaTime follow the measured
        /// length of each frame.
        /// </summary>
        public static float time => (float)PlayerLoop.now;
        public static float deltaTime => PlayerLoop.Dt;
        public static float fixedDeltaTime => PlayerLoop.Dt;
        public static float unscaledTime => time;
        public static float realtimeSinceStartup => (float)PlayerLoop.clock.Elapsed.TotalSeconds;
        public static int frameCount => PlayerLoop.frame;
    }

    /// <summary>The player loop: frames on one thread; Run for the program, Step/RunFor/RunUntil for tests.</summary>
    public static class PlayerLoop
    {
        internal const float Dt = 0.02f;
        internal static double now;
        internal static int frame;
        internal static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Call> invokes = new List<Call>();
        static List<Behaviour> ticking = new List<Behaviour>();
        static List<Behaviour> all = new List<Behaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> msgs = new Dictionary<(Type, string), MethodInfo>();
        static readonly string[] loopMsgs = { "Start", "FixedUpdate", "Update", "LateUpdate" };
        static bool started, sceneLoading;
        internal static bool quitting;
        public static bool Quitting => quitting;
        internal static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();

        internal class Call
        {
            internal MonoBehaviour owner;
            internal string name;
            internal double at;
            internal float rate;
            internal Action action;
        }

        /// <summary>Runs frames at about 50 a second, with console commands from standard input between them, until quit or end of input.</summary>
        public static void Run()
        {
            new Thread(() =>
            {
                string l;
                while ((l = System.Console.ReadLine()) != null) lines.Enqueue(l);
                lines.Enqueue(null);
            }) { IsBackground = true }.Start();
            var next = clock.ElapsedMilliseconds;
            while (!quitting)
            {
                // a frame first: the first command finds the scene started, as a player's first touch does
                Frame();
                GameConsole.Pump();
                if (quitting) break;
                next += 20;
                var d = next - clock.ElapsedMilliseconds;
                if (d > 0) Thread.Sleep((int)d);
                else if (d < -500) next = clock.ElapsedMilliseconds;
            }
            foreach (var b in all.ToArray())
                if (b.live) Send(b, "OnApplicationQuit");
        }

        /// <summary>Runs the given number of frames at once, each advancing the clock by 20 ms.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Runs frames paced in real time for the given seconds of game time.</summary>
        public static void RunFor(float seconds) => RunUntil(() => false, seconds);

        /// <summary>Runs paced frames until the condition holds (true) or the timeout passes (false).</summary>
        public static bool RunUntil(Func<bool> done, float timeoutSeconds)
        {
            var end = now + timeoutSeconds;
            var next = clock.ElapsedMilliseconds;
            while (now < end - 1e-6)
            {
                if (done()) return true;
                Frame();
                next += 20;
                var d = next - clock.ElapsedMilliseconds;
                if (d > 0) Thread.Sleep((int)d);
            }
            return done();
        }

        /// <summary>Destroys every object and clears the loop, the tweens, the pools and the console state.</summary>
        public static void Reset()
        {
            foreach (var g in roots.ToArray()) Kill(g);
            roots.Clear(); coroutines.Clear(); invokes.Clear(); ticking.Clear(); all.Clear();
            now = 0; frame = 0; started = sceneLoading = false; quitting = false;
            while (lines.TryDequeue(out _)) { }
            Input.held.Clear();
            Resources.cache.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            PathologicalGames.PoolManager.Pools.Clear();
            GameConsole.waitUntil = 0;
            Tencent.GDT.GDTSDKManager.inited = false;
            PlayerPrefs.data = null;
        }

        static void Frame()
        {
            if (!started)
            {
                started = true;
                LoadScene();
                OnLoad(RuntimeInitializeLoadType.AfterSceneLoad);
                foreach (var b in all.ToArray())
                    if (b.live) Send(b, "OnApplicationFocus", true);
            }
            frame++;
            now += Dt;
            var list = ticking.ToArray();
            foreach (var b in list)
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
            // more times per frame to keep pace with fixedDeltaTime.
            Tick(list, "FixedUpdate");
            Tick(list, "Update");
            Resume(false);
            foreach (var i in invokes.Where(i => i.at <= now + 1e-6).ToArray())
            {
                if (i.rate < 0) invokes.Remove(i);
                else i.at += Math.Max(i.rate, Dt);
                if (i.action != null) Guard(i.action);
                else if (!i.owner.destroyed) Send(i.owner, i.name);
            }
            DG.Tweening.DOTween.Step(Dt);
            Tick(list, "LateUpdate");
            Resume(true);
            Input.held.Clear();
        }

        static void Tick(Behaviour[] list, string msg)
        {
            foreach (var b in list)
                if (b.live && b.started) Send(b, msg);
        }

        /// <summary>The scene starts loading: the BeforeSceneLoad methods run once, before its first Awake (or its first frame).</summary>
        internal static void LoadScene()
        {
            if (sceneLoading) return;
            sceneLoading = true;
            OnLoad(RuntimeInitializeLoadType.BeforeSceneLoad);
        }

        static void OnLoad(RuntimeInitializeLoadType type)
        {
            foreach (var m in AppDomain.CurrentDomain.GetAssemblies()
                         .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Object).Assembly.GetName().Name))
                         .SelectMany(View.Types).SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                         .Where(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == type))
                Guard(() => m.Invoke(null, null));
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // Runs an action on the loop's clock after the given seconds (the ad stand-in uses it).
        internal static void After(float seconds, Action a) => invokes.Add(new Call { at = now + seconds, rate = -1, action = a });

        internal static MethodInfo Msg(Type t, string n)
        {
            if (msgs.TryGetValue((t, n), out var m)) return m;
            for (var x = t; m == null && x != typeof(MonoBehaviour) && x != null; x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(i => i.Name == n && i.GetParameters().Length <= 1);
            return msgs[(t, n)] = m;
        }

        internal static void Send(Behaviour b, string n, params object[] args)
        {
            var m = Msg(b.GetType(), n);
            if (m == null) return;
            Guard(() =>
            {
                var r = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
                if (r is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
            });
        }

        internal static void Register(Behaviour b)
        {
            all.Add(b);
            if (loopMsgs.Any(n => Msg(b.GetType(), n) != null)) ticking.Add(b);
        }

        internal static void Unregister(Behaviour b)
        {
            all.Remove(b);
            ticking.Remove(b);
            if (b is MonoBehaviour mb)
            {
                Stop(c => c.owner == mb);
                invokes.RemoveAll(i => i.owner == mb);
            }
        }

        internal static void Changed(GameObject g, bool was)
        {
            var now = g.activeInHierarchy;
            if (was && !now) Disable(g);
            else if (!was && now) Enable(g);
        }

        internal static void Enable(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
            {
                if (!g.activeInHierarchy) return;
                if (c is Behaviour b && !b.destroyed) b.Activate();
            }
            foreach (var t in g.transform.children.ToArray())
                if (g.activeInHierarchy && t.gameObject.activeSelf) Enable(t.gameObject);
        }

        static void Disable(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
                if (c is Behaviour b)
                {
                    b.Deactivate();
                    if (b is MonoBehaviour mb) Stop(k => k.owner == mb);
                }
            foreach (var t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf) Disable(t.gameObject);
        }

        internal static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            if (g.activeInHierarchy) Disable(g);
            Bury(g);
            if (g.transform._parent is null) roots.Remove(g);
            else g.transform._parent.children.Remove(g.transform);
        }

        static void Bury(GameObject g)
        {
            foreach (var t in g.transform.children.ToArray()) Bury(t.gameObject);
            foreach (var c in g.comps.ToArray())
            {
                if (c is Behaviour b) b.Die();
                c.destroyed = true;
            }
            g.destroyed = true;
        }

        internal static void Advance(Coroutine c)
        {
            c.frame = frame;
            try
            {
                while (true)
                {
                    var e = c.stack.Peek();
                    if (!e.MoveNext())
                    {
                        c.stack.Pop();
                        if (c.stack.Count == 0)
                        {
                            c.done = true;
                            return;
                        }
                        continue;
                    }
                    if (e.Current is IEnumerator n)
                    {
                        c.stack.Push(n);
                        continue;
                    }
                    c.wait = e.Current;
                    if (c.wait is WaitForSeconds w) c.resume = now + w.seconds;
                    return;
                }
            }
            catch (Exception ex)
            {
                c.done = true;
                Debug.LogException(ex);
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                var ready = c.wait is WaitForEndOfFrame ? endOfFrame
                    : !endOfFrame && c.frame != frame && c.wait switch
                    {
                        WaitForSeconds => now >= c.resume - 1e-6,
                        Coroutine k => k.done,
                        AsyncOperation a => a.isDone,
                        _ => true
                    };
                if (ready) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Stop(Predicate<Coroutine> p)
        {
            foreach (var c in coroutines)
                if (p(c)) c.done = true;
        }

        // A path joins names with '/'; "name#k" is the k-th (0-based) sibling of that name.
        internal static Transform Resolve(Transform from, string path, bool create)
        {
            var t = from;
            foreach (var seg in path.Split('/'))
            {
                if (seg.Length == 0 || seg == ".") continue;
                var h = seg.LastIndexOf('#');
                var k = 0;
                var n = h > 0 && int.TryParse(seg.Substring(h + 1), out k) ? seg.Substring(0, h) : seg;
                var same = (t is null ? roots.Select(g => g.transform) : t.children).Where(c => c.name == n).ToList();
                if (k < same.Count)
                {
                    t = same[k];
                    continue;
                }
                if (!create || t is null) return null;
                Transform made = null;
                for (int i = same.Count; i <= k; i++)
                {
                    made = new GameObject(n, false).transform;
                    made.SetParent(t);
                }
                t = made;
            }
            return t;
        }
    }
}
