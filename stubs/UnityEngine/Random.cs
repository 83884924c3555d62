// Stand-in for Unity's UnityEngine.Random: Range over ints (max exclusive) and floats (max inclusive).
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random rng = new System.Random();

        public static int Range(int min, int max)
        {
            return max > min ? rng.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            return min + (float)rng.NextDouble() * (max - min);
        }
    }
}
