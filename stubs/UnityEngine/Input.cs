// Stand-in for Unity's UnityEngine.Input, Touch and TouchPhase: pointer and touch state set by the host, one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    /// <summary>
    /// The host sets the state between frames (SetMouse, SetMouseButton, SetTouches); the game reads it
    /// during the frame. GetMouseButtonDown/Up answer true during the frame after the change, and the
    /// engine calls NextFrame at the end of every frame. As on a phone, touch 0 also drives the mouse.
    /// </summary>
    public static class Input
    {
        private const int Buttons = 3;
        private static readonly bool[] held = new bool[Buttons];
        private static readonly bool[] down = new bool[Buttons];
        private static readonly bool[] up = new bool[Buttons];
        private static Vector3 mouse;
        private static readonly List<Touch> touchList = new List<Touch>();

        public static Vector3 mousePosition { get { return mouse; } }

        public static bool GetMouseButton(int button)
        {
            return button >= 0 && button < Buttons && held[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button >= 0 && button < Buttons && down[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button >= 0 && button < Buttons && up[button];
        }

        public static int touchCount { get { return touchList.Count; } }

        public static Touch[] touches { get { return touchList.ToArray(); } }

        public static Touch GetTouch(int index)
        {
            return touchList[index];
        }

        /// <summary>Moves the pointer and holds or releases the left button (button 0).</summary>
        internal static void SetMouse(Vector3 pos, bool isHeld)
        {
            mouse = pos;
            SetMouseButton(0, isHeld);
        }

        /// <summary>Holds or releases a mouse button (0 left, 1 right, 2 middle).</summary>
        internal static void SetMouseButton(int button, bool isHeld)
        {
            if (held[button] == isHeld)
            {
                return;
            }
            held[button] = isHeld;
            if (isHeld)
            {
                down[button] = true;
            }
            else
            {
                up[button] = true;
            }
        }

        /// <summary>
        /// The fingers now on the screen, finger i at positions[i]. New fingers begin, known ones move
        /// or stay, fingers no longer listed end (reported for one frame). Finger 0 drives the mouse.
        /// </summary>
        internal static void SetTouches(params Vector2[] positions)
        {
            if (positions == null)
            {
                positions = new Vector2[0];
            }
            Dictionary<int, Touch> before = new Dictionary<int, Touch>();
            foreach (Touch t in touchList)
            {
                if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                {
                    before[t.fingerId] = t;
                }
            }
            touchList.Clear();
            for (int i = 0; i < positions.Length; i++)
            {
                Touch old;
                Touch t = new Touch { fingerId = i, position = positions[i], tapCount = 1 };
                if (before.TryGetValue(i, out old))
                {
                    t.deltaPosition = positions[i] - old.position;
                    t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
                    before.Remove(i);
                }
                else
                {
                    t.phase = TouchPhase.Began;
                }
                touchList.Add(t);
            }
            foreach (Touch old in before.Values)
            {
                Touch t = old;
                t.phase = TouchPhase.Ended;
                t.deltaPosition = Vector2.zero;
                touchList.Add(t);
            }
            if (positions.Length > 0)
            {
                SetMouse(positions[0], true);
            }
            else
            {
                SetMouse(mouse, false);
            }
        }

        /// <summary>
        /// End of a frame (called by Engine.Step): button edges and ended touches are over, began or moved
        /// touches become stationary. Also writes PlayerPrefs changed during the frame to disk.
        /// </summary>
        internal static void NextFrame()
        {
            for (int i = 0; i < Buttons; i++)
            {
                down[i] = false;
                up[i] = false;
            }
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++)
            {
                Touch t = touchList[i];
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                touchList[i] = t;
            }
            PlayerPrefs.FlushIfDirty();
        }

        /// <summary>No button held, no touch, pointer at (0, 0).</summary>
        internal static void Reset()
        {
            for (int i = 0; i < Buttons; i++)
            {
                held[i] = down[i] = up[i] = false;
            }
            mouse = Vector3.zero;
            touchList.Clear();
        }
    }
}
