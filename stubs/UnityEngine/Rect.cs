// Stand-in for Unity's UnityEngine.Rect and RectOffset: a 2D rectangle value and a padding holder.
using System.Globalization;

namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float x { get; }
        public float y { get; }
        public float width { get; }
        public float height { get; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }

    public class RectOffset
    {
        internal RectOffset()
        {
        }

        public int left { get; set; }
    }
}
