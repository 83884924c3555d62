// Stand-in for Unity's UnityEngine.Sprite: a rectangle of a Texture2D.
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;

        internal Sprite()
        {
        }

        public Texture2D texture { get { return m_Texture; } }
        public Rect rect { get { return m_Rect; } }

        /// <summary>The sprite shows rect of texture; no pivot or size is used here.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            return s;
        }
    }
}
