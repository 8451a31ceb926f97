// Stand-in for DOTween (DG.Tweening): tweens, sequences, their settings and the manager that moves
// them once a frame in the stand-in's frame pump. Ease is kept but every tween runs linearly.
// Not DOTween's code; written from how src/ and the project's brief use it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InBack, OutBack, OutCirc, OutExpo, Flash }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    /// <summary>A timed change. Time runs from its creation: first the delay, then its loops.</summary>
    public abstract partial class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1, loop = -1;
        internal LoopType loopType;
        internal Ease ease = Ease.Linear;
        internal float overshoot;
        internal bool ignoreTimeScale, started, complete, killed, inSequence;
        internal TweenCallback onStart, onUpdate, onComplete, onKill;

        protected Tween() { DOTween.Add(this); }

        internal bool Infinite => loops < 0;
        /// <summary>Delay plus all loops (an endless tween counts one loop, as inside a Sequence).</summary>
        internal float Length => delay + duration * (Infinite ? 1 : Math.Max(loops, 1));
        internal bool TargetGone => target is UnityEngine.Object o && o == null;
        internal virtual bool Yoyos => loopType == LoopType.Yoyo;

        /// <summary>Reads the start values: at the tween's first update after its delay.</summary>
        internal abstract void Startup();
        /// <summary>Shows the state at a time inside one loop (0..duration).</summary>
        internal abstract void Apply(float at);

        internal virtual void Rewind() { complete = false; loop = -1; elapsed = 0; }

        /// <summary>Moves the tween to a time since its creation (delay included).</summary>
        internal void Goto(float time)
        {
            if (killed || complete) return;
            if (TargetGone) { killed = true; DOTween.Remove(this); return; }
            elapsed = time;
            float t = time - delay;
            if (t < 0) return;
            if (!started) { started = true; Startup(); Call(onStart); }
            int total = Infinite ? int.MaxValue : Math.Max(loops, 1);
            bool done = !Infinite && t >= duration * total;
            int index = done ? total - 1 : duration > 0 ? (int)Math.Min(t / duration, int.MaxValue - 1) : 0;
            float at = done || duration <= 0 ? duration : t - index * duration;
            if (loop >= 0 && index > loop)
            {
                bool wasBack = Yoyos && loop % 2 == 1;
                Apply(wasBack ? 0 : duration);
                NextLoop();
            }
            loop = index;
            Apply(Yoyos && index % 2 == 1 ? duration - at : at);
            Call(onUpdate);
            if (!done) return;
            complete = true;
            Call(onComplete);
            if (!inSequence) DoKill(false);
        }

        internal virtual void NextLoop() { }

        internal void DoKill(bool completeFirst)
        {
            if (killed) return;
            if (completeFirst && !complete && !Infinite) { Goto(Length); if (killed) return; }
            killed = true;
            DOTween.Remove(this);
            Call(onKill);
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback != null) Lifecycle.Guard(() => callback());
        }
    }

    /// <summary>One value moving from where it is at its start to an end value.</summary>
    public partial class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;

        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = Math.Max(0f, duration);
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup() => startup();
        internal override void Apply(float at) => apply(duration > 0 ? Mathf.Clamp01(at / duration) : 1f);

        /// <summary>A tween of a value between its start and end; the last step sets the end exactly.</summary>
        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T start = default;
            return new Tweener(target, duration, () => start = get(), f => set(f >= 1f ? end : lerp(start, end, f)));
        }
    }

    /// <summary>Tweens and callbacks placed on one timeline. Loops restart it (a Yoyo loop restarts too).</summary>
    public sealed partial class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; public bool fired; }
        readonly List<Item> items = new List<Item>();
        float lastAt;

        internal Sequence() { }

        internal override bool Yoyos => false;
        internal override void Startup() { }

        internal override void Apply(float at)
        {
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if (at < item.at) continue;
                if (item.tween != null) item.tween.Goto(Math.Min(at - item.at, item.tween.Length));
                else if (!item.fired) { item.fired = true; Call(item.callback); }
            }
        }

        internal override void NextLoop()
        {
            foreach (var item in items) { item.fired = false; item.tween?.Rewind(); }
        }

        internal override void Rewind() { base.Rewind(); NextLoop(); }

        Sequence Add(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null) { tween.inSequence = true; DOTween.Remove(tween); lastAt = at; }
            items.Add(new Item { at = at, tween = tween, callback = callback });
            duration = Math.Max(duration, at + (tween?.Length ?? 0f));
            return this;
        }

        public Sequence Append(Tween t) => Add(duration, t, null);
        public Sequence Join(Tween t) => Add(lastAt, t, null);
        public Sequence Insert(float atPosition, Tween t) => Add(atPosition, t, null);
        public Sequence AppendInterval(float interval) { duration += Math.Max(0f, interval); return this; }
        public Sequence AppendCallback(TweenCallback callback) => Add(duration, null, callback);
        public Sequence InsertCallback(float atPosition, TweenCallback callback) => Add(atPosition, null, callback);
    }

    /// <summary>The manager: keeps the running tweens and moves them once a frame, after Update.</summary>
    public static partial class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        internal static void Add(Tween t)
        {
            if (!hooked) { hooked = true; Player.OnFrame += Update; }
            running.Add(t);
        }

        internal static void Remove(Tween t) => running.Remove(t);

        static void Update()
        {
            foreach (var t in running.ToArray())
                if (!t.killed && !t.inSequence)
                    Lifecycle.Guard(() => t.Goto(t.elapsed + (t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)));
        }

        public static Sequence Sequence() => new Sequence();

        /// <summary>Kills the running tweens of a target (optionally completing them first); tells how many.</summary>
        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (var t in running.ToArray())
                if (!t.killed && ReferenceEquals(t.target, target)) { t.DoKill(complete); n++; }
            return n;
        }

        public static int KillAll(bool complete = false)
        {
            var all = running.ToArray();
            foreach (var t in all) t.DoKill(complete);
            return all.Length;
        }
    }

    public static partial class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; t.overshoot = overshoot; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = Math.Max(0f, delay); return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.ignoreTimeScale = isIndependentUpdate; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    }

    public static partial class TweenExtensions
    {
        /// <summary>Stops the tween; with complete it first jumps to its end (OnComplete runs).</summary>
        public static void Kill(this Tween t, bool complete = false) => t.DoKill(complete);

        /// <summary>A coroutine that yields this waits until the tween completes or is killed.</summary>
        public static CustomYieldInstruction WaitForCompletion(this Tween t) => new WaitUntil(() => t.complete || t.killed);
    }
}
