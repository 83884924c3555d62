// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: scripts on a GameObject and their coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        private readonly GameObject m_GameObject;

        // Life-cycle state kept by the engine.
        internal bool awoken;
        internal bool started;
        internal bool enabledCalled;

        internal Component()
        {
            // The engine creates components for a GameObject; the constructor picks it up here.
            m_GameObject = Engine.constructingFor;
        }

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
        }

        internal bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        internal Component GetComponent(Type type)
        {
            return m_GameObject.GetComponent(type);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }

    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        // Disabling stops Update and sends OnDisable; coroutines go on, as in Unity.
        public bool enabled
        {
            get { return m_Enabled; }
            set { Engine.EnabledChanged(this, value); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // The first step runs at once; returns null (and logs an error) when the object is inactive, as Unity.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = Engine.CallByName(this, methodName) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
