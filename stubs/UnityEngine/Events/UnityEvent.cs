// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent(<T0>) with runtime listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Only runtime listeners exist here, so RemoveAllListeners empties every list and Invoke has
    /// no persistent inspector calls to run.
    /// </summary>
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
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        // Calls every listener in the order added; a listener added while invoking takes effect next time.
        internal void Invoke()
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
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        internal void Invoke(T0 arg0)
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
    }
}
