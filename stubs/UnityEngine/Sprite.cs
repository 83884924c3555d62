// Stand-in for Unity's UnityEngine.Sprite: a rectangle of a Texture2D.
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Texture2D m_Texture;

        internal Sprite()
        {
        }

        public Texture2D texture { get { return m_Texture; } }

        /// <summary>Only the texture is kept; rect and pivot are not used here.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            return s;
        }
    }
}
