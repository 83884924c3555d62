// Stand-in for Unity's UnityEngine.UI.Image: the sprite a UI element shows and how it is drawn.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public enum Type
        {
            Simple,
            Sliced
        }

        private Sprite m_Sprite;
        private Type m_Type = Type.Simple;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Type type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        // As in Unity: the RectTransform takes the size of the sprite's texture.
        public void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if (m_Sprite == null || m_Sprite.texture == null || rt == null)
            {
                return;
            }
            rt.sizeDelta = new Vector2(m_Sprite.texture.width, m_Sprite.texture.height);
        }
    }
}
