// The stand-in engine's messages (Awake, OnEnable, Start, OnDisable, ...) called by name as Unity
// does, and its coroutine scheduler. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// Calls a behaviour's messages by name through reflection, looking in its own class and each
    /// base class below MonoBehaviour and caching the answer, a miss included.
    /// HierarchyActiveChanged and EnabledChanged run Awake and OnEnable, or OnDisable, when
    /// activity changes. Coroutines keeps each coroutine as a stack of enumerators, so a yielded
    /// IEnumerator runs nested until it ends. Player's frame pump steps the coroutines twice a
    /// frame: after Update, and again at the end of the frame.
    /// </summary>
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static MethodInfo Find(Type type, string name, bool withArg)
        {
            var key = (type, name + (withArg ? "/1" : ""));
            if (cache.TryGetValue(key, out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(All | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (withArg ? 1 : 0) && !x.IsGenericMethod);
            return cache[key] = m;
        }

        internal static void Guard(Action act)
        {
            try { act(); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            if (e is TargetInvocationException tie && tie.InnerException != null) e = tie.InnerException;
            Player.Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static object Call(MonoBehaviour b, string name)
        {
            var m = Find(b.GetType(), name, false);
            if (m == null) return null;
            try { return m.Invoke(b, null); }
            catch (Exception e) { Report(e); return null; }
        }

        internal static object CallByName(MonoBehaviour b, string name, object arg, bool invoke = false)
        {
            // Invoke/InvokeRepeating call only a method without parameters.
            var m = invoke ? Find(b.GetType(), name, false) : arg != null ? Find(b.GetType(), name, true) ?? Find(b.GetType(), name, false) : Find(b.GetType(), name, false) ?? Find(b.GetType(), name, true);
            if (m == null) { Debug.LogError($"Trying to Invoke method: {b.GetType().Name}.{name} couldn't be called."); return null; }
            try { return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (Exception e) { Report(e); return null; }
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) Activate(b);
        }

        static void Activate(MonoBehaviour b)
        {
            if (!b.awakened) { b.awakened = true; Call(b, "Awake"); }
            if (b.enabledFlag && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy) { b.enableCalled = true; Call(b, "OnEnable"); }
        }

        static void Deactivate(MonoBehaviour b)
        {
            if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
        }

        internal static void Start(MonoBehaviour b)
        {
            if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
        }

        /// <summary>Awake/OnEnable (or OnDisable) down the hierarchy, skipping children that are off themselves.</summary>
        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (active) Activate(c);
                else { Deactivate(c); Coroutines.Stop(c, x => true); }
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) HierarchyActiveChanged(child.gameObject, active);
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (!(b is MonoBehaviour m)) return;
            if (value) Activate(m); else Deactivate(m);
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            running.Add(c);
            Advance(c);
            return c;
        }

        internal static void Watch(AsyncOperation op, Action<AsyncOperation> act)
        {
            var holder = new Coroutine { waitingOn = op, yieldFrame = -1 };
            holder.stack.Push(Callback(op, act));
            running.Add(holder);
        }

        static IEnumerator Callback(AsyncOperation op, Action<AsyncOperation> act) { act(op); yield break; }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in running.Where(c => c.owner == (object)owner && which(c)).ToList()) { c.done = true; running.Remove(c); }
        }

        internal static void Clear() => running.Clear();

        internal static void Step(bool endOfFrame)
        {
            foreach (var c in running.ToList())
            {
                if (c.done) continue;
                if (c.owner != null && (Object.IsNull(c.owner) || !c.owner.gameObject.activeInHierarchy)) { c.done = true; running.Remove(c); continue; }
                if (Ready(c, endOfFrame)) Advance(c);
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            switch (c.waitingOn)
            {
                case WaitForEndOfFrame _: return endOfFrame || Time.frameCount > c.yieldFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= c.resumeAt;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                case IEnumerator custom: return !endOfFrame && Time.frameCount > c.yieldFrame && !custom.MoveNext();
                default: return !endOfFrame && Time.frameCount > c.yieldFrame;
            }
        }

        static void Advance(Coroutine c)
        {
            c.waitingOn = null;
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Player.Exceptions.Add(e); Debug.LogException(e); break; }
                if (!moved) { c.stack.Pop(); continue; }
                object y = top.Current;
                c.yieldFrame = Time.frameCount;
                if (y is CustomYieldInstruction cy) { if (!cy.keepWaiting) continue; c.waitingOn = cy; return; }
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is Coroutine other && other.done) continue;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                c.waitingOn = y ?? new object();
                return;
            }
            c.done = true;
            running.Remove(c);
        }
    }
}
