// Stand-in for DOTween's DG.Tweening.Tween, Tweener, Sequence and Ease: tweens over simulated time that set real values.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutBack,
        InBack,
        OutCubic
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal Ease? ease;                 // null: the tween's default (OutQuad for tweeners, Linear for sequences)
        internal TweenCallback onComplete;
        internal bool isPlaying = true;      // DOTween's autoPlay
        internal bool active = true;         // false once killed
        internal bool isSequenced;
        internal bool isComplete;
        internal bool linear;                // eases not at all (punch tweens)

        private float elapsed;               // time since the tween began, its delay included
        private bool started;
        private int loopsDone;

        internal Tween()
        {
        }

        // Captures the start values (first render after the delay).
        internal abstract void Startup();

        // Sets the animated values at a point of one loop (0..1, not yet eased).
        internal abstract void ApplyAt(float normalized);

        // Called when a new loop begins (a sequence puts its nested tweens back to their start).
        internal virtual void OnLoopRestart()
        {
        }

        internal virtual bool TargetIsGone()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return (object)o != null && o == null;
        }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        internal void Advance(float deltaTime)
        {
            if (!active || !isPlaying || isComplete)
            {
                return;
            }
            Render(elapsed + deltaTime);
        }

        // Moves the tween to a time since it began (delay included) and applies its values.
        internal void Render(float time)
        {
            if (!active || isComplete)
            {
                return;
            }
            elapsed = time;
            if (time < delay)
            {
                return;
            }
            if (TargetIsGone())
            {
                // As DOTween's safe mode: a tween whose target was destroyed is killed silently.
                Kill();
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            float local = time - delay;
            if (duration <= 0f || (loops >= 0 && local >= duration * loops))
            {
                ApplyAt(1f);
                Finish();
                return;
            }
            int loop = (int)Math.Floor(local / duration);
            if (loop > loopsDone)
            {
                loopsDone = loop;
                OnLoopRestart();
            }
            ApplyAt((local - loop * duration) / duration);
        }

        // Rewinds a tween nested in a looping sequence so it plays again from its captured start.
        internal void Rewind()
        {
            if (started)
            {
                ApplyAt(0f);
            }
            elapsed = 0f;
            loopsDone = 0;
            isComplete = false;
        }

        private void Finish()
        {
            isComplete = true;
            if (!isSequenced)
            {
                active = false;
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }

        // Completes the tween (values at their end, OnComplete raised) when it is not infinite.
        internal void Complete()
        {
            if (active && !isComplete && loops >= 0)
            {
                Render(FullDuration);
            }
        }

        internal void Kill()
        {
            active = false;
        }

        internal float Eased(float t)
        {
            const float s = 1.70158f;
            if (linear)
            {
                return t;
            }
            switch (ease)
            {
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InBack:
                    return t * t * ((s + 1f) * t - s);
                case Ease.OutCubic:
                    t -= 1f;
                    return t * t * t + 1f;
                default:
                    return DefaultEase(t);
            }
        }

        internal abstract float DefaultEase(float t);
    }

    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
        }

        // DOTween's default ease: OutQuad.
        internal override float DefaultEase(float t)
        {
            return -t * (t - 2f);
        }
    }

    // A tweener of one value: evaluate(start, easedTime) gives the value to set.
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, float, T> evaluate;
        private T startValue;

        internal ValueTweener(object target, Func<T> getter, Action<T> setter, Func<T, float, T> evaluate, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.evaluate = evaluate;
            this.duration = duration;
        }

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void ApplyAt(float normalized)
        {
            if (TargetIsGone())
            {
                Kill();
                return;
            }
            setter(evaluate(startValue, Eased(normalized)));
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        private float lastInsertAt;

        internal Sequence()
        {
        }

        // As DOTween's Sequence.DoInsert: the tween's delay becomes part of its place; infinite loops become one.
        internal void Insert(float at, Tween t)
        {
            DOTween.Unregister(t);
            t.isSequenced = true;
            at += t.delay;
            t.delay = 0f;
            if (t.loops < 0)
            {
                t.loops = 1;
            }
            lastInsertAt = at;
            items.Add(new KeyValuePair<float, Tween>(at, t));
            duration = Math.Max(duration, at + t.FullDuration);
        }

        internal void AppendTween(Tween t)
        {
            Insert(duration, t);
        }

        internal void JoinTween(Tween t)
        {
            Insert(lastInsertAt, t);
        }

        internal void AppendInterval(float interval)
        {
            duration += interval;
        }

        internal override float DefaultEase(float t)
        {
            return t;
        }

        internal override bool TargetIsGone()
        {
            return false;
        }

        internal override void Startup()
        {
        }

        // Renders every nested tween, in the order added, at the sequence's time.
        internal override void ApplyAt(float normalized)
        {
            float time = Eased(normalized) * duration;
            foreach (KeyValuePair<float, Tween> item in items.ToArray())
            {
                if (time >= item.Key && item.Value.active)
                {
                    item.Value.Render(time - item.Key);
                }
            }
        }

        // A new loop: the nested tweens go back to their start values, last first.
        internal override void OnLoopRestart()
        {
            ApplyAt(1f);
            for (int i = items.Count - 1; i >= 0; i--)
            {
                items[i].Value.Rewind();
            }
        }
    }
}
