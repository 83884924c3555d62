// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent(<T0>) with runtime listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal UnityEventBase()
        {
        }

        public void RemoveAllListeners()
        {
            ClearListeners();
        }

        internal abstract void ClearListeners();

        internal abstract int ListenerCount { get; }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        // Calls every listener in the order added; a listener added or removed while invoking takes effect next time.
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }

        internal override void ClearListeners()
        {
            listeners.Clear();
        }

        internal override int ListenerCount => listeners.Count;
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }

        internal override void ClearListeners()
        {
            listeners.Clear();
        }

        internal override int ListenerCount => listeners.Count;
    }
}
