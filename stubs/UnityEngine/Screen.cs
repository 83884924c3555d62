// Stand-in for Unity's UnityEngine.Screen and ScreenOrientation: a screen size set by the host (portrait 750x1334 by default).
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Portrait = 1,
    }

    public static class Screen
    {
        internal const int DefaultWidth = 750;
        internal const int DefaultHeight = 1334;

        private static ScreenOrientation m_Orientation = ScreenOrientation.Portrait;

        /// <summary>Pixels across; the host or a test sets it.</summary>
        public static int width { get; internal set; } = DefaultWidth;

        /// <summary>Pixels up; the host or a test sets it.</summary>
        public static int height { get; internal set; } = DefaultHeight;

        /// <summary>Setting portrait turns a landscape screen size to match.</summary>
        public static ScreenOrientation orientation
        {
            get
            {
                return m_Orientation;
            }
            set
            {
                m_Orientation = value;
                if (value == ScreenOrientation.Portrait && width > height)
                {
                    int w = width;
                    width = height;
                    height = w;
                }
            }
        }

        /// <summary>Sets the size (host/tests).</summary>
        internal static void SetSize(int w, int h)
        {
            width = w;
            height = h;
        }

        /// <summary>Back to portrait 750x1334.</summary>
        internal static void Reset()
        {
            width = DefaultWidth;
            height = DefaultHeight;
            m_Orientation = ScreenOrientation.Portrait;
        }
    }
}
