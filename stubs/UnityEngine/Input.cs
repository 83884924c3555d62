// Stand-in for Unity's UnityEngine.Input: pointer state set by the host, one frame at a time.

namespace UnityEngine
{
    /// <summary>
    /// The host sets the state between frames (SetMouse, SetMouseButton); the game reads it
    /// during the frame. GetMouseButtonDown/Up answer true during the frame after the change, and the
    /// engine calls NextFrame at the end of every frame.
    /// </summary>
    public static class Input
    {
        private const int Buttons = 3;
        private static readonly bool[] held = new bool[Buttons];
        private static readonly bool[] down = new bool[Buttons];
        private static readonly bool[] up = new bool[Buttons];
        private static Vector3 mouse;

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

        /// <summary>Moves the pointer and holds or releases a button (the left one, 0, unless said).</summary>
        internal static void SetMouse(Vector3 pos, bool isHeld, int button = 0)
        {
            mouse = pos;
            SetMouseButton(button, isHeld);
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
        /// End of a frame (called by Engine.Step): button edges are over. Also writes PlayerPrefs changed
        /// during the frame to disk.
        /// </summary>
        internal static void NextFrame()
        {
            for (int i = 0; i < Buttons; i++)
            {
                down[i] = false;
                up[i] = false;
            }
            PlayerPrefs.FlushIfDirty();
        }

        /// <summary>No button held, pointer at (0, 0).</summary>
        internal static void Reset()
        {
            for (int i = 0; i < Buttons; i++)
            {
                held[i] = down[i] = up[i] = false;
            }
            mouse = Vector3.zero;
        }
    }
}
