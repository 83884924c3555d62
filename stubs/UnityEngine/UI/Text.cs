// Stand-in for Unity's UnityEngine.UI.Text: a label's string, font, size and alignment.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string m_Text = string.Empty;
        private Font m_Font;
        private int m_FontSize = 14;
        private TextAnchor m_Alignment;

        /// <summary>
        /// Unlike Unity, setting text here marks no layout or mesh for rebuild.
        /// </summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public Font font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }
    }
}
