// Stand-in for DOTween's DG.Tweening.DOTween: the tween list, advanced each frame by a hidden DontDestroyOnLoad object.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent driver;

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Register(s);
            return s;
        }

        internal static T Register<T>(T t) where T : Tween
        {
            if (driver == null)
            {
                // First tween, or the engine was reset (which destroys the driver): start afresh.
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }

        internal static void Unregister(Tween t)
        {
            tweens.Remove(t);
        }

        // One frame of every running tween; an exception (from a callback) is reported as the engine reports game errors.
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                try
                {
                    t.Advance(deltaTime);
                }
                catch (System.Exception e)
                {
                    Engine.Report(e);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        // Kills (optionally completing first) the top-level tweens whose target is the given object.
        internal static int KillTarget(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && ReferenceEquals(t.target, target))
                {
                    if (complete)
                    {
                        t.Complete();
                    }
                    t.Kill();
                    count++;
                }
            }
            tweens.RemoveAll(t => !t.active);
            return count;
        }
    }

    // The hidden "[DOTween]" object's component: advances the tweens with the frame's (scaled) delta time.
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
