// The stand-in engine's frame pump: it plays the part of the Unity player loop (Start, Update,
// coroutines, Invoke, LateUpdate, end of frame, deferred Destroy, scene loads) and hands network
// answers to the code on this thread. Not Unity's code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static partial class Player
    {
        /// <summary>0: time advances by real time; above 0: each frame advances by this many seconds.</summary>
        public static float FixedDelta;
        /// <summary>Exceptions thrown by the project's code inside the pump (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static event Action OnFrame;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly ConcurrentQueue<Action> mainThread = new ConcurrentQueue<Action>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<(float at, Action act)> timers = new List<(float, Action)>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastReal;
        static int? pendingScene;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float at, rate; }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(o => !o.destroyed).ToList();

        internal static IEnumerable<Object> LiveComponents(Type type, bool includeInactive)
        {
            foreach (var go in SceneObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) { yield return go; continue; }
                foreach (var c in go.components.ToList())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        /// <summary>Queues an action from any thread; it runs on the pump's thread in the next frame.</summary>
        public static void Post(Action action) => mainThread.Enqueue(action);

        internal static void Schedule(float at, Action act) => timers.Add((at, act));
        internal static void MarkForDestroy(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }
        internal static void WhenDone(AsyncOperation op, Action<AsyncOperation> act) => Coroutines.Watch(op, act);
        internal static void LoadScene(int index) => pendingScene = index;

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
            => invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, rate = rate });

        internal static void CancelInvokes(MonoBehaviour owner, string method)
            => invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

        internal static bool IsInvoking(MonoBehaviour owner, string method)
            => invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));

        /// <summary>One frame of the player loop.</summary>
        public static void Frame()
        {
            double real = clock.Elapsed.TotalSeconds;
            float dt = FixedDelta > 0 ? FixedDelta : (float)Math.Min(real - lastReal, 0.333);
            lastReal = real;
            Time.Advance(dt);

            if (pendingScene.HasValue) { int s = pendingScene.Value; pendingScene = null; Scenery.BuildScene(s); }
            while (mainThread.TryDequeue(out var act)) Lifecycle.Guard(act);

            var behaviours = LiveComponents(typeof(MonoBehaviour), false).Cast<MonoBehaviour>().ToList();
            // One destroyed before its first frame (in Awake) never starts nor updates.
            foreach (var b in behaviours)
                if (!b.started && b.isActiveAndEnabled && !PendingDestroy(b)) { b.started = true; Lifecycle.Start(b); }
            behaviours.RemoveAll(b => !b.started);
            foreach (var b in behaviours) if (b.isActiveAndEnabled && !b.destroyed) Lifecycle.Call(b, "FixedUpdate");
            foreach (var b in behaviours) if (b.isActiveAndEnabled && !b.destroyed) Lifecycle.Call(b, "Update");
            Coroutines.Step(false);
            RunInvokes();
            OnFrame?.Invoke();
            foreach (var b in behaviours) if (b.isActiveAndEnabled && !b.destroyed) Lifecycle.Call(b, "LateUpdate");
            foreach (var t in timers.Where(t => t.at <= Time.time).ToList()) { timers.Remove(t); Lifecycle.Guard(t.act); }
            DestroyMarked(); // as in Unity: objects go after LateUpdate, before the end of the frame
            Coroutines.Step(true);
            DestroyMarked();
            Time.frameCount++;
        }

        static bool PendingDestroy(Component c)
        {
            if (toDestroy.Contains(c)) return true;
            for (var t = c.transform; t != null; t = t.parent) if (toDestroy.Contains(t.gameObject)) return true;
            return false;
        }

        static void DestroyMarked()
        {
            foreach (var o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                if (Object.IsNull(i.owner)) { invokes.Remove(i); continue; }
                if (i.rate > 0) i.at += Math.Max(i.rate, 0.0001f); else invokes.Remove(i);
                Lifecycle.CallByName(i.owner, i.method, null, true);
            }
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds;
            while (Time.unscaledTime < end) { Frame(); Pace(); }
        }

        /// <summary>Runs frames until the condition holds or the real-time timeout passes; tells which.</summary>
        public static bool RunUntil(Func<bool> condition, float timeoutSeconds)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.Elapsed.TotalSeconds > timeoutSeconds) return false;
                Frame();
                Pace();
            }
            return true;
        }

        static void Pace() => Thread.Sleep(FixedDelta > 0 ? 1 : 16);

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) if (!(c is Transform)) DestroyNow(c);
                go.transform.parentRef?.children.Remove(go.transform);
                go.destroyed = true;
                go.transform.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.enableCalled) { mb.enableCalled = false; Lifecycle.Call(mb, "OnDisable"); }
                    Coroutines.Stop(mb, x => true);
                    CancelInvokes(mb, null);
                    c.destroyed = true;
                    if (mb.awakened) Lifecycle.Call(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else o.destroyed = true;
        }

        /// <summary>Destroys every object, then closes every socket (a live game would reconnect), clears PlayerPrefs,
        /// timers and logs: a fresh start for a test.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            BestHTTP.SocketIO.SocketManager.CloseAll();
            objects.Clear(); toDestroy.Clear(); timers.Clear(); invokes.Clear(); Exceptions.Clear();
            while (mainThread.TryDequeue(out _)) { }
            Coroutines.Clear();
            DG.Tweening.DOTween.KillAll();
            pendingScene = null;
            Time.timeScale = 1f;
            Scenery.namedPrefabs.Clear();
            PlayerPrefs.DeleteAll();
            SceneManager.activeIndex = 0;
        }

        /// <summary>The project's root folder (the one holding stubs/), found upward from the program.</summary>
        public static string RootFolder
        {
            get
            {
                for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "stubs", "server"))) return d.FullName;
                return Directory.GetCurrentDirectory();
            }
        }
    }
}
