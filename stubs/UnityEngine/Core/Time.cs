// Stand-in for Unity's UnityEngine.Time: simulated time advanced by the Engine one fixed frame at a time.
namespace UnityEngine
{
    public static class Time
    {
        internal static float timeScale = 1f;
        internal static float m_Time;
        internal static int frameCount;

        public static float deltaTime
        {
            get { return Engine.FrameDelta * timeScale; }
        }

        public static float time
        {
            get { return m_Time; }
        }

        internal static void Reset()
        {
            timeScale = 1f;
            m_Time = 0f;
            frameCount = 0;
        }
    }
}
