// Stand-in for Unity's UnityEngine.Font and TextAnchor: a named font (no glyphs) and text alignment values.
namespace UnityEngine
{
    public class Font : Object
    {
        internal Font(string name)
        {
            this.name = name;
        }

        public static Font CreateDynamicFontFromOSFont(string fontname, int size)
        {
            return new Font(fontname);
        }
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleCenter = 4,
        LowerCenter = 7,
    }
}
