// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions and DOTweenModuleUI):
// the DO... methods src/ calls on Transform, RectTransform, Image and Text. Each reads its start value
// when the tween starts and sets the end value exactly at its end. Not DOTween's code; written from
// how src/ uses it.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        static Tweener V3(object target, System.Func<Vector3> get, System.Action<Vector3> set, Vector3 end, float duration, bool snapping = false)
            => Tweener.Make(target, get, v => set(snapping ? Snap(v) : v), end, duration, Vector3.LerpUnclamped);

        static Tweener F(object target, System.Func<float> get, System.Action<float> set, float end, float duration, bool snapping = false)
            => Tweener.Make(target, get, v => set(snapping ? Mathf.Round(v) : v), end, duration, Mathf.LerpUnclamped);

        internal static Vector3 Snap(Vector3 v) => new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => V3(target, () => target.position, v => target.position = v, endValue, duration, snapping);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => F(target, () => target.position.x, x => { var p = target.position; p.x = x; target.position = p; }, endValue, duration, snapping);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => F(target, () => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration, snapping);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => DOScale(target, Vector3.one * endValue, duration);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
            => F(target, () => target.localScale.x, x => { var s = target.localScale; s.x = x; target.localScale = s; }, endValue, duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
            => F(target, () => target.localScale.y, y => { var s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration);

        /// <summary>Fast: to the end angles the short way; FastBeyond360: through the given angles;
        /// LocalAxisAdd: endValue is added to the start rotation around the local axes.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion startLocal = Quaternion.identity;
            Vector3 from = Vector3.zero, to = endValue;
            return new Tweener(target, duration,
                () =>
                {
                    startLocal = target.localRotation;
                    from = target.eulerAngles;
                    if (mode == RotateMode.Fast)
                        to = from + new Vector3(Mathf.DeltaAngle(from.x, endValue.x), Mathf.DeltaAngle(from.y, endValue.y), Mathf.DeltaAngle(from.z, endValue.z));
                },
                f =>
                {
                    if (mode == RotateMode.LocalAxisAdd) target.localRotation = startLocal * Quaternion.Euler(endValue * f);
                    else target.rotation = Quaternion.Euler(f >= 1f ? endValue : Vector3.LerpUnclamped(from, to, f));
                });
        }

        /// <summary>The scale swings around its start by punch, fading out, and ends at the start.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 start = Vector3.one;
            return new Tweener(target, duration, () => start = target.localScale,
                f => target.localScale = f >= 1f ? start : start + punch * (Mathf.Sin(f * Mathf.PI * Mathf.Max(1, vibrato)) * (1f - f)));
        }

        /// <summary>The local position shakes around its start by up to strength, fading out, and ends at the start.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localPosition, f =>
            {
                float a = f * Mathf.PI * 2f * Mathf.Max(1, vibrato), k = strength * (fadeOut ? 1f - f : 1f);
                Vector3 p = f >= 1f ? start : start + new Vector3(Mathf.Sin(a) * k, Mathf.Cos(a * 1.3f) * k, 0f);
                target.localPosition = snapping ? Snap(p) : p;
            });
        }

        /// <summary>Kills the tweens of this target (optionally completing them first).</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }

    public static partial class DOTweenModuleUI
    {
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
            => Tweener.Make(target, () => target.fillAmount, v => target.fillAmount = v, Mathf.Clamp01(endValue), duration, Mathf.LerpUnclamped);

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
            => Tweener.Make(target, () => target.anchoredPosition.x,
                x => target.anchoredPosition = new Vector2(snapping ? Mathf.Round(x) : x, target.anchoredPosition.y), endValue, duration, Mathf.LerpUnclamped);

        /// <summary>The end text is written over the start text letter by letter.</summary>
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            string start = "", end = endValue ?? "";
            return new Tweener(target, duration, () => start = target.text ?? "", f =>
            {
                int n = f >= 1f ? end.Length : (int)(end.Length * f);
                target.text = f >= 1f ? end : end.Substring(0, n) + (start.Length > n ? start.Substring(n) : "");
            });
        }
    }
}
