// Stand-in for DOTween's extension classes (ShortcutExtensions, DOTweenModuleUI, TweenSettingsExtensions, TweenExtensions).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        // loops: number of cycles, -1 for infinite.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.AppendTween(t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            s.JoinTween(t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AppendInterval(interval);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            t.isPlaying = true;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 end = new Vector3(endValue, endValue, endValue);
            return DOTween.Register(new ValueTweener<Vector3>(target, () => target.localScale, v => target.localScale = v,
                (start, t) => start + (end - start) * t, duration));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Register(new ValueTweener<float>(target, () => target.position.x,
                x => { Vector3 p = target.position; target.position = new Vector3(Snap(x, snapping), p.y, p.z); },
                (start, t) => start + (endValue - start) * t, duration));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Register(new ValueTweener<float>(target, () => target.localPosition.x,
                x => { Vector3 p = target.localPosition; target.localPosition = new Vector3(Snap(x, snapping), p.y, p.z); },
                (start, t) => start + (endValue - start) * t, duration));
        }

        // A shake of the rotation by punch that dies away (vibrato swings, elasticity how far it swings back) and ends where it began.
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            int swings = Math.Max(vibrato, 1);
            Func<Vector3, float, Vector3> evaluate = (start, t) =>
            {
                if (t >= 1f)
                {
                    return start;
                }
                float wave = (float)Math.Sin(t * Math.PI * (2 * swings - 1));
                float amount = (1f - t) * (wave >= 0f ? wave : wave * Math.Min(Math.Max(elasticity, 0f), 1f));
                return start + punch * amount;
            };
            // The punch is kept in PunchRotations, starting from zero for each transform, and the
            // transform's own rotation is never changed. DOTween instead punches the transform's
            // localRotation and returns it to where it began.
            ValueTweener<Vector3> tween = new ValueTweener<Vector3>(target, () => PunchRotations.Get(target),
                v => PunchRotations.Set(target, v), evaluate, duration);
            tween.linear = true;
            return DOTween.Register(tween);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.KillTarget(target, complete);
        }

        private static float Snap(float value, bool snapping)
        {
            return snapping ? (float)Math.Round(value) : value;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Register(new ValueTweener<float>(target, () => target.color.a,
                a => { Color c = target.color; target.color = new Color(c.r, c.g, c.b, a); },
                (start, t) => start + (endValue - start) * t, duration));
        }
    }

    // The local rotation (Euler angles) punch tweens animate, kept per transform.
    internal static class PunchRotations
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Transform, object> angles =
            new System.Runtime.CompilerServices.ConditionalWeakTable<Transform, object>();

        internal static Vector3 Get(Transform t)
        {
            object v;
            return angles.TryGetValue(t, out v) ? (Vector3)v : new Vector3(0f, 0f, 0f);
        }

        internal static void Set(Transform t, Vector3 v)
        {
            angles.AddOrUpdate(t, v);
        }
    }
}
