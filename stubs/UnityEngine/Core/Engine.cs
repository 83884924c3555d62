// The engine driver (stands in for Unity's player loop): frames, scene loads, life-cycle messages and coroutines in simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static partial class Engine
    {
        /// <summary>
        /// Simulated seconds per frame, used to turn Run's seconds into a frame count; Unity
        /// measures frame time from the clock instead.
        /// </summary>
        internal static float FrameDelta = 1f / 30f;

        // Exceptions thrown by game code inside a message, coroutine or scene event (also logged with Debug.LogError).
        internal static readonly List<string> Errors = new List<string>();

        // Scene roots in sibling order (assets are not here).
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        // Above zero while a scene is built: Awake/OnEnable wait until the build ends.
        private static int building;
        private static float fixedTime;

        // ---- driver ----

        internal static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        internal static void Reset()
        {
            foreach (Transform root in roots.ToArray())
            {
                DestroyNow(root.gameObject);
            }
            roots.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            building = 0;
            fixedTime = 0f;
            Resources.ClearCache();
            SceneManager.Reset();
            Time.Reset();
            Errors.Clear();
            ServiceStandIn.ResetAll();
        }

        internal static void Run(float seconds)
        {
            // Frames are counted, not timed: at the default 1/30, Run(1f) gives Ceiling(30 -
            // 0.001) = 30 frames, where the small epsilon keeps float error from adding a 31st
            // frame.
            int frames = (int)Math.Ceiling(seconds / FrameDelta - 0.001f);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        // One frame: scene load, Start, FixedUpdate, Update, coroutines, LateUpdate, destroys, end of frame.
        internal static void Step()
        {
            Time.frameCount++;
            if (pendingScene != null)
            {
                LoadPendingScene();
            }
            RunStarts();
            // The fixed step is hard-coded at 0.02, Unity's default, with no cap on steps per
            // frame. With a 1/30 delta this gives one FixedUpdate on some frames and two on
            // others: 0.0333 leaves 0.0133 after one step, then 0.0467 leaves 0.0067 after two.
            for (fixedTime += Time.deltaTime; fixedTime >= 0.02f; fixedTime -= 0.02f)
            {
                SendToAll("FixedUpdate");
            }
            SendToAll("Update");
            RunCoroutines();
            SendToAll("LateUpdate");
            FlushDestroys();
            RunEndOfFrame();
            FlushDestroys();
            Input.NextFrame();
            Time.m_Time += Time.deltaTime;
        }

        internal static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                if (Object.IsAlive(mb) && mb.gameObject.activeInHierarchy)
                {
                    Send(mb, "OnApplicationPause", paused);
                }
            }
        }

        // A message with one argument to every script on the object, as a native plugin's UnitySendMessage.
        internal static void SendMessage(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!c.destroyed)
                {
                    Send(c, message, arg);
                }
            }
        }

        private static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Report("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (Transform root in roots.ToArray())
            {
                if (!root.gameObject.keepOnLoad)
                {
                    DestroyNow(root.gameObject);
                }
            }
            Scene previous = SceneManager.active;
            SceneManager.active = new Scene(name);
            building++;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Report(e);
            }
            finally
            {
                building--;
            }
            // As a scene load: Awake and OnEnable for every active object, in hierarchy order.
            foreach (Transform root in roots.ToArray())
            {
                if (root.gameObject.activeInHierarchy)
                {
                    Activate(root.gameObject);
                }
            }
            try
            {
                SceneManager.RaiseLoaded(previous);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        // ---- objects ----

        // Live scene objects, depth first in sibling order; activeOnly skips inactive subtrees.
        internal static List<GameObject> LiveObjects(bool activeOnly)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform root in roots.ToArray())
            {
                AddTree(root, activeOnly, list);
            }
            return list;
        }

        private static void AddTree(Transform t, bool activeOnly, List<GameObject> list)
        {
            GameObject go = t.gameObject;
            if (go.destroyed || (activeOnly && !go.activeSelf))
            {
                return;
            }
            list.Add(go);
            foreach (Transform child in t.children)
            {
                AddTree(child, activeOnly, list);
            }
        }

        private static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects(true))
            {
                foreach (Component c in go.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        // ---- life cycle ----

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now)
            {
                return;
            }
            if (now)
            {
                if (building == 0)
                {
                    Activate(go);
                }
            }
            else
            {
                Deactivate(go);
            }
        }

        // Objects whose activation or deactivation runs now: as in Unity, DestroyImmediate refuses them.
        private static readonly HashSet<GameObject> switching = new HashSet<GameObject>();

        // go has become active in the hierarchy: Awake (first time) and OnEnable down its active subtree.
        private static void Activate(GameObject go)
        {
            switching.Add(go);
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    break;
                }
                if (!c.destroyed)
                {
                    Wake(c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
            switching.Remove(go);
        }

        private static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                if (c.destroyed || !c.gameObject.activeInHierarchy)
                {
                    return;
                }
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.m_Enabled && !b.enabledCalled)
            {
                b.enabledCalled = true;
                Send(c, "OnEnable");
            }
        }

        // go has left the active hierarchy: OnDisable down the subtree that was active; its coroutines stop.
        private static void Deactivate(GameObject go)
        {
            switching.Add(go);
            foreach (Component c in go.components.ToArray())
            {
                Disable(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
            switching.Remove(go);
        }

        private static void Disable(Component c)
        {
            if (c.enabledCalled)
            {
                c.enabledCalled = false;
                Send(c, "OnDisable");
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCoroutines(mb);
            }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (b.m_Enabled == value)
            {
                return;
            }
            b.m_Enabled = value;
            if (!b.awoken || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (value && !b.enabledCalled && building == 0)
            {
                b.enabledCalled = true;
                Send(b, "OnEnable");
            }
            else if (!value && b.enabledCalled)
            {
                b.enabledCalled = false;
                Send(b, "OnDisable");
            }
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.m_Enabled && mb.gameObject.activeInHierarchy;
        }

        // Start for every awake, enabled, active behaviour not yet started (again while Start adds more).
        private static void RunStarts()
        {
            // Unlike Unity, at most ten passes run per frame. Behaviours added during Start in a
            // chain deeper than that wait for the next frame's Start pass.
            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> due = ActiveBehaviours().FindAll(mb => mb.awoken && !mb.started && mb.m_Enabled);
                if (due.Count == 0)
                {
                    return;
                }
                foreach (MonoBehaviour mb in due)
                {
                    if (!mb.started && Runs(mb))
                    {
                        mb.started = true;
                        // As in Unity, a behaviour destroyed before its first frame (e.g. in Awake) gets no Start.
                        if (pendingDestroy.Contains(mb) || pendingDestroy.Contains(mb.gameObject))
                        {
                            continue;
                        }
                        Send(mb, "Start");
                    }
                }
            }
        }

        private static void SendToAll(string message)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                if (mb.started && Runs(mb) && FindMessage(mb.GetType(), message) != null)
                {
                    Send(mb, message);
                }
            }
        }

        // ---- messages by reflection ----

        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // A Unity message declared on the script or a base class below MonoBehaviour, of any visibility, taking these argument types
        // (one signature a name).
        private static MethodInfo FindMessage(Type type, string name, params Type[] args)
        {
            Dictionary<string, MethodInfo> byName;
            if (!messages.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                messages[type] = byName;
            }
            MethodInfo method;
            if (!byName.TryGetValue(name, out method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                }
                byName[name] = method;
            }
            return method;
        }

        private static void Send(Component c, string message, params object[] args)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            MethodInfo method = mb == null ? null : FindMessage(mb.GetType(), message, Type.GetTypeArray(args));
            if (method == null)
            {
                return;
            }
            try
            {
                // Any message whose method returns an IEnumerator is started as a coroutine here,
                // Awake and Update included, which Unity does not run as coroutines.
                IEnumerator routine = method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null) as IEnumerator;
                if (routine != null)
                {
                    StartCoroutine(mb, routine);
                }
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        // A parameterless method of any visibility, by name (StartCoroutine(string)).
        internal static object CallByName(MonoBehaviour mb, string name)
        {
            MethodInfo method = FindMessage(mb.GetType(), name);
            if (method != null)
            {
                return method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
            return null;
        }

        internal static void Report(Exception e)
        {
            Report(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Report(string message)
        {
            Errors.Add(message);
            Debug.LogError(message);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Report("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)owner)
                {
                    co.done = true;
                }
            }
        }

        // Runs the routine to its next yield and records what it waits for.
        private static void Advance(Coroutine co)
        {
            co.steppedFrame = Time.frameCount;
            co.wait = null;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (co.done)
            {
                return;
            }
            if (!more)
            {
                co.done = true;
                // A coroutine waiting on this one goes on at once, as in Unity (not in the frame it yielded: no endless chains).
                foreach (Coroutine waiter in coroutines.ToArray())
                {
                    if (ReferenceEquals(waiter.wait, co) && !waiter.done && waiter.steppedFrame < Time.frameCount && OwnerRuns(waiter))
                    {
                        Advance(waiter);
                    }
                }
                return;
            }
            object yielded = co.routine.Current;
            WaitForSeconds seconds = yielded as WaitForSeconds;
            if (seconds != null)
            {
                co.resumeAt = Time.time + seconds.seconds;
            }
            else if (yielded is IEnumerator)
            {
                // A nested routine runs as a coroutine of the same behaviour.
                Coroutine child = new Coroutine(co.owner, (IEnumerator)yielded);
                coroutines.Add(child);
                co.wait = child;
                Advance(child);
                return;
            }
            co.wait = yielded;
        }

        private static bool OwnerRuns(Coroutine co)
        {
            return !co.owner.destroyed && co.owner.gameObject.activeInHierarchy;
        }

        private static bool Ready(Coroutine co)
        {
            object wait = co.wait;
            bool later = co.steppedFrame < Time.frameCount;
            if (wait is WaitForEndOfFrame)
            {
                return false;
            }
            if (wait is Coroutine)
            {
                return ((Coroutine)wait).done;
            }
            if (wait is WaitForSeconds)
            {
                // The 0.0001 margin lets a wait resume on the frame where float-summed time falls
                // just short of resumeAt. For example, a time of 0.99995 still counts as having
                // reached 1.0.
                return later && Time.time + 0.0001f >= co.resumeAt;
            }
            if (wait is CustomYieldInstruction)
            {
                return later && !((CustomYieldInstruction)wait).keepWaiting;
            }
            if (wait is AsyncOperation)
            {
                // An AsyncOperation here completes by frame count, not by real loading. A
                // ResourceRequest yielded in frame N is done from frame N+1, so the coroutine
                // resumes exactly one frame later.
                return later && ((AsyncOperation)wait).isDone;
            }
            return later;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (!OwnerRuns(co))
                {
                    co.done = true;
                }
                else if (Ready(co))
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
        }

        private static void RunEndOfFrame()
        {
            foreach (Coroutine co in coroutines.FindAll(c => c.wait is WaitForEndOfFrame))
            {
                if (!co.done && OwnerRuns(co))
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
        }
    }
}
